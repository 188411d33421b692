/*
 * Byte-sized race type codes 0 to 2, with zero for no race.
 */
namespace InSim.Enums
{
    public enum RACE_TYPE : byte
    { 
        RT_NORACE = 0,
        RT_RACE   = 1,
        RT_QUAL   = 2
    }
}
