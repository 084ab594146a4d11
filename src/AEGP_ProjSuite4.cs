/*
 * Binds the native project function table in slot order. Only the project count, project-by-index
 * and new-project calls are wrapped as delegates. The other slots hold raw pointers so that each
 * later field keeps its native offset.
 */
#pragma warning disable 649

using System;
using System.Runtime.InteropServices;

namespace Adobe.AfterFX
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AEGP_ProjSuite4
	{
		/// <summary>
		/// Delegate slots are filled with wrappers only when the struct is marshalled from native
		/// memory; a default-constructed struct leaves them null.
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
		/// The index goes in by value and the project handle comes back through projPH; the int
		/// return is the status of the call.
		/// </summary>
		public delegate int AEGP_GetProjectByIndexHandler(int proj_indexL, out IntPtr projPH);
		/// <summary>
		/// The new project's handle is returned only through the out parameter.
		/// </summary>
		public delegate int AEGP_NewProjectHandler(out IntPtr new_projectPH);
	}
}
