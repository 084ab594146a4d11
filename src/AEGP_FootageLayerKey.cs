using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
    /// <summary>Names the layer of a layered file that a footage stands for.</summary>
    public struct AEGP_FootageLayerKey
    {
        /// <summary>-1: the layer's id is unknown.</summary>
        public int layer_idL;
        /// <summary>-1: the merged layers; -2: the index is unknown.</summary>
        public int layer_indexL;
        /// <summary>
        /// The name's 63 characters and a terminator, embedded inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
        public string nameAC;
        public AEGP_LayerDrawStyle layer_draw_style;
    };
}
