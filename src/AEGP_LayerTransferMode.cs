/*
 * Holds a layer's transfer mode, flags and track matte in native field order for the layer suites'
 * transfer-mode calls.
 */
#pragma warning disable 649

using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_LayerTransferMode
	{
		public PF_TransferMode mode;
		public AEGP_TransferFlags flags;
		public AEGP_TrackMatte track_matte;
	}
}
