using System;

namespace Tools
{
	/// <summary>
	/// Writes the program's trace and error lines on the console.
	/// </summary>
	public class Log
	{
		public static void Trace( string format, params object[] args )
		{
			Console.WriteLine( format, args );
		}

		public static void Error( string msg )
		{
			Console.WriteLine( "error: " + msg );
		}
	}
}
