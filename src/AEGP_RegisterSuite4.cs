/*
 * Binds the native registration table and defines the callbacks that native code calls back into.
 * A managed AEGP_CommandHook or AEGP_UpdateMenuHook delegate is passed to a Register call, which
 * marshals it to a native function pointer. That delegate object must stay referenced for as long
 * as native code may call it, or the garbage collector can free it and leave a dangling pointer.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_RegisterSuite4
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
		/// Cdecl makes the thunk generated for this callback use the C calling convention instead
		/// of the runtime default. The already-handled flag comes in and handledPB goes out, both
		/// marshalled as 4-byte Win32 BOOLs by default.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int AEGP_CommandHook(IntPtr plugin_refconP, IntPtr refconP, int command, UInt32 hook_priority, bool already_handledB, out bool handledPB);
		/// <summary>
		/// The priority is passed as the AEGP_HookPriority enum here, while the callback receives
		/// it as a raw UInt32.
		/// </summary>
		public delegate int AEGP_RegisterCommandHookHandler(int aegp_plugin_id, AEGP_HookPriority hook_priority, int command, AEGP_CommandHook command_hook_func, IntPtr refconP);
		/// <summary>
		/// Both structs go by reference, so native code receives a pointer to each.
		/// </summary>
		public delegate int AEGP_RegisterIOHandler(int aegp_plugin_id, IntPtr aegp_refconP, ref AEIO_ModuleInfo io_infoP, ref AEIO_FunctionBlock3 aeio_fcn_blockP);
		public delegate int AEGP_RegisterUpdateMenuHookHandler(int plugin_id, AEGP_UpdateMenuHook update_menu_hook_func, IntPtr refconP);
		/// <summary>
		/// Uses the same cdecl convention as the command hook; active_window arrives as an
		/// AEGP_WindowType.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int AEGP_UpdateMenuHook(IntPtr plugin_refconP, IntPtr refconP, AEGP_WindowType active_window);
	}
}
