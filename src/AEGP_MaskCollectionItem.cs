#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// Size is the marshalled size: the pointer and the 4-byte index, padded to the pointer's
	/// alignment, so 16 bytes on 64-bit and 8 on 32-bit.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MaskCollectionItem
	{
		public static readonly int Size = Marshal.SizeOf(typeof(AEGP_MaskCollectionItem));

		public IntPtr layerH;
    	public Int32 index;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MaskStreamCollectionItem
	{
		/// <summary>
		/// Size is the marshalled size: the mask item plus the 4-byte stream enum, padded.
		/// </summary>
		public static readonly int Size = Marshal.SizeOf(typeof(AEGP_MaskStreamCollectionItem));

		public AEGP_MaskCollectionItem mask;
		public AEGP_MaskStream mask_stream;
	}

	public enum AEGP_MaskStream : int
	{
		AEGP_MaskStream_OUTLINE		= 400,
		AEGP_MaskStream_OPACITY		= 401,
		AEGP_MaskStream_FEATHER		= 402,
		AEGP_MaskStream_EXPANSION	= 403,

		/// <summary>
		/// BEGIN and END bound a half-open range: 400 up to but not including 404.
		/// </summary>
		AEGP_MaskStream_BEGIN 		= AEGP_MaskStream_OUTLINE,
		AEGP_MaskStream_END 		= AEGP_MaskStream_EXPANSION + 1,
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MaskVertexCollectionItem
	{
		public AEGP_MaskCollectionItem mask_sel;
		public Int32 index;
	}
}
