/*
 * Bit flags, each a distinct power of two, combinable by bitwise OR.
 */
namespace InSim.Enums
{
    public enum ISF : ushort
    {
        ISF_RES_0   = 1,
        ISF_RES_1   = 2,
        ISF_LOCAL   = 4,
        ISF_MSO_COLS = 8,
        ISF_NLP		 = 16,
        ISF_MCI		 = 32
    }
}
