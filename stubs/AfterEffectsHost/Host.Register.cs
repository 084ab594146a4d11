// A stand-in for After Effects: the register, utility, app and ANSI calls of the plain host in
// Host.cs, and the host's own calls into a plug-in's command hooks, menu hooks and import modules.
// Its script engine is the Jint package; its ANSI table points at the C library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Adobe.AfterFX;

namespace AfterEffectsHost
{
    public partial class Host
    {
        delegate int CommandHook(IntPtr pluginRefcon, IntPtr refcon, int command, uint priority, bool alreadyHandled, out bool handled);

        class Plugin { public string Name; public IntPtr Refcon; }
        class Hook { public int PluginID; public AEGP_HookPriority Priority; public int Command; public CommandHook Call; public IntPtr Refcon; }
        class MenuHook { public int PluginID; public Func<IntPtr, IntPtr, AEGP_WindowType, int> Call; public IntPtr Refcon; }

        /// <summary>A registered import module's calls, the same whichever function block it came in.</summary>
        class Module
        {
            public AEIO_ModuleInfo Info;
            public Func<string, bool> Verify;
            public Action<string, IntPtr> InitFromFile;
            public Action<IntPtr> InitInteractive, Dispose;
            public Func<IntPtr, bool> Synch;
            public Action<IntPtr, IntPtr> GetInfo;
            public Action Idle;
            public Action<IntPtr, StringBuilder> GetMimeType;
        }

        class ImportedItem : FootageItem { public Module Module; public IntPtr InSpec; }

        readonly List<Plugin> plugins = new List<Plugin>();
        readonly List<Hook> hooks = new List<Hook>();
        readonly List<MenuHook> menuHooks = new List<MenuHook>();
        readonly List<Module> modules = new List<Module>();
        readonly Jint.Engine scripts = new Jint.Engine();
        IntPtr mainWindow;
        string openUndoGroup;

        /// <summary>What plug-ins reported, as "name: text".</summary>
        public List<string> Reports = new List<string>();
        /// <summary>The undo groups that were closed, by name.</summary>
        public List<string> UndoGroups = new List<string>();
        public bool FloatersShown = true, ToolPaletteShown = true;
        public AEGP_ColorVal ForeColor, BackColor;
        /// <summary>The character palette's fill colour; undefined until set.</summary>
        public AEGP_ColorVal? FillColor;
        public PF_App_Color BackgroundColor = new PF_App_Color { red = 0x3000, green = 0x3000, blue = 0x3000 };
        /// <summary>The interface colour for each PF_App_ColorType but NONE, in that order.</summary>
        public PF_App_Color[] Colors = Enumerable.Range(1, 10).Select(i => new PF_App_Color { red = (ushort)(i * 0x1000), green = (ushort)(i * 0x1100), blue = (ushort)(i * 0x1200) }).ToArray();

        IntPtr PluginRefcon(int pluginID) => At(plugins, pluginID - 1)?.Refcon ?? IntPtr.Zero;

        // Hooks

        int RegisterCommandHook4(int pluginID, AEGP_HookPriority priority, int command, AEGP_RegisterSuite4.AEGP_CommandHook hook, IntPtr refcon)
            => KeepHook(new Hook { PluginID = pluginID, Priority = priority, Command = command, Call = hook.Invoke, Refcon = refcon });

        int RegisterCommandHook5(int pluginID, AEGP_HookPriority priority, int command, AEGP_RegisterSuite5.AEGP_CommandHook hook, IntPtr refcon)
            => KeepHook(new Hook { PluginID = pluginID, Priority = priority, Command = command, Call = hook.Invoke, Refcon = refcon });

        int KeepHook(Hook hook) { hooks.Add(hook); return NONE; }

        int RegisterUpdateMenuHook4(int pluginID, AEGP_RegisterSuite4.AEGP_UpdateMenuHook hook, IntPtr refcon)
            => KeepMenuHook(new MenuHook { PluginID = pluginID, Call = hook.Invoke, Refcon = refcon });

        int RegisterUpdateMenuHook5(int pluginID, AEGP_RegisterSuite5.AEGP_UpdateMenuHook hook, IntPtr refcon)
            => KeepMenuHook(new MenuHook { PluginID = pluginID, Call = hook.Invoke, Refcon = refcon });

        int KeepMenuHook(MenuHook hook) { menuHooks.Add(hook); return NONE; }

