/*
 * Describes, as two .NET structs, the function tables a host exposes for reading and editing
 * keyframes on a stream. Each delegate field stands for one host entry point, and each returns an
 * Int32 status. The struct is laid out in declaration order, so the order of its fields must match
 * the host's table. AEGP_KeyframeSuite3 passes values as AEGP_StreamValue, and AEGP_KeyframeSuite4
 * passes them as AEGP_StreamValue2. Batch keyframe creation passes one handle through four calls:
 * StartAddKeyframes creates it, AddKeyframes and SetAddKeyframe use it, and EndAddKeyframes
 * receives it last.
 */
using System;

namespace Adobe.AfterFX
{
    /// <summary>"AEGP_KeyframeSuite_" specifies the type of suite function table created
    /// by AfterEffects for this suite. Clients first obtain a pointer to the table
    /// (by calling AEGPSuiteHandler.AcquireSuite() in files from the /sdk/Headers/ folder)
    /// then access the functions through this structure.
    /// </summary>
    public struct AEGP_KeyframeSuite3
    {
        /// <summary>
        /// A struct is laid out in declaration order, so each field here takes the next slot of the
        /// table. Adding, removing or reordering a field, including an IntPtr placeholder, shifts
        /// every later field onto the wrong host function.
        /// </summary>
        public AEGP_GetStreamNumKFsHandler AEGP_GetStreamNumKFs;
        public delegate Int32 AEGP_GetStreamNumKFsHandler(IntPtr streamH, out Int32 num_kfsPL);

        public AEGP_GetKeyframeTimeHandler AEGP_GetKeyframeTime;
        /// <summary>
        /// key_index selects the keyframe, and time_mode sets whether timePT comes back in layer
        /// time or composition time.
        /// </summary>
        public delegate Int32 AEGP_GetKeyframeTimeHandler(IntPtr streamH, Int32 key_index, AEGP_LTimeMode time_mode, out A_Time timePT);

        public AEGP_InsertKeyframeHandler AEGP_InsertKeyframe;
        /// <summary>
        /// The index returned through key_indexP is where the new keyframe landed, and the later
        /// value, flag and interpolation calls take that index.
        /// </summary>
        public delegate Int32 AEGP_InsertKeyframeHandler(IntPtr streamH, AEGP_LTimeMode time_mode, ref A_Time timePT, out Int32 key_indexP);

        public AEGP_DeleteKeyframeHandler AEGP_DeleteKeyframe;
        public delegate Int32 AEGP_DeleteKeyframeHandler(IntPtr streamH, Int32 akPH);

        public AEGP_GetNewKeyframeValueHandler AEGP_GetNewKeyframeValue;
        /// <summary>
        /// Fills an AEGP_StreamValue; Suite4 declares the same call with AEGP_StreamValue2, so a
        /// value from one suite does not fit the other.
        /// </summary>
        public delegate Int32 AEGP_GetNewKeyframeValueHandler(Int32 aegp_plugin_id, IntPtr streamH, Int32 key_index, out AEGP_StreamValue valueP);

        public AEGP_SetKeyframeValueHandler AEGP_SetKeyframeValue;
        public delegate Int32 AEGP_SetKeyframeValueHandler(IntPtr streamH, Int32 key_index, ref AEGP_StreamValue valueP);

        /// <summary>
        /// These IntPtr fields only hold their slots in the table; they have no delegate type, so
        /// they cannot be called as declared.
        /// </summary>
        public IntPtr AEGP_GetStreamValueDimensionality;
        public IntPtr AEGP_GetStreamTemporalDimensionality;
        public IntPtr AEGP_GetNewKeyframeSpatialTangents;
        public IntPtr AEGP_SetKeyframeSpatialTangents;
        public IntPtr AEGP_GetKeyframeTemporalEase;
        public IntPtr AEGP_SetKeyframeTemporalEase;
        public AEGP_GetKeyframeFlagsHandler AEGP_GetKeyframeFlags;
        /// <summary>
        /// The result is a [Flags] value, so several bits can be set at once; test each one with a
        /// mask.
        /// </summary>
        public delegate Int32 AEGP_GetKeyframeFlagsHandler(IntPtr streamH, Int32 key_index, out AEGP_KeyframeFlags flagsP);
        public AEGP_SetKeyframeFlagHandler AEGP_SetKeyframeFlag;
        /// <summary>
        /// Takes a flag value and a Boolean for on or off, so each change needs its own call.
        /// </summary>
        public delegate Int32 AEGP_SetKeyframeFlagHandler(IntPtr streamH, Int32 key_index, AEGP_KeyframeFlags flag, Boolean true_falseB);
        public AEGP_GetKeyframeInterpolationHandler AEGP_GetKeyframeInterpolation;
        /// <summary>
        /// The in and out interpolation types are reported separately, one for each side of the
        /// keyframe.
        /// </summary>
        public delegate Int32 AEGP_GetKeyframeInterpolationHandler(IntPtr streamH, Int32 key_index, out AEGP_KeyframeInterpolationType in_interpP0, out AEGP_KeyframeInterpolationType out_interpP0);
        public AEGP_SetKeyframeInterpolationHandler AEGP_SetKeyframeInterpolation;
        public delegate Int32 AEGP_SetKeyframeInterpolationHandler(IntPtr streamH, Int32 key_index, AEGP_KeyframeInterpolationType in_interp, AEGP_KeyframeInterpolationType out_interp);

