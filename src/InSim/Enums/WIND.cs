/*
 * Byte-sized wind levels numbered 0 to 2, with zero meaning off.
 */
namespace InSim.Enums
{
    public enum WIND : byte
    { 
        WIND_OFF = 0,
        WIND_WEAK,
        WIND_STRONG
    }
}
