namespace Adobe.AfterFX
{
    /// <summary>The parts of the host's interface whose colour PF_AppGetColor reads.</summary>
    public enum PF_App_ColorType : int
    {
        PF_App_Color_NONE = -1,
        PF_App_Color_FRAME,
        PF_App_Color_FILL,
        PF_App_Color_TEXT,
        PF_App_Color_LIGHT_TINGE,
        PF_App_Color_DARK_TINGE,
        PF_App_Color_HILITE,
        PF_App_Color_SHADOW,
        PF_App_Color_BUTTON_FRAME,
        PF_App_Color_BUTTON_FILL,
        PF_App_Color_BUTTON_TEXT,
    };
}
