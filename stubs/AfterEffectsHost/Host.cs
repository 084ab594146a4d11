// A stand-in for After Effects, which can't run here: a plain host that lays out the native
// function tables of the suites it hands a plug-in and does the work behind each call on its
// own objects. It is not the real host; it only lets the library run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Adobe.AfterFX;
using Mem1 = Adobe.AfterFX.AEGP_MemorySuite1;
using Proj4 = Adobe.AfterFX.AEGP_ProjSuite4;
using Proj5 = Adobe.AfterFX.AEGP_ProjSuite5;
using Item8 = Adobe.AfterFX.AEGP_ItemSuite8;
using Layer6 = Adobe.AfterFX.AEGP_LayerSuite6;
using Layer7 = Adobe.AfterFX.AEGP_LayerSuite7;
using Light2 = Adobe.AfterFX.AEGP_LightSuite2;
using Foot4 = Adobe.AfterFX.AEGP_FootageSuite4;
using Foot5 = Adobe.AfterFX.AEGP_FootageSuite5;
using Stream4 = Adobe.AfterFX.AEGP_StreamSuite4;
using Key3 = Adobe.AfterFX.AEGP_KeyframeSuite3;
using Key4 = Adobe.AfterFX.AEGP_KeyframeSuite4;
using Marker2 = Adobe.AfterFX.AEGP_MarkerSuite2;
using Text1 = Adobe.AfterFX.AEGP_TextDocumentSuite1;
using Register4 = Adobe.AfterFX.AEGP_RegisterSuite4;
using Register5 = Adobe.AfterFX.AEGP_RegisterSuite5;
using Utility3 = Adobe.AfterFX.AEGP_UtilitySuite3;
using Utility5 = Adobe.AfterFX.AEGP_UtilitySuite5;
using App3 = Adobe.AfterFX.PF_AppSuite3;
using App4 = Adobe.AfterFX.PF_AppSuite4;

namespace AfterEffectsHost
{
    /// <summary>One running host with one open project.</summary>
    public partial class Host
    {
        const int NONE = (int)A_Err.A_Err_NONE;
        const int PARAMETER = (int)A_Err.A_Err_PARAMETER;

        class Project { public IntPtr H; public List<Item> Items = new List<Item>(); }

        class Item
        {
            public IntPtr H;
            public AEGP_ItemType Type;
            public string Name;
            public Item Parent;
            public A_Time Duration;
            public int Width, Height;
            public byte[] Comment = new byte[0];
            public byte Label;
            public bool Selected;
        }

        class Comp : Item { public List<Layer> Layers = new List<Layer>(); public A_Time Time; public int NextID = 1; }

        class Layer
        {
            public IntPtr H;
            public Comp Comp;
            public Item Source;
            public string Name;
            public int ID;
            public AEGP_ObjectType Type;
            public AEGP_LayerFlags Flags = AEGP_LayerFlags.AEGP_LayerFlag_VIDEO_ACTIVE;
            public A_Time InPoint, Duration;
            public AEGP_LayerTransferMode Mode;
            public Layer Parent;
            public byte Label;
            public AEGP_LightType LightType = AEGP_LightType.AEGP_LightType_PARALLEL;
            public Dictionary<AEGP_LayerStream, Stream> Streams = new Dictionary<AEGP_LayerStream, Stream>();
        }

        class Mem { public IntPtr Ptr; public int Size; }

        readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
        readonly Dictionary<string, IntPtr> tables = new Dictionary<string, IntPtr>();
        readonly List<Delegate> kept = new List<Delegate>();
        long lastHandle;
        Project project;
        Item active;

        public Host() { project = new Project(); project.H = NewHandle(project); }

        IntPtr NewHandle(object o) { var h = new IntPtr(++lastHandle); handles[h] = o; return h; }

        T Get<T>(IntPtr h) where T : class => handles.TryGetValue(h, out object o) ? o as T : null;

        /// <summary>The host's part of acquiring a suite: its native table, or zero for a suite it doesn't have.</summary>
        public IntPtr AcquireSuite(string name, int version)
        {
            string key = name + " " + version;
            if (tables.TryGetValue(key, out IntPtr table))
                return table;
            Delegate[] slots = Slots(name, version);
            // A slot the host leaves empty becomes a zero pointer here, so a plug-in that calls it
            // jumps to address zero. After Effects gives a working function in every slot of each
            // suite it provides.
            IntPtr[] pointers = key == "PF ANSI Suite 1" ? AnsiSlots() : slots?.Select(d => d == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(d)).ToArray();
            if (pointers == null)
                return IntPtr.Zero;
            table = Marshal.AllocHGlobal(IntPtr.Size * pointers.Length);
            Marshal.Copy(pointers, 0, table, pointers.Length);
            kept.AddRange(slots ?? new Delegate[0]);
            tables[key] = table;
            return table;
        }

