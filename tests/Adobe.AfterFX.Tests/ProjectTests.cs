/*
 * Checks the host's project model through the item, layer, memory, project and light suites. Comps
 * and layers are made with Host helpers, then inspected and edited through the suites, and each
 * assertion pins a value or an error code. The constructor reads the first project's handle, which
 * the tests use to walk items. One test makes a new project and checks that the old handle is
 * refused from then on. Names come back as separate memory handles that the caller reads with
 * memory.Text or frees through the memory suite.
 */
using System;
using System.Runtime.InteropServices;
using Adobe.AfterFX;
using AfterEffectsHost;
using Xunit;
using static Adobe.AfterFX.Tests.Suites;

namespace Adobe.AfterFX.Tests
{
    /// <summary>Items, layers, memory, projects and lights.</summary>
    public class ProjectTests
    {
        readonly Host host = new Host();
        readonly AEGP_MemorySuite1 memory;
        readonly AEGP_ItemSuite8 items;
        /// <summary>
        /// Handle of the project at index 0 when the test starts. It stays valid only until a new
        /// project replaces it.
        /// </summary>
        readonly IntPtr project;

        public ProjectTests()
        {
            memory = host.Read<AEGP_MemorySuite1>("AEGP Memory Suite", 1);
            items = host.Read<AEGP_ItemSuite8>("AEGP Item Suite", 8);
            host.Read<AEGP_ProjSuite4>("AEGP Project Suite", 4).AEGP_GetProjectByIndex(0, out project);
        }

        /// <summary>
        /// Walks items in creation order, reads comp and folder properties, and checks how
        /// selecting items changes the active item.
        /// </summary>
        [Fact]
        public void WalksAndInspectsTheProjectsItems()
        {
            IntPtr main = host.NewComp("Main", 1920, 1080, Time(300));
            Assert.Equal(NONE, items.AEGP_CreateNewFolder("Footage", IntPtr.Zero, out IntPtr folder));

            // Items come back in creation order, and a zero handle after the last one ends the
            // walk.
            Assert.Equal(NONE, items.AEGP_GetFirstProjItem(project, out IntPtr first));
            Assert.Equal(NONE, items.AEGP_GetNextProjItem(project, first, out IntPtr second));
            Assert.Equal(NONE, items.AEGP_GetNextProjItem(project, second, out IntPtr end));
            Assert.Equal((main, folder, IntPtr.Zero), (first, second, end));

            items.AEGP_GetItemType(main, out AEGP_ItemType type);
            items.AEGP_GetItemName(0, main, out IntPtr name);
            items.AEGP_GetItemDuration(main, out A_Time duration);
            items.AEGP_GetItemDimensions(main, out int width, out int height);
            items.AEGP_GetItemPixelAspectRatio(main, out A_Ratio aspect);
            // A new comp has square pixels (1/1). A folder reports 0 by 0.
            Assert.Equal((AEGP_ItemType.AEGP_ItemType_COMP, "Main", 300, 1920, 1080, 1, 1u),
                (type, memory.Text(name), duration.value, width, height, aspect.num, aspect.den));
            items.AEGP_GetItemType(folder, out type);
            items.AEGP_GetItemDimensions(folder, out width, out height);
            Assert.Equal((AEGP_ItemType.AEGP_ItemType_FOLDER, 0, 0), (type, width, height));

            // No item is active until one is selected. The call still succeeds and returns zero.
            Assert.Equal(NONE, items.AEGP_GetActiveItem(out IntPtr activeH));
            Assert.Equal(IntPtr.Zero, activeH);
            // With the last argument false, earlier selections are kept: main stays selected, and
            // the most recently selected item, folder, becomes active.
            items.AEGP_SelectItem(main, true, false);
            items.AEGP_SelectItem(folder, true, false);
            items.AEGP_GetActiveItem(out activeH);
            items.AEGP_IsItemSelected(main, out bool mainSelected);
            Assert.Equal((folder, true), (activeH, mainSelected));
            // With the last argument true, other items are deselected: folder loses its selection
            // and main becomes active.
            items.AEGP_SelectItem(main, true, true);
            items.AEGP_IsItemSelected(folder, out bool folderSelected);
            items.AEGP_GetActiveItem(out activeH);
            Assert.Equal((main, false), (activeH, folderSelected));

            Assert.Equal(PARAMETER, items.AEGP_GetItemType(new IntPtr(999), out _));
        }

