/*
 * Binds the native memory-handle table. Free, lock, unlock and size are wrapped as delegates; the
 * other slots stay raw IntPtr fields that keep later slots at their native offsets.
 * AEGP_LockMemHandle yields the data pointer, and AEGP_UnlockMemHandle takes the same handle.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MemorySuite1
	{
		public IntPtr AEGP_NewMemHandle;
		public AEGP_FreeMemHandleHandler AEGP_FreeMemHandle;
		public AEGP_LockMemHandleHandler AEGP_LockMemHandle;
		public AEGP_UnlockMemHandleHandler AEGP_UnlockMemHandle;
		public AEGP_GetMemHandleSizeHandler AEGP_GetMemHandleSize;
		public IntPtr AEGP_ResizeMemHandle;
		public IntPtr AEGP_SetMemReportingOn;
		public IntPtr AEGP_GetMemStats;

		public delegate int AEGP_FreeMemHandleHandler(IntPtr memH);
		/// <summary>
		/// The size arrives through sizeP as an unsigned 32-bit count.
		/// </summary>
		public delegate int AEGP_GetMemHandleSizeHandler(IntPtr memH, out uint sizeP);
		public delegate int AEGP_LockMemHandleHandler(IntPtr memH, out IntPtr ptr_to_ptr);
		public delegate int AEGP_UnlockMemHandleHandler(IntPtr memH);
	}
}
