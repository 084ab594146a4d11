namespace Adobe.AfterFX
{
    /// <summary>Priority of the command hook. Command hooks with the same priority are called in arbitrary order.
    /// After Effects default command hook has AEGP_HP_BeforeAE priority.</summary>
    public enum AEGP_HookPriority : uint
    {
        /// <summary>
        /// Each priority is a separate bit. The enum's underlying type is uint.
        /// </summary>
        AEGP_HP_BeforeAE = 0x00000001, // hook is executed before default After Effects hook
        AEGP_HP_AfterAE = 0x00000002, // hook is executed after default After Effects hook 
    };
}