        /// <summary>Host action: a command, with its hooks before and after the host's own handling; whether a hook handled it.</summary>
        public bool DoCommand(int command)
        {
            bool handled = false;
            foreach (AEGP_HookPriority priority in new[] { AEGP_HookPriority.AEGP_HP_BeforeAE, AEGP_HookPriority.AEGP_HP_AfterAE })
                foreach (Hook hook in hooks.Where(h => h.Command == command && h.Priority == priority).ToList())
                {
                    hook.Call(PluginRefcon(hook.PluginID), hook.Refcon, command, (uint)priority, handled, out bool handledByHook);
                    handled |= handledByHook;
                }
            return handled;
        }

        /// <summary>Host action: menus are about to show for this window.</summary>
        public void UpdateMenus(AEGP_WindowType window)
        {
            foreach (MenuHook hook in menuHooks.ToList())
                hook.Call(PluginRefcon(hook.PluginID), hook.Refcon, window);
        }

        // Import modules: the host passes no basic data and each module's sig.

        int RegisterIO4(int pluginID, IntPtr refcon, ref AEIO_ModuleInfo info, ref AEIO_FunctionBlock3 block) => KeepModule(info, block, info.sig);
        int RegisterIO5(int pluginID, IntPtr refcon, ref AEIO_ModuleInfo info, ref AEIO_FunctionBlock4 block) => KeepModule(info, block, new IntPtr(info.sig));

        /// <summary>Keeps a module's calls; the two function blocks have the same slots, with the sig as an int or a pointer.</summary>
        int KeepModule(AEIO_ModuleInfo info, dynamic b, dynamic sig)
        {
            modules.Add(new Module
            {
                Info = info,
                Verify = path => { bool ok = false; b.AEIO_VerifyFileImportable(IntPtr.Zero, sig, path, ref ok); return ok; },
                InitFromFile = (path, inH) => b.AEIO_InitInSpecFromFile(IntPtr.Zero, path, inH),
                InitInteractive = inH => b.AEIO_InitInSpecInteractive(IntPtr.Zero, inH),
                Dispose = inH => b.AEIO_DisposeInSpec(IntPtr.Zero, inH),
                Synch = inH => { bool changed = false; b.AEIO_SynchInSpec(IntPtr.Zero, inH, ref changed); return changed; },
                GetInfo = (inH, verbiage) => b.AEIO_GetInSpecInfo(IntPtr.Zero, inH, verbiage),
                Idle = () => b.AEIO_Idle(IntPtr.Zero, sig, IntPtr.Zero),
                GetMimeType = (outH, mime) => b.AEIO_GetMimeType(IntPtr.Zero, outH, mime.Capacity, mime),
            });
            return NONE;
        }

