/*
 * Exposes a two-slot native table for reading and setting a light layer's type. Slot order must
 * match the native table because the layout is sequential.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_LightSuite2
	{
		public AEGP_GetLightTypeHandler AEGP_GetLightType;
		public AEGP_SetLightTypeHandler AEGP_SetLightType;

		/// <summary>
		/// The light type comes back through the out parameter, and the int return is the status of
		/// the call.
		/// </summary>
		public delegate int AEGP_GetLightTypeHandler(IntPtr light_layerH, out AEGP_LightType light_typeP);
		public delegate int AEGP_SetLightTypeHandler(IntPtr light_layerH, AEGP_LightType light_type);
	}
}
