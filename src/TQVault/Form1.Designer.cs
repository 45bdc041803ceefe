namespace TQVault
{
	public partial class Form1
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.bNext = new System.Windows.Forms.Button();
			this.bExit1 = new System.Windows.Forms.Button();
			this.lblPleaseWait = new System.Windows.Forms.Label();
			this.waitTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.waitTimer)).BeginInit();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(368, 32);
			this.label1.Text = "TQVault";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(368, 20);
			this.label2.Text = "Loading the game\'s resources.";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(368, 20);
			this.label3.Text = "Click Next when they are loaded.";
			//
			// lblPleaseWait
			//
			this.lblPleaseWait.Location = new System.Drawing.Point(16, 120);
			this.lblPleaseWait.Name = "lblPleaseWait";
			this.lblPleaseWait.Size = new System.Drawing.Size(368, 20);
			this.lblPleaseWait.Text = "Please wait...";
			//
			// bNext
			//
			this.bNext.Location = new System.Drawing.Point(216, 160);
			this.bNext.Name = "bNext";
			this.bNext.Size = new System.Drawing.Size(80, 26);
			this.bNext.Text = "Next";
			this.bNext.Visible = false;
			this.bNext.Click += new System.EventHandler(this.bNext_Click);
			//
			// bExit1
			//
			this.bExit1.Location = new System.Drawing.Point(304, 160);
			this.bExit1.Name = "bExit1";
			this.bExit1.Size = new System.Drawing.Size(80, 26);
			this.bExit1.Text = "Exit";
			this.bExit1.Click += new System.EventHandler(this.bExit1_Click);
			//
			// waitTimer
			//
			this.waitTimer.Enabled = true;
			this.waitTimer.Interval = 500;
			this.waitTimer.SynchronizingObject = this;
			this.waitTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.waitTimer_Elapsed);
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(0x40, 0x30, 0x20);
			this.ForeColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblPleaseWait);
			this.Controls.Add(this.bNext);
			this.Controls.Add(this.bExit1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TQVault";
			((System.ComponentModel.ISupportInitialize)(this.waitTimer)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
