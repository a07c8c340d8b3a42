using System;
using System.IO;
using System.Windows.Forms;
using PPCControlBox;
using Xunit;

namespace PPCControlBox.Tests
{
	public class ProgramTests
	{
		static void Start(params string[] args)
		{
			typeof(vmconfig).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		static Control Get(Form form, string name)
		{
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
	}
}
