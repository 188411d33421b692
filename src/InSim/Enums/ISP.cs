namespace InSim.Enums
{
    public enum ISP : byte
    {
        /// <summary>
        /// Packet type, the second byte of every InSim packet.
        /// </summary>
        ISP_NONE = 0,
        ISP_ISI  = 1,
        ISP_VER  = 2,
        ISP_TINY = 3,
        ISP_SMALL = 4,
        ISP_STA  = 5,
        ISP_MSO  = 11,
        ISP_NCN  = 18,
        ISP_CNL  = 19,
        ISP_CPR  = 20,
        ISP_NPL  = 21,
        ISP_PLP  = 22,
        ISP_PLL  = 23,
        ISP_PLA  = 28,
        ISP_PFL  = 33,
        ISP_NLP  = 37,
        ISP_MCI  = 38
    }
}
