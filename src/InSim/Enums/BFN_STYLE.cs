/*
 * Button-function codes numbered 0 to 3, stored as int values.
 */
namespace InSim.Enums
{
    public enum BFN_STYLE : int
    {
        BFN_DEL_BTN = 0,
        BFN_CLEAR,
        BFN_USER_CLEAR,
        BFN_REQUEST
    };
}