        /// <summary>
        /// Round-trips an item name, a comment and a label, including the buffer-size and length
        /// limits on comments.
        /// </summary>
        [Fact]
        public void EditsNamesCommentsAndLabels()
        {
            IntPtr main = host.NewComp("Main", 100, 100, Time(30));
            IntPtr other = host.NewComp("Other", 100, 100, Time(30));
            Assert.Equal(NONE, items.AEGP_SetItemName(main, "Renamed"));
            items.AEGP_GetItemName(0, main, out IntPtr name);
            Assert.Equal("Renamed", memory.Text(name));

            Assert.Equal(NONE, items.AEGP_SetItemComment(main, "Needs colour grading"));
            // "Needs colour grading" has 20 characters, and the size of 21 includes the
            // terminator. A buffer one byte short is refused.
            Assert.Equal(NONE, items.AEGP_GetItemCommentLength(main, out uint size));
            Assert.Equal(21u, size);
            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            Assert.Equal(PARAMETER, items.AEGP_GetItemComment(main, size - 1, buffer));
            Assert.Equal(NONE, items.AEGP_GetItemComment(main, size, buffer));
            Assert.Equal("Needs colour grading", Marshal.PtrToStringUTF8(buffer));
            Marshal.FreeHGlobal(buffer);
            // A 256-character comment is refused and leaves the item's comment empty: its length
            // is 1, the terminator alone.
            Assert.Equal(PARAMETER, items.AEGP_SetItemComment(other, new string('x', 256)));
            items.AEGP_GetItemCommentLength(other, out size);
            Assert.Equal(1u, size);

            Assert.Equal(NONE, items.AEGP_SetItemLabel(main, 5));
            items.AEGP_GetItemLabel(main, out byte label);
            items.AEGP_GetItemLabel(other, out byte otherLabel);
            // Items not given a label report 0.
            Assert.Equal((5, 0), (label, otherLabel));
        }

        /// <summary>
        /// Deleting a folder also deletes its subfolder. Deleting a comp also removes the layers
        /// that use it, and clears the active item when that comp was active.
        /// </summary>
        [Fact]
        public void DeletingAFolderTakesItsContentAndTheirLayers()
        {
            var layers = host.Read<AEGP_LayerSuite6>("AEGP Layer Suite", 6);
            IntPtr main = host.NewComp("Main", 100, 100, Time(30));
            items.AEGP_CreateNewFolder("Outer", IntPtr.Zero, out IntPtr outer);
            items.AEGP_CreateNewFolder("Inner", outer, out IntPtr inner);
            // Only a folder can be a parent, so a comp as parent is refused.
            Assert.Equal(PARAMETER, items.AEGP_CreateNewFolder("Bad", main, out _));
            IntPtr nested = host.NewComp("Nested", 100, 100, Time(30));
            // Selecting the nested comp makes it active, so its deletion is expected to leave no
            // active item.
            items.AEGP_SelectItem(nested, true, false);
            layers.AEGP_AddLayer(nested, main, out _);
            Assert.Equal(NONE, items.AEGP_DeleteItem(outer));
            Assert.Equal(PARAMETER, items.AEGP_GetItemType(inner, out _));
            Assert.Equal(NONE, items.AEGP_DeleteItem(nested));
            layers.AEGP_GetCompNumLayers(main, out int count);
            items.AEGP_GetActiveItem(out IntPtr activeH);
            items.AEGP_GetFirstProjItem(project, out IntPtr first);
            items.AEGP_GetNextProjItem(project, first, out IntPtr next);
            // After both deletions, main has no layers and is the only item left in the project.
            Assert.Equal((0, IntPtr.Zero, main, IntPtr.Zero), (count, activeH, first, next));
            Assert.Equal(PARAMETER, items.AEGP_DeleteItem(nested));
        }

