using System;

namespace TQVault
{
	/// <summary>
	/// The program's command-line switches.
	/// </summary>
	public class CmdLineArgs
	{
		// The program's command line; the first element is the program itself.
		internal static string[] Args = Environment.GetCommandLineArgs();

		/// <summary>
		/// The /automatic switch: the splash screen goes on to the main window by itself.
		/// </summary>
		public bool IsAutomatic
		{
			get { return Array.IndexOf(Args, "/automatic") > 0; }
		}
	}
}