        /// <summary>Each suite's slots in the host's order; null for a slot this host leaves empty.</summary>
        Delegate[] Slots(string name, int version)
        {
            switch (name + " " + version)
            {
                case "AEGP Memory Suite 1": return new Delegate[] {
                    null, new Mem1.AEGP_FreeMemHandleHandler(FreeMemHandle), new Mem1.AEGP_LockMemHandleHandler(LockMemHandle),
                    new Mem1.AEGP_UnlockMemHandleHandler(UnlockMemHandle), new Mem1.AEGP_GetMemHandleSizeHandler(GetMemHandleSize),
                    null, null, null };
                case "AEGP Project Suite 4": return new Delegate[] {
                    new Proj4.AEGP_GetNumProjectsHandler(GetNumProjects), new Proj4.AEGP_GetProjectByIndexHandler(GetProjectByIndex),
                    null, null, null, null, null, null, null, null, new Proj4.AEGP_NewProjectHandler(NewProject), null, null, null };
                case "AEGP Project Suite 5": return new Delegate[] {
                    new Proj5.AEGP_GetNumProjectsHandler(GetNumProjects), new Proj5.AEGP_GetProjectByIndexHandler(GetProjectByIndex),
                    null, null, null, null, null, null, null, null, new Proj5.AEGP_NewProjectHandler(NewProject), null, null, null };
                case "AEGP Item Suite 8": return new Delegate[] {
                    new Item8.AEGP_GetFirstProjItemHandler(GetFirstProjItem), new Item8.AEGP_GetNextProjItemHandler(GetNextProjItem),
                    new Item8.AEGP_GetActiveItemHandler(GetActiveItem), new Item8.AEGP_IsItemSelectedHandler(IsItemSelected),
                    new Item8.AEGP_SelectItemHandler(SelectItem), new Item8.AEGP_GetItemTypeHandler(GetItemType), null,
                    new Item8.AEGP_GetItemNameHandler(GetItemName), new Item8.AEGP_SetItemNameHandler(SetItemName),
                    null, null, null, null, null, new Item8.AEGP_GetItemDurationHandler(GetItemDuration), null,
                    new Item8.AEGP_GetItemDimensionsHandler(GetItemDimensions), new Item8.AEGP_GetItemPixelAspectRatioHandler(GetItemPixelAspectRatio),
                    new Item8.AEGP_DeleteItemHandler(DeleteItem), new Item8.AEGP_CreateNewFolderHandler(CreateNewFolder), null,
                    new Item8.AEGP_GetItemCommentLengthHandler(GetItemCommentLength), new Item8.AEGP_GetItemCommentHandler(GetItemComment),
                    new Item8.AEGP_SetItemCommentHandler(SetItemComment), new Item8.AEGP_GetItemLabelHandler(GetItemLabel),
                    new Item8.AEGP_SetItemLabelHandler(SetItemLabel), null };
                case "AEGP Layer Suite 6": return new Delegate[] {
                    new Layer6.AEGP_GetCompNumLayersHandler(GetCompNumLayers), new Layer6.AEGP_GetCompLayerByIndexHandler(GetCompLayerByIndex),
                    null, null, new Layer6.AEGP_GetLayerSourceItemHandler(GetLayerSourceItem), null,
                    new Layer6.AEGP_GetLayerParentCompHandler(GetLayerParentComp), new Layer6.AEGP_GetLayerNameHandler(GetLayerName), null, null,
                    new Layer6.AEGP_GetLayerFlagsHandler(GetLayerFlags), new Layer6.AEGP_SetLayerFlagHandler(SetLayerFlag), null, null,
                    new Layer6.AEGP_GetLayerCurrentTimeHandler(GetLayerCurrentTime), new Layer6.AEGP_GetLayerInPointHandler(GetLayerInPoint),
                    new Layer6.AEGP_GetLayerDurationHandler(GetLayerDuration), new Layer6.AEGP_SetLayerInPointAndDurationHandler(SetLayerInPointAndDuration),
                    null, null, null, null,
                    new Layer6.AEGP_GetLayerTransferModeHandler(GetLayerTransferMode), new Layer6.AEGP_SetLayerTransferModeHandler(SetLayerTransferMode),
                    new Layer6.AEGP_IsAddLayerValidHandler(IsAddLayerValid), new Layer6.AEGP_AddLayerHandler(AddLayer), null, null,
                    new Layer6.AEGP_GetLayerObjectTypeHandler(GetLayerObjectType), new Layer6.AEGP_IsLayer3DHandler(IsLayer3D),
                    new Layer6.AEGP_IsLayer2DHandler(IsLayer2D), null, null, null, null, null, null, null, null, null,
                    new Layer6.AEGP_SetLayerNameHandler(SetLayerName), new Layer6.AEGP_GetLayerParentHandler(GetLayerParent),
                    new Layer6.AEGP_SetLayerParentHandler(SetLayerParent), new Layer6.AEGP_DeleteLayerHandler(DeleteLayer), null,
                    new Layer6.AEGP_GetLayerFromLayerIDHandler(GetLayerFromLayerID) };
                case "AEGP Layer Suite 7": return new Delegate[] {
                    new Layer7.AEGP_GetCompNumLayersHandler(GetCompNumLayers), new Layer7.AEGP_GetCompLayerByIndexHandler(GetCompLayerByIndex),
                    null, new Layer7.AEGP_GetLayerIndexHandler(GetLayerIndex), new Layer7.AEGP_GetLayerSourceItemHandler(GetLayerSourceItem), null,
                    new Layer7.AEGP_GetLayerParentCompHandler(GetLayerParentComp), new Layer7.AEGP_GetLayerNameHandler(GetLayerName), null, null,
                    new Layer7.AEGP_GetLayerFlagsHandler(GetLayerFlags), new Layer7.AEGP_SetLayerFlagHandler(SetLayerFlag), null, null,
                    new Layer7.AEGP_GetLayerCurrentTimeHandler(GetLayerCurrentTime), null, null,
                    new Layer7.AEGP_SetLayerInPointAndDurationHandler(SetLayerInPointAndDuration), null, null, null, null,
                    new Layer7.AEGP_GetLayerTransferModeHandler(GetLayerTransferMode), new Layer7.AEGP_SetLayerTransferModeHandler(SetLayerTransferMode),
                    new Layer7.AEGP_IsAddLayerValidHandler(IsAddLayerValid), new Layer7.AEGP_AddLayerHandler(AddLayer), null, null,
                    new Layer7.AEGP_GetLayerObjectTypeHandler(GetLayerObjectType), new Layer7.AEGP_IsLayer3DHandler(IsLayer3D),
                    new Layer7.AEGP_IsLayer2DHandler(IsLayer2D), null, null, null, null, null, null, null, null, null,
                    new Layer7.AEGP_SetLayerNameHandler(SetLayerName), new Layer7.AEGP_GetLayerParentHandler(GetLayerParent),
                    new Layer7.AEGP_SetLayerParentHandler(SetLayerParent), new Layer7.AEGP_DeleteLayerHandler(DeleteLayer), null,
                    new Layer7.AEGP_GetLayerFromLayerIDHandler(GetLayerFromLayerID), new Layer7.AEGP_GetLayerLabelHandler(GetLayerLabel),
                    new Layer7.AEGP_SetLayerLabelHandler(SetLayerLabel) };
                case "AEGP Light Suite 2": return new Delegate[] {
                    new Light2.AEGP_GetLightTypeHandler(GetLightType), new Light2.AEGP_SetLightTypeHandler(SetLightType) };
                case "AEGP Footage Suite 4": return new Delegate[] {
                    new Foot4.AEGP_GetMainFootageFromItemHandle(GetMainFootageFromItem), new Foot4.AEGP_GetProxyFootageFromItemHandle(GetProxyFootageFromItem),
                    new Foot4.AEGP_GetFootageNumFilesHandle(GetFootageNumFiles), new Foot4.AEGP_GetFootagePathHandle(GetFootagePath4),
                    new Foot4.AEGP_GetFootageUnicodePathHandle(GetFootageUnicodePath), null, new Foot4.AEGP_NewFootageHandle(NewFootage4),
                    new Foot4.AEGP_AddFootageToProjectHandle(AddFootageToProject), null, null, new Foot4.AEGP_DisposeFootageHandle(DisposeFootage), null, null,
                    new Foot4.AEGP_GetFootageLayerKeyHandler(GetFootageLayerKey), new Foot4.AEGP_NewPlaceholderFootageHandler(NewPlaceholderFootage),
                    new Foot4.AEGP_NewPlaceholderFootageWithPathHandler(NewPlaceholderFootageWithPath4), new Foot4.AEGP_NewSolidFootageHandler(NewSolidFootage),
                    new Foot4.AEGP_GetSolidFootageColorHandler(GetSolidFootageColor), new Foot4.AEGP_SetSolidFootageColorHandler(SetSolidFootageColor),
                    new Foot4.AEGP_SetSolidFootageDimensionsHandler(SetSolidFootageDimensions), null, null };
                case "AEGP Footage Suite 5": return new Delegate[] {
                    new Foot5.AEGP_GetMainFootageFromItemHandle(GetMainFootageFromItem), new Foot5.AEGP_GetProxyFootageFromItemHandle(GetProxyFootageFromItem),
                    new Foot5.AEGP_GetFootageNumFilesHandle(GetFootageNumFiles), new Foot5.AEGP_GetFootagePathHandle(GetFootagePath5),
                    null, new Foot5.AEGP_NewFootageHandle(NewFootage5),
                    new Foot5.AEGP_AddFootageToProjectHandle(AddFootageToProject), null, null, new Foot5.AEGP_DisposeFootageHandle(DisposeFootage), null, null,
                    new Foot5.AEGP_GetFootageLayerKeyHandler(GetFootageLayerKey), new Foot5.AEGP_NewPlaceholderFootageHandler(NewPlaceholderFootage),
                    new Foot5.AEGP_NewPlaceholderFootageWithPathHandler(NewPlaceholderFootageWithPath), new Foot5.AEGP_NewSolidFootageHandler(NewSolidFootage),
                    new Foot5.AEGP_GetSolidFootageColorHandler(GetSolidFootageColor), new Foot5.AEGP_SetSolidFootageColorHandler(SetSolidFootageColor),
                    new Foot5.AEGP_SetSolidFootageDimensionsHandler(SetSolidFootageDimensions), null, null };
                case "AEGP Stream Suite 4": return new Delegate[] {
                    new Stream4.AEGP_IsStreamLegalHandler(IsStreamLegal), new Stream4.AEGP_CanVaryOverTimeHandler(CanVaryOverTime), null,
                    new Stream4.AEGP_GetNewLayerStreamHandler(GetNewLayerStream), new Stream4.AEGP_GetEffectNumParamStreamsHandler(GetEffectNumParamStreams),
                    new Stream4.AEGP_GetNewEffectStreamByIndexHandler(GetNewEffectStreamByIndex), null, new Stream4.AEGP_DisposeStreamHandler(DisposeStream),
                    new Stream4.AEGP_GetStreamNameHandler(GetStreamName), null, null, null, new Stream4.AEGP_GetStreamTypeHandler(GetStreamType),
                    new Stream4.AEGP_GetNewStreamValueHandler(GetNewStreamValue), new Stream4.AEGP_DisposeStreamValueHandler(DisposeStreamValue),
                    new Stream4.AEGP_SetStreamValueHandler(SetStreamValue), new Stream4.AEGP_GetLayerStreamValueHandler(GetLayerStreamValue),
                    null, null, null, null, null };
                case "AEGP Keyframe Suite 3": return new Delegate[] {
                    new Key3.AEGP_GetStreamNumKFsHandler(GetStreamNumKFs), new Key3.AEGP_GetKeyframeTimeHandler(GetKeyframeTime),
                    new Key3.AEGP_InsertKeyframeHandler(InsertKeyframe), new Key3.AEGP_DeleteKeyframeHandler(DeleteKeyframe),
                    new Key3.AEGP_GetNewKeyframeValueHandler(GetNewKeyframeValue3), new Key3.AEGP_SetKeyframeValueHandler(SetKeyframeValue3),
                    null, null, null, null, null, null,
                    new Key3.AEGP_GetKeyframeFlagsHandler(GetKeyframeFlags), new Key3.AEGP_SetKeyframeFlagHandler(SetKeyframeFlag),
                    new Key3.AEGP_GetKeyframeInterpolationHandler(GetKeyframeInterpolation), new Key3.AEGP_SetKeyframeInterpolationHandler(SetKeyframeInterpolation),
                    new Key3.AEGP_StartAddKeyframesHandler(StartAddKeyframes), new Key3.AEGP_AddKeyframesHandler(AddKeyframes),
                    new Key3.AEGP_SetAddKeyframeHandler(SetAddKeyframe3), new Key3.AEGP_EndAddKeyframesHandler(EndAddKeyframes) };
                case "AEGP Keyframe Suite 4": return new Delegate[] {
                    new Key4.AEGP_GetStreamNumKFsHandler(GetStreamNumKFs), new Key4.AEGP_GetKeyframeTimeHandler(GetKeyframeTime),
                    new Key4.AEGP_InsertKeyframeHandler(InsertKeyframe), new Key4.AEGP_DeleteKeyframeHandler(DeleteKeyframe),
                    new Key4.AEGP_GetNewKeyframeValueHandler(GetNewKeyframeValue), new Key4.AEGP_SetKeyframeValueHandler(SetKeyframeValue),
                    null, null, null, null, null, null, null, null, null, null,
                    new Key4.AEGP_StartAddKeyframesHandler(StartAddKeyframes), new Key4.AEGP_AddKeyframesHandler(AddKeyframes),
                    new Key4.AEGP_SetAddKeyframeHandler(SetAddKeyframe), new Key4.AEGP_EndAddKeyframesHandler(EndAddKeyframes) };
                case "AEGP Marker Suite 2": return new Delegate[] {
                    new Marker2.AEGP_NewMarkerHandler(NewMarker), new Marker2.AEGP_DisposeMarkerHandler(DisposeMarker), null, null, null,
                    new Marker2.AEGP_GetMarkerStringHandler(GetMarkerString), new Marker2.AEGP_SetMarkerStringHandler(SetMarkerString),
                    null, null, null, null, null,
                    new Marker2.AEGP_SetMarkerDurationHandler(SetMarkerDuration), new Marker2.AEGP_GetMarkerDurationHandler(GetMarkerDuration) };
                case "AEGP Text Document Suite 1": return new Delegate[] {
                    new Text1.AEGP_GetNewTextHandler(GetNewText), new Text1.AEGP_SetTextHandler(SetText) };
                case "AEGP Register Suite 4": return new Delegate[] {
                    new Register4.AEGP_RegisterCommandHookHandler(RegisterCommandHook4), new Register4.AEGP_RegisterUpdateMenuHookHandler(RegisterUpdateMenuHook4),
                    null, null, null, null, null, new Register4.AEGP_RegisterIOHandler(RegisterIO4), null, null, null, null };
                case "AEGP Register Suite 5": return new Delegate[] {
                    new Register5.AEGP_RegisterCommandHookHandler(RegisterCommandHook5), new Register5.AEGP_RegisterUpdateMenuHookHandler(RegisterUpdateMenuHook5),
                    null, null, null, null, null, new Register5.AEGP_RegisterIOHandler(RegisterIO5), null, null, null, null };
                case "AEGP Utility Suite 3": return new Delegate[] {
                    new Utility3.AEGP_ReportInfoHandler(ReportInfo), null, null, null, null, null, null,
                    new Utility3.AEGP_RegisterWithAEGPHandler(RegisterWithAEGP), new Utility3.AEGP_GetMainHWNDHandler(GetMainHWND),
                    new Utility3.AEGP_ShowHideAllFloatersHandler(ShowHideAllFloaters), new Utility3.AEGP_PaintPalGetForeColorHandler(PaintPalGetForeColor),
                    new Utility3.AEGP_AEGP_PaintPalGetBackColorHandler(PaintPalGetBackColor), null, null,
                    new Utility3.AEGP_AEGP_CharPalGetFillColorHandler(CharPalGetFillColor), null, null, null, null, null, null, null, null, null, null };
                case "AEGP Utility Suite 5": return new Delegate[] {
                    new Utility5.AEGP_ReportInfoHandler(ReportInfo), null, null, null, null, null,
                    new Utility5.AEGP_StartUndoGroupHandler(StartUndoGroup), new Utility5.AEGP_EndUndoGroupHandler(EndUndoGroup),
                    new Utility5.AEGP_RegisterWithAEGPHandler(RegisterWithAEGP), new Utility5.AEGP_GetMainHWNDHandler(GetMainHWND),
                    new Utility5.AEGP_ShowHideAllFloatersHandler(ShowHideAllFloaters), new Utility5.AEGP_PaintPalGetForeColorHandler(PaintPalGetForeColor),
                    new Utility5.AEGP_PaintPalGetBackColorHandler(PaintPalGetBackColor), null, null,
                    new Utility5.AEGP_CharPalGetFillColorHandler(CharPalGetFillColor), null, null, null, null, null, null, null, null, null, null,
                    new Utility5.AEGP_IsScriptingAvailableHandler(IsScriptingAvailable), new Utility5.AEGP_ExecuteScriptHandler(ExecuteScript), null, null, null };
                case "PF AE App Suite 3": return new Delegate[] {
                    new App3.PF_AppGetBgColorHandler(AppGetBgColor), new App3.PF_AppGetColorHandler(AppGetColor), null, null, null, null, null, null, null, null, null };
                case "PF AE App Suite 4": return new Delegate[] {
                    new App4.PF_AppGetBgColorHandler(AppGetBgColor), new App4.PF_AppGetColorHandler(AppGetColor), null, null, null, null, null, null, null, null, null };
                default: return null;
            }
        }

