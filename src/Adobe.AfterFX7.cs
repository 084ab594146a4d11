#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// Size 12 assumes an 8-byte pointer plus a 4-byte index with no trailing padding counted.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MaskCollectionItem
	{
		public const int Size = 12;

		public IntPtr layerH;
    	public Int32 index;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_MaskStreamCollectionItem
	{
		/// <summary>
		/// Size 16 is the 12-byte mask item plus the 4-byte stream enum.
		/// </summary>
		public const int Size = 16;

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
