using System.IO;

namespace TQVault
{
	/// <summary>
	/// The game's database.
	/// </summary>
	public class Database
	{
		public static Database sDb = null;

		/// <summary>
		/// Reads the game's database file below the working folder; a missing file throws.
		/// </summary>
		public void LoadDBFile()
		{
			File.ReadAllBytes(Path.Combine("Database", "database.arz"));
		}

		public void DebugWriteLine(string message)
		{
			System.Diagnostics.Debug.WriteLine(message);
		}
	}
}