        /// <summary>
        /// Adds a comp as a layer, then reads and edits its name, order, source, flags, timing,
        /// transfer mode and parent. Finally it deletes the parent layer.
        /// </summary>
        [Fact]
        public void ReadsAndEditsLayers()
        {
            var layers = host.Read<AEGP_LayerSuite6>("AEGP Layer Suite", 6);
            IntPtr main = host.NewComp("Main", 100, 100, Time(300));
            IntPtr title = host.NewComp("Title", 100, 100, Time(90));
            IntPtr light = host.NewLayer(main, "Key light", AEGP_ObjectType.AEGP_ObjectType_LIGHT);

            // A comp cannot be added to itself. The validity check answers false and AEGP_AddLayer
            // is refused.
            Assert.Equal(NONE, layers.AEGP_IsAddLayerValid(main, main, out bool valid));
            Assert.False(valid);
            Assert.Equal(PARAMETER, layers.AEGP_AddLayer(main, main, out _));
            layers.AEGP_IsAddLayerValid(title, main, out valid);
            Assert.True(valid);
            Assert.Equal(NONE, layers.AEGP_AddLayer(title, main, out IntPtr layer));
            Assert.Equal(NONE, layers.AEGP_SetLayerName(layer, "Opening"));

            layers.AEGP_GetCompNumLayers(main, out int count);
            // The new layer goes on top at index 0 and pushes the light to index 1. Index 2 is
            // past the two layers.
            layers.AEGP_GetCompLayerByIndex(main, 0, out IntPtr top);
            layers.AEGP_GetCompLayerByIndex(main, 1, out IntPtr below);
            Assert.Equal((2, layer, light), (count, top, below));
            Assert.Equal(PARAMETER, layers.AEGP_GetCompLayerByIndex(main, 2, out _));
            layers.AEGP_GetLayerFromLayerID(main, 2, out IntPtr byID);
            Assert.Equal(layer, byID);

            layers.AEGP_GetLayerName(0, layer, out IntPtr name, out IntPtr sourceName);
            layers.AEGP_GetLayerSourceItem(layer, out IntPtr source);
            layers.AEGP_GetLayerSourceItem(light, out IntPtr lightSource);
            layers.AEGP_GetLayerParentComp(layer, out IntPtr parentComp);
            // The layer name is the one just set, while the source name is the source comp's. A
            // light has no source item.
            Assert.Equal(("Opening", "Title", title, IntPtr.Zero, main), (memory.Text(name), memory.Text(sourceName), source, lightSource, parentComp));

            // A new footage layer has only VIDEO_ACTIVE set. A light layer is not 2D.
            layers.AEGP_GetLayerFlags(layer, out AEGP_LayerFlags flags);
            Assert.Equal(AEGP_LayerFlags.AEGP_LayerFlag_VIDEO_ACTIVE, flags);
            layers.AEGP_IsLayer2D(layer, out bool is2D);
            layers.AEGP_IsLayer2D(light, out bool lightIs2D);
            Assert.Equal((true, false), (is2D, lightIs2D));
            // Setting the 3D flag and clearing VIDEO_ACTIVE leaves only LAYER_IS_3D, and IsLayer2D
            // then reports false.
            layers.AEGP_SetLayerFlag(layer, AEGP_LayerFlags.AEGP_LayerFlag_LAYER_IS_3D, true);
            layers.AEGP_SetLayerFlag(layer, AEGP_LayerFlags.AEGP_LayerFlag_VIDEO_ACTIVE, false);
            layers.AEGP_GetLayerFlags(layer, out flags);
            layers.AEGP_IsLayer3D(layer, out bool is3D);
            layers.AEGP_IsLayer2D(layer, out is2D);
            Assert.Equal((AEGP_LayerFlags.AEGP_LayerFlag_LAYER_IS_3D, true, false), (flags, is3D, is2D));

            // In comp time the layer starts at 0 and lasts 90, its source comp's duration. The
            // current time follows the comp's time, 45.
            host.SetCompTime(main, Time(45));
            layers.AEGP_GetLayerCurrentTime(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out A_Time now);
            layers.AEGP_GetLayerInPoint(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out A_Time inPoint);
            layers.AEGP_GetLayerDuration(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out A_Time duration);
            Assert.Equal((45, 0, 90), (now.value, inPoint.value, duration.value));
            A_Time newIn = Time(15), newDuration = Time(60);
            layers.AEGP_SetLayerInPointAndDuration(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, ref newIn, ref newDuration);
            layers.AEGP_GetLayerInPoint(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out inPoint);
            layers.AEGP_GetLayerDuration(layer, AEGP_LTimeMode.AEGP_LTimeMode_CompTime, out duration);
            Assert.Equal((15, 60), (inPoint.value, duration.value));

            var mode = new AEGP_LayerTransferMode { mode = PF_TransferMode.PF_Xfer_SCREEN, flags = AEGP_TransferFlags.AEGP_TransferFlag_PRESERVE_ALPHA, track_matte = AEGP_TrackMatte.AEGP_TrackMatte_LUMA };
            layers.AEGP_SetLayerTransferMode(layer, ref mode);
            layers.AEGP_GetLayerTransferMode(layer, out AEGP_LayerTransferMode read);
            Assert.Equal(mode, read);
            layers.AEGP_GetLayerObjectType(light, out AEGP_ObjectType type);
            Assert.Equal(AEGP_ObjectType.AEGP_ObjectType_LIGHT, type);

            // Deleting the parent clears the child's parent link and leaves one layer. The deleted
            // layer's handle is refused afterwards.
            Assert.Equal(NONE, layers.AEGP_SetLayerParent(layer, light));
            layers.AEGP_GetLayerParent(layer, out IntPtr parent);
            Assert.Equal(light, parent);
            Assert.Equal(NONE, layers.AEGP_DeleteLayer(light));
            layers.AEGP_GetLayerParent(layer, out parent);
            layers.AEGP_GetCompNumLayers(main, out count);
            Assert.Equal((IntPtr.Zero, 1), (parent, count));
            Assert.Equal(PARAMETER, layers.AEGP_GetLayerName(0, light, out _, out _));
        }

