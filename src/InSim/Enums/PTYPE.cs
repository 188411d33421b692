/*
 * Byte-sized bit flags 1, 2 and 4, combinable, with no named zero value.
 */
namespace InSim.Enums
{
    public enum PTYPE : byte
    { 
	    FEMALE = 1,
	    AI     = 2,
	    REMOTE = 4
    }
}
