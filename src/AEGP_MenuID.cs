/*
 * Names native menus by integer. Values are implicit, with NONE at 0 and PURGE at 15, so inserting
 * an entry shifts every later value.
 */
#pragma warning disable 649


namespace Adobe.AfterFX
{
	public enum AEGP_MenuID : int
	{
		AEGP_Menu_NONE = 0,
		AEGP_Menu_APPLE,
		AEGP_Menu_FILE,
		AEGP_Menu_EDIT,
		AEGP_Menu_COMPOSITION,
		AEGP_Menu_LAYER,
		AEGP_Menu_EFFECT,
		AEGP_Menu_WINDOW,
		AEGP_Menu_FLOATERS,
		AEGP_Menu_KF_ASSIST,
		AEGP_Menu_IMPORT,
		AEGP_Menu_SAVE_FRAME_AS,
		AEGP_Menu_PREFS,
		AEGP_Menu_EXPORT,
		AEGP_Menu_ANIMATION,
		AEGP_Menu_PURGE
	}
}
