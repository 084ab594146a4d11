/*
 * Light kinds start at -1 for none; NUM_TYPES is 4, one past AMBIENT, and counts the real types.
 */
#pragma warning disable 649


namespace Adobe.AfterFX
{
	public enum AEGP_LightType : int
	{
		AEGP_LightType_NONE = -1,
		AEGP_LightType_PARALLEL = 0,
		AEGP_LightType_SPOT ,
		AEGP_LightType_POINT ,
		AEGP_LightType_AMBIENT ,
		AEGP_LightType_NUM_TYPES
	}
}
