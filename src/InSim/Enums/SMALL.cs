namespace InSim.Enums
{
    public enum SMALL : byte
    {
        /// <summary>
        /// Subtype of IS_SMALL; SMALL_SSG starts OutGauge, its UVal 0 stops it.
        /// </summary>
        SMALL_NONE = 0,
        SMALL_SSP,
        SMALL_SSG
    }
}
