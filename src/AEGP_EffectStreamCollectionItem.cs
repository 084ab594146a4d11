#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// An effect on a layer: the layer and the effect's place on it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_EffectCollectionItem
	{
		public IntPtr layerH;
		public Int32 index;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_EffectStreamCollectionItem
	{
		public AEGP_EffectCollectionItem effect;
		public Int32 param_index;
	}
}
