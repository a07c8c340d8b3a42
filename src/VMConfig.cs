/*
 * Holds the settings of one emulated machine and writes them out as a configuration file of key =
 * value lines. The constructor fills defaults and picks the first unused numbered NVRAM and
 * configuration file names in the user's local application data folder. save then writes every
 * field to configpath.
 */
using System;
using System.IO;

namespace PPCControlBox
{
	/// <summary>
	/// PearPC の構成情報を保持するクラス
	/// </summary>

	public class VMConfig {
		public string machineName;

		public string    	res;
		public bool		fullscreen;
		/// <summary>
		/// Redraw interval in milliseconds, written as redraw_interval_msec.
		/// </summary>
		public ushort		interval;
		public Keycodes		keys;
		public Promoptions	prom;
		public uint		cpu_pvr;
		/// <summary>
		/// Size in bytes; 512 &lt;&lt; 20 is 536870912 bytes, which save writes as 0x20000000.
		/// </summary>
		public uint		memory_size;
		public IDEConfig	master;
		public IDEConfig	slave;
		public NICConfig	rtl8139;
		public NICConfig	com3c90x;
		public string       nvram_file;
		public DateTime lastupdated;	// 設定を最後に変更した日時
		public string configpath;	// この構成が保存されている場所（ファイル名込み）

		public VMConfig() {
			machineName = "New Nashi";

			res = "800x600x15";
			fullscreen = false;
			interval = 50;	// msec
			keys.keydialog = "F11";
			keys.changecd0 = "none";
			keys.grabmouse = "F12";
			keys.fullscreen = "Alt+Return";
			// Index into the auto, select, force table in save, so 1 writes select.
			prom.bootmethod = 1;
			prom.prom_env_bootargs = "";
			prom.prom_env_machargs = "";
			prom.prom_driver_graphic = "video.x";

			cpu_pvr = 0x00088202;
			memory_size = 512 << 20;
			// imagetype indexes the hd, cdrom, nativecdrom table in save, so the master defaults
			// to a hard disk image and the slave to a CD-ROM image.
			master.installed = true;
			master.imagetype = 0;	//  disk type（HD, 外のCD-ROM, 中のCD-ROM）
			master.image = "blank.vhd";

			slave.installed = true;
			slave.imagetype = 1;
			slave.image = "empty.iso";

			rtl8139.installed = false;
			rtl8139.mac = "de:ad:ca:fe:12:35";

			// Each search takes the lowest number whose file does not exist yet, e.g. with
			// nvrm000.bin and nvrm001.bin present it picks nvrm002.bin. Files are only checked
			// here, not created.
			int m;
			lastupdated = DateTime.Now;

			// nvram の空いてる番号で一番若いものにする
			for(m = 0; m < 999; m++) {
				nvram_file = System.Windows.Forms.Application.LocalUserAppDataPath +
					"\\nvrm" + m.ToString("D3") + ".bin";
				if( !File.Exists(nvram_file)) break;
			}

			// ppc の空いてる番号で一番若いものにする
			for(m = 0; m < 9999; m++) {
				configpath = System.Windows.Forms.Application.LocalUserAppDataPath +
					"\\ppc" + m.ToString("D4") + ".cfg";
				if( !File.Exists(configpath)) break;
			}
		}

		public void save() {
			StreamWriter fo = null;

			// CreateText creates the file or truncates an existing one, and the first line starts
			// with # and carries the machine name.
			fo = File.CreateText(configpath);
			fo.WriteLine("# " + machineName);

			fo.WriteLine("ppc_start_resolution = \"" + res + "\"");
			string sfullscreen;
			// Booleans are written as 1 or 0.
			if(fullscreen) {
				sfullscreen = "1";
			} else {
				sfullscreen = "0";
			}
			fo.WriteLine("ppc_start_full_screen = " + sfullscreen);
			fo.WriteLine("redraw_interval_msec = " + interval.ToString());

			fo.WriteLine("key_compose_dialog = \"" + keys.keydialog + "\"");
			fo.WriteLine("key_change_cd_0 = \"" + keys.changecd0 + "\"");
			// The optional key and prom paths are written only when non-null; the constructor
			// never sets them.
			if(keys.changecd1 != null)
				fo.WriteLine("key_change_cd_1 = \"" + keys.changecd1 + "\"");
			fo.WriteLine("key_toggle_mouse_grab = \"" + keys.grabmouse + "\"");
			fo.WriteLine("key_toggle_full_screen = \"" + keys.fullscreen + "\"");

			string[] bootmethod2Str = { "auto", "select", "force"  };	// selectとautoは本当は同じキートリガーだけど…
			// bootmethod must be 0, 1 or 2, or the array access throws.
			fo.WriteLine("prom_bootmethod = \"" + bootmethod2Str[prom.bootmethod] + "\"");
			
			if(prom.prom_loadfile != null)
				fo.WriteLine("prom_loadfile = \"" + prom.prom_loadfile + "\"");
			if(prom.prom_env_bootpath != null)
				fo.WriteLine("prom_env_bootpath = \"" + prom.prom_env_bootpath + "\"");
			fo.WriteLine("prom_env_bootargs = \"" + prom.prom_env_bootargs + "\"");
			fo.WriteLine("prom_env_machargs = \"" + prom.prom_env_machargs + "\"");
			fo.WriteLine("prom_driver_graphic = \"" + prom.prom_driver_graphic + "\"");

			// X8 pads to eight uppercase hex digits, so the default PVR is written as 0x00088202.
			fo.WriteLine("cpu_pvr = 0x" + cpu_pvr.ToString("X8"));
			fo.WriteLine("memory_size = 0x" + memory_size.ToString("X8"));
			
			string sinstalled;
			if(master.installed) {
				sinstalled = "1";
			} else {
				sinstalled = "0";
			}

			fo.WriteLine("pci_ide0_master_installed = " + sinstalled);
			fo.WriteLine("pci_ide0_master_image = \"" + master.image + "\"");
			// imagetype 0, 1 and 2 map to hd, cdrom and nativecdrom; any other value throws.
			string[] id2Str = { "hd", "cdrom", "nativecdrom" };
			fo.WriteLine("pci_ide0_master_type = \"" + id2Str[master.imagetype] + "\"");
			if(slave.installed) {
				 sinstalled = "1";
			} else {
				 sinstalled = "0";
			}
			fo.WriteLine("pci_ide0_slave_installed = " + sinstalled);
			fo.WriteLine("pci_ide0_slave_image = \"" + slave.image + "\"");
			fo.WriteLine("pci_ide0_slave_type = \"" + id2Str[slave.imagetype] + "\"");

			if(rtl8139.installed) {
				 sinstalled = "1";
			} else {
				 sinstalled = "0";
			}
			fo.WriteLine("pci_rtl8139_installed = " + sinstalled);
			fo.WriteLine("pci_rtl8139_mac = \"" + rtl8139.mac + "\"");
	
			// The 3c90x lines appear only when that card is installed, while both RTL8139 lines
			// are written in either state.
			if(com3c90x.installed) {
				fo.WriteLine("pci_3c90x_installed = 1");
				fo.WriteLine("pci_3c90x_mac = \"" + com3c90x.mac + "\"");
			}
			fo.WriteLine("nvram_file = \"" + nvram_file + "\"");
			// Close flushes the buffered lines to disk.
			fo.Close();
		}
	}
}
