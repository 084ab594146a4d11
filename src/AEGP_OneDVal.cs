/*
 * Wraps a single double field, marshalled as 8 bytes in sequence.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_OneDVal
	{
		public Double x;
	}
}