        // Host actions: what the user's hands, or host suites the library does not declare, would do.

        /// <summary>Adds a composition to the root folder; its item handle is also its AEGP_CompH.</summary>
        public IntPtr NewComp(string name, int width, int height, A_Time duration)
        {
            return AddItem(new Comp { Type = AEGP_ItemType.AEGP_ItemType_COMP, Name = name, Width = width, Height = height, Duration = duration });
        }

        /// <summary>Adds a light, camera or text layer of the host's own on top of a composition.</summary>
        public IntPtr NewLayer(IntPtr compH, string name, AEGP_ObjectType type)
        {
            Comp comp = Get<Comp>(compH);
            return comp == null ? IntPtr.Zero : AddLayer(comp, null, name, type, comp.Duration).H;
        }

        /// <summary>Moves a composition's current time.</summary>
        public void SetCompTime(IntPtr compH, A_Time time) { Get<Comp>(compH).Time = time; }

        IntPtr AddItem(Item item)
        {
            item.H = NewHandle(item);
            project.Items.Add(item);
            return item.H;
        }

        Layer AddLayer(Comp comp, Item source, string name, AEGP_ObjectType type, A_Time duration)
        {
            var layer = new Layer { Comp = comp, Source = source, Name = name, ID = comp.NextID++, Type = type, Duration = duration };
            layer.H = NewHandle(layer);
            comp.Layers.Insert(0, layer);
            return layer;
        }