        public AEGP_StartAddKeyframesHandler AEGP_StartAddKeyframes;
        public delegate Int32 AEGP_StartAddKeyframesHandler(IntPtr streamH, out IntPtr akPH);

        public AEGP_AddKeyframesHandler AEGP_AddKeyframes;
        /// <summary>
        /// The index returned here, not a time, is what SetAddKeyframe expects for the same
        /// keyframe.
        /// </summary>
        public delegate Int32 AEGP_AddKeyframesHandler(IntPtr akH, AEGP_LTimeMode time_mode, ref A_Time timePT, out Int32 key_indexPL);

        public AEGP_SetAddKeyframeHandler AEGP_SetAddKeyframe;
        public delegate Int32 AEGP_SetAddKeyframeHandler(IntPtr akH, Int32 key_indexL, ref AEGP_StreamValue valueP);

        public AEGP_EndAddKeyframesHandler AEGP_EndAddKeyframes;
        public delegate Int32 AEGP_EndAddKeyframesHandler(Boolean addB, IntPtr akH);
    }

    /// <summary>"AEGP_KeyframeSuite_" specifies the type of suite function table created
    /// by AfterEffects for this suite. Clients first obtain a pointer to the table
    /// (by calling AEGPSuiteHandler.AcquireSuite() in files from the /sdk/Headers/ folder)
    /// then access the functions through this structure.
    /// </summary>
    public struct AEGP_KeyframeSuite4
    {
        /// <summary>
        /// The leading order matches Suite3 so that the same slot positions line up.
        /// </summary>
        public AEGP_GetStreamNumKFsHandler AEGP_GetStreamNumKFs;
        public delegate Int32 AEGP_GetStreamNumKFsHandler(IntPtr streamH, out Int32 num_kfsPL);

        public AEGP_GetKeyframeTimeHandler AEGP_GetKeyframeTime;
        public delegate Int32 AEGP_GetKeyframeTimeHandler(IntPtr streamH, Int32 key_index, AEGP_LTimeMode time_mode, out A_Time timePT);

        public AEGP_InsertKeyframeHandler AEGP_InsertKeyframe;
        public delegate Int32 AEGP_InsertKeyframeHandler(IntPtr streamH, AEGP_LTimeMode time_mode, ref A_Time timePT, out Int32 key_indexP);

        public AEGP_DeleteKeyframeHandler AEGP_DeleteKeyframe;
        public delegate Int32 AEGP_DeleteKeyframeHandler(IntPtr streamH, Int32 akPH);

        public AEGP_GetNewKeyframeValueHandler AEGP_GetNewKeyframeValue;
        public delegate Int32 AEGP_GetNewKeyframeValueHandler(Int32 aegp_plugin_id, IntPtr streamH, Int32 key_index, out AEGP_StreamValue2 valueP);

        public AEGP_SetKeyframeValueHandler AEGP_SetKeyframeValue;
        public delegate Int32 AEGP_SetKeyframeValueHandler(IntPtr streamH, Int32 key_index, ref AEGP_StreamValue2 valueP);

        public IntPtr AEGP_GetStreamValueDimensionality;
        public IntPtr AEGP_GetStreamTemporalDimensionality;
        public IntPtr AEGP_GetNewKeyframeSpatialTangents;
        public IntPtr AEGP_SetKeyframeSpatialTangents;
        public IntPtr AEGP_GetKeyframeTemporalEase;
        public IntPtr AEGP_SetKeyframeTemporalEase;
        /// <summary>
        /// Unlike Suite3, the flag and interpolation entries here are raw pointers, so they can't
        /// be called through this struct as declared.
        /// </summary>
        public IntPtr AEGP_GetKeyframeFlags;
        public IntPtr AEGP_SetKeyframeFlag;
        public IntPtr AEGP_GetKeyframeInterpolation;
        public IntPtr AEGP_SetKeyframeInterpolation;

        public AEGP_StartAddKeyframesHandler AEGP_StartAddKeyframes;
        public delegate Int32 AEGP_StartAddKeyframesHandler(IntPtr streamH, out IntPtr akPH);

        public AEGP_AddKeyframesHandler AEGP_AddKeyframes;
        public delegate Int32 AEGP_AddKeyframesHandler(IntPtr akH, AEGP_LTimeMode time_mode, ref A_Time timePT, out Int32 key_indexPL);

        public AEGP_SetAddKeyframeHandler AEGP_SetAddKeyframe;
        public delegate Int32 AEGP_SetAddKeyframeHandler(IntPtr akH, Int32 key_indexL, ref AEGP_StreamValue2 valueP);

        public AEGP_EndAddKeyframesHandler AEGP_EndAddKeyframes;
        /// <summary>
        /// The Boolean comes before the handle, and delegates marshal their arguments by position,
        /// so keep this order.
        /// </summary>
        public delegate Int32 AEGP_EndAddKeyframesHandler(Boolean addB, IntPtr akH);
    }
}
