namespace Adobe.AfterFX
{
    /// <summary>How a file that is one frame of a sequence is imported.</summary>
    public struct AEGP_FileSequenceImportOptions
    {
        /// <summary>True: the file is one frame of a sequence and comes in with the rest of its folder.</summary>
        public bool all_in_folderB;
        /// <summary>True: the sequence's files are taken in name order.</summary>
        public bool force_alphabeticalB;
        /// <summary>-1 means the first frame found.</summary>
        public int start_frameL;
        /// <summary>-1 means the last frame found.</summary>
        public int end_frameL;
    };
}
