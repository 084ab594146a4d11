/*
 * Gives each compositing mode its int value: NONE is -1 and the rest count up from COPY at 0, so
 * LUMINOSITY is 16.
 */
namespace Adobe.AfterFX
{
    /// <summary>How a layer is composited onto the layers below it.</summary>
    public enum PF_TransferMode : int
    {
        PF_Xfer_NONE = -1,
        /// <summary>
        /// Inserting or reordering a member shifts the value of every member after it.
        /// </summary>
        PF_Xfer_COPY,
        PF_Xfer_BEHIND,
        PF_Xfer_IN_FRONT,
        PF_Xfer_DISSOLVE,
        PF_Xfer_ADD,
        PF_Xfer_MULTIPLY,
        PF_Xfer_SCREEN,
        PF_Xfer_OVERLAY,
        PF_Xfer_SOFT_LIGHT,
        PF_Xfer_HARD_LIGHT,
        PF_Xfer_DARKEN,
        PF_Xfer_LIGHTEN,
        PF_Xfer_DIFFERENCE,
        PF_Xfer_HUE,
        PF_Xfer_SATURATION,
        PF_Xfer_COLOR,
        PF_Xfer_LUMINOSITY,
    };
}
