namespace Adobe.AfterFX
{
    /// <summary>Describes general item types (ie: what type of item an item is).</summary>
    public enum AEGP_ItemType : short
    {
        /// <summary>No item type.</summary>
        AEGP_ItemType_NONE = 0,
        /// <summary>A folder in a project.</summary>
        AEGP_ItemType_FOLDER,
        /// <summary>A composition in a project.</summary>
        AEGP_ItemType_COMP,
        /// <summary>Solids are now a type of footage. Use AEGP_ItemType_FOOTAGE.</summary>
        AEGP_ItemType_SOLID_defunct,
        /// <summary>Footage within a project.</summary>
        AEGP_ItemType_FOOTAGE,
        /// <summary>
        /// This counts the members above it, including the defunct solid type, so it equals 5. The
        /// short base type makes each value 2 bytes when marshaled.
        /// </summary>
        AEGP_ItemType_NUM_TYPES1
    }
}
