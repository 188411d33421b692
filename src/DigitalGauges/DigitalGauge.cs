namespace DigitalGauges
{
	/// <summary>
	/// Choice of whether a gauge is shown.
	/// </summary>
	public enum VisibleType
	{
		Yes,
		No
	}
	
	public enum VisibleTypeSpeed
	{
		Yes,
		No,
		/// <summary>
		/// Shows the speed gauge only while in the pit lane.
		/// </summary>
		PitLane
	}
}
