using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
    /// <summary>"AEGP_ItemSuite" specifies the type of suite function table created
    /// by AfterEffects for this suite. Clients first obtain a pointer to the table
    /// (by calling AEGPSuiteHandler.AcquireSuite() in files from the /sdk/Headers/ folder)
    /// then access the functions through this structure.
    /// </summary>
    public struct AEGP_ItemSuite8
    {
        /// <summary>Attains the first item in the project.</summary>
        public AEGP_GetFirstProjItemHandler AEGP_GetFirstProjItem;
        /// <summary>
        /// The project is walked by getting the first item here and then passing each item back to
        /// AEGP_GetNextProjItem.
        /// </summary>
        public delegate Int32 AEGP_GetFirstProjItemHandler(IntPtr projectH, out IntPtr itemPH);

        /// <summary>Navigates a tree of items in a project.
        /// <paramref name="itemH"/>: a reference to any item in the project.
        /// <paramref name="next_itemPH"/>: the item to examine (ie: The one <paramref name="itemH"/> pointed to).</summary>
        public AEGP_GetNextProjItemHandler AEGP_GetNextProjItem;
        public delegate Int32 AEGP_GetNextProjItemHandler(IntPtr projectH, IntPtr itemH, out IntPtr next_itemPH);

        /// <summary>Returns the active item in the application's user interface.
        /// 
        /// <remarks>At any given time, only a single item is "active",
        /// however, multiple items may be selected. The active item determines much of the context in which a
        /// menu driven command is issued, or which item is visible in a panel.</remarks></summary>
        public AEGP_GetActiveItemHandler AEGP_GetActiveItem;
        public delegate Int32 AEGP_GetActiveItemHandler(out IntPtr itemPH);

        /// <summary>Determines whether an item is selected or not.</summary>
        public AEGP_IsItemSelectedHandler AEGP_IsItemSelected;
        public delegate Int32 AEGP_IsItemSelectedHandler(IntPtr itemH, out Boolean selectedPB);

        /// <summary>Selects/Deselects an item.</summary>
        public AEGP_SelectItemHandler AEGP_SelectItem;
        public delegate Int32 AEGP_SelectItemHandler(IntPtr itemH, Boolean selectB, Boolean deselect_othersB);

        /// <summary>Retrieves the general type of an item (ie. AEGP_ItemType_FOLDER, AEGP_ItemType_FOOTAGE, AEGP_ItemType_COMP ).</summary>
        public AEGP_GetItemTypeHandler AEGP_GetItemType;
        public delegate Int32 AEGP_GetItemTypeHandler(IntPtr itemH, out AEGP_ItemType item_typeP);

        /// <summary>Obtains the actual type of an item as a string.</summary>
        /// <remarks>Useful for UI. Does not internationalize: that is defered to higher layers.</remarks>
        public IntPtr AEGP_GetTypeName;

        /// <summary>Gets the unicode name of an item (<see cref="IntPtr"/> unicode_namePH which actually refers to an <see cref="Int64"/> memhandle).</summary>
        public AEGP_GetItemNameHandler AEGP_GetItemName;
        /// <summary>
        /// The name comes back as a memory handle the host allocates, not as a string. The plug-in
        /// ID identifies the caller that receives it.
        /// </summary>
        public delegate Int32 AEGP_GetItemNameHandler(Int32 pluginID, IntPtr itemH, out IntPtr unicode_namePH);

        /// <summary>Sets an items name to the specified unicode string.</summary>
        public AEGP_SetItemNameHandler AEGP_SetItemName;
        /// <summary>
        /// The new name is marshaled as a wide (UTF-16) string.
        /// </summary>
        public delegate Int32 AEGP_SetItemNameHandler(IntPtr itemH, [MarshalAs(UnmanagedType.LPWStr)] string nameZ);
        /// <summary>
        /// The raw IntPtr slots keep the table offsets of the delegate fields after them.
        /// </summary>
        public IntPtr AEGP_GetItemID;
        public IntPtr AEGP_GetItemFlags;
        public IntPtr AEGP_SetItemUseProxy;
        public IntPtr AEGP_GetItemParentFolder;
        public IntPtr AEGP_SetItemParentFolder;

        /// <summary>Attains the duration of a project item.</summary>
        public AEGP_GetItemDurationHandler AEGP_GetItemDuration;
        public delegate Int32 AEGP_GetItemDurationHandler(IntPtr itemH, out A_Time durationPT);

        /// <summary>Attain the default time value for an item.
        /// <remarks>If the item is a composition, this returns the time at which that composition was last set to open in
        /// AE's viewer panel—not the item’s current time in the comp.</remarks></summary>
        public IntPtr AEGP_GetItemCurrentTime;

        /// <summary>Obtains the dimensions of an item in pixels.</summary>
        public AEGP_GetItemDimensionsHandler AEGP_GetItemDimensions;
        public delegate Int32 AEGP_GetItemDimensionsHandler(IntPtr itemH, out Int32 widthPL, out Int32 heightPL);

        /// <summary>Allows you to retrieve the pixel aspect ratio of a specified item.</summary>
        public AEGP_GetItemPixelAspectRatioHandler AEGP_GetItemPixelAspectRatio;
        public delegate Int32 AEGP_GetItemPixelAspectRatioHandler(IntPtr itemH, out A_Ratio pix_aspect_ratioPRt);

        /// <summary>Deletes an item.
        /// <remarks>If the item is a folder, all items inside it are deleted.
        /// CAUTION: This will delete and dispose of any object you are pointing to, including
        /// all footages, compositions, solids, and folders.</remarks></summary>
        public AEGP_DeleteItemHandler AEGP_DeleteItem;
        public delegate Int32 AEGP_DeleteItemHandler(IntPtr itemH);

        /// <summary>Creates a new folder in your project.
        /// <remarks>The calling plugin is responsible for calling AEGP_DisposeItem on the returned folder when finished, if it was not added into the project.</remarks></summary>
        public AEGP_CreateNewFolderHandler AEGP_CreateNewFolder;
        public delegate Int32 AEGP_CreateNewFolderHandler([MarshalAs(UnmanagedType.LPWStr)] string nameZ, IntPtr parent_folderH0, out IntPtr new_folderPH);
        public IntPtr AEGP_SetItemCurrentTime;

        /// <summary>Gets the length of the unicode comment associated with an item.</summary>
        public AEGP_GetItemCommentLengthHandler AEGP_GetItemCommentLength;
        /// <summary>
        /// The returned size is what the buffer for AEGP_GetItemComment must hold.
        /// </summary>
        public delegate Int32 AEGP_GetItemCommentLengthHandler(IntPtr itemH, out UInt32 buf_sizePLu);

        /// <summary>Gets the unicode comment associated with an item.
        /// <remarks>Allocate a buffer in which After Effects will return the comment text.
        /// Call AEGP_GetItemCommentLength() to determine the length (you may wish to add one extra byte for safety).</remarks></summary>
        public AEGP_GetItemCommentHandler AEGP_GetItemComment;
        /// <summary>
        /// The caller allocates commentZ with buf_sizeLu bytes and keeps ownership of it. The host
        /// only writes into it.
        /// </summary>
        public delegate Int32 AEGP_GetItemCommentHandler(IntPtr itemH, UInt32 buf_sizeLu, IntPtr commentZ);

        /// <summary>Sets the unicode comment to be associated with an item.
        /// <remarks>The comment is limited to the range of 0-255 bytes in length.</remarks></summary>
        public AEGP_SetItemCommentHandler AEGP_SetItemComment;
        public delegate Int32 AEGP_SetItemCommentHandler(IntPtr itemH, [MarshalAs(UnmanagedType.LPWStr)] string commentZ);

        /// <summary>Gets the project palette label index of an item.</summary>
        public AEGP_GetItemLabelHandler AEGP_GetItemLabel;
        /// <summary>
        /// The label is a single-byte palette index.
        /// </summary>
        public delegate Int32 AEGP_GetItemLabelHandler(IntPtr itemH, out Byte labelP);

        /// <summary>Sets the project palette label index of an item.</summary>
        public AEGP_SetItemLabelHandler AEGP_SetItemLabel;
        public delegate Int32 AEGP_SetItemLabelHandler(IntPtr itemH, Byte label);

        /// <summary>
        /// This is the final slot of the table.
        /// </summary>
        public IntPtr AEGP_GetItemMRUView;
    }
}