        /// <summary>Whether the module's read kinds list this extension: the num_extensions entries after the first num_filetypes.</summary>
        static bool Reads(AEIO_ModuleInfo info, string extension)
        {
            return info.read_kinds.Skip(info.num_filetypes).Take(info.num_extensions)
                .Any(kind => string.Equals(Encoding.ASCII.GetString(new[] { kind.ext.extension0, kind.ext.extension1, kind.ext.extension2 }).TrimEnd('\0'), extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Host action: imports a file through the first module that reads it; zero when none takes it.</summary>
        public IntPtr ImportFile(string path)
        {
            string extension = Path.GetExtension(path).TrimStart('.');
            Module module = modules.FirstOrDefault(m => Reads(m.Info, extension) && m.Verify(path));
            if (module == null) return IntPtr.Zero;
            IntPtr inH = NewHandle(new object());
            module.InitFromFile(path, inH);
            return AddImported(module, inH, Path.GetFileName(path));
        }

        /// <summary>Host action: the user imports through a module's own dialog.</summary>
        public IntPtr ImportInteractive(string moduleName)
        {
            Module module = modules.First(m => m.Info.name == moduleName);
            IntPtr inH = NewHandle(new object());
            module.InitInteractive(inH);
            return AddImported(module, inH, moduleName);
        }

        IntPtr AddImported(Module module, IntPtr inH, string name)
        {
            IntPtr verbiage = Marshal.AllocHGlobal(256);
            Marshal.Copy(new byte[256], 0, verbiage, 256);
            module.GetInfo(inH, verbiage);
            string info = Marshal.PtrToStringUTF8(verbiage);
            Marshal.FreeHGlobal(verbiage);
            var footage = new Footage { Name = name, Added = true };
            footage.H = NewHandle(footage);
            return AddItem(new ImportedItem { Type = AEGP_ItemType.AEGP_ItemType_FOOTAGE, Name = name, Comment = Encoding.UTF8.GetBytes(info),
                Footage = footage, Module = module, InSpec = inH });
        }

        /// <summary>Host action: asks an imported item's module whether its file changed.</summary>
        public bool ReloadItem(IntPtr itemH)
        {
            ImportedItem item = Get<ImportedItem>(itemH);
            return item.Module.Synch(item.InSpec);
        }

        /// <summary>Host action: the host is idle; every module is told so.</summary>
        public void Idle() { modules.ForEach(m => m.Idle()); }

        /// <summary>Host action: asks a module for its MIME type.</summary>
        public string MimeType(string moduleName)
        {
            var mime = new StringBuilder(64);
            modules.First(m => m.Info.name == moduleName).GetMimeType(NewHandle(new object()), mime);
            return mime.ToString();
        }

        // Utility

        int RegisterWithAEGP(IntPtr refcon, string name, out int pluginID)
        {
            plugins.Add(new Plugin { Name = name, Refcon = refcon });
            pluginID = plugins.Count;
            return NONE;
        }

        int ReportInfo(int pluginID, string text) => Edit(At(plugins, pluginID - 1), p => Reports.Add(p.Name + ": " + text));

        int StartUndoGroup(string name) { openUndoGroup = name; return NONE; }

        int EndUndoGroup()
        {
            if (openUndoGroup == null) return PARAMETER;
            UndoGroups.Add(openUndoGroup);
            openUndoGroup = null;
            return NONE;
        }

        int GetMainHWND(out IntPtr window)
        {
            if (mainWindow == IntPtr.Zero) mainWindow = NewHandle(new object());
            window = mainWindow;
            return NONE;
        }

        int ShowHideAllFloaters(bool includeToolPalette)
        {
            FloatersShown = !FloatersShown;
            if (includeToolPalette) ToolPaletteShown = !ToolPaletteShown;
            return NONE;
        }

        int PaintPalGetForeColor(out AEGP_ColorVal color) { color = ForeColor; return NONE; }
        int PaintPalGetBackColor(out AEGP_ColorVal color) { color = BackColor; return NONE; }

        int CharPalGetFillColor(out bool defined, out AEGP_ColorVal color)
        {
            defined = FillColor.HasValue;
            color = FillColor.GetValueOrDefault();
            return NONE;
        }

        int IsScriptingAvailable(out bool available) { available = true; return NONE; }

        /// <summary>Runs a script: its value as UTF-8 text, or where it fails, the failure's message.</summary>
        int ExecuteScript(int pluginID, string script, bool platformEncoding, out IntPtr resultH, out IntPtr errorH)
        {
            resultH = errorH = IntPtr.Zero;
            try
            {
                resultH = NewMem(Encoding.UTF8.GetBytes(scripts.Evaluate(script).ToString() + "\0"));
            }
            catch (Exception failure)
            {
                errorH = NewMem(Encoding.UTF8.GetBytes(failure.Message + "\0"));
            }
            return NONE;
        }

        // Interface colours and the ANSI table

        int AppGetBgColor(out PF_App_Color color) { color = BackgroundColor; return NONE; }

        int AppGetColor(PF_App_ColorType type, out PF_App_Color color)
        {
            bool known = type > PF_App_ColorType.PF_App_Color_NONE && (int)type < Colors.Length;
            color = known ? Colors[(int)type] : default;
            return known ? NONE : PARAMETER;
        }

        /// <summary>The C library's own functions, in the slot order of the ANSI table.</summary>
        static IntPtr[] AnsiSlots()
        {
            IntPtr libm = NativeLibrary.Load("libm.so.6"), libc = NativeLibrary.Load("libc.so.6");
            return new[] { "atan", "atan2", "ceil", "cos", "exp", "fabs", "floor", "fmod", "hypot", "log", "log10", "pow", "sin", "sqrt", "tan", "sprintf", "strcpy", "asin", "acos" }
                .Select(f => NativeLibrary.GetExport(f == "sprintf" || f == "strcpy" ? libc : libm, f)).ToArray();
        }
    }
}
