/*
 * Has the same 12-slot registration table as the version-4 struct, except that IO registration
 * takes an AEIO_FunctionBlock4. Its hook delegates carry no UnmanagedFunctionPointer attribute, so
 * their native thunks use the runtime's default calling convention, which differs from cdecl only
 * on 32-bit Windows.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_RegisterSuite5
	{
		public AEGP_RegisterCommandHookHandler AEGP_RegisterCommandHook;
		public AEGP_RegisterUpdateMenuHookHandler AEGP_RegisterUpdateMenuHook;
		public IntPtr AEGP_RegisterDeathHook;
		public IntPtr AEGP_RegisterVersionHook;
		public IntPtr AEGP_RegisterAboutStringHook;
		public IntPtr AEGP_RegisterAboutHook;
		public IntPtr AEGP_RegisterArtisan;
		public AEGP_RegisterIOHandler AEGP_RegisterIO;
		public IntPtr AEGP_RegisterIdleHook;
		public IntPtr AEGP_RegisterTracker;
		public IntPtr AEGP_RegisterInteractiveArtisan;
		public IntPtr AEGP_RegisterPresetLocalizationString;

		/// <summary>
		/// hook_priority arrives as a raw UInt32 while registration takes the enum; the bool
		/// parameters marshal as 4-byte BOOLs.
		/// </summary>
		public delegate int AEGP_CommandHook(IntPtr plugin_refconP, IntPtr refconP, int command, UInt32 hook_priority, bool already_handledB, out bool handledPB);
		public delegate int AEGP_RegisterCommandHookHandler(int aegp_plugin_id, AEGP_HookPriority hook_priority, int command, AEGP_CommandHook command_hook_func, IntPtr refconP);
		/// <summary>
		/// The function block type is the only difference from the version-4 IO registration
		/// signature.
		/// </summary>
		public delegate int AEGP_RegisterIOHandler(int aegp_plugin_id, IntPtr aegp_refconP, ref AEIO_ModuleInfo io_infoP, ref AEIO_FunctionBlock4 aeio_fcn_blockP);
		public delegate int AEGP_RegisterUpdateMenuHookHandler(int plugin_id, AEGP_UpdateMenuHook update_menu_hook_func, IntPtr refconP);
		/// <summary>
		/// Returns an int status to native code after each menu-update call.
		/// </summary>
		public delegate int AEGP_UpdateMenuHook(IntPtr plugin_refconP, IntPtr refconP, AEGP_WindowType active_window);
	}
}
