using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TQVault;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program through WinMain in a folder, and acts on its windows as a user would.
public unsafe class StartTests
{
	static string StandInFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game");

	// Runs WinMain in folder; act sees each open window every 100 ms. Returns the classes and titles of the windows seen.
	static List<string> Run(string folder, Action<Form> act, params string[] args)
	{
		List<string> seen = new List<string>();
		string previous = Environment.CurrentDirectory;
		DateTime end = DateTime.Now.AddSeconds(20);
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				seen.Add(form.GetType().Name);
				seen.Add(form.Text);
				// Nothing may wait on a window past the end: whatever is open then closes.
				if (DateTime.Now > end)
				{
					form.Close();
				}
				else
				{
					act(form);
				}
			}
		};
		Module.showMainForm = 0;
		CmdLineArgs.Args = args;
		Environment.CurrentDirectory = folder;
		timer.Start();
		try
		{
			Module.WinMain(null, null, null, 0);
		}
		finally
		{
			timer.Dispose();
			Environment.CurrentDirectory = previous;
			CmdLineArgs.Args = new string[] { "TQVault.exe" };
		}
		Assert.True(DateTime.Now < end, "The program did not end by itself");
		return seen;
	}

	static Button VisibleButton(Form form, string name)
	{
		Control[] found = form.Controls.Find(name, false);
		return found.Length == 1 && found[0].Visible ? (Button)found[0] : null;
	}

	static string FolderWith(params string[] files)
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(folder, "Database"));
		foreach (string file in files)
		{
			File.Copy(Path.Combine(StandInFolder, file), Path.Combine(folder, file));
		}
		return folder;
	}

	[Fact]
	public void NextAfterLoadingOpensTheMainWindow()
	{
		bool pleaseWaitHidden = false;
		List<string> seen = Run(StandInFolder, form =>
		{
			if (form is MainForm)
			{
				form.Close();
			}
			else if (VisibleButton(form, "bNext") != null)
			{
				pleaseWaitHidden = !form.Controls.Find("lblPleaseWait", false)[0].Visible;
				VisibleButton(form, "bNext").PerformClick();
			}
		});
		Assert.True(pleaseWaitHidden);
		Assert.Contains("MainForm", seen);
	}

	[Fact]
	public void AutomaticSwitchOpensTheMainWindowWithoutAClick()
	{
		List<string> seen = Run(StandInFolder, form => (form as MainForm)?.Close(), "TQVault.exe", "/automatic");
		Assert.Contains("MainForm", seen);
	}

	[Fact]
	public void ExitEndsTheProgramWithoutTheMainWindow()
	{
		List<string> seen = Run(StandInFolder, form => VisibleButton(form, "bExit1")?.PerformClick());
		Assert.DoesNotContain("MainForm", seen);

		// Exit while loading still runs: the database is a pipe that ends only once the splash is gone.
		string folder = FolderWith("Titan Quest.exe");
		string database = Path.Combine(folder, "Database", "database.arz");
		Process.Start("mkfifo", "\"" + database + "\"").WaitForExit();
		seen = Run(folder, form => VisibleButton(form, "bExit1")?.PerformClick());
		new FileStream(database, FileMode.Open, FileAccess.Write).Dispose();
		// The loading thread now reports to the closed splash; an exception left to it would end the whole process.
		System.Threading.Thread.Sleep(1000);
		Assert.DoesNotContain("MainForm", seen);
	}

	[Fact]
	public void FolderWithoutTheGameShowsTheWrongFolderBoxAndNoMainWindow()
	{
		List<string> seen = Run(FolderWith(Path.Combine("Database", "database.arz")), form =>
		{
			if (form.Text == "TQVault Installed In Wrong Folder")
			{
				form.Close();
			}
		});
		Assert.Contains("TQVault Installed In Wrong Folder", seen);
		Assert.DoesNotContain("MainForm", seen);
	}

	[Fact]
	public void MissingDatabaseShowsTheFatalErrorBox()
	{
		List<string> seen = Run(FolderWith("Titan Quest.exe"), form =>
		{
			if (form.Text == "Fatal Error Loading Game Resources")
			{
				form.Close();
			}
		});
		Assert.Contains("Fatal Error Loading Game Resources", seen);
		Assert.DoesNotContain("MainForm", seen);
	}
}
