/*
 * Exercises footage creation through two versions of the footage suite against an in-process Host.
 * Each test builds footage objects, adds them to the project as items, and reads them back through
 * the item and memory suites. The constructor fills a new temporary folder with three numbered PNG
 * files, written out of order, and one text file. That lets sequence import be checked for
 * alphabetical ordering and for which folder files it takes. The tests also check which footage
 * calls the host refuses once the footage belongs to a project item.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Adobe.AfterFX;
using AfterEffectsHost;
using Xunit;
using static Adobe.AfterFX.Tests.Suites;

namespace Adobe.AfterFX.Tests
{
    /// <summary>Footage from files, placeholders and solids.</summary>
    public class FootageTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a new Host and its
        /// own temporary folder.
        /// </summary>
        readonly Host host = new Host();
        readonly AEGP_MemorySuite1 memory;
        readonly AEGP_ItemSuite8 items;
        /// <summary>
        /// The files are written empty, since the assertions depend only on their names and their
        /// sorted order.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public FootageTests()
        {
            memory = host.Read<AEGP_MemorySuite1>("AEGP Memory Suite", 1);
            items = host.Read<AEGP_ItemSuite8>("AEGP Item Suite", 8);
            // The PNG names are written in the order 002, 001, 003, so a correct sequence order
            // can only come from sorting and not from creation order.
            foreach (string name in new[] { "shot_002.png", "shot_001.png", "shot_003.png", "notes.txt" })
                File.WriteAllText(Path.Combine(folder, name), "");
        }

        /// <summary>
        /// Imports the PNG sequence with a layer key through suite 5 and checks the resulting item,
        /// its file list and the key. It then checks the refused calls and a placeholder that
        /// points at a file that does not exist.
        /// </summary>
        [Fact]
        public void ImportsASequenceWithItsLayerKeyThroughSuite5()
        {
            var footage = host.Read<AEGP_FootageSuite5>("AEGP Footage Suite", 5);
            // With alphabetical order forced, the sorted PNGs are shot_001, shot_002, shot_003.
            // start_frameL 1 skips shot_001 and end_frameL -1 runs to the last file, so the
            // assertions expect two files with shot_002 first. The text file is not among them.
            var options = new AEGP_FileSequenceImportOptions { all_in_folderB = true, force_alphabeticalB = true, start_frameL = 1, end_frameL = -1 };
            var key = new AEGP_FootageLayerKey { layer_idL = 7, layer_indexL = 2, nameAC = "Background" };
            // The key travels as an unmanaged pointer, so it is marshalled into HGlobal memory.
            // That block is freed straight after AEGP_NewFootage, yet the later key read still
            // returns 7, 2 and "Background", so the host keeps its own values.
            IntPtr keyP = Marshal.AllocHGlobal(Marshal.SizeOf<AEGP_FootageLayerKey>());
            Marshal.StructureToPtr(key, keyP, false);

            Assert.Equal(NONE, footage.AEGP_NewFootage(0, Path.Combine(folder, "shot_001.png"), keyP, ref options,
                AEGP_InterpretationStyle.AEGP_InterpretationStyle_NO_DIALOG_GUESS, IntPtr.Zero, out IntPtr shots));
            Marshal.FreeHGlobal(keyP);
            Assert.Equal(NONE, footage.AEGP_AddFootageToProject(shots, IntPtr.Zero, out IntPtr item));
            items.AEGP_GetItemName(0, item, out IntPtr name);
            items.AEGP_GetItemType(item, out AEGP_ItemType type);
            Assert.Equal(("shot_002.png", AEGP_ItemType.AEGP_ItemType_FOOTAGE), (memory.Text(name), type));

            // The item has no proxy, and the assertion expects its main footage to be the very
            // handle returned by AEGP_NewFootage.
            Assert.Equal(NONE, footage.AEGP_GetMainFootageFromItem(item, out IntPtr main));
            footage.AEGP_GetFootageNumFiles(main, out int files, out int perFrame);
            // File index 1 of the two-file sequence is the second kept file, shot_003.png.
            // perFrame comes back as 1 file per frame.
            footage.AEGP_GetFootagePath(main, 1, 0, out IntPtr path);
            footage.AEGP_GetFootageLayerKey(main, out AEGP_FootageLayerKey read);
            Assert.Equal((shots, 2, 1, Path.Combine(folder, "shot_003.png")), (main, files, perFrame, memory.Text(path)));
            Assert.Equal((7, 2, "Background"), (read.layer_idL, read.layer_indexL, read.nameAC));

            // Index 2 is past the last file (valid indices are 0 and 1). The item has no proxy.
            // The footage is now owned by the item and can no longer be disposed. A path with no
            // file on disk is refused.
            Assert.Equal(PARAMETER, footage.AEGP_GetFootagePath(main, 2, 0, out _));
            Assert.Equal(PARAMETER, footage.AEGP_GetProxyFootageFromItem(item, out _));
            Assert.Equal(PARAMETER, footage.AEGP_DisposeFootage(shots));
            Assert.Equal(PARAMETER, footage.AEGP_NewFootage(0, Path.Combine(folder, "missing.png"), IntPtr.Zero, ref options,
                AEGP_InterpretationStyle.AEGP_InterpretationStyle_NO_DIALOG_GUESS, IntPtr.Zero, out _));

            // The placeholder path need not exist on disk. FileType_ANY is refused while GENERIC
            // is accepted, and the item takes the file name, the 640 width and the 60-unit
            // duration given here.
            A_Time duration = Time(60);
            Assert.Equal(PARAMETER, footage.AEGP_NewPlaceholderFootageWithPath(0, Path.Combine(folder, "gone.mov"), AEGP_Platform.AEGP_Platform_WIN,
                AEGP_FileType.AEGP_FileType_ANY, 640, 480, ref duration, out _));
            Assert.Equal(NONE, footage.AEGP_NewPlaceholderFootageWithPath(0, Path.Combine(folder, "gone.mov"), AEGP_Platform.AEGP_Platform_WIN,
                AEGP_FileType.AEGP_FileType_GENERIC, 640, 480, ref duration, out IntPtr placeholder));
            footage.AEGP_AddFootageToProject(placeholder, IntPtr.Zero, out IntPtr placeholderItem);
            items.AEGP_GetItemName(0, placeholderItem, out name);
            items.AEGP_GetItemDimensions(placeholderItem, out int width, out _);
            items.AEGP_GetItemDuration(placeholderItem, out A_Time length);
            Assert.Equal(("gone.mov", 640, 60), (memory.Text(name), width, length.value));
        }

        /// <summary>
        /// Suite 4 reads the paths and default layer key of a single non-sequence file, then
        /// creates and edits a solid, checking each change through the item suite.
        /// </summary>
        [Fact]
        public void ReadsOneFileAndEditsASolidThroughSuite4()
        {
            var footage = host.Read<AEGP_FootageSuite4>("AEGP Footage Suite", 4);
            var options = new AEGP_FileSequenceImportOptions();
            string file = Path.Combine(folder, "notes.txt");
            // Suite 4 takes a plain bool where suite 5 takes an interpretation style. Default
            // sequence options import the one named file.
            footage.AEGP_NewFootage(0, file, IntPtr.Zero, ref options, false, IntPtr.Zero, out IntPtr notes);
            // This ANSI path call writes into a caller-supplied buffer, so its capacity is
            // reserved up front.
            var path = new StringBuilder(260);
            Assert.Equal(NONE, footage.AEGP_GetFootagePath(notes, 0, 0, path));
            // The buffer holds UTF-16 text plus a terminator, 2 bytes per char. A length of
            // file.Length leaves no room for the terminator and is refused, while file.Length + 1
            // succeeds, so the length argument counts chars including the terminator.
            IntPtr unicode = Marshal.AllocHGlobal(2 * (file.Length + 1));
            Assert.Equal(PARAMETER, footage.AEGP_GetFootageUnicodePath(notes, 0, 0, file.Length, unicode));
            Assert.Equal(NONE, footage.AEGP_GetFootageUnicodePath(notes, 0, 0, file.Length + 1, unicode));
            // Footage made without a layer key reports -1, -1 and an empty name.
            footage.AEGP_GetFootageLayerKey(notes, out AEGP_FootageLayerKey key);
            Assert.Equal((file, file, -1, -1, ""), (path.ToString(), Marshal.PtrToStringUni(unicode), key.layer_idL, key.layer_indexL, key.nameAC));
            Marshal.FreeHGlobal(unicode);
            footage.AEGP_AddFootageToProject(notes, IntPtr.Zero, out IntPtr notesItem);

            var red = new AEGP_ColorVal { alphaF = 1, redF = 1 };
            Assert.Equal(NONE, footage.AEGP_NewSolidFootage("Red", 100, 50, ref red, out IntPtr solid));
            footage.AEGP_AddFootageToProject(solid, IntPtr.Zero, out IntPtr solidItem);
            // Color and dimension edits go through the project item, not the footage handle. With
            // the bool argument true, the set call is refused.
            footage.AEGP_GetSolidFootageColor(solidItem, false, out AEGP_ColorVal color);
            Assert.Equal(red, color);
            var blue = new AEGP_ColorVal { alphaF = 0.5, blueF = 1 };
            Assert.Equal(NONE, footage.AEGP_SetSolidFootageColor(solidItem, false, ref blue));
            // The new solid size shows up as the item's dimensions: 200 by 80, replacing 100 by
            // 50.
            Assert.Equal(NONE, footage.AEGP_SetSolidFootageDimensions(solidItem, false, 200, 80));
            footage.AEGP_GetSolidFootageColor(solidItem, false, out color);
            items.AEGP_GetItemDimensions(solidItem, out int width, out int height);
            Assert.Equal((blue, 200, 80), (color, width, height));
            // The text file item is not a solid, so asking for its solid color is refused.
            Assert.Equal(PARAMETER, footage.AEGP_GetSolidFootageColor(notesItem, false, out _));
            Assert.Equal(PARAMETER, footage.AEGP_SetSolidFootageColor(solidItem, true, ref red));

            // A placeholder never added to the project can be disposed once. A second dispose of
            // the same handle is refused.
            A_Time duration = Time(30);
            Assert.Equal(NONE, footage.AEGP_NewPlaceholderFootage(0, "Later", 320, 240, ref duration, out IntPtr placeholder));
            Assert.Equal(NONE, footage.AEGP_DisposeFootage(placeholder));
            Assert.Equal(PARAMETER, footage.AEGP_DisposeFootage(placeholder));
        }
    }
}
