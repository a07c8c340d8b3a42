/*
 * Runs the program end to end by invoking its entry point with command-line arguments, while a
 * handler given to Modal.OnTop fills in and closes the form that appears. The tests check that OK
 * writes the chosen resolution to the config file, that Cancel leaves no file, and that "/about"
 * shows the entry assembly's version resource.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PPCControlBox;
using Xunit;

namespace PPCControlBox.Tests
{
	public class ProgramTests
	{
		static void Start(params string[] args)
		{
			// The argument array is wrapped as the single parameter of a static Main(string[]), so
			// the target is null.
			typeof(vmconfig).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		static Control Get(Form form, string name)
		{
			// Searches nested containers too; indexing [0] throws if no control has that name.
			return form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void OKSavesTheConfigFile()
		{
			string path = new VMConfig().configpath;	// the free name the program takes too
			Modal.OnTop(f => {
				Get(f, "resolution1").Text = "1024x768x32";
				((Button)Get(f, "OK1")).PerformClick();
			});
			Start();
			try {
				Assert.Contains("ppc_start_resolution = \"1024x768x32\"", File.ReadAllLines(path));
			} finally {
				File.Delete(path);
			}
		}

		[Fact]
		public void CancelSavesNothing()
		{
			string path = new VMConfig().configpath;
			Modal.OnTop(f => ((Button)Get(f, "Cancel1")).PerformClick());
			Start();
			Assert.False(File.Exists(path));
		}

		[Fact]
		public void AboutShowsTheVersionInformation()
		{
			FileVersionInfo vi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
			string[] shown = null;
			Modal.OnTop(f => {
				shown = new string[] { Get(f, "vendor1").Text, Get(f, "appver1").Text,
					Get(f, "appver2").Text, Get(f, "appdesc1").Text };
				((Button)Get(f, "OK1")).PerformClick();
			});
			Start("/about");
			// The order pairs company, product version, file version and description with vendor1,
			// appver1, appver2 and appdesc1.
			Assert.Equal(new string[] { vi.CompanyName, vi.ProductVersion, vi.FileVersion, vi.FileDescription }, shown);
		}
	}
}
