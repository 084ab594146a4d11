using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Adobe.AfterFX
{
    /// <summary>Describes how footage is interpreted when it is imported.</summary>
    public enum AEGP_InterpretationStyle : int
    {
        /// <summary>
        /// Values 0 to 2 are passed to the host as a 4-byte int. Suite5's AEGP_NewFootage takes
        /// this where Suite4 takes a Boolean.
        /// </summary>
        AEGP_InterpretationStyle_NO_DIALOG_GUESS = 0,
        AEGP_InterpretationStyle_DIALOG_OK = 1,
        AEGP_InterpretationStyle_NO_DIALOG_NO_GUESS = 2,
    }

    /// <summary>"AEGP_FootageSuite2" specifies the type of suite function table created
    /// by AfterEffects for this suite. Clients first obtain a pointer to the table
    /// (by calling AEGPSuiteHandler.AcquireSuite() in files from the /sdk/Headers/ folder)
    /// then access the functions through this structure.
    /// </summary>
    public struct AEGP_FootageSuite4
    {
        /// <summary>Returns the main underlying file of a FootageItem. 
        /// <remarks>See also:
        /// AEGP_GetProxyFootageFromItem: Returns the proxy underlying file of a FootageItem.
        /// AEGP_ReplaceItemMainFootage: Given a FootageItem and a list of filepaths, replaces the main footage with the specified paths. 
        /// </remarks>
        /// </summary>
        public AEGP_GetMainFootageFromItemHandle AEGP_GetMainFootageFromItem;
        /// <summary>
        /// Field order must match the host's function table slot for slot, because the table is
        /// read as one block of pointers. Moving, adding or removing a field shifts every later
        /// entry onto the wrong native function.
        /// </summary>
        public delegate Int32 AEGP_GetMainFootageFromItemHandle(IntPtr itemH, out IntPtr footagePH);

        /// <summary>Returns the proxy underlying file of a FootageItem.
        /// <remarks>See also:
        /// AEGP_GetMainFootageFromItem: Returns the main underlying file of a FootageItem.
        /// AEGP_SetItemProxyFootage: Sets the proxy footage of an item.</remarks>
        /// </summary>
        public AEGP_GetProxyFootageFromItemHandle AEGP_GetProxyFootageFromItem;
        public delegate Int32 AEGP_GetProxyFootageFromItemHandle(IntPtr itemH, out IntPtr proxy_footagePH);

        /// <summary>Given a Footage object, returns the number of layers and number of channels it contains.</summary>
        public AEGP_GetFootageNumFilesHandle AEGP_GetFootageNumFiles;
        public delegate Int32 AEGP_GetFootageNumFilesHandle(IntPtr footageH, out Int32 num_main_filesPL0, out Int32 files_per_framePL0);

        /// <summary>Gets the file path of a particular layer and channel from a <see cref="IntPtr"/> footage handle.
        /// <remarks>
        /// <para>Use AEGP_GetFootageNumFiles() to get the number of layers (num_main_files) and the number of channels (file_per_frame) found in the footage.</para>
        /// </remarks></summary>
        public AEGP_GetFootagePathHandle AEGP_GetFootagePath;
        /// <summary>
        /// The path comes back through a StringBuilder, which the marshaler fills as a narrow
        /// string. AEGP_GetFootageUnicodePath is the wide-character form.
        /// </summary>
        public delegate Int32 AEGP_GetFootagePathHandle(IntPtr footageH, Int32 frame_numL, Int32 file_indexL, StringBuilder file_pathZ);

        /// <summary>Identical to AEGP_GetFootagePath() except it returns the file path as a wide character (ie: UNICODE) string.</summary>
        public AEGP_GetFootageUnicodePathHandle AEGP_GetFootageUnicodePath;
        /// <summary>
        /// buffer_sizeL gives the capacity of the caller's buffer behind file_pathZ, so the host
        /// knows how much it may write.
        /// </summary>
        public delegate Int32 AEGP_GetFootageUnicodePathHandle(IntPtr footageH, Int32 frame_numL, Int32 file_indexL, Int32 buffer_sizeL, IntPtr file_pathZ);

        /// <summary>
        /// Slots with no managed signature stay as raw IntPtr so that the later delegate fields
        /// keep their offsets.
        /// </summary>
        public IntPtr AEGP_GetFootageSignature;

        /// <summary>Creates a new "Footage".
        /// <remarks>This function must create exactly one object's worth of footage, which can contain one file or many
        /// (image sequence). If AEGP_FileTypeOption is anything other than Any, then multiple file sequences are only
        /// imported when they reside in an actual multiple sequence.</remarks></summary>
        public AEGP_NewFootageHandle AEGP_NewFootage;
        /// <summary>
        /// In this suite the path string has no MarshalAs, so it goes over with the delegate's
        /// default string marshaling. Suite5's version sends it as UTF-16.
        /// </summary>
        public delegate Int32 AEGP_NewFootageHandle(Int32 aegp_plugin_id, string file_pathZ, IntPtr layer_infoP0, ref AEGP_FileSequenceImportOptions sequence_optionsP0, Boolean allow_interpretation_dialogB, IntPtr reserved, out IntPtr footagePH);

        /// <summary>Adds Footage to your project.
        /// <remarks>Invalidates any existing item enumerations. <paramref name="folderH"/> can be NULL (result of call to AEGP_GetProjectRootFolder() for now).</remarks></summary>
        public AEGP_AddFootageToProjectHandle AEGP_AddFootageToProject;
        /// <summary>
        /// The documented note allows folderH to be NULL. The returned item handle is optional, as
        /// the P0 suffix marks.
        /// </summary>
        public delegate Int32 AEGP_AddFootageToProjectHandle(IntPtr footageH, IntPtr folderH, out IntPtr added_itemPH0);

        /// <summary>Sets the proxy footage of an item.</summary>
        public IntPtr AEGP_SetItemProxyFootage;

        /// <summary>Replaces the footage used by a FootageItem. The imported files are bound to the 
        /// specified FootageItem, replacing any prior footage.</summary>
        public IntPtr AEGP_ReplaceItemMainFootage;

        /// <summary>Used to release AEGP_Footage object previously acquired from AEGP_FootageSuite.</summary>
        public AEGP_DisposeFootageHandle AEGP_DisposeFootage;
        /// <summary>
        /// Releases a footage handle obtained from this suite, such as one from AEGP_NewFootage.
        /// </summary>
        public delegate Int32 AEGP_DisposeFootageHandle(IntPtr footageH);
        public IntPtr AEGP_GetFootageInterpretation;
        public IntPtr AEGP_SetFootageInterpretation;
        public AEGP_GetFootageLayerKeyHandler AEGP_GetFootageLayerKey;
        public delegate Int32 AEGP_GetFootageLayerKeyHandler(IntPtr footageH, out AEGP_FootageLayerKey layerKeyP);
        public AEGP_NewPlaceholderFootageHandler AEGP_NewPlaceholderFootage;
        public delegate Int32 AEGP_NewPlaceholderFootageHandler(Int32 plugin_id, string nameZ, Int32 width, Int32 height, ref A_Time durationPT, out IntPtr footagePH);

        /// <summary>Generates a placeholder footage item using specified file location as an example if it exists.</summary>
        public AEGP_NewPlaceholderFootageWithPathHandler AEGP_NewPlaceholderFootageWithPath;
        public delegate Int32 AEGP_NewPlaceholderFootageWithPathHandler(Int32 plugin_id, string pathZ, AEGP_Platform path_platform, Int32 file_type, Int32 widthL, Int32 heightL, ref A_Time durationPT, out IntPtr footagePH);

        /// <summary>Create a new solid footage object of specified name, color and dimensions. It can later be
        /// added to the project as footage or used in comps, as "proxy footage", etc.</summary>
        public AEGP_NewSolidFootageHandler AEGP_NewSolidFootage;
        /// <summary>
        /// The solid's name is marshaled as a wide (UTF-16) string.
        /// </summary>
        public delegate Int32 AEGP_NewSolidFootageHandler(
        [MarshalAs(UnmanagedType.LPWStr)] string nameZ, Int32 widthL, Int32 heightL, ref AEGP_ColorVal colorP, out IntPtr footagePH);

        /// <summary>Gets the current color of a solid.</summary>
        public AEGP_GetSolidFootageColorHandler AEGP_GetSolidFootageColor;
        /// <summary>
        /// proxyB chooses whether the proxy solid or the main solid is read. The same choice
        /// applies to the setters below.
        /// </summary>
        public delegate Int32 AEGP_GetSolidFootageColorHandler(IntPtr itemH, Boolean proxyB, out AEGP_ColorVal colorP);

        /// <summary>Sets the color of a solid.</summary>
        public AEGP_SetSolidFootageColorHandler AEGP_SetSolidFootageColor;
        public delegate Int32 AEGP_SetSolidFootageColorHandler(IntPtr itemH, Boolean proxyB, ref AEGP_ColorVal colorP);

        /// <summary>Sets the dimensions of a solid.</summary>
        public AEGP_SetSolidFootageDimensionsHandler AEGP_SetSolidFootageDimensions;
        public delegate Int32 AEGP_SetSolidFootageDimensionsHandler(IntPtr itemH, Boolean proxyB, Int32 widthL, Int32 heightL);
        public IntPtr AEGP_GetFootageSoundDataFormat;
        public IntPtr AEGP_GetFootageSequenceImportOptions;
    }

    /// <summary>"AEGP_FootageSuite2" specifies the type of suite function table created
    /// by After Effects for this suite. Clients first obtain a pointer to the table
    /// (by calling AEGPSuiteHandler.AcquireSuite() in files from the /sdk/Headers/ folder)
    /// then access the functions through this structure.
    /// </summary>
    public struct AEGP_FootageSuite5
    {

        /// <summary>
        /// Suite5 declares its own nested delegate types. They are distinct from Suite4's even
        /// where the signatures match, so a field of one suite can't be assigned a delegate typed
        /// for the other.
        /// </summary>
        public AEGP_GetMainFootageFromItemHandle AEGP_GetMainFootageFromItem;
        public delegate Int32 AEGP_GetMainFootageFromItemHandle(IntPtr itemH, out IntPtr footagePH);

        public AEGP_GetProxyFootageFromItemHandle AEGP_GetProxyFootageFromItem;
        public delegate Int32 AEGP_GetProxyFootageFromItemHandle(IntPtr itemH, out IntPtr proxy_footagePH);

        public AEGP_GetFootageNumFilesHandle AEGP_GetFootageNumFiles;
        public delegate Int32 AEGP_GetFootageNumFilesHandle(IntPtr footageH, out Int32 num_main_filesPL0, out Int32 files_per_framePL0);

        public AEGP_GetFootagePathHandle AEGP_GetFootagePath;
        /// <summary>
        /// Unlike Suite4, the path comes back as a handle to host-owned Unicode memory, not a
        /// filled string buffer.
        /// </summary>
        public delegate Int32 AEGP_GetFootagePathHandle(IntPtr footageH, Int32 frame_numL, Int32 file_indexL, out IntPtr unicode_pathPH);

        public IntPtr AEGP_GetFootageSignature;

        public AEGP_NewFootageHandle AEGP_NewFootage;
        /// <summary>
        /// interp_style replaces Suite4's Boolean dialog switch. The path is sent as UTF-16.
        /// </summary>
        public delegate Int32 AEGP_NewFootageHandle(Int32 aegp_plugin_id, [MarshalAs(UnmanagedType.LPWStr)] string pathZ, IntPtr layer_infoP0, ref AEGP_FileSequenceImportOptions sequence_optionsP0, AEGP_InterpretationStyle interp_style, IntPtr reserved, out IntPtr footagePH);

        public AEGP_AddFootageToProjectHandle AEGP_AddFootageToProject;
        public delegate Int32 AEGP_AddFootageToProjectHandle(IntPtr footageH, IntPtr folderH, out IntPtr added_itemPH0);

        public IntPtr AEGP_SetItemProxyFootage;
        public IntPtr AEGP_ReplaceItemMainFootage;

        public AEGP_DisposeFootageHandle AEGP_DisposeFootage;
        public delegate Int32 AEGP_DisposeFootageHandle(IntPtr footageH);
        public IntPtr AEGP_GetFootageInterpretation;
        public IntPtr AEGP_SetFootageInterpretation;
        public AEGP_GetFootageLayerKeyHandler AEGP_GetFootageLayerKey;
        public delegate Int32 AEGP_GetFootageLayerKeyHandler(IntPtr footageH, out AEGP_FootageLayerKey layerKeyP);
        public AEGP_NewPlaceholderFootageHandler AEGP_NewPlaceholderFootage;
        public delegate Int32 AEGP_NewPlaceholderFootageHandler(Int32 plugin_id, string nameZ, Int32 width, Int32 height, ref A_Time durationPT, out IntPtr footagePH);

        public AEGP_NewPlaceholderFootageWithPathHandler AEGP_NewPlaceholderFootageWithPath;
        /// <summary>
        /// file_type is the typed AEGP_FileType here, where Suite4 passes a plain Int32.
        /// </summary>
        public delegate Int32 AEGP_NewPlaceholderFootageWithPathHandler(Int32 plugin_id, [MarshalAs(UnmanagedType.LPWStr)] string pathZ, AEGP_Platform path_platform, AEGP_FileType file_type, Int32 widthL, Int32 heightL, ref A_Time durationPT, out IntPtr footagePH);

        public AEGP_NewSolidFootageHandler AEGP_NewSolidFootage;
        public delegate Int32 AEGP_NewSolidFootageHandler(
        [MarshalAs(UnmanagedType.LPWStr)] string nameZ, Int32 widthL, Int32 heightL, ref AEGP_ColorVal colorP, out IntPtr footagePH);

        public AEGP_GetSolidFootageColorHandler AEGP_GetSolidFootageColor;
        public delegate Int32 AEGP_GetSolidFootageColorHandler(IntPtr itemH, Boolean proxyB, out AEGP_ColorVal colorP);

        public AEGP_SetSolidFootageColorHandler AEGP_SetSolidFootageColor;
        public delegate Int32 AEGP_SetSolidFootageColorHandler(IntPtr itemH, Boolean proxyB, ref AEGP_ColorVal colorP);

        public AEGP_SetSolidFootageDimensionsHandler AEGP_SetSolidFootageDimensions;
        public delegate Int32 AEGP_SetSolidFootageDimensionsHandler(IntPtr itemH, Boolean proxyB, Int32 widthL, Int32 heightL);
        public IntPtr AEGP_GetFootageSoundDataFormat;
        /// <summary>
        /// This is the last slot, so the struct covers the host table up to this entry.
        /// </summary>
        public IntPtr AEGP_GetFootageSequenceImportOptions;
    }
}
