namespace Adobe.AfterFX
{
    /// <summary>A colour with alpha, each channel from 0.0 to 1.0.</summary>
    public struct AEGP_ColorVal
    {
        /// <summary>
        /// Four consecutive doubles make a 32-byte value in alpha, red, green, blue order.
        /// </summary>
        public double alphaF, redF, greenF, blueF;
    };
}
