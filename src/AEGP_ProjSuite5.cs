/*
 * Has the same 14-slot layout and the same three wrapped calls as the version-4 project struct.
 * Its nested delegate types are distinct types, so a handler of the version-4 type cannot be
 * assigned to these fields.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_ProjSuite5
	{
		/// <summary>
		/// Slots here must stay in the same order as the native table; moving one would route calls
		/// to the wrong native function.
		/// </summary>
		public AEGP_GetNumProjectsHandler AEGP_GetNumProjects;
		public AEGP_GetProjectByIndexHandler AEGP_GetProjectByIndex;
		public IntPtr AEGP_GetProjectName;
		public IntPtr AEGP_GetProjectPath;
		public IntPtr AEGP_GetProjectRootFolder;
		public IntPtr AEGP_SaveProjectToPath;
		public IntPtr AEGP_GetProjectTimeDisplay;
		public IntPtr AEGP_SetProjectTimeDisplay;
		public IntPtr AEGP_ProjectIsDirty;
		public IntPtr AEGP_SaveProjectAs;
		public AEGP_NewProjectHandler AEGP_NewProject;
		public IntPtr AEGP_OpenProjectFromPath;
		public IntPtr AEGP_GetProjectBitDepth;
		public IntPtr AEGP_SetProjectBitDepth;

		public delegate int AEGP_GetNumProjectsHandler(out int num_projPL);
		/// <summary>
		/// The index goes in by value and the handle comes back through projPH.
		/// </summary>
		public delegate int AEGP_GetProjectByIndexHandler(int proj_indexL, out IntPtr projPH);
		public delegate int AEGP_NewProjectHandler(out IntPtr new_projectPH);
	}
}
