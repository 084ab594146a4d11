/*
 * Layer object kinds, starting at -1 for none. AV is 0, VECTOR is 4, and NUM_TYPES is 5.
 */
#pragma warning disable 649


namespace Adobe.AfterFX
{
	public enum AEGP_ObjectType : int
	{
		AEGP_ObjectType_NONE = -1,
		AEGP_ObjectType_AV = 0,
		AEGP_ObjectType_LIGHT ,
		AEGP_ObjectType_CAMERA,
		AEGP_ObjectType_TEXT,
		AEGP_ObjectType_VECTOR,
		AEGP_ObjectType_NUM_TYPES
	}
}