        /// <summary>
        /// Layer indices count from the top: the layer added after the camera is at 0. Parenting to
        /// a layer in another comp, or to the layer itself, is refused, and a zero parent clears
        /// the link.
        /// </summary>
        [Fact]
        public void LayerSuite7ReadsIndexAndLabelAndRefusesBadParents()
        {
            var layers = host.Read<AEGP_LayerSuite7>("AEGP Layer Suite", 7);
            IntPtr main = host.NewComp("Main", 100, 100, Time(30));
            IntPtr other = host.NewComp("Other", 100, 100, Time(30));
            IntPtr camera = host.NewLayer(main, "Camera", AEGP_ObjectType.AEGP_ObjectType_CAMERA);
            layers.AEGP_AddLayer(other, main, out IntPtr layer);
            IntPtr elsewhere = host.NewLayer(other, "Text", AEGP_ObjectType.AEGP_ObjectType_TEXT);

            layers.AEGP_GetLayerIndex(layer, out int index);
            layers.AEGP_GetLayerIndex(camera, out int cameraIndex);
            // The camera was made first and is pushed down to index 1 by the later AEGP_AddLayer.
            Assert.Equal((0, 1), (index, cameraIndex));
            Assert.Equal(NONE, layers.AEGP_SetLayerLabel(camera, 3));
            layers.AEGP_GetLayerLabel(camera, out byte label);
            layers.AEGP_GetLayerLabel(layer, out byte otherLabel);
            // Layers not given a label report 0.
            Assert.Equal((3, 0), (label, otherLabel));

            Assert.Equal(PARAMETER, layers.AEGP_SetLayerParent(layer, elsewhere));
            Assert.Equal(PARAMETER, layers.AEGP_SetLayerParent(layer, layer));
            Assert.Equal(NONE, layers.AEGP_SetLayerParent(layer, camera));
            Assert.Equal(NONE, layers.AEGP_SetLayerParent(layer, IntPtr.Zero));
            layers.AEGP_GetLayerParent(layer, out IntPtr parent);
            Assert.Equal(IntPtr.Zero, parent);
        }