        /// <summary>Reads a value off the host's object behind a handle; A_Err_PARAMETER for a handle it doesn't hold.</summary>
        int Read<T, V>(IntPtr h, Func<T, V> read, out V value) where T : class => Read(Get<T>(h), read, out value);

        int Read<T, V>(T o, Func<T, V> read, out V value) where T : class
        {
            value = o == null ? default : read(o);
            return o == null ? PARAMETER : NONE;
        }

        /// <summary>The list's entry at an index; null for no list or an index out of range.</summary>
        static T At<T>(List<T> list, int index) where T : class => list != null && index >= 0 && index < list.Count ? list[index] : null;

        /// <summary>Changes the host's object behind a handle; A_Err_PARAMETER for a handle it doesn't hold.</summary>
        int Edit<T>(IntPtr h, Action<T> edit) where T : class => Edit(Get<T>(h), edit);

        int Edit<T>(T o, Action<T> edit) where T : class
        {
            if (o == null) return PARAMETER;
            edit(o);
            return NONE;
        }

        // Memory

        IntPtr NewMem(byte[] bytes)
        {
            var mem = new Mem { Ptr = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1)), Size = bytes.Length };
            Marshal.Copy(bytes, 0, mem.Ptr, bytes.Length);
            return NewHandle(mem);
        }

        /// <summary>A memory handle holding the text as UTF-16 with a terminator.</summary>
        IntPtr NewText(string text) => NewMem(Encoding.Unicode.GetBytes(text + "\0"));

        int FreeMemHandle(IntPtr memH) => Edit(memH, (Mem mem) => { Marshal.FreeHGlobal(mem.Ptr); handles.Remove(memH); });
        int LockMemHandle(IntPtr memH, out IntPtr ptr) => Read(memH, (Mem mem) => mem.Ptr, out ptr);
        int UnlockMemHandle(IntPtr memH) => Edit(memH, (Mem mem) => { });
        int GetMemHandleSize(IntPtr memH, out uint size) => Read(memH, (Mem mem) => (uint)mem.Size, out size);

        // Projects

        int GetNumProjects(out int count) { count = 1; return NONE; }

        int GetProjectByIndex(int index, out IntPtr projH)
        {
            projH = index == 0 ? project.H : IntPtr.Zero;
            return index == 0 ? NONE : PARAMETER;
        }

        int NewProject(out IntPtr projH)
        {
            foreach (Item item in project.Items.ToList())
                Remove(item);
            handles.Remove(project.H);
            project = new Project();
            projH = project.H = NewHandle(project);
            return NONE;
        }

        // Items

        int GetFirstProjItem(IntPtr projH, out IntPtr itemH) => Read(projH, (Project p) => p.Items.Count > 0 ? p.Items[0].H : IntPtr.Zero, out itemH);

        int GetNextProjItem(IntPtr projH, IntPtr itemH, out IntPtr nextH)
        {
            nextH = IntPtr.Zero;
            Item item = Get<Item>(itemH);
            if (Get<Project>(projH) == null || item == null) return PARAMETER;
            int next = project.Items.IndexOf(item) + 1;
            nextH = next < project.Items.Count ? project.Items[next].H : IntPtr.Zero;
            return NONE;
        }

        int GetActiveItem(out IntPtr itemH) { itemH = active == null ? IntPtr.Zero : active.H; return NONE; }
        int IsItemSelected(IntPtr itemH, out bool selected) => Read(itemH, (Item i) => i.Selected, out selected);

        int SelectItem(IntPtr itemH, bool select, bool deselectOthers) => Edit(itemH, (Item item) =>
        {
            if (deselectOthers)
                project.Items.ForEach(other => other.Selected = false);
            item.Selected = select;
            if (select) active = item;
        });

        int GetItemType(IntPtr itemH, out AEGP_ItemType type) => Read(itemH, (Item i) => i.Type, out type);
        int GetItemName(int pluginID, IntPtr itemH, out IntPtr nameH) => Read(itemH, (Item i) => NewText(i.Name), out nameH);
        int SetItemName(IntPtr itemH, string name) => Edit(itemH, (Item i) => i.Name = name);
        int GetItemDuration(IntPtr itemH, out A_Time duration) => Read(itemH, (Item i) => i.Duration, out duration);

        int GetItemDimensions(IntPtr itemH, out int width, out int height)
        {
            Item item = Get<Item>(itemH);
            height = item == null ? 0 : item.Height;
            return Read(itemH, (Item i) => i.Width, out width);
        }

        /// <summary>
        /// Always reports a square 1:1 ratio, whatever the item is. After Effects reports the
        /// item's own pixel aspect ratio.
        /// </summary>
        int GetItemPixelAspectRatio(IntPtr itemH, out A_Ratio ratio) => Read(itemH, (Item i) => new A_Ratio { num = 1, den = 1 }, out ratio);
        int DeleteItem(IntPtr itemH) => Edit(itemH, (Item i) => Remove(i));

        /// <summary>Takes an item, the folder's content with it, out of the project and its layers out of every composition.</summary>
        void Remove(Item item)
        {
            foreach (Item child in project.Items.Where(i => i.Parent == item).ToList())
                Remove(child);
            foreach (Comp comp in project.Items.OfType<Comp>())
                foreach (Layer layer in comp.Layers.Where(l => l.Source == item).ToList())
                    RemoveLayer(layer);
            project.Items.Remove(item);
            handles.Remove(item.H);
            if (active == item) active = null;
            if (item is ImportedItem imported)
            {
                imported.Module.Dispose(imported.InSpec);
                handles.Remove(imported.InSpec);
            }
        }

        int CreateNewFolder(string name, IntPtr parentH, out IntPtr folderH)
        {
            folderH = IntPtr.Zero;
            Item parent = Get<Item>(parentH);
            if (parentH != IntPtr.Zero && (parent == null || parent.Type != AEGP_ItemType.AEGP_ItemType_FOLDER)) return PARAMETER;
            folderH = AddItem(new Item { Type = AEGP_ItemType.AEGP_ItemType_FOLDER, Name = name, Parent = parent });
            return NONE;
        }

        int GetItemCommentLength(IntPtr itemH, out uint size) => Read(itemH, (Item i) => (uint)i.Comment.Length + 1, out size);

        int GetItemComment(IntPtr itemH, uint size, IntPtr buffer)
        {
            Item item = Get<Item>(itemH);
            if (item == null || size < item.Comment.Length + 1) return PARAMETER;
            Marshal.Copy(item.Comment, 0, buffer, item.Comment.Length);
            Marshal.WriteByte(buffer, item.Comment.Length, 0);
            return NONE;
        }

        int SetItemComment(IntPtr itemH, string comment)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(comment);
            return bytes.Length > 255 ? PARAMETER : Edit(itemH, (Item i) => i.Comment = bytes);
        }

        int GetItemLabel(IntPtr itemH, out byte label) => Read(itemH, (Item i) => i.Label, out label);
        int SetItemLabel(IntPtr itemH, byte label) => Edit(itemH, (Item i) => i.Label = label);

        // Layers

        int GetCompNumLayers(IntPtr compH, out int count) => Read(compH, (Comp c) => c.Layers.Count, out count);

        int GetCompLayerByIndex(IntPtr compH, int index, out IntPtr layerH) => Read(At(Get<Comp>(compH)?.Layers, index), l => l.H, out layerH);

        int GetLayerFromLayerID(IntPtr compH, int id, out IntPtr layerH) => Read(Get<Comp>(compH)?.Layers.FirstOrDefault(l => l.ID == id), l => l.H, out layerH);

        int GetLayerIndex(IntPtr layerH, out int index) => Read(layerH, (Layer l) => l.Comp.Layers.IndexOf(l), out index);
        int GetLayerSourceItem(IntPtr layerH, out IntPtr itemH) => Read(layerH, (Layer l) => l.Source == null ? IntPtr.Zero : l.Source.H, out itemH);
        int GetLayerParentComp(IntPtr layerH, out IntPtr compH) => Read(layerH, (Layer l) => l.Comp.H, out compH);

        int GetLayerName(int pluginID, IntPtr layerH, out IntPtr nameH, out IntPtr sourceNameH)
        {
            Layer layer = Get<Layer>(layerH);
            sourceNameH = layer == null ? IntPtr.Zero : NewText(layer.Source == null ? "" : layer.Source.Name);
            return Read(layerH, (Layer l) => NewText(l.Name), out nameH);
        }

        int SetLayerName(IntPtr layerH, string name) => Edit(layerH, (Layer l) => l.Name = name);
        int GetLayerFlags(IntPtr layerH, out AEGP_LayerFlags flags) => Read(layerH, (Layer l) => l.Flags, out flags);
        int SetLayerFlag(IntPtr layerH, AEGP_LayerFlags flag, bool value) => Edit(layerH, (Layer l) => l.Flags = value ? l.Flags | flag : l.Flags & ~flag);
        /// <summary>
        /// The time mode is ignored, so this always gives the composition's current time. After
        /// Effects gives the time in layer time or composition time, as the mode asks.
        /// </summary>
        int GetLayerCurrentTime(IntPtr layerH, AEGP_LTimeMode mode, out A_Time time) => Read(layerH, (Layer l) => l.Comp.Time, out time);
        /// <summary>
        /// The time mode is ignored here and in the duration getter below: the stored value comes
        /// back as it is. After Effects converts between layer time and composition time by the
        /// mode.
        /// </summary>
        int GetLayerInPoint(IntPtr layerH, AEGP_LTimeMode mode, out A_Time inPoint) => Read(layerH, (Layer l) => l.InPoint, out inPoint);
        int GetLayerDuration(IntPtr layerH, AEGP_LTimeMode mode, out A_Time duration) => Read(layerH, (Layer l) => l.Duration, out duration);

        /// <summary>
        /// The time mode is ignored, so both values are stored as given. After Effects reads them
        /// in layer time or composition time, as the mode says.
        /// </summary>
        int SetLayerInPointAndDuration(IntPtr layerH, AEGP_LTimeMode mode, ref A_Time inPoint, ref A_Time duration)
        {
            A_Time start = inPoint, length = duration;
            return Edit(layerH, (Layer l) => { l.InPoint = start; l.Duration = length; });
        }

        int GetLayerTransferMode(IntPtr layerH, out AEGP_LayerTransferMode mode) => Read(layerH, (Layer l) => l.Mode, out mode);

        int SetLayerTransferMode(IntPtr layerH, ref AEGP_LayerTransferMode mode)
        {
            AEGP_LayerTransferMode value = mode;
            return Edit(layerH, (Layer l) => l.Mode = value);
        }

        int IsAddLayerValid(IntPtr itemH, IntPtr compH, out bool valid)
        {
            Item item = Get<Item>(itemH);
            Comp comp = Get<Comp>(compH);
            valid = item != null && item != comp && (item.Type == AEGP_ItemType.AEGP_ItemType_FOOTAGE || item.Type == AEGP_ItemType.AEGP_ItemType_COMP);
            return item == null || comp == null ? PARAMETER : NONE;
        }

        int AddLayer(IntPtr itemH, IntPtr compH, out IntPtr layerH)
        {
            layerH = IntPtr.Zero;
            if (IsAddLayerValid(itemH, compH, out bool valid) != NONE || !valid) return PARAMETER;
            Item item = Get<Item>(itemH);
            layerH = AddLayer(Get<Comp>(compH), item, "", AEGP_ObjectType.AEGP_ObjectType_AV, item.Duration).H;
            return NONE;
        }

        int GetLayerObjectType(IntPtr layerH, out AEGP_ObjectType type) => Read(layerH, (Layer l) => l.Type, out type);
        int IsLayer3D(IntPtr layerH, out bool is3D) => Read(layerH, (Layer l) => l.Flags.HasFlag(AEGP_LayerFlags.AEGP_LayerFlag_LAYER_IS_3D), out is3D);

        int IsLayer2D(IntPtr layerH, out bool is2D) => Read(layerH, (Layer l) =>
            l.Type == AEGP_ObjectType.AEGP_ObjectType_AV && !l.Flags.HasFlag(AEGP_LayerFlags.AEGP_LayerFlag_LAYER_IS_3D), out is2D);

        int GetLayerParent(IntPtr layerH, out IntPtr parentH) => Read(layerH, (Layer l) => l.Parent == null ? IntPtr.Zero : l.Parent.H, out parentH);

        int SetLayerParent(IntPtr layerH, IntPtr parentH)
        {
            Layer layer = Get<Layer>(layerH);
            Layer parent = Get<Layer>(parentH);
            if (layer == null || (parentH != IntPtr.Zero && (parent == null || parent == layer || parent.Comp != layer.Comp))) return PARAMETER;
            layer.Parent = parent;
            return NONE;
        }

        int DeleteLayer(IntPtr layerH) => Edit(layerH, (Layer l) => RemoveLayer(l));

        void RemoveLayer(Layer layer)
        {
            foreach (Layer child in layer.Comp.Layers.Where(l => l.Parent == layer))
                child.Parent = null;
            layer.Comp.Layers.Remove(layer);
            handles.Remove(layer.H);
        }

        int GetLayerLabel(IntPtr layerH, out byte label) => Read(layerH, (Layer l) => l.Label, out label);
        int SetLayerLabel(IntPtr layerH, byte label) => Edit(layerH, (Layer l) => l.Label = label);

        // Lights: only a light layer has a light type.

        Layer Light(IntPtr layerH) => Get<Layer>(layerH)?.Type == AEGP_ObjectType.AEGP_ObjectType_LIGHT ? Get<Layer>(layerH) : null;

        int GetLightType(IntPtr layerH, out AEGP_LightType type) => Read(Light(layerH), (Layer l) => l.LightType, out type);
        int SetLightType(IntPtr layerH, AEGP_LightType type) => Edit(Light(layerH), (Layer l) => l.LightType = type);
    }
}
