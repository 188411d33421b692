namespace InSim.Enums
{
    public enum TINY : byte
    {
        /// <summary>
        /// Subtype of IS_TINY; TINY_NONE is the keep-alive.
        /// </summary>
        TINY_NONE = 0,
        TINY_VER,
        TINY_CLOSE,
        TINY_PING,
        TINY_REPLY,
        TINY_VTC,
        TINY_SCP,
        TINY_SST,
        TINY_GTH,
        TINY_MPE,
        TINY_ISM,
        TINY_REN,
        TINY_CLR,
        TINY_NCN,
        TINY_NPL
    }
}