        /// <summary>
        /// Each name request gives a separate handle. Freeing one leaves the other readable, and a
        /// freed handle is refused by later lock and free calls.
        /// </summary>
        [Fact]
        public void ReadsAndFreesMemoryHandles()
        {
            IntPtr main = host.NewComp("Main", 100, 100, Time(30));
            items.AEGP_GetItemName(0, main, out IntPtr first);
            items.AEGP_GetItemName(0, main, out IntPtr second);
            Assert.NotEqual(first, second);

            Assert.Equal(NONE, memory.AEGP_GetMemHandleSize(first, out uint size));
            // "Main" is stored as UTF-16 with a terminator: 5 chars of 2 bytes each give 10.
            Assert.Equal(10u, size);
            Assert.Equal(NONE, memory.AEGP_LockMemHandle(first, out IntPtr text));
            Assert.Equal("Main", Marshal.PtrToStringUni(text));
            Assert.Equal(NONE, memory.AEGP_UnlockMemHandle(first));
            Assert.Equal(NONE, memory.AEGP_FreeMemHandle(first));
            Assert.Equal(PARAMETER, memory.AEGP_LockMemHandle(first, out _));
            Assert.Equal(PARAMETER, memory.AEGP_FreeMemHandle(first));
            Assert.Equal("Main", memory.Text(second));
        }

        /// <summary>
        /// Starts with a single project. AEGP_NewProject replaces it at index 0, after which the
        /// old handle is refused and the new project has no items.
        /// </summary>
        [Fact]
        public void CountsGetsAndCreatesProjects()
        {
            var projects4 = host.Read<AEGP_ProjSuite4>("AEGP Project Suite", 4);
            var projects5 = host.Read<AEGP_ProjSuite5>("AEGP Project Suite", 5);
            host.NewComp("Main", 100, 100, Time(30));
            Assert.Equal(NONE, projects5.AEGP_GetNumProjects(out int count));
            Assert.Equal(NONE, projects5.AEGP_GetProjectByIndex(0, out IntPtr same));
            Assert.Equal((1, project), (count, same));
            // With only one project open, index 1 is past the end.
            Assert.Equal(PARAMETER, projects4.AEGP_GetProjectByIndex(1, out _));

            Assert.Equal(NONE, projects4.AEGP_NewProject(out IntPtr fresh));
            Assert.NotEqual(project, fresh);
            Assert.Equal(PARAMETER, items.AEGP_GetFirstProjItem(project, out _));
            Assert.Equal(NONE, items.AEGP_GetFirstProjItem(fresh, out IntPtr first));
            Assert.Equal(IntPtr.Zero, first);
            projects5.AEGP_GetProjectByIndex(0, out same);
            Assert.Equal(fresh, same);
        }

        /// <summary>
        /// A light whose type was never set reports PARALLEL. A camera layer is refused for both
        /// reading and setting a light type.
        /// </summary>
        [Fact]
        public void GetsAndSetsALightsType()
        {
            var lights = host.Read<AEGP_LightSuite2>("AEGP Light Suite", 2);
            IntPtr main = host.NewComp("Main", 100, 100, Time(30));
            IntPtr key = host.NewLayer(main, "Key", AEGP_ObjectType.AEGP_ObjectType_LIGHT);
            IntPtr fill = host.NewLayer(main, "Fill", AEGP_ObjectType.AEGP_ObjectType_LIGHT);
            IntPtr camera = host.NewLayer(main, "Camera", AEGP_ObjectType.AEGP_ObjectType_CAMERA);

            Assert.Equal(NONE, lights.AEGP_SetLightType(key, AEGP_LightType.AEGP_LightType_SPOT));
            lights.AEGP_GetLightType(key, out AEGP_LightType keyType);
            Assert.Equal(NONE, lights.AEGP_GetLightType(fill, out AEGP_LightType fillType));
            Assert.Equal((AEGP_LightType.AEGP_LightType_SPOT, AEGP_LightType.AEGP_LightType_PARALLEL), (keyType, fillType));
            Assert.Equal(PARAMETER, lights.AEGP_GetLightType(camera, out _));
            Assert.Equal(PARAMETER, lights.AEGP_SetLightType(camera, AEGP_LightType.AEGP_LightType_POINT));
        }
    }
}
