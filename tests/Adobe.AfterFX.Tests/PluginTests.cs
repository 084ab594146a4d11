/*
 * Registers managed delegates as command hooks, menu hooks and import-module function blocks. It
 * then calls Host methods that invoke them, and each delegate appends a line to the shared calls
 * list so the assertions can check both order and arguments. Registrations made through suite 4
 * and suite 5 of the same suite name are driven together by one host. Other tests read utility
 * state the host exposes as properties (reports, undo groups, palette colors, floater visibility)
 * and run scripts. They also read interface colors and call the host's math functions through raw
 * function pointers from the ANSI suite.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Adobe.AfterFX;
using AfterEffectsHost;
using Xunit;
using static Adobe.AfterFX.Tests.Suites;

namespace Adobe.AfterFX.Tests
{
    /// <summary>Hooks, import modules, utility calls, interface colours and the ANSI table.</summary>
    public class PluginTests
    {
        /// <summary>
        /// Each test gets a new instance, so the host and the calls list start empty for every
        /// test.
        /// </summary>
        readonly Host host = new Host();
        /// <summary>
        /// Hook delegates append here as the host runs them, so entry order is call order.
        /// </summary>
        readonly List<string> calls = new List<string>();

        /// <summary>
        /// Checks the order in which hooks run, the arguments they get, and how the handled flag
        /// passes from one hook to the next.
        /// </summary>
        [Fact]
        public void CommandAndMenuHooksAreCalledByTheHost()
        {
            var utility = host.Read<AEGP_UtilitySuite3>("AEGP Utility Suite", 3);
            var register5 = host.Read<AEGP_RegisterSuite5>("AEGP Register Suite", 5);
            var register4 = host.Read<AEGP_RegisterSuite4>("AEGP Register Suite", 4);
            // The 77 passed at registration is what the host later hands each hook as its plugin
            // argument. The "after" entry expects 77, while the suite 4 hook registered with id 0
            // receives 0.
            Assert.Equal(NONE, utility.AEGP_RegisterWithAEGP(new IntPtr(77), "Tools", out int id));

            // Registered before the BeforeAE hook yet expected to run after it. It sees already as
            // True because the earlier hook set handled.
            Assert.Equal(NONE, register5.AEGP_RegisterCommandHook(id, AEGP_HookPriority.AEGP_HP_AfterAE, 42,
                (IntPtr plugin, IntPtr refcon, int command, uint priority, bool already, out bool handled) =>
                { calls.Add($"after {plugin} {refcon} {priority} {already}"); handled = false; return NONE; }, new IntPtr(2)));
            register5.AEGP_RegisterCommandHook(id, AEGP_HookPriority.AEGP_HP_BeforeAE, 42,
                (IntPtr plugin, IntPtr refcon, int command, uint priority, bool already, out bool handled) =>
                { calls.Add($"before {command} {already}"); handled = true; return NONE; }, new IntPtr(1));
            // Command 43 has only this hook, and it leaves handled false, so DoCommand(43) returns
            // false. Command 44 has no hook at all and also returns false.
            register4.AEGP_RegisterCommandHook(0, AEGP_HookPriority.AEGP_HP_BeforeAE, 43,
                (IntPtr plugin, IntPtr refcon, int command, uint priority, bool already, out bool handled) =>
                { calls.Add($"other {plugin} {already}"); handled = false; return NONE; }, IntPtr.Zero);
            // Menu hooks run in registration order, so the suite 4 hook logs before the suite 5
            // one.
            register4.AEGP_RegisterUpdateMenuHook(id, (plugin, refcon, window) => { calls.Add($"menu4 {window}"); return NONE; }, IntPtr.Zero);
            Assert.Equal(NONE, register5.AEGP_RegisterUpdateMenuHook(id, (plugin, refcon, window) => { calls.Add($"menu5 {plugin} {refcon}"); return NONE; }, new IntPtr(5)));

            // DoCommand returns true only when some hook reported the command handled. For 42 the
            // BeforeAE hook did.
            Assert.True(host.DoCommand(42));
            Assert.False(host.DoCommand(43));
            Assert.False(host.DoCommand(44));
            host.UpdateMenus(AEGP_WindowType.AEGP_WindType_COMP);
            Assert.Equal(new[] { "before 42 False", "after 77 2 2 True", "other 0 False", "menu4 AEGP_WindType_COMP", "menu5 77 5" }, calls);
        }

        /// <summary>
        /// Builds module info whose sig is the name's length ("Text" gives 4, "Table" gives 5);
        /// that is the sig the idle hooks later log. Only read_kinds[1] gets an extension, taken
        /// from the first three characters, so the string must have at least three.
        /// </summary>
        static AEIO_ModuleInfo Info(string name, string extension)
        {
            var info = new AEIO_ModuleInfo { sig = name.Length, name = name, num_filetypes = 1, num_extensions = 1, read_kinds = new AEIO_FileKind[16] };
            info.read_kinds[1].ext = new AEIO_FileExt { extension0 = (byte)extension[0], extension1 = (byte)extension[1], extension2 = (byte)extension[2] };
            return info;
        }

        /// <summary>
        /// Copies text.Length bytes of the UTF-8 encoding into the host's buffer. For the ASCII
        /// strings used here, that equals the encoded length.
        /// </summary>
        static void Write(IntPtr buffer, string text) => Marshal.Copy(Encoding.UTF8.GetBytes(text), 0, buffer, text.Length);

        /// <summary>
        /// Registers a text module through suite 5 and a table module through suite 4, then
        /// imports, reloads, idles and deletes, checking what the host did with each callback's
        /// answer.
        /// </summary>
        [Fact]
        public void ImportModulesAreDrivenByTheHost()
        {
            var register5 = host.Read<AEGP_RegisterSuite5>("AEGP Register Suite", 5);
            var register4 = host.Read<AEGP_RegisterSuite4>("AEGP Register Suite", 4);
            var items = host.Read<AEGP_ItemSuite8>("AEGP Item Suite", 8);
            var text = Info("Text", "TXT");
            // The verbiage written by GetInSpecInfo becomes the imported item's comment.
            // SynchInSpec reporting a change is what makes ReloadItem return true. DisposeInSpec
            // runs when the item is deleted.
            var block4 = new AEIO_FunctionBlock4
            {
                AEIO_VerifyFileImportable = (IntPtr basic, IntPtr sig, string path, ref bool importable) => { importable = !path.Contains("locked"); return NONE; },
                AEIO_InitInSpecFromFile = (basic, path, inH) => { calls.Add("init " + path); return NONE; },
                AEIO_GetInSpecInfo = (basic, inH, verbiage) => { Write(verbiage, "Plain text"); return NONE; },
                AEIO_SynchInSpec = (IntPtr basic, IntPtr inH, ref bool changed) => { changed = true; return NONE; },
                AEIO_Idle = (basic, sig, flags) => { calls.Add($"idle {sig} {flags}"); return NONE; },
                AEIO_GetMimeType = (basic, outH, size, mime) => { mime.Append("text/plain"); return NONE; },
                AEIO_DisposeInSpec = (basic, inH) => { calls.Add("dispose"); return NONE; },
            };
            Assert.Equal(NONE, register5.AEGP_RegisterIO(0, IntPtr.Zero, ref text, ref block4));
            var csv = Info("Table", "csv");
            // Suite 3 blocks take sig as int rather than IntPtr. This module is reached through
            // interactive import by name, not from a file path.
            var block3 = new AEIO_FunctionBlock3
            {
                AEIO_VerifyFileImportable = (IntPtr basic, int sig, string path, ref bool importable) => { importable = true; return NONE; },
                AEIO_InitInSpecInteractive = (basic, inH) => { calls.Add("interactive"); return NONE; },
                AEIO_GetInSpecInfo = (basic, inH, verbiage) => { Write(verbiage, "Table"); return NONE; },
                AEIO_Idle = (basic, sig, flags) => { calls.Add($"idle {sig}"); return NONE; },
                AEIO_GetMimeType = (basic, outH, size, mime) => { mime.Append("text/csv"); return NONE; },
            };
            Assert.Equal(NONE, register4.AEGP_RegisterIO(0, IntPtr.Zero, ref csv, ref block3));

            // The lowercase .txt path still reaches the module registered with "TXT". The item is
            // named after the file, and its comment is the module's verbiage.
            IntPtr item = host.ImportFile("/footage/notes.txt");
            items.AEGP_GetItemName(0, item, out IntPtr name);
            items.AEGP_GetItemCommentLength(item, out uint size);
            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            items.AEGP_GetItemComment(item, size, buffer);
            Assert.Equal(("notes.txt", "Plain text"), (host.Read<AEGP_MemorySuite1>("AEGP Memory Suite", 1).Text(name), Marshal.PtrToStringUTF8(buffer)));
            Marshal.FreeHGlobal(buffer);
            // The first path is refused by the module's own importability check. The .doc path
            // matches no registered extension.
            Assert.Equal(IntPtr.Zero, host.ImportFile("/footage/locked.txt"));
            Assert.Equal(IntPtr.Zero, host.ImportFile("/footage/notes.doc"));
            Assert.True(host.ReloadItem(item));
            Assert.NotEqual(IntPtr.Zero, host.ImportInteractive("Table"));
            // Idle calls the modules in registration order: the suite 5 module's hook logs sig and
            // flags, the suite 4 one logs only sig.
            host.Idle();
            Assert.Equal(("text/plain", "text/csv"), (host.MimeType("Text"), host.MimeType("Table")));
            items.AEGP_DeleteItem(item);
            Assert.Equal(new[] { "init /footage/notes.txt", "interactive", "idle 4 0", "idle 5", "dispose" }, calls);
        }

        /// <summary>
        /// Checks plugin reports, undo grouping, window and floater state, palette colors and
        /// script execution through the utility suites.
        /// </summary>
        [Fact]
        public void UtilityCallsReportUndoAndRunScripts()
        {
            var utility = host.Read<AEGP_UtilitySuite5>("AEGP Utility Suite", 5);
            var memory = host.Read<AEGP_MemorySuite1>("AEGP Memory Suite", 1);
            // Ids are handed out in registration order, 1 then 2. Id 3 was never issued, so
            // reporting under it is refused. A report is recorded as "name: message".
            utility.AEGP_RegisterWithAEGP(IntPtr.Zero, "Tools", out int tools);
            utility.AEGP_RegisterWithAEGP(IntPtr.Zero, "Export", out int export);
            Assert.Equal(NONE, utility.AEGP_ReportInfo(export, "Done"));
            Assert.Equal(PARAMETER, utility.AEGP_ReportInfo(3, "Nobody"));
            Assert.Equal((1, 2, "Export: Done"), (tools, export, Assert.Single(host.Reports)));

            // Ending a group that was not started is refused, and only the completed group is
            // recorded.
            Assert.Equal(NONE, utility.AEGP_StartUndoGroup("Move layers"));
            Assert.Equal(NONE, utility.AEGP_EndUndoGroup());
            Assert.Equal(PARAMETER, utility.AEGP_EndUndoGroup());
            Assert.Equal("Move layers", Assert.Single(host.UndoGroups));

            // Two reads return the same nonzero window handle.
            utility.AEGP_GetMainHWND(out IntPtr window);
            utility.AEGP_GetMainHWND(out IntPtr again);
            Assert.Equal(window, again);
            Assert.NotEqual(IntPtr.Zero, window);
            // The assertions expect the tool palette flag to move opposite to the floaters flag on
            // each call.
            utility.AEGP_ShowHideAllFloaters(false);
            Assert.Equal((false, true), (host.FloatersShown, host.ToolPaletteShown));
            utility.AEGP_ShowHideAllFloaters(true);
            Assert.Equal((true, false), (host.FloatersShown, host.ToolPaletteShown));

            host.ForeColor = new AEGP_ColorVal { alphaF = 1, redF = 1 };
            host.BackColor = new AEGP_ColorVal { alphaF = 1, greenF = 1 };
            utility.AEGP_PaintPalGetForeColor(out AEGP_ColorVal fore);
            utility.AEGP_PaintPalGetBackColor(out AEGP_ColorVal back);
            // Until the host's FillColor is set, the fill color is reported as undefined. After it
            // is set, suite 3 reports it defined with the host's value.
            utility.AEGP_CharPalGetFillColor(out bool defined, out _);
            Assert.Equal((host.ForeColor, host.BackColor, false), (fore, back, defined));
            host.FillColor = new AEGP_ColorVal { alphaF = 1, blueF = 1 };
            host.Read<AEGP_UtilitySuite3>("AEGP Utility Suite", 3).AEGP_CharPalGetFillColor(out defined, out AEGP_ColorVal fill);
            Assert.Equal((true, 1.0), (defined, fill.blueF));

            utility.AEGP_IsScriptingAvailable(out bool available);
            Assert.True(available);
            // The result comes back as a memory handle holding UTF-8 text ("42" for 6 * 7), with
            // no error handle. A thrown error instead fills the error handle and leaves the result
            // zero.
            Assert.Equal(NONE, utility.AEGP_ExecuteScript(tools, "var x = 6; x * 7", false, out IntPtr result, out IntPtr error));
            memory.AEGP_LockMemHandle(result, out IntPtr resultText);
            Assert.Equal(("42", IntPtr.Zero), (Marshal.PtrToStringUTF8(resultText), error));
            utility.AEGP_ExecuteScript(tools, "throw new Error('no such layer')", false, out result, out error);
            memory.AEGP_LockMemHandle(error, out IntPtr errorText);
            Assert.Equal(IntPtr.Zero, result);
            Assert.Contains("no such layer", Marshal.PtrToStringUTF8(errorText));
        }

        /// <summary>
        /// The background color is the host's BackgroundColor. FILL and BUTTON_TEXT are expected to
        /// read the host's Colors entries 1 and 9, and NONE or a raw 10 are refused.
        /// </summary>
        [Fact]
        public void ReadsTheInterfaceColours()
        {
            var app3 = host.Read<PF_AppSuite3>("PF AE App Suite", 3);
            var app4 = host.Read<PF_AppSuite4>("PF AE App Suite", 4);
            Assert.Equal(NONE, app3.PF_AppGetBgColor(out PF_App_Color background));
            Assert.Equal(NONE, app4.PF_AppGetColor(PF_App_ColorType.PF_App_Color_FILL, out PF_App_Color fill));
            app3.PF_AppGetColor(PF_App_ColorType.PF_App_Color_BUTTON_TEXT, out PF_App_Color buttonText);
            Assert.Equal((host.BackgroundColor, host.Colors[1], host.Colors[9]), (background, fill, buttonText));
            Assert.Equal(PARAMETER, app4.PF_AppGetColor(PF_App_ColorType.PF_App_Color_NONE, out _));
            Assert.Equal(PARAMETER, app3.PF_AppGetColor((PF_App_ColorType)10, out _));
        }

        /// <summary>
        /// The ANSI table holds raw function pointers, so delegate types marked Cdecl are needed to
        /// call them through GetDelegateForFunctionPointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate double Unary(double x);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate double Binary(double x, double y);

        /// <summary>
        /// Calls three of the host's math functions directly through the pointers and compares
        /// exact results.
        /// </summary>
        [Fact]
        public void CallsTheHostsMathsThroughTheAnsiTable()
        {
            var ansi = host.Read<PF_ANSICallbacksSuite1>("PF ANSI Suite", 1);
            Assert.Equal(1.5, Marshal.GetDelegateForFunctionPointer<Unary>(ansi.sqrt)(2.25));
            Assert.Equal(1024.0, Marshal.GetDelegateForFunctionPointer<Binary>(ansi.pow)(2, 10));
            Assert.Equal(1.0, Marshal.GetDelegateForFunctionPointer<Unary>(ansi.cos)(0));
        }
    }
}
