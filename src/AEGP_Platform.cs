/*
 * Platform tag with implicit values: MAC is 0 and WIN is 1.
 */
#pragma warning disable 649


namespace Adobe.AfterFX
{
	public enum AEGP_Platform : int
	{
		AEGP_Platform_MAC,
		AEGP_Platform_WIN
	}
}
