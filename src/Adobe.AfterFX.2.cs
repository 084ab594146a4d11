/*
 * Declares managed mirrors of native plug-in structures, enums and function tables, whose field
 * order and sizes must match native memory byte for byte. The suite and function-block structs are
 * tables of function pointers. Delegate-typed slots become callable delegates when the struct is
 * marshaled from native memory. IntPtr slots stay raw pointers that still occupy their place in
 * the table. The handler delegates return a plain int, and the A_Err and AEIO_Err enums give names
 * to int codes. Several types come in numbered variants that differ in slot order, parameter width
 * or string encoding, so a variant must match the table it is laid over.
 */
namespace Adobe.AfterFX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// A 32-byte union in which every field starts at offset 0, so writing one member overwrites
    /// the bytes of all the others. Size=0x20 fixes the size no matter which member is stored. For
    /// example, writing two_d fills bytes 0 to 15 and leaves bytes 16 to 31 untouched.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x20)]
    public struct AEGP_StreamVal
    {
        [FieldOffset(0)]
        public AEGP_FourDVal four_d;
        [FieldOffset(0)]
        public AEGP_ThreeDVal three_d;
        [FieldOffset(0)]
        public AEGP_TwoDVal two_d;
        /// <summary>
        /// Reading one_d after storing layer_id reinterprets the int's four bytes plus four
        /// leftover bytes as a double, so read only the member that was last written.
        /// </summary>
        [FieldOffset(0)]
        public double one_d;
        [FieldOffset(0)]
        public AEGP_ColorVal color;
        /// <summary>
        /// The IntPtr members are pointer-sized, 4 or 8 bytes depending on process bitness, while
        /// layer_id and mask_id always take 4 bytes; all of them share offset 0.
        /// </summary>
        [FieldOffset(0)]
        public IntPtr arbH;
        [FieldOffset(0)]
        public IntPtr markerH;
        [FieldOffset(0)]
        public int layer_id;
        [FieldOffset(0)]
        public int mask_id;
        [FieldOffset(0)]
        public IntPtr mask;
        [FieldOffset(0)]
        public IntPtr text_documentH;
    }

    /// <summary>
    /// The same 32-byte union as AEGP_StreamVal, except that one_d is an AEGP_OneDVal rather than a
    /// bare double and the marker slot is named markerP. Pair it with AEGP_StreamValue2, not with
    /// the first variant.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x20)]
    public struct AEGP_StreamVal2
    {
        [FieldOffset(0)]
        public AEGP_FourDVal four_d;
        [FieldOffset(0)]
        public AEGP_ThreeDVal three_d;
        [FieldOffset(0)]
        public AEGP_TwoDVal two_d;
        [FieldOffset(0)]
        public AEGP_OneDVal one_d;
        [FieldOffset(0)]
        public AEGP_ColorVal color;
        [FieldOffset(0)]
        public IntPtr arbH;
        [FieldOffset(0)]
        public IntPtr markerP;
        [FieldOffset(0)]
        public int layer_id;
        [FieldOffset(0)]
        public int mask_id;
        [FieldOffset(0)]
        public IntPtr mask;
        [FieldOffset(0)]
        public IntPtr text_documentH;
    }

    // Types
    public struct AEGP_StreamValue
    {
        /// <summary>
        /// Field order is part of the native layout: the handle precedes the union, so swapping the
        /// two fields would shift val and misread every member.
        /// </summary>
        public IntPtr streamH;
        public AEGP_StreamVal val;
    }

    public struct AEGP_StreamValue2
    {
        /// <summary>
        /// Holds the AEGP_StreamVal2 union; the struct keeps the same size as AEGP_StreamValue, but
        /// one_d is typed differently.
        /// </summary>
        public IntPtr streamH;
        public AEGP_StreamVal2 val;
    }

    /// <summary>
    /// A two-slot table in which both slots are delegates, so marshaling it from native memory
    /// yields directly callable members in the order GetNewText, then SetText.
    /// </summary>
    public struct AEGP_TextDocumentSuite1
    {
        public AEGP_GetNewTextHandler AEGP_GetNewText;
        public AEGP_SetTextHandler AEGP_SetText;

        /// <summary>
        /// The text comes back as a raw pointer in unicodePH rather than as a string, so the caller
        /// has to read it out of native memory itself.
        /// </summary>
        public delegate int AEGP_GetNewTextHandler(int aegp_plugin_id, IntPtr text_documentH, out IntPtr unicodePH);
        /// <summary>
        /// The string is marshaled as a null-terminated UTF-16 buffer, and lengthL is passed
        /// alongside it unchanged, so the caller supplies a count that agrees with the string.
        /// </summary>
        public delegate int AEGP_SetTextHandler(IntPtr text_documentH, [MarshalAs(UnmanagedType.LPWStr)] string unicodeP, int lengthL);
    }

    /// <summary>
    /// Three doubles, 24 bytes, so it fits inside the 32-byte stream-value unions.
    /// </summary>
    public struct AEGP_ThreeDVal
    {
        public double x;
        public double y;
        public double z;
    }

    /// <summary>
    /// The implicit values run 0 to 4 in declaration order, so reordering members changes the int
    /// that crosses to native code.
    /// </summary>
    public enum AEGP_TrackMatte
    {
        AEGP_TrackMatte_NO_TRACK_MATTE,
        AEGP_TrackMatte_ALPHA,
        AEGP_TrackMatte_NOT_ALPHA,
        AEGP_TrackMatte_LUMA,
        AEGP_TrackMatte_NOT_LUMA
    }

    /// <summary>
    /// The bits combine, so 3 means both flags are set.
    /// </summary>
    [Flags]
    public enum AEGP_TransferFlags
    {
        AEGP_TransferFlag_PRESERVE_ALPHA = 1,
        AEGP_TransferFlag_RANDOMIZE_DISSOLVE = 2
    }

    /// <summary>
    /// Two doubles, 16 bytes.
    /// </summary>
    public struct AEGP_TwoDVal
    {
        public double x;
        public double y;
    }

    /// <summary>
    /// The slot order must equal the native table's. Delegate slots become callable when the struct
    /// is read with Marshal.PtrToStructure. IntPtr slots stay raw and need
    /// Marshal.GetDelegateForFunctionPointer with a matching delegate before use. Inserting or
    /// removing any field shifts every later slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AEGP_UtilitySuite3
    {
        public AEGP_ReportInfoHandler AEGP_ReportInfo;
        public IntPtr AEGP_GetDriverPluginInitFuncVersion;
        public IntPtr AEGP_GetDriverImplementationVersion;
        public IntPtr AEGP_StartQuietErrors;
        public IntPtr AEGP_EndQuietErrors;
        /// <summary>
        /// The undo-group slots are raw pointers in this variant; AEGP_UtilitySuite5 gives them
        /// delegate types.
        /// </summary>
        public IntPtr AEGP_StartUndoGroup;
        public IntPtr AEGP_EndUndoGroup;
        public AEGP_RegisterWithAEGPHandler AEGP_RegisterWithAEGP;
        public AEGP_GetMainHWNDHandler AEGP_GetMainHWND;
        public AEGP_ShowHideAllFloatersHandler AEGP_ShowHideAllFloaters;
        public AEGP_PaintPalGetForeColorHandler AEGP_PaintPalGetForeColor;
        public AEGP_AEGP_PaintPalGetBackColorHandler AEGP_PaintPalGetBackColor;
        public IntPtr AEGP_PaintPalSetForeColor;
        public IntPtr AEGP_PaintPalSetBackColor;
        public AEGP_AEGP_CharPalGetFillColorHandler AEGP_CharPalGetFillColor;
        public IntPtr AEGP_CharPalGetStrokeColor;
        public IntPtr AEGP_CharPalSetFillColor;
        public IntPtr AEGP_CharPalSetStrokeColor;
        public IntPtr AEGP_CharPalIsFillColorUIFrontmost;
        public IntPtr AEGP_ConvertFpLongToHSFRatio;
        public IntPtr AEGP_ConvertHSFRatioToFpLong;
        public IntPtr AEGP_CauseIdleRoutinesToBeCalled;
        public IntPtr AEGP_GetSuppressInteractiveUI;
        public IntPtr AEGP_WriteToOSConsole;
        public IntPtr AEGP_WriteToDebugLog;

        /// <summary>
        /// Both results arrive through out parameters. By default the bool is marshaled as a 4-byte
        /// Win32 BOOL, not as one byte.
        /// </summary>
        public delegate int AEGP_AEGP_CharPalGetFillColorHandler(out bool is_fill_color_definedPB, out AEGP_ColorVal fill_colorP);
        public delegate int AEGP_AEGP_PaintPalGetBackColorHandler(out AEGP_ColorVal back_colorP);
        public delegate int AEGP_GetMainHWNDHandler(out IntPtr main_hwnd);
        public delegate int AEGP_PaintPalGetForeColorHandler(out AEGP_ColorVal fore_colorP);
        /// <summary>
        /// The strings in these delegates carry no MarshalAs attribute, so they are marshaled as
        /// null-terminated buffers in the default ANSI character set.
        /// </summary>
        public delegate int AEGP_RegisterWithAEGPHandler(IntPtr global_refcon, string plugin_nameZ, out int plugin_id);
        public delegate int AEGP_ReportInfoHandler(int aegp_plugin_id, string info_stringZ);
        public delegate int AEGP_ShowHideAllFloatersHandler(bool include_tool_palB);
    }

    /// <summary>
    /// A later table variant. A AEGP_GetLastErrorMessage slot sits after AEGP_EndQuietErrors, so
    /// from AEGP_StartUndoGroup onward every slot is one position later than in AEGP_UtilitySuite3.
    /// Five further slots are appended at the end, making 31 instead of 25. Reading a native table
    /// with the wrong variant calls the wrong functions.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AEGP_UtilitySuite5
    {
        public AEGP_ReportInfoHandler AEGP_ReportInfo;
        public IntPtr AEGP_GetDriverPluginInitFuncVersion;
        public IntPtr AEGP_GetDriverImplementationVersion;
        public IntPtr AEGP_StartQuietErrors;
        public IntPtr AEGP_EndQuietErrors;
        public IntPtr AEGP_GetLastErrorMessage;
        /// <summary>
        /// The undo pair is typed in this variant: the start call takes a name string and the end
        /// call takes no arguments.
        /// </summary>
        public AEGP_StartUndoGroupHandler AEGP_StartUndoGroup;
        public AEGP_EndUndoGroupHandler AEGP_EndUndoGroup;
        public AEGP_RegisterWithAEGPHandler AEGP_RegisterWithAEGP;
        public AEGP_GetMainHWNDHandler AEGP_GetMainHWND;
        public AEGP_ShowHideAllFloatersHandler AEGP_ShowHideAllFloaters;
        public AEGP_PaintPalGetForeColorHandler AEGP_PaintPalGetForeColor;
        public AEGP_PaintPalGetBackColorHandler AEGP_PaintPalGetBackColor;
        public IntPtr AEGP_PaintPalSetForeColor;
        public IntPtr AEGP_PaintPalSetBackColor;
        public AEGP_CharPalGetFillColorHandler AEGP_CharPalGetFillColor;
        public IntPtr AEGP_CharPalGetStrokeColor;
        public IntPtr AEGP_CharPalSetFillColor;
        public IntPtr AEGP_CharPalSetStrokeColor;
        public IntPtr AEGP_CharPalIsFillColorUIFrontmost;
        public IntPtr AEGP_ConvertFpLongToHSFRatio;
        public IntPtr AEGP_ConvertHSFRatioToFpLong;
        public IntPtr AEGP_CauseIdleRoutinesToBeCalled;
        public IntPtr AEGP_GetSuppressInteractiveUI;
        public IntPtr AEGP_WriteToOSConsole;
        public IntPtr AEGP_WriteToDebugLog;
        /// <summary>
        /// AEGP_IsScriptingAvailable reports its answer through a 4-byte BOOL out parameter.
        /// </summary>
        public AEGP_IsScriptingAvailableHandler AEGP_IsScriptingAvailable;
        public AEGP_ExecuteScriptHandler AEGP_ExecuteScript;
        public IntPtr AEGP_HostIsActivated;
        public IntPtr AEGP_GetPluginPlatformRef;
        public IntPtr AEGP_UpdateFontList;

        public delegate int AEGP_CharPalGetFillColorHandler(out bool is_fill_color_definedPB, out AEGP_ColorVal fill_colorP);

        public delegate int AEGP_EndUndoGroupHandler();

        /// <summary>
        /// inScriptZ is marshaled as ANSI by default, and platform_encodingB is passed as a 4-byte
        /// BOOL. The two out values are raw handles, not strings, so their text has to be read from
        /// native memory separately.
        /// </summary>
        public delegate int AEGP_ExecuteScriptHandler(int inPlugin_id, string inScriptZ, bool platform_encodingB, out IntPtr outResultPH0, out IntPtr outErrorStringPH0);

        public delegate int AEGP_GetMainHWNDHandler(out IntPtr main_hwnd);

        public delegate int AEGP_IsScriptingAvailableHandler(out bool outAvailablePB);

        public delegate int AEGP_PaintPalGetBackColorHandler(out AEGP_ColorVal back_colorP);

        public delegate int AEGP_PaintPalGetForeColorHandler(out AEGP_ColorVal fore_colorP);

        public delegate int AEGP_RegisterWithAEGPHandler(IntPtr global_refcon, string plugin_nameZ, out int plugin_id);

        public delegate int AEGP_ReportInfoHandler(int aegp_plugin_id, string info_stringZ);

        public delegate int AEGP_ShowHideAllFloatersHandler(bool include_tool_palB);

        /// <summary>
        /// undo_nameZ is marshaled as an ANSI string because no MarshalAs is given.
        /// </summary>
        public delegate int AEGP_StartUndoGroupHandler(string undo_nameZ);
    }

    /// <summary>
    /// The values run 0 to 11 in declaration order with no explicit numbers, so the member order
    /// must stay as it is.
    /// </summary>
    public enum AEGP_WindowType
    {
        AEGP_WindType_NONE,
        AEGP_WindType_PROJECT,
        AEGP_WindType_COMP,
        AEGP_WindType_TIME_LAYOUT,
        AEGP_WindType_LAYER,
        AEGP_WindType_FOOTAGE,
        AEGP_WindType_RENDER_QUEUE,
        AEGP_WindType_QT,
        AEGP_WindType_DIALOG,
        AEGP_WindType_FLOWCHART,
        AEGP_WindType_EFFECT,
        AEGP_WindType_OTHER
    }

    /// <summary>
    /// 12 bytes: a 4-byte inline extension array followed by two ints. The array must hold at least
    /// 4 elements when written to native memory, or marshaling throws, and only the first 4 are
    /// copied.
    /// </summary>
    public struct AEIO_AuxExt
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] extension;
        public int type;
        public int creator;
    }

    /// <summary>
    /// Only -1 is named; any other int can still be stored in an AEIO_Creator field by casting,
    /// since enum values are not range-checked.
    /// </summary>
    public enum AEIO_Creator
    {
        AEIO_ANY_CREATOR = -1
    }

    /// <summary>
    /// The codes occupy one consecutive block, 9985 through 9999. Because the handlers return a
    /// plain int, cast an enum value to int to return it.
    /// </summary>
    public enum AEIO_Err
    {
        AEIO_Err_UNSUPPORTED_CALLBACK = 9985,
        AEIO_Err_UNIMPLEMENTED = 9986,
        AEIO_Err_UNSUPPORTED_FILETYPE = 9987,
        AEIO_Err_INAPPROPRIATE_ACTION = 9988,
        AEIO_Err_BAD_BMWORLD = 9989,
        AEIO_Err_INCONSISTENT_PARAMETERS = 9990,
        AEIO_Err_INVALID_TIME = 9991,
        AEIO_Err_USE_DFLT_CALLBACK = 9992,
        AEIO_Err_USER_CANCEL = 9993,
        AEIO_Err_DISK_FULL = 9994,
        AEIO_Err_INITIALIZE_FAILED = 9995,
        AEIO_Err_BAD_FILENAME = 9996,
        AEIO_Err_PARSING = 9997,
        AEIO_Err_NOT_SEQUENCE = 9998,
        AEIO_Err_USE_DFLT_GETSIZES_FREESPACE = 9999
    }

    /// <summary>
    /// Exactly 4 bytes: a leading pad byte followed by three extension bytes starting at
    /// extension0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=4)]
    public struct AEIO_FileExt
    {
        public byte pad;
        public byte extension0;
        public byte extension1;
        public byte extension2;
    }

    /// <summary>
    /// An 8-byte union: mac covers all 8 bytes, while ext and scrap cover only the first 4. Writing
    /// ext therefore replaces the bytes of mac.type and leaves mac.creator as it was. For example,
    /// if mac.creator is set to AEIO_ANY_CREATOR and ext is then written, creator still reads -1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct AEIO_FileKind
    {
        [FieldOffset(0)]
        public PFILE_FileKind mac;
        [FieldOffset(0)]
        public AEIO_FileExt ext;
        [FieldOffset(0)]
        public int scrap;
    }

    /// <summary>
    /// A table of 49 entry points whose slot order must match the native block; each delegate-typed
    /// slot is marshaled to a function pointer. Such a pointer stays valid only while the delegate
    /// object is reachable from managed code, so the delegates must stay referenced for as long as
    /// native code can call them.
    /// </summary>
    public struct AEIO_FunctionBlock3
    {
        public AEIO_InitInSpecFromFileHandler AEIO_InitInSpecFromFile;
        public AEIO_InitInSpecInteractiveeHandler AEIO_InitInSpecInteractive;
        public AEIO_DisposeInSpecHandler AEIO_DisposeInSpec;
        public IntPtr AEIO_FlattenOptions;
        public IntPtr AEIO_InflateOptions;
        public AEIO_SynchInSpecHandler AEIO_SynchInSpec;
        public IntPtr AEIO_GetActiveExtent;
        public AEIO_GetInSpecInfoHandler AEIO_GetInSpecInfo;
        public IntPtr AEIO_DrawSparseFrame;
        public IntPtr AEIO_GetDimensions;
        public IntPtr AEIO_GetDuration;
        public IntPtr AEIO_GetTime;
        public IntPtr AEIO_GetSound;
        public IntPtr AEIO_InqNextFrameTime;
        public IntPtr AEIO_InitOutputSpec;
        public IntPtr AEIO_GetFlatOutputOptions;
        public IntPtr AEIO_DisposeOutputOptions;
        public IntPtr AEIO_UserOptionsDialog;
        public IntPtr AEIO_GetOutputInfo;
        public IntPtr AEIO_OutputInfoChanged;
        public IntPtr AEIO_SetOutputFile;
        public IntPtr AEIO_StartAdding;
        public IntPtr AEIO_AddFrame;
        public IntPtr AEIO_EndAdding;
        public IntPtr AEIO_OutputFrame;
        public IntPtr AEIO_WriteLabels;
        public IntPtr AEIO_GetSizes;
        public IntPtr AEIO_Flush;
        public IntPtr AEIO_AddSoundChunk;
        public AEIO_IdleHandler AEIO_Idle;
        public IntPtr AEIO_GetDepths;
        public IntPtr AEIO_GetOutputSuffix;
        public IntPtr AEIO_SeqOptionsDlg;
        public IntPtr AEIO_GetNumAuxChannels;
        public IntPtr AEIO_GetAuxChannelDesc;
        public IntPtr AEIO_DrawAuxChannel;
        public IntPtr AEIO_FreeAuxChannel;
        public IntPtr AEIO_NumAuxFiles;
        public IntPtr AEIO_GetNthAuxFileSpec;
        public IntPtr AEIO_CloseSourceFiles;
        public IntPtr AEIO_CountUserData;
        public IntPtr AEIO_SetUserData;
        public IntPtr AEIO_GetUserData;
        public IntPtr AEIO_AddMarker;
        public AEIO_VerifyFileImportableHandler AEIO_VerifyFileImportable;
        public IntPtr AEIO_UserAudioOptionsDialog;
        public IntPtr AEIO_AddMarker2;
        public IntPtr AEIO_AddMarker3;
        public AEIO_GetMimeTypeHandler AEIO_GetMimeType;

        /// <summary>
        /// Each delegate in this block states Cdecl, so its generated function pointer uses the
        /// cdecl convention regardless of the platform default.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_DisposeInSpecHandler(IntPtr basic_dataP, IntPtr inH);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_GetInSpecInfoHandler(IntPtr basic_dataP, IntPtr inH, IntPtr verbiageP);

        /// <summary>
        /// mime_type_sizeL gives the capacity of the caller's buffer behind mime_typeZ, which the
        /// module fills with its MIME type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_GetMimeTypeHandler(IntPtr basic_dataP, IntPtr outH, int mime_type_sizeL, StringBuilder mime_typeZ);

        /// <summary>
        /// sig is a 4-byte int here but an IntPtr in AEIO_FunctionBlock4, so the two blocks differ
        /// in parameter width in 64-bit processes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_IdleHandler(IntPtr basic_dataP, int sig, IntPtr idle_flags0);

        /// <summary>
        /// file_pathZ has no MarshalAs, so the path arrives as an ANSI string; AEIO_FunctionBlock4
        /// declares it as UTF-16 instead.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_InitInSpecFromFileHandler(IntPtr basic_dataP, string file_pathZ, IntPtr inH);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_InitInSpecInteractiveeHandler(IntPtr basic_dataP, IntPtr inH);

        /// <summary>
        /// changed0 is passed by reference as a 4-byte BOOL, so the handler can both read and
        /// overwrite the caller's value.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_SynchInSpecHandler(IntPtr basic_dataP, IntPtr inH, ref bool changed0);

        /// <summary>
        /// The path uses the same ANSI marshaling as the file-init handler, and importablePB is a
        /// by-reference 4-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int AEIO_VerifyFileImportableHandler(IntPtr basic_dataP, int sig, string file_pathZ, ref bool importablePB);
    }

    /// <summary>
    /// The same 49 slots in the same order as AEIO_FunctionBlock3; the differences lie in the
    /// handler signatures below. Delegates stored here must likewise stay referenced while native
    /// code holds their pointers.
    /// </summary>
    public struct AEIO_FunctionBlock4
    {
        public AEIO_InitInSpecFromFileHandler AEIO_InitInSpecFromFile;
        public AEIO_InitInSpecInteractiveeHandler AEIO_InitInSpecInteractive;
        public AEIO_DisposeInSpecHandler AEIO_DisposeInSpec;
        public IntPtr AEIO_FlattenOptions;
        public IntPtr AEIO_InflateOptions;
        public AEIO_SynchInSpecHandler AEIO_SynchInSpec;
        public IntPtr AEIO_GetActiveExtent;
        public AEIO_GetInSpecInfoHandler AEIO_GetInSpecInfo;
        public IntPtr AEIO_DrawSparseFrame;
        public IntPtr AEIO_GetDimensions;
        public IntPtr AEIO_GetDuration;
        public IntPtr AEIO_GetTime;
        public IntPtr AEIO_GetSound;
        public IntPtr AEIO_InqNextFrameTime;
        public IntPtr AEIO_InitOutputSpec;
        public IntPtr AEIO_GetFlatOutputOptions;
        public IntPtr AEIO_DisposeOutputOptions;
        public IntPtr AEIO_UserOptionsDialog;
        public IntPtr AEIO_GetOutputInfo;
        public IntPtr AEIO_OutputInfoChanged;
        public IntPtr AEIO_SetOutputFile;
        public IntPtr AEIO_StartAdding;
        public IntPtr AEIO_AddFrame;
        public IntPtr AEIO_EndAdding;
        public IntPtr AEIO_OutputFrame;
        public IntPtr AEIO_WriteLabels;
        public IntPtr AEIO_GetSizes;
        public IntPtr AEIO_Flush;
        public IntPtr AEIO_AddSoundChunk;
        public AEIO_IdleHandler AEIO_Idle;
        public IntPtr AEIO_GetDepths;
        public IntPtr AEIO_GetOutputSuffix;
        public IntPtr AEIO_SeqOptionsDlg;
        public IntPtr AEIO_GetNumAuxChannels;
        public IntPtr AEIO_GetAuxChannelDesc;
        public IntPtr AEIO_DrawAuxChannel;
        public IntPtr AEIO_FreeAuxChannel;
        public IntPtr AEIO_NumAuxFiles;
        public IntPtr AEIO_GetNthAuxFileSpec;
        public IntPtr AEIO_CloseSourceFiles;
        public IntPtr AEIO_CountUserData;
        public IntPtr AEIO_SetUserData;
        public IntPtr AEIO_GetUserData;
        public IntPtr AEIO_AddMarker;
        public AEIO_VerifyFileImportableHandler AEIO_VerifyFileImportable;
        public IntPtr AEIO_UserAudioOptionsDialog;
        public IntPtr AEIO_AddMarker2;
        public IntPtr AEIO_AddMarker3;
        public AEIO_GetMimeTypeHandler AEIO_GetMimeType;
        
        /// <summary>
        /// No UnmanagedFunctionPointer attribute appears in this block, so these delegates use the
        /// platform default calling convention rather than cdecl. The two conventions differ only
        /// on 32-bit x86 Windows.
        /// </summary>
        public delegate int AEIO_DisposeInSpecHandler(IntPtr basic_dataP, IntPtr inH);

        public delegate int AEIO_GetInSpecInfoHandler(IntPtr basic_dataP, IntPtr inH, IntPtr verbiageP);

        public delegate int AEIO_GetMimeTypeHandler(IntPtr basic_dataP, IntPtr outH, int mime_type_sizeL, StringBuilder mime_typeZ);

        /// <summary>
        /// sig is pointer-sized here, 8 bytes in a 64-bit process, unlike the int in
        /// AEIO_FunctionBlock3.
        /// </summary>
        public delegate int AEIO_IdleHandler(IntPtr basic_dataP, IntPtr sig, IntPtr idle_flags0);

        /// <summary>
        /// The path is marshaled as null-terminated UTF-16, not as ANSI as in AEIO_FunctionBlock3.
        /// </summary>
        public delegate int AEIO_InitInSpecFromFileHandler(IntPtr basic_dataP, [MarshalAs(UnmanagedType.LPWStr)] string file_pathZ, IntPtr inH);

        public delegate int AEIO_InitInSpecInteractiveeHandler(IntPtr basic_dataP, IntPtr inH);

        public delegate int AEIO_SynchInSpecHandler(IntPtr basic_dataP, IntPtr inH, ref bool changed0);

        /// <summary>
        /// Combines this block's pointer-sized sig and UTF-16 path; importablePB is a by-reference
        /// 4-byte BOOL.
        /// </summary>
        public delegate int AEIO_VerifyFileImportableHandler(IntPtr basic_dataP, IntPtr sig, [MarshalAs(UnmanagedType.LPWStr)] string file_pathZ, ref bool importablePB);
    }

    /// <summary>
    /// Each member is a single bit, from bit 0 through bit 31, so values combine with |. For
    /// example, INPUT | FILE | STILL is 1 + 4 + 8 = 13, and AEIO_MFlag_NONE is 0 with no bits set.
    /// </summary>
    [Flags]
    public enum AEIO_ModuleFlags
    {
        AEIO_MFlag_NONE = 0,
        AEIO_MFlag_INPUT = 1,
        AEIO_MFlag_OUTPUT = 2,
        AEIO_MFlag_FILE = 4,
        AEIO_MFlag_STILL = 8,
        AEIO_MFlag_VIDEO = 0x10,
        AEIO_MFlag_AUDIO = 0x20,
        AEIO_MFlag_NO_TIME = 0x40,
        AEIO_MFlag_INTERACTIVE_GET = 0x80,
        AEIO_MFlag_INTERACTIVE_PUT = 0x100,
        AEIO_MFlag_CANT_CLIP = 0x200,
        AEIO_MFlag_MUST_INTERACT_PUT = 0x400,
        AEIO_MFlag_CANT_SOUND_INTERLEAVE = 0x800,
        AEIO_MFlag_CAN_ADD_FRAMES_NON_LINEAR = 0x1000,
        AEIO_MFlag_HOST_DEPTH_DIALOG = 0x2000,
        AEIO_MFlag_HOST_FRAME_START_DIALOG = 0x4000,
        AEIO_MFlag_RESERVED1 = 0x8000,
        AEIO_MFlag_NO_OPTIONS = 0x10000,
        AEIO_MFlag_RESERVED2 = 0x20000,
        AEIO_MFlag_RESERVED3 = 0x40000,
        AEIO_MFlag_NO_PIXELS = 0x80000,
        AEIO_MFlag_SEQUENCE_OPTIONS_OK = 0x100000,
        AEIO_MFlag_INPUT_OPTIONS = 0x200000,
        AEIO_MFlag_HSF_AWARE = 0x400000,
        AEIO_MFlag_HAS_LAYERS = 0x800000,
        AEIO_MFlag_SCRAP = 0x1000000,
        AEIO_MFlag_NO_UI = 0x2000000,
        AEIO_MFlag_SEQ_OPTIONS_DLG = 0x4000000,
        AEIO_MFlag_HAS_AUX_DATA = 0x8000000,
        AEIO_MFlag_HAS_META_DATA = 0x10000000,
        AEIO_MFlag_CAN_DO_MARKERS = 0x20000000,
        AEIO_MFlag_CAN_DRAW_DEEP = 0x40000000,
        /// <summary>
        /// Bit 31 is the sign bit of the int underlying this enum, so it equals int.MinValue and
        /// any flags value containing it reads as negative.
        /// </summary>
        AEIO_MFlag_RESERVED4 = -2147483648
    }

    /// <summary>
    /// Every field position matters in this sequential layout. The constants match the literal
    /// sizes in the MarshalAs attributes, but the attributes don't reference them, so changing one
    /// means changing the other by hand.
    /// </summary>
    public struct AEIO_ModuleInfo
    {
        public const int AEIO_MAX_MODULE_NAME_LEN = 0x1f;
        public const int AEIO_MAX_TYPES = 0x10;
        public const int AEIO_MAX_AUX_EXT = 0x10;
        public int sig;
        /// <summary>
        /// A 32-element inline buffer that the marshaler null-terminates, so at most 31 characters,
        /// AEIO_MAX_MODULE_NAME_LEN, survive; a longer name is truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
        public string name;
        public AEIO_ModuleFlags flags;
        public uint flags2;
        public int max_width;
        public int max_height;
        public short num_filetypes;
        public short num_extensions;
        public short num_clips;
        /// <summary>
        /// Follows three shorts so that the four shorts take 8 bytes before create_kind.
        /// </summary>
        public short pad;
        public PFILE_FileKind create_kind;
        public AEIO_FileExt create_ext;
        /// <summary>
        /// Must hold at least AEIO_MAX_TYPES (16) elements when marshaled to native memory, or
        /// marshaling throws. Each element is an 8-byte AEIO_FileKind, so the array takes 128 bytes
        /// inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x10)]
        public AEIO_FileKind[] read_kinds;
        public short num_aux_extensionsS;
        /// <summary>
        /// The same rule applies with AEIO_MAX_AUX_EXT: at least 16 AEIO_AuxExt values of 12 bytes
        /// each, 192 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x10)]
        public AEIO_AuxExt[] aux_ext;
    }

    /// <summary>
    /// Zero means no error, and 5 to 12 have no names, so a code in that range still converts to
    /// A_Err but prints as a number. The delegates here return int, so compare against
    /// (int)A_Err.A_Err_NONE.
    /// </summary>
    public enum A_Err
    {
        A_Err_NONE,
        A_Err_GENERIC,
        A_Err_STRUCT,
        A_Err_PARAMETER,
        A_Err_ALLOC,
        A_Err_MISSING_SUITE = 13
    }

    /// <summary>
    /// A double-precision point of 16 bytes; A_FloatPoint3 adds a z for 24 bytes.
    /// </summary>
    public struct A_FloatPoint
    {
        public double x;
        public double y;
    }

    public struct A_FloatPoint3
    {
        public double x;
        public double y;
        public double z;
    }

    public struct A_FloatPolar
    {
        public double radius;
        public double angle;
    }

    public struct A_FloatRect
    {
        public double left;
        public double top;
        public double right;
        public double bottom;
    }

    public struct A_LPoint
    {
        public int x;
        public int y;
    }

    public struct A_LRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// The short fields are ordered top, left, bottom, right, unlike A_LRect's left, top, right,
    /// bottom. Sequential layout follows declaration order, so conversions between the two must map
    /// fields by name, not by position.
    /// </summary>
    public struct A_LegacyRect
    {
        public short top;
        public short left;
        public short bottom;
        public short right;
    }

    /// <summary>
    /// Nine doubles inline, 72 bytes. The array must have at least 9 elements when marshaled to
    /// native memory.
    /// </summary>
    public struct A_Matrix3
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=9)]
        public double[] mat;
    }

    /// <summary>
    /// Sixteen doubles inline, 128 bytes, with the same minimum-length rule.
    /// </summary>
    public struct A_Matrix4
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x10)]
        public double[] mat;
    }

    /// <summary>
    /// Only num is signed, so a negative ratio carries its sign in num while den stays unsigned.
    /// </summary>
    public struct A_Ratio
    {
        public int num;
        public uint den;
    }

    /// <summary>
    /// value is signed and scale unsigned, so any negative sign belongs in value.
    /// </summary>
    public struct A_Time
    {
        public int value;
        public uint scale;
    }

    /// <summary>
    /// Exactly 8 bytes: a 4-byte type followed by the creator enum, whose underlying type is int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=8)]
    public struct PFILE_FileKind
    {
        public int type;
        public AEIO_Creator creator;
    }

    /// <summary>
    /// Every slot is a raw pointer. To call one, wrap it with Marshal.GetDelegateForFunctionPointer
    /// using a delegate whose signature matches the native function. The slot order must match the
    /// native table.
    /// </summary>
    public struct PF_ANSICallbacksSuite1
    {
        public IntPtr atan;
        public IntPtr atan2;
        public IntPtr ceil;
        public IntPtr cos;
        public IntPtr exp;
        public IntPtr fabs;
        public IntPtr floor;
        public IntPtr fmod;
        public IntPtr hypot;
        public IntPtr log;
        public IntPtr log10;
        public IntPtr pow;
        public IntPtr sin;
        public IntPtr sqrt;
        public IntPtr tan;
        public IntPtr sprintf;
        public IntPtr strcpy;
        public IntPtr asin;
        public IntPtr acos;
    }

    /// <summary>
    /// Eleven slots, of which only the first two are typed delegates; both return their results
    /// through out parameters.
    /// </summary>
    public struct PF_AppSuite3
    {
        public PF_AppGetBgColorHandler PF_AppGetBgColor;
        public PF_AppGetColorHandler PF_AppGetColor;
        public IntPtr PF_GetPersonalInfo;
        public IntPtr PF_GetFontStyleSheet;
        public IntPtr PF_SetCursor;
        public IntPtr PF_IsRenderEngine;
        public IntPtr PF_AppColorPickerDialog;
        public IntPtr PF_GetMouse;
        public IntPtr PF_ForceCustomUIUpdate;
        public IntPtr PF_ConvertLocalToGlobal;
        public IntPtr PF_GetColorAtGlobalPoint;

        public delegate int PF_AppGetBgColorHandler(out PF_App_Color bg_colorP);

        public delegate int PF_AppGetColorHandler(PF_App_ColorType color_type, out PF_App_Color app_colorP);
    }

    /// <summary>
    /// The same eleven slots as PF_AppSuite3 except the ninth, which is PF_InvalidateRect where
    /// PF_AppSuite3 has PF_ForceCustomUIUpdate. The two typed delegates keep the same signatures.
    /// </summary>
    public struct PF_AppSuite4
    {
        public PF_AppGetBgColorHandler PF_AppGetBgColor;
        public PF_AppGetColorHandler PF_AppGetColor;
        public IntPtr PF_GetPersonalInfo;
        public IntPtr PF_GetFontStyleSheet;
        public IntPtr PF_SetCursor;
        public IntPtr PF_IsRenderEngine;
        public IntPtr PF_AppColorPickerDialog;
        public IntPtr PF_GetMouse;
        public IntPtr PF_InvalidateRect;
        public IntPtr PF_ConvertLocalToGlobal;
        public IntPtr PF_GetColorAtGlobalPoint;

        public delegate int PF_AppGetBgColorHandler(out PF_App_Color bg_colorP);
        public delegate int PF_AppGetColorHandler(PF_App_ColorType color_type, out PF_App_Color app_colorP);
    }

    /// <summary>
    /// Three 16-bit channels, 6 bytes with no padding, filled through the out parameters of the
    /// app-suite delegates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PF_App_Color
    {
        public ushort red;
        public ushort green;
        public ushort blue;
    }
}
