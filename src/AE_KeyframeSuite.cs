using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
    /// <summary>Possible result types from a Query:What is the interpolation type of a keyframe's in or out animation handle?</summary>
    public enum AEGP_KeyframeInterpolationType
    {
        /// <summary>Keyframe interpolation is NULL. (AEGP_KeyInterp_NONE).</summary>
        AEGP_KeyInterp_NONE,
        /// <summary>Linear keyframe interpolation (AEGP_KeyInterp_LINEAR).</summary>
        AEGP_KeyInterp_LINEAR,
        /// <summary>Bezier keyframe interpolation (AEGP_KeyInterp_BEZIER).</summary>
        AEGP_KeyInterp_BEZIER,
        /// <summary>Non-interpolated, sometimes called 'constant' keyframe interpolation (AEGP_KeyInterp_HOLD).</summary>
        AEGP_KeyInterp_HOLD,
        /// <summary>No. of keyframe interpolation values.</summary>
        AEGP_Interp_NUM_VALUES
    };

    /// <summary>Mask of keyframe interpolation types.</summary>
    public enum AEGP_KeyInterpolationMask : int
    {
        AEGP_KeyInterpMask_NONE = 0,
        AEGP_KeyInterpMask_LINEAR = 0x0001,
        AEGP_KeyInterpMask_BEZIER = 0x0002,
        AEGP_KeyInterpMask_HOLD = 0x0004,
        AEGP_KeyInterpMask_CUSTOM = 0x0008,
        /// <summary>
        /// 0xFFFF sets all of the low 16 bits. That covers the four named masks (together 0x000F)
        /// and every unnamed bit up to bit 15.
        /// </summary>
        AEGP_KeyInterpMask_ANY = 0xFFFF
    };

    /// <summary>
    /// Describes keyframe attributes.
    /// In your suite use for this enumeration, never include AEGP_KeyframeFlag_ANY(0x7f) since that might change in the future.
    /// </summary>
    [Flags]
    public enum AEGP_KeyframeFlags : int
    {
        /// <summary>No keyframe flag.</summary>
        AEGP_KeyframeFlag_NONE = 0,
        /// <summary>This keyframe is temporally continuous.</summary>
        AEGP_KeyframeFlag_TEMPORAL_CONTINUOUS = 0x00000001,
        /// <summary>(Temporal Auto-Bezier) Temporal handles are computed automatically.</summary>
        AEGP_KeyframeFlag_TEMPORAL_AUTOBEZIER = 0x00000002,
        /// <summary>(Spatial Continuous) Spatial handles are continuous.</summary>
        AEGP_KeyframeFlag_SPATIAL_CONTINUOUS = 0x00000004,
        /// <summary>(Spatial Auto-Bezier) Spatial handles are computed automatically.</summary>
        AEGP_KeyframeFlag_SPATIAL_AUTOBEZIER = 0x00000008,
        /// <summary>Roving keyframe.</summary>
        AEGP_KeyframeFlag_ROVING = 0x00000010
    };

    /// <summary>
    /// Represents a single keyframe in a collection.
    /// </summary>
    public struct AEGP_KeyframeCollectionItem
    {
        /// <summary>
        /// The size is the marshalled size: stream_coll followed by the 4-byte index, padded.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(AEGP_KeyframeCollectionItem));

        public AEGP_StreamCollectionItem stream_coll;
        public Int32 index;
    };
}
