namespace Adobe.AfterFX
{
    /// <summary>4 dimensional coordinate (x,y,z,w).</summary>
    public struct AEGP_FourDVal
    {
        /// <summary>
        /// Four consecutive doubles make a 32-byte value in x, y, z, w order.
        /// </summary>
        public double x, y, z, w;
    };
}
