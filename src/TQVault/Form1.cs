using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

namespace TQVault
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button bNext;
		private System.Windows.Forms.Button bExit1;
		private System.Windows.Forms.Label lblPleaseWait;
		private System.Timers.Timer waitTimer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Exception m_error = null;
		private int waitTimerFlip = 0;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The loading thread Invokes on bNext, which needs its handle, inside the form's, before then.
			this.CreateHandle();
			IntPtr bNextHandle = this.bNext.Handle;

			System.Threading.Thread LoadThread = null;
			System.Threading.ThreadStart ts = new System.Threading.ThreadStart(this.LoadResources);
			LoadThread = new System.Threading.Thread(ts);
			// A background thread does not keep the process alive, so exiting before loading
			// finishes does not wait on it.
			LoadThread.IsBackground = true;
			LoadThread.Priority = System.Threading.ThreadPriority.Normal;
			LoadThread.Start();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Event Handlers
		private void bExit1_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void bNext_Click(object sender, System.EventArgs e)
		{
			Module.showMainForm = 1;
			this.Close();
		}
		#endregion

		/// <summary>
		/// Loads the database and the item data
		/// </summary>
		private void LoadResources()
		{
			try
			{			
				// Open the database
				Database.sDb = new TQVault.Database();
				Database.sDb.LoadDBFile();

				Data.sData = new Data();

				// Controls belong to the UI thread, so both outcomes are marshalled there with
				// Invoke, which waits until the handler returns.
				this.bNext.Invoke(new MethodInvoker(this.MarkResourcesLoaded));
			}
			catch (Exception e)
			{
				// Set before the Invoke below, so HandleError always reads this error and never
				// null.
				m_error = e;
				try
				{
					this.bNext.Invoke(new MethodInvoker(this.HandleError));
				}
				catch (InvalidOperationException)
				{
					// The form was closed while loading ran: its handle is gone and no one is left to tell.
				}
			}
		}

		private void MarkResourcesLoaded()
		{
			CmdLineArgs args = null;

			// We are done
			this.lblPleaseWait.Visible = false;
			this.bNext.Visible = true;
			// Loading is finished, so the blinking stops here.
			this.waitTimer.Enabled = false;

			// Check to see if TQVault is in the correct location
			if (!File.Exists("Titan Quest.exe") || !Directory.Exists("Resources") || !Directory.Exists("Text"))
			{
				// These paths are relative, so the check tests the current working directory.
				System.Windows.Forms.MessageBox.Show("TQVault does not appear to be installed in the Titan Quest installation folder\n(usually 'Program Files\\THQ\\Titan Quest')\n\nPlease install TQVault in the same folder you installed Titan Quest.", "TQVault Installed In Wrong Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);

				this.Close();
				return;
			}

			args = new CmdLineArgs();
			if (args.IsAutomatic)
			{
				// In automatic mode this does what a click on Next does. The handler ignores its
				// arguments, so null is passed.
				this.bNext_Click(this, null);
			}
		}

		private void HandleError()
		{
			System.Windows.Forms.MessageBox.Show(m_error.ToString(), "Fatal Error Loading Game Resources", MessageBoxButtons.OK, MessageBoxIcon.Error);

			this.Close();
		}

		private void waitTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Toggles between 0 and 1, so the colour alternates on each tick.
			this.waitTimerFlip = 1 - this.waitTimerFlip;

			if (this.waitTimerFlip == 0)
			{
				this.lblPleaseWait.ForeColor = Color.FromArgb(0xFF, 0xFF, 0xFF);
			}
			else
			{
				this.lblPleaseWait.ForeColor = Color.FromArgb(0xFF, 0x80, 0x80);
			}
		}
	}
}
