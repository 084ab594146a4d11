/*
 * Lists the stream value kinds and binds the native stream function table. A stream handle comes
 * back as an IntPtr from AEGP_GetNewLayerStream or AEGP_GetNewEffectStreamByIndex, and
 * AEGP_DisposeStream takes such a handle. AEGP_GetNewStreamValue fills an AEGP_StreamValue2, the
 * same type that AEGP_DisposeStreamValue and AEGP_SetStreamValue take by reference.
 * AEGP_GetLayerStreamValue reads from a layer handle and a stream selector, with no stream handle
 * involved.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// Values are implicit, from NO_DATA at 0 to TEXT_DOCUMENT at 12, so inserting a member
	/// renumbers all later ones; AEGP_GetStreamType reports one of these.
	/// </summary>
	public enum AEGP_StreamType : int
	{
		AEGP_StreamType_NO_DATA					= 0,
		AEGP_StreamType_ThreeD_SPATIAL,
		AEGP_StreamType_ThreeD,
		AEGP_StreamType_TwoD_SPATIAL,
		AEGP_StreamType_TwoD,
		AEGP_StreamType_OneD,
		AEGP_StreamType_COLOR,
		AEGP_StreamType_ARB,
		AEGP_StreamType_MARKER,
		AEGP_StreamType_LAYER_ID,
		AEGP_StreamType_MASK_ID,
		AEGP_StreamType_MASK,
		AEGP_StreamType_TEXT_DOCUMENT
	}


	/// <summary>
	/// Holds 22 slots in native order, 12 of them delegates and 10 raw pointers; every slot is
	/// pointer-sized, so replacing one kind with the other keeps later offsets intact.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_StreamSuite4
	{
		public AEGP_IsStreamLegalHandler AEGP_IsStreamLegal;
		public AEGP_CanVaryOverTimeHandler AEGP_CanVaryOverTime;
		/// <summary>
		/// This slot is a raw pointer even though a matching delegate type is declared below, so
		/// struct marshalling creates no wrapper for it.
		/// </summary>
		public IntPtr AEGP_GetValidInterpolations;
		public AEGP_GetNewLayerStreamHandler AEGP_GetNewLayerStream;
		public AEGP_GetEffectNumParamStreamsHandler AEGP_GetEffectNumParamStreams;
		public AEGP_GetNewEffectStreamByIndexHandler AEGP_GetNewEffectStreamByIndex;
		public IntPtr AEGP_GetNewMaskStream;
		public AEGP_DisposeStreamHandler AEGP_DisposeStream;
		public AEGP_GetStreamNameHandler AEGP_GetStreamName;
		public IntPtr AEGP_GetStreamUnitsText;
		public IntPtr AEGP_GetStreamProperties;
		public IntPtr AEGP_IsStreamTimevarying;
		public AEGP_GetStreamTypeHandler AEGP_GetStreamType;
		public AEGP_GetNewStreamValueHandler AEGP_GetNewStreamValue;
		public AEGP_DisposeStreamValueHandler AEGP_DisposeStreamValue;
		public AEGP_SetStreamValueHandler AEGP_SetStreamValue;
		public AEGP_GetLayerStreamValueHandler AEGP_GetLayerStreamValue;
		public IntPtr AEGP_GetExpressionState;
		public IntPtr AEGP_SetExpressionState;
		public IntPtr AEGP_GetExpression;
		public IntPtr AEGP_SetExpression;
		public IntPtr AEGP_DuplicateStreamRef;
		
		/// <summary>
		/// The answer comes back through can_varyPB as a 4-byte BOOL under default marshalling.
		/// </summary>
		public delegate int AEGP_CanVaryOverTimeHandler(IntPtr streamH, out bool can_varyPB);
		public delegate int AEGP_DisposeStreamHandler(IntPtr streamH);
		public delegate int AEGP_DisposeStreamValueHandler(ref AEGP_StreamValue2 valueP);
		/// <summary>
		/// The parameter-stream count comes back through num_paramsPL; param_index in the by-index
		/// call takes an int in the same units.
		/// </summary>
		public delegate int AEGP_GetEffectNumParamStreamsHandler(IntPtr effect_refH, out int num_paramsPL);
		/// <summary>
		/// The value comes back in stream_valP. stream_typeP0 goes by reference, so its value is
		/// both sent and overwritten, and timePT is passed by reference along with time_mode.
		/// </summary>
		public delegate int AEGP_GetLayerStreamValueHandler(IntPtr layerH, AEGP_LayerStream which_stream, AEGP_LTimeMode time_mode, ref A_Time timePT, bool pre_expressionB, out AEGP_StreamVal2 stream_valP, ref AEGP_StreamType stream_typeP0);
		/// <summary>
		/// Takes the plugin id and effect handle, and returns a new stream handle through streamPH.
		/// </summary>
		public delegate int AEGP_GetNewEffectStreamByIndexHandler(int aegp_plugin_id, IntPtr effect_refH, int param_index, out IntPtr streamPH);
		public delegate int AEGP_GetNewLayerStreamHandler(int aegp_plugin_id, IntPtr layerH, AEGP_LayerStream which_stream, out IntPtr streamPH);
		/// <summary>
		/// Fills valueP for the time in timePT under time_mode, and pre_expressionB crosses as a
		/// 4-byte BOOL.
		/// </summary>
		public delegate int AEGP_GetNewStreamValueHandler(int aegp_plugin_id, IntPtr streamH, AEGP_LTimeMode time_mode, ref A_Time timePT, bool pre_expressionB, out AEGP_StreamValue2 valueP);
		/// <summary>
		/// The name comes back as a raw pointer, not a managed string, and force_englishB is
		/// marshalled as a 4-byte BOOL.
		/// </summary>
		public delegate int AEGP_GetStreamNameHandler(int pluginID, IntPtr streamH, bool force_englishB, out IntPtr utf_stream_namePH);
		public delegate int AEGP_GetStreamTypeHandler(IntPtr streamH, out AEGP_StreamType stream_typeP);
		/// <summary>
		/// No field in this struct has this type, so an instance is created only by converting the
		/// pointer explicitly.
		/// </summary>
		public delegate int AEGP_GetValidInterpolationsHandler(IntPtr streamH, out AEGP_KeyInterpolationMask valid_interpolationsP);
		public delegate int AEGP_IsStreamLegalHandler(IntPtr layerH, AEGP_LayerStream which_stream, out bool is_legalP);
		/// <summary>
		/// The value goes by reference, so native code reads it through a pointer.
		/// </summary>
		public delegate int AEGP_SetStreamValueHandler(int aegp_plugin_id, IntPtr streamH, ref AEGP_StreamValue2 valueP);
	}
}
