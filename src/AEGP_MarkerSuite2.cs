#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MarkerSuite2
	{
		public AEGP_NewMarkerHandler AEGP_NewMarker;
		public AEGP_DisposeMarkerHandler AEGP_DisposeMarker;
		public IntPtr AEGP_DuplicateMarker;
		public IntPtr AEGP_SetMarkerFlag;
		public IntPtr AEGP_GetMarkerFlag;
		public AEGP_GetMarkerStringHandler AEGP_GetMarkerString;
		public AEGP_SetMarkerStringHandler AEGP_SetMarkerString;
		public IntPtr AEGP_CountCuePointParams;
		public IntPtr AEGP_GetIndCuePointParam;
		public IntPtr AEGP_SetIndCuePointParam;
		public IntPtr AEGP_InsertCuePointParam;
		public IntPtr AEGP_DeleteIndCuePointParam;
		public AEGP_SetMarkerDurationHandler AEGP_SetMarkerDuration;
		public AEGP_GetMarkerDurationHandler AEGP_GetMarkerDuration;

		public delegate int AEGP_DisposeMarkerHandler(IntPtr markerP);
		public delegate int AEGP_GetMarkerDurationHandler(IntPtr markerP, out A_Time durationPT);
		/// <summary>
		/// The text comes back in unicodePH as a raw pointer, not a managed string, so the caller
		/// has to read it from that pointer.
		/// </summary>
		public delegate int AEGP_GetMarkerStringHandler(int aegp_plugin_id, IntPtr markerP, AEGP_MarkerStringType strType, out IntPtr unicodePH);
		public delegate int AEGP_NewMarkerHandler(out IntPtr markerPP);
		/// <summary>
		/// The duration goes by reference, so native code receives a pointer to the A_Time rather
		/// than a copy on the stack.
		/// </summary>
		public delegate int AEGP_SetMarkerDurationHandler(IntPtr markerP, ref A_Time durationPT);
		/// <summary>
		/// The string is marshalled as a null-terminated UTF-16 pointer, and its length is passed
		/// separately in lengthL.
		/// </summary>
		public delegate int AEGP_SetMarkerStringHandler(IntPtr markerP, AEGP_MarkerStringType strType, [MarshalAs(UnmanagedType.LPWStr)] string unicodeP, int lengthL);
	}
}
