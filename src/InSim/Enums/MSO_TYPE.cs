/*
 * Message types numbered from zero; MSO_NUM equals the count of the four before it.
 */
namespace InSim.Enums
{
    public enum MSO_TYPE : int
    {
        MSO_SYSTEM = 0,
        MSO_USER,
        MSO_PREFIX,
        MSO_O,
        MSO_NUM
    }
}
