/*
 * Tests the vmconfig dialog without the program's entry point. Each test gets a fresh dialog that
 * is shown at construction, so Load has already copied the default config into the controls. Tests
 * then set control values or click buttons and check the dialog's cfg fields, the enabled state of
 * the drive controls, or the text the browse buttons put in the path boxes. Dispose closes the
 * dialog and removes any config file a test saved.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PPCControlBox;
using Xunit;

namespace PPCControlBox.Tests
{
	public class SettingsDialogTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so no dialog or config state carries over
		/// between tests.
		/// </summary>
		vmconfig dlg = new vmconfig();

		public SettingsDialogTests()
		{
			dlg.Show();	// runs Load
		}

		public void Dispose()
		{
			dlg.Close();
			// Only tests that call save leave a file, so the existence check keeps Delete off a
			// path that was never written.
			if(File.Exists(dlg.cfg.configpath))
				File.Delete(dlg.cfg.configpath);
		}

		T Get<T>(string name) where T : Control
		{
			// The cast throws if the named control is of another type, which keeps a wrong
			// expected type from passing silently.
			return (T)dlg.Controls.Find(name, true)[0];
		}

		[Fact]
		public void LoadShowsTheConfig()
		{
			Assert.Equal("800x600x15", Get<ComboBox>("resolution1").Text);
			Assert.Equal("50", Get<ComboBox>("interval1").Text);
			Assert.Equal(1, Get<ComboBox>("bootmethod1").SelectedIndex);
			Assert.Equal(0, Get<ComboBox>("cputype").SelectedIndex);
			// The track bar holds megabytes: the default memory_size 0x20000000 is 512 << 20,
			// shown as 512 and as "512MB".
			Assert.Equal(512, Get<TrackBar>("ramsize").Value);
			Assert.Equal("512MB", Get<Label>("memsize1").Text);
			Assert.Equal(1, Get<ComboBox>("mastertype").SelectedIndex);
			Assert.Equal(2, Get<ComboBox>("slavetype").SelectedIndex);
			Assert.Equal("blank.vhd", Get<TextBox>("masterimg").Text);
			Assert.Equal("empty.iso", Get<TextBox>("slaveimg").Text);
			Assert.Equal(dlg.cfg.nvram_file, Get<TextBox>("nvram1").Text);
			Assert.False(Get<CheckBox>("useRtl8139").Checked);
			Assert.Equal("de:ad:ca:fe:12:35", Get<TextBox>("macRtl8139").Text);
		}

		[Fact]
		public void OKCopiesTheControlsIntoTheConfig()
		{
			Get<TrackBar>("ramsize").Value = 256;
			Get<ComboBox>("cputype").SelectedIndex = 1;
			Get<ComboBox>("bootmethod1").SelectedIndex = 2;
			Get<CheckBox>("useRtl8139").Checked = true;
			Get<TextBox>("masterimg").Text = "";
			// A non-numeric interval is not accepted; after OK the interval keeps its earlier
			// value of 50.
			Get<ComboBox>("interval1").Text = "abc";

			Get<Button>("OK1").PerformClick();

			Assert.Equal(50, dlg.cfg.interval);
			// The megabyte value is shifted into bytes: 256 << 20 is 268435456.
			Assert.Equal(256u << 20, dlg.cfg.memory_size);
			Assert.Equal(0x000C0000u, dlg.cfg.cpu_pvr);
			Assert.Equal(2, dlg.cfg.prom.bootmethod);
			Assert.True(dlg.cfg.rtl8139.installed);
			// Clearing the master path marks that drive as not installed, while the slave, whose
			// path was left alone, stays installed.
			Assert.False(dlg.cfg.master.installed);
			Assert.True(dlg.cfg.slave.installed);
			// OK itself is not checked for writing a file, so the test saves explicitly before
			// reading the line back.
			dlg.cfg.save();
			Assert.Contains("pci_ide0_master_installed = 0", File.ReadAllLines(dlg.cfg.configpath));
		}

		[Fact]
		public void DriveTypeSwitchesThePathBoxAndBrowseButton()
		{
			foreach(string drive in new string[] { "master", "slave" }) {
				ComboBox type = Get<ComboBox>(drive + "type");
				// Index 0 disables both controls, 1 and 2 enable both, and 3 enables the path box
				// but not the browse button; both drives follow the same table.
				bool[] path = { false, true, true, true };
				bool[] browse = { false, true, true, false };
				for(int i = 0; i < path.Length; i++) {
					type.SelectedIndex = i;
					Assert.Equal(path[i], Get<TextBox>(drive + "img").Enabled);
					Assert.Equal(browse[i], Get<Button>(drive + "sel").Enabled);
				}
			}
		}

		[Fact]
		public void BrowseFillsThePathBoxes()
		{
			// GetTempFileName creates an empty file, so the image paths name a file that really
			// exists.
			string image = Path.GetTempFileName();
			string nvram = image + ".bin";	// need not exist
			try {
				Assert.Equal(image, Browse("mastersel", "masterimg", image));
				Assert.Equal(image, Browse("slavesel", "slaveimg", image));
				Assert.Equal(nvram, Browse("nvramsel", "nvram1", nvram));
			} finally {
				// Only the temp image is deleted, since the nvram path was never created.
				File.Delete(image);
			}
		}

		// Clicks a browse button, types file into the file dialog it opens, accepts it and
		// returns what the path box then holds.
		string Browse(string button, string box, string file)
		{
			// The handler is set up before the click so it is ready for the file dialog the click
			// opens.
			Modal.OnTop(fd => {
				fd.ActiveControl.Text = file;	// the file name box has the focus
				((Button)fd.AcceptButton).PerformClick();
			});
			Get<Button>(button).PerformClick();
			return Get<TextBox>(box).Text;
		}
	}
}
