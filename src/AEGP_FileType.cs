namespace Adobe.AfterFX
{
    /// <summary>The kind of file a placeholder footage's path names.</summary>
    public enum AEGP_FileType : int
    {
        AEGP_FileType_DIR = -2,
        AEGP_FileType_NONE = -1,
        /// <summary>Any kind: the path must name an existing file.</summary>
        AEGP_FileType_ANY = 0,
        AEGP_FileType_GENERIC = 1,
    };
}
