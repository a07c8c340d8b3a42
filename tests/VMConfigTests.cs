/*
 * Tests VMConfig.save by writing a config and reading its lines back: the defaults, changed
 * fields, and the choice of file name. Save records every written path so Dispose deletes them
 * after each test, which also keeps later tests free to take the lowest ppcNNNN.cfg name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PPCControlBox;
using Xunit;

namespace PPCControlBox.Tests
{
	public class VMConfigTests : IDisposable
	{
		List<string> written = new List<string>();

		string[] Save(VMConfig cfg)
		{
			cfg.save();
			// The path is recorded before reading, so the file is deleted even if reading or an
			// assertion fails.
			written.Add(cfg.configpath);
			return File.ReadAllLines(cfg.configpath);
		}

		public void Dispose()
		{
			foreach(string f in written)
				File.Delete(f);
		}

		[Fact]
		public void SaveWritesTheDefaults()
		{
			string[] lines = Save(new VMConfig());

			Assert.Equal("# New Nashi", lines[0]);
			Assert.Contains("ppc_start_resolution = \"800x600x15\"", lines);
			Assert.Contains("ppc_start_full_screen = 0", lines);
			Assert.Contains("redraw_interval_msec = 50", lines);
			Assert.Contains("prom_bootmethod = \"select\"", lines);
			Assert.Contains("cpu_pvr = 0x00088202", lines);
			// 0x20000000 is 512 << 20 bytes, the 512 MB the dialog shows by default.
			Assert.Contains("memory_size = 0x20000000", lines);
			Assert.Contains("pci_ide0_master_installed = 1", lines);
			Assert.Contains("pci_ide0_master_image = \"blank.vhd\"", lines);
			Assert.Contains("pci_ide0_master_type = \"hd\"", lines);
			Assert.Contains("pci_ide0_slave_image = \"empty.iso\"", lines);
			Assert.Contains("pci_ide0_slave_type = \"cdrom\"", lines);
			Assert.Contains("pci_rtl8139_installed = 0", lines);
			// Key and 3c90x lines appear only once those fields are set, as the next test shows
			// after setting changecd1 and com3c90x.
			Assert.DoesNotContain(lines, l => l.StartsWith("key_change_cd_1") || l.StartsWith("pci_3c90x_"));
			// The nvram name varies, so only its quoting and .bin ending are checked.
			Assert.Contains(lines, l => l.StartsWith("nvram_file = \"") && l.EndsWith(".bin\""));
		}

		[Fact]
		public void SaveWritesChangedValues()
		{
			VMConfig cfg = new VMConfig();
			cfg.master.installed = false;
			// Image type 2 is written as "nativecdrom", where the default slave is written as
			// "cdrom".
			cfg.slave.imagetype = 2;
			cfg.keys.changecd1 = "F10";
			cfg.com3c90x.installed = true;
			cfg.com3c90x.mac = "de:ad:ca:fe:12:36";
			cfg.prom.bootmethod = 2;

			string[] lines = Save(cfg);

			Assert.Contains("pci_ide0_master_installed = 0", lines);
			Assert.Contains("pci_ide0_slave_type = \"nativecdrom\"", lines);
			Assert.Contains("key_change_cd_1 = \"F10\"", lines);
			Assert.Contains("pci_3c90x_installed = 1", lines);
			Assert.Contains("pci_3c90x_mac = \"de:ad:ca:fe:12:36\"", lines);
			Assert.Contains("prom_bootmethod = \"force\"", lines);
		}

		[Fact]
		public void NewConfigTakesTheFirstFreeName()
		{
			VMConfig first = new VMConfig();
			// This needs no ppc0000.cfg in the config folder beforehand; once that file is saved,
			// the next new config counts up to ppc0001.
			Assert.EndsWith("\\ppc0000.cfg", first.configpath);
			Save(first);

			Assert.EndsWith("\\ppc0001.cfg", new VMConfig().configpath);
		}
	}
}
