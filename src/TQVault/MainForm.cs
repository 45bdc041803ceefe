namespace TQVault
{
	/// <summary>
	/// The main window, which the splash screen hands over to.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		public MainForm()
		{
			this.Text = "TQVault";
		}
	}
}
