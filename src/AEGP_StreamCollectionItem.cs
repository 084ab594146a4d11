/*
 * Represents one selected stream as a tagged union, where the type field says which overlapping
 * union member holds data.
 */
#pragma warning disable 649

using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// Size is the marshalled size: the 4-byte type tag followed by the union, padded.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_StreamCollectionItem
	{
		/// <summary>
		/// Computed once at type initialisation with the marshalling size rules, which can differ
		/// from C# sizeof.
		/// </summary>
		public static readonly int Size = Marshal.SizeOf(typeof(AEGP_StreamCollectionItem));

		/// <summary>
		/// The tag must be set to match the union member that was written.
		/// </summary>
		public AEGP_StreamCollectionItemType type;
		public AEGP_StreamCollectionItemUnion u;
	}

	public enum AEGP_StreamCollectionItemType : int
	{
		AEGP_StreamCollectionItemType_NONE		= 0,
		AEGP_StreamCollectionItemType_LAYER,
		AEGP_StreamCollectionItemType_MASK,
		AEGP_StreamCollectionItemType_EFFECT,
		AEGP_StreamCollectionItemType_END,
		/// <summary>
		/// BEGIN aliases LAYER (1) and END is 4, so a loop from BEGIN to below END visits LAYER,
		/// MASK and EFFECT.
		/// </summary>
		AEGP_StreamCollectionItemType_BEGIN = AEGP_StreamCollectionItemType_LAYER
	}
	
	/// <summary>
	/// Explicit layout places every member at offset 0 within the 12 declared bytes. Reading a
	/// member other than the one the tag names reinterprets the same bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=AEGP_StreamCollectionItemUnion.Size)]
	public struct AEGP_StreamCollectionItemUnion
	{
		/// <summary>
		/// Declared as a const so the StructLayout attribute above can use it.
		/// </summary>
		public const int Size = 12;

		[FieldOffset(0)]
		public AEGP_LayerStreamCollectionItem layer_stream;
		[FieldOffset(0)]
		public AEGP_MaskStreamCollectionItem mask_stream;
		[FieldOffset(0)]
		public AEGP_EffectStreamCollectionItem effect_stream;
	}
}
