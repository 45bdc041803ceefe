namespace TQVault
{
	/// <summary>
	/// The item data, made once the database is loaded.
	/// </summary>
	public class Data
	{
		public static Data sData = null;
	}
}
