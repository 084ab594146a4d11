/*
 * Selects which marker text a marker call reads or writes. Values run from 0 to 5, and NUMTYPES is
 * pinned at 6, one past CUE_POINT_NAME.
 */
#pragma warning disable 649


namespace Adobe.AfterFX
{
	public enum AEGP_MarkerStringType : int
	{
		AEGP_MarkerString_NONE	= 0,
		AEGP_MarkerString_COMMENT,
		AEGP_MarkerString_CHAPTER,
		AEGP_MarkerString_URL,
		AEGP_MarkerString_FRAME_TARGET,
		AEGP_MarkerString_CUE_POINT_NAME,
		AEGP_MarkerString_NUMTYPES = 6
	}
}
