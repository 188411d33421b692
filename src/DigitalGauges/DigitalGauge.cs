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

	/// <summary>
	/// The visible choices as stored in the settings, equal to the combo indexes.
	/// </summary>
	public static class CfgVisibleVal
	{
		public const int YES = (int)VisibleTypeSpeed.Yes;
		public const int NO = (int)VisibleTypeSpeed.No;
		public const int PITLANE_ONLY = (int)VisibleTypeSpeed.PitLane;
	}

	/// <summary>
	/// Shift light levels sent to the overlay.
	/// </summary>
	public static class CfgLedVal
	{
		public const int OFF = 0;
		public const int MODERATE = 1;
		public const int ON = 2;
	}

	public struct PosSize
	{
		public int x;
		public int y;
		public int size;
	}

	/// <summary>
	/// One car's gauge settings.
	/// </summary>
	public class GaugeSettings
	{
		public int speedVisibleType;
		public PosSize speedPosSize;
		public int gearVisibleType;
		public PosSize gearPosSize;
		public int ledVisibleType;
		public PosSize ledPosSize;
		public int rpmVisibleType;
		public PosSize rpmPosSize;
	}

	/// <summary>
	/// What the overlay was last told.
	/// </summary>
	public class GaugeState
	{
		public bool inPits;
		public bool speedVisible;
		public bool gearVisible;
		public bool ledVisible;
		public bool rpmVisible;
		public int speed;
		public int gear;
		public int led;
		public int rpm;
	}
}
