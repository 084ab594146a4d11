/*
 * Binds two versions of the native layer function table. Each struct is read field by field in
 * declared order, so each field is one slot. Delegate-typed slots become callable wrappers around
 * native functions when the struct is marshalled from native memory, and IntPtr slots only hold
 * raw pointers. The version-7 struct has 48 slots against 46 in version 6: it wraps
 * AEGP_GetLayerIndex, leaves AEGP_GetLayerInPoint and AEGP_GetLayerDuration as raw pointers, and
 * appends two label calls at the end. Delegates nested in each struct are separate types, so a
 * handler from one version cannot be stored in the other.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	/// <summary>
	/// Removing, adding or reordering any field shifts every later slot, so calls would reach the
	/// wrong native function.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_LayerSuite6
	{
		/// <summary>
		/// Both this call and the by-index getter take the same composition handle; the count comes
		/// back through num_layersPL.
		/// </summary>
		public AEGP_GetCompNumLayersHandler AEGP_GetCompNumLayers;
		public AEGP_GetCompLayerByIndexHandler AEGP_GetCompLayerByIndex;
		/// <summary>
		/// Raw-pointer slots like this one keep their place in the table but cannot be invoked
		/// until the pointer is converted to a delegate.
		/// </summary>
		public IntPtr AEGP_GetActiveLayer;
		public IntPtr AEGP_GetLayerIndex;
		public AEGP_GetLayerSourceItemHandler AEGP_GetLayerSourceItem;
		public IntPtr AEGP_GetLayerSourceItemID;
		/// <summary>
		/// Returns the composition that owns the layer through compPH.
		/// </summary>
		public AEGP_GetLayerParentCompHandler AEGP_GetLayerParentComp;
		public AEGP_GetLayerNameHandler AEGP_GetLayerName;
		public IntPtr AEGP_GetLayerQuality;
		public IntPtr AEGP_SetLayerQuality;
		/// <summary>
		/// Reads the whole flag set at once, whereas AEGP_SetLayerFlag takes one AEGP_LayerFlags
		/// value and a bool per call.
		/// </summary>
		public AEGP_GetLayerFlagsHandler AEGP_GetLayerFlags;
		public AEGP_SetLayerFlagHandler AEGP_SetLayerFlag;
		public IntPtr AEGP_IsLayerVideoReallyOn;
		public IntPtr AEGP_IsLayerAudioReallyOn;
		public AEGP_GetLayerCurrentTimeHandler AEGP_GetLayerCurrentTime;
		public AEGP_GetLayerInPointHandler AEGP_GetLayerInPoint;
		public AEGP_GetLayerDurationHandler AEGP_GetLayerDuration;
		public AEGP_SetLayerInPointAndDurationHandler AEGP_SetLayerInPointAndDuration;
		public IntPtr AEGP_GetLayerOffset;
		public IntPtr AEGP_SetLayerOffset;
		public IntPtr AEGP_GetLayerStretch;
		public IntPtr AEGP_SetLayerStretch;
		/// <summary>
		/// Reads and writes the three-field AEGP_LayerTransferMode struct as a unit, so mode, flags
		/// and track matte are always sent together.
		/// </summary>
		public AEGP_GetLayerTransferModeHandler AEGP_GetLayerTransferMode;
		public AEGP_SetLayerTransferModeHandler AEGP_SetLayerTransferMode;
		/// <summary>
		/// Takes the same item and composition handles as AEGP_AddLayer and reports through
		/// validPB.
		/// </summary>
		public AEGP_IsAddLayerValidHandler AEGP_IsAddLayerValid;
		public AEGP_AddLayerHandler AEGP_AddLayer;
		public IntPtr AEGP_ReorderLayer;
		public IntPtr AEGP_GetLayerMaskedBounds;
		/// <summary>
		/// The reported kind is an AEGP_ObjectType value, from -1 for none to 4 for vector in the
		/// shown enum.
		/// </summary>
		public AEGP_GetLayerObjectTypeHandler AEGP_GetLayerObjectType;
		public AEGP_IsLayer3DHandler AEGP_IsLayer3D;
		public AEGP_IsLayer2DHandler AEGP_IsLayer2D;
		public IntPtr AEGP_IsVideoActive;
		public IntPtr AEGP_IsLayerUsedAsTrackMatte;
		public IntPtr AEGP_DoesLayerHaveTrackMatte;
		public IntPtr AEGP_ConvertCompToLayerTime;
		public IntPtr AEGP_ConvertLayerToCompTime;
		public IntPtr AEGP_GetLayerDancingRandValue;
		public IntPtr AEGP_GetLayerID;
		public IntPtr AEGP_GetLayerToWorldXform;
		public IntPtr AEGP_GetLayerToWorldXformFromView;
		/// <summary>
		/// The name goes out as a C# string, while the getter returns raw pointers.
		/// </summary>
		public AEGP_SetLayerNameHandler AEGP_SetLayerName;
		public AEGP_GetLayerParentHandler AEGP_GetLayerParent;
		public AEGP_SetLayerParentHandler AEGP_SetLayerParent;
		public AEGP_DeleteLayerHandler AEGP_DeleteLayer;
		public IntPtr AEGP_DuplicateLayer;
		/// <summary>
		/// This is the last of the 46 slots; version 7 adds its two label slots after it.
		/// </summary>
		public AEGP_GetLayerFromLayerIDHandler AEGP_GetLayerFromLayerID;

		/// <summary>
		/// Takes the item and target composition handles, and the new layer comes back through
		/// added_layerPH0.
		/// </summary>
		public delegate int AEGP_AddLayerHandler(IntPtr item_to_addH, IntPtr into_compH, out IntPtr added_layerPH0);
		public delegate int AEGP_DeleteLayerHandler(IntPtr layerH);
		/// <summary>
		/// The layer index goes in by value and the layer handle comes back. As for every delegate
		/// here, the int return is the status of the call.
		/// </summary>
		public delegate int AEGP_GetCompLayerByIndexHandler(IntPtr compH, int layer_indexL, out IntPtr layerPH);
		public delegate int AEGP_GetCompNumLayersHandler(IntPtr compH, out int num_layersPL);
		/// <summary>
		/// time_mode is passed along with the returned A_Time; the in-point, duration and combined
		/// setter calls take the same mode parameter.
		/// </summary>
		public delegate int AEGP_GetLayerCurrentTimeHandler(IntPtr layerH, AEGP_LTimeMode time_mode, out A_Time curr_timePT);
		public delegate int AEGP_GetLayerDurationHandler(IntPtr layerH, AEGP_LTimeMode time_mode, out A_Time durationPT);
		public delegate int AEGP_GetLayerFlagsHandler(IntPtr layerH, out AEGP_LayerFlags layer_flagsP);
		/// <summary>
		/// Takes a composition handle and an integer id rather than an index, and returns the layer
		/// handle.
		/// </summary>
		public delegate int AEGP_GetLayerFromLayerIDHandler(IntPtr AEGP_CompH, int id, out IntPtr layerPH);
		public delegate int AEGP_GetLayerInPointHandler(IntPtr layerH, AEGP_LTimeMode time_mode, out A_Time in_pointPT);
		/// <summary>
		/// Both names come back as raw pointers in separate out parameters rather than as managed
		/// strings, so the caller reads them itself.
		/// </summary>
		public delegate int AEGP_GetLayerNameHandler(int pluginID, IntPtr layerH, out IntPtr utf_layer_namePH0, out IntPtr utf_source_namePH0);
		public delegate int AEGP_GetLayerObjectTypeHandler(IntPtr layerH, out AEGP_ObjectType object_type);
		public delegate int AEGP_GetLayerParentCompHandler(IntPtr layerH, out IntPtr compPH);
		public delegate int AEGP_GetLayerParentHandler(IntPtr layerH, out IntPtr parent_layerPH);
		public delegate int AEGP_GetLayerSourceItemHandler(IntPtr layerH, out IntPtr source_itemPH);
		/// <summary>
		/// The out struct is filled as a whole; the matching setter takes the same struct by
		/// reference.
		/// </summary>
		public delegate int AEGP_GetLayerTransferModeHandler(IntPtr layerH, out AEGP_LayerTransferMode transfer_modeP);
		public delegate int AEGP_IsAddLayerValidHandler(IntPtr item_to_addH, IntPtr into_compH, out bool validPB);
		/// <summary>
		/// The result arrives through is_2DPB as a 4-byte BOOL under default marshalling, and the
		/// same applies to the 3D check.
		/// </summary>
		public delegate int AEGP_IsLayer2DHandler(IntPtr layerH, out bool is_2DPB);
		public delegate int AEGP_IsLayer3DHandler(IntPtr layerH, out bool is_3DPB);
		/// <summary>
		/// Sets one flag value per call; changing several flags takes one call for each.
		/// </summary>
		public delegate int AEGP_SetLayerFlagHandler(IntPtr layerH, AEGP_LayerFlags single_flag, bool valueB);
		/// <summary>
		/// Both times go by reference and are passed with a single time_mode, so in-point and
		/// duration are set together.
		/// </summary>
		public delegate int AEGP_SetLayerInPointAndDurationHandler(IntPtr layerH, AEGP_LTimeMode time_mode, ref A_Time in_pointPT, ref A_Time durationPT);
		/// <summary>
		/// The new name is marshalled as a null-terminated UTF-16 pointer, and a C# null becomes a
		/// null pointer.
		/// </summary>
		public delegate int AEGP_SetLayerNameHandler(IntPtr aegp_layerH, [MarshalAs(UnmanagedType.LPWStr)] string new_nameZ);
		/// <summary>
		/// The parent goes as a plain handle value, alongside the layer being changed.
		/// </summary>
		public delegate int AEGP_SetLayerParentHandler(IntPtr layerH, IntPtr parent_layerH0);
		public delegate int AEGP_SetLayerTransferModeHandler(IntPtr layerH, ref AEGP_LayerTransferMode transfer_modeP);
	}


	/// <summary>
	/// Slots up to AEGP_GetLayerFromLayerID line up one for one with version 6 because each
	/// delegate or IntPtr field marshals as one pointer. The two label slots follow at the end, so
	/// the offsets of the shared prefix are unchanged.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_LayerSuite7
	{
		public AEGP_GetCompNumLayersHandler AEGP_GetCompNumLayers;
		public AEGP_GetCompLayerByIndexHandler AEGP_GetCompLayerByIndex;
		public IntPtr AEGP_GetActiveLayer;
		/// <summary>
		/// Wrapped here but a raw pointer in version 6, and the index comes back through
		/// layer_indexPL.
		/// </summary>
		public AEGP_GetLayerIndexHandler AEGP_GetLayerIndex;
		public AEGP_GetLayerSourceItemHandler AEGP_GetLayerSourceItem;
		public IntPtr AEGP_GetLayerSourceItemID;
		public AEGP_GetLayerParentCompHandler AEGP_GetLayerParentComp;
		public AEGP_GetLayerNameHandler AEGP_GetLayerName;
		public IntPtr AEGP_GetLayerQuality;
		public IntPtr AEGP_SetLayerQuality;
		public AEGP_GetLayerFlagsHandler AEGP_GetLayerFlags;
		public AEGP_SetLayerFlagHandler AEGP_SetLayerFlag;
		public IntPtr AEGP_IsLayerVideoReallyOn;
		public IntPtr AEGP_IsLayerAudioReallyOn;
		public AEGP_GetLayerCurrentTimeHandler AEGP_GetLayerCurrentTime;
		/// <summary>
		/// These two are raw pointers here even though version 6 wraps them, so reading in-point or
		/// duration through this struct requires converting these pointers first.
		/// </summary>
		public IntPtr AEGP_GetLayerInPoint;
		public IntPtr AEGP_GetLayerDuration;
		/// <summary>
		/// Still wrapped, and it takes the in-point and duration together by reference under one
		/// time_mode.
		/// </summary>
		public AEGP_SetLayerInPointAndDurationHandler AEGP_SetLayerInPointAndDuration;
		public IntPtr AEGP_GetLayerOffset;
		public IntPtr AEGP_SetLayerOffset;
		public IntPtr AEGP_GetLayerStretch;
		public IntPtr AEGP_SetLayerStretch;
		public AEGP_GetLayerTransferModeHandler AEGP_GetLayerTransferMode;
		public AEGP_SetLayerTransferModeHandler AEGP_SetLayerTransferMode;
		public AEGP_IsAddLayerValidHandler AEGP_IsAddLayerValid;
		public AEGP_AddLayerHandler AEGP_AddLayer;
		public IntPtr AEGP_ReorderLayer;
		public IntPtr AEGP_GetLayerMaskedBounds;
		public AEGP_GetLayerObjectTypeHandler AEGP_GetLayerObjectType;
		public AEGP_IsLayer3DHandler AEGP_IsLayer3D;
		public AEGP_IsLayer2DHandler AEGP_IsLayer2D;
		public IntPtr AEGP_IsVideoActive;
		public IntPtr AEGP_IsLayerUsedAsTrackMatte;
		public IntPtr AEGP_DoesLayerHaveTrackMatte;
		public IntPtr AEGP_ConvertCompToLayerTime;
		public IntPtr AEGP_ConvertLayerToCompTime;
		public IntPtr AEGP_GetLayerDancingRandValue;
		public IntPtr AEGP_GetLayerID;
		public IntPtr AEGP_GetLayerToWorldXform;
		public IntPtr AEGP_GetLayerToWorldXformFromView;
		public AEGP_SetLayerNameHandler AEGP_SetLayerName;
		public AEGP_GetLayerParentHandler AEGP_GetLayerParent;
		public AEGP_SetLayerParentHandler AEGP_SetLayerParent;
		public AEGP_DeleteLayerHandler AEGP_DeleteLayer;
		public IntPtr AEGP_DuplicateLayer;
		public AEGP_GetLayerFromLayerIDHandler AEGP_GetLayerFromLayerID;
		/// <summary>
		/// The label is a single byte, marshalled as an unsigned 8-bit value in both directions.
		/// </summary>
		public AEGP_GetLayerLabelHandler AEGP_GetLayerLabel;
		public AEGP_SetLayerLabelHandler AEGP_SetLayerLabel;

		public delegate int AEGP_AddLayerHandler(IntPtr item_to_addH, IntPtr into_compH, out IntPtr added_layerPH0);
		public delegate int AEGP_DeleteLayerHandler(IntPtr layerH);
		public delegate int AEGP_GetCompLayerByIndexHandler(IntPtr compH, int layer_indexL, out IntPtr layerPH);
		public delegate int AEGP_GetCompNumLayersHandler(IntPtr compH, out int num_layersPL);
		public delegate int AEGP_GetLayerCurrentTimeHandler(IntPtr layerH, AEGP_LTimeMode time_mode, out A_Time curr_timePT);
		public delegate int AEGP_GetLayerFlagsHandler(IntPtr layerH, out AEGP_LayerFlags layer_flagsP);
		public delegate int AEGP_GetLayerFromLayerIDHandler(IntPtr AEGP_CompH, int id, out IntPtr layerPH);
		public delegate int AEGP_GetLayerIndexHandler(IntPtr layerH, out int layer_indexPL);
		/// <summary>
		/// The label comes back through labelP as one byte.
		/// </summary>
		public delegate int AEGP_GetLayerLabelHandler(IntPtr layerH, out byte labelP);
		public delegate int AEGP_GetLayerNameHandler(int pluginID, IntPtr layerH, out IntPtr utf_layer_namePH0, out IntPtr utf_source_namePH0);
		public delegate int AEGP_GetLayerObjectTypeHandler(IntPtr layerH, out AEGP_ObjectType object_type);
		public delegate int AEGP_GetLayerParentCompHandler(IntPtr layerH, out IntPtr compPH);
		public delegate int AEGP_GetLayerParentHandler(IntPtr layerH, out IntPtr parent_layerPH);
		public delegate int AEGP_GetLayerSourceItemHandler(IntPtr layerH, out IntPtr source_itemPH);
		/// <summary>
		/// Uses the same three-field struct as version 6, filled as a whole.
		/// </summary>
		public delegate int AEGP_GetLayerTransferModeHandler(IntPtr layerH, out AEGP_LayerTransferMode transfer_modeP);
		public delegate int AEGP_IsAddLayerValidHandler(IntPtr item_to_addH, IntPtr into_compH, out bool validPB);
		public delegate int AEGP_IsLayer2DHandler(IntPtr layerH, out bool is_2DPB);
		public delegate int AEGP_IsLayer3DHandler(IntPtr layerH, out bool is_3DPB);
		public delegate int AEGP_SetLayerFlagHandler(IntPtr layerH, AEGP_LayerFlags single_flag, bool valueB);
		public delegate int AEGP_SetLayerInPointAndDurationHandler(IntPtr layerH, AEGP_LTimeMode time_mode, ref A_Time in_pointPT, ref A_Time durationPT);
		/// <summary>
		/// Takes the label by value as one byte.
		/// </summary>
		public delegate int AEGP_SetLayerLabelHandler(IntPtr layerH, byte label);
		public delegate int AEGP_SetLayerNameHandler(IntPtr aegp_layerH, [MarshalAs(UnmanagedType.LPWStr)] string new_nameZ);
		public delegate int AEGP_SetLayerParentHandler(IntPtr layerH, IntPtr parent_layerH0);
		/// <summary>
		/// The transfer struct goes by reference, so native code reads it through a pointer.
		/// </summary>
		public delegate int AEGP_SetLayerTransferModeHandler(IntPtr layerH, ref AEGP_LayerTransferMode transfer_modeP);
	}
}
