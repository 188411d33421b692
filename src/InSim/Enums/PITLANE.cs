namespace InSim.Enums
{
    public enum PITLANE : byte
    {
	    PITLANE_EXIT = 0,   // left the pit lane
	    PITLANE_ENTER,      // entered the pit lane
	    PITLANE_NO_PURPOSE, // entered or left the pit lane for no purpose
	    PITLANE_DT,         // entered for drive-through
	    PITLANE_SG,         // entered for stop-go
	    /// <summary>
	    /// Count of the values, not a pit lane state.
	    /// </summary>
	    PITLANE_NUM          
    }
}
