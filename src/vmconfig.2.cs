/*
 * Dialog that edits the VMConfig held in the public cfg field. vmconfig_Load copies cfg into the
 * controls when the form opens, and OK1_Click copies the controls back into cfg before the OK
 * button closes the form with DialogResult.OK. Cancel closes without copying. One shared file
 * dialog serves the three browse buttons, and the two drive type lists enable or disable their
 * path controls. Nothing here writes cfg to disk.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace PPCControlBox
{
	public class vmconfig : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read when the form loads and overwritten on OK, so a caller can assign it before showing
		/// the form.
		/// </summary>
		public VMConfig cfg;

		private System.Windows.Forms.OpenFileDialog FileImageDlg1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox masterimg;
		private System.Windows.Forms.Button mastersel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox resolution1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox interval1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox bootmethod1;
		private System.Windows.Forms.ComboBox machargs1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox slaveimg;
		private System.Windows.Forms.Button slavesel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox nvram1;
		private System.Windows.Forms.Button nvramsel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cputype;
		/// <summary>
		/// Value in megabytes, limited to 64 through 1280 by the designer settings.
		/// </summary>
		private System.Windows.Forms.TrackBar ramsize;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label memsize1;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Index 0 means not installed; indexes 1 to 3 are the VMConfig imagetype plus one.
		/// </summary>
		private System.Windows.Forms.ComboBox mastertype;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox slavetype;
		private System.Windows.Forms.Button OK1;
		private System.Windows.Forms.Button Cancel1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox macRtl8139;
		private System.Windows.Forms.CheckBox useRtl8139;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public vmconfig()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Creating the default also probes the disk for free NVRAM and configuration file
			// names.
			cfg = new VMConfig();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(vmconfig));
			this.FileImageDlg1 = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.masterimg = new System.Windows.Forms.TextBox();
			this.mastersel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.resolution1 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.interval1 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.bootmethod1 = new System.Windows.Forms.ComboBox();
			this.machargs1 = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.slaveimg = new System.Windows.Forms.TextBox();
			this.slavesel = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.nvram1 = new System.Windows.Forms.TextBox();
			this.nvramsel = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.cputype = new System.Windows.Forms.ComboBox();
			this.ramsize = new System.Windows.Forms.TrackBar();
			this.label9 = new System.Windows.Forms.Label();
			this.memsize1 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.mastertype = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.slavetype = new System.Windows.Forms.ComboBox();
			this.OK1 = new System.Windows.Forms.Button();
			this.Cancel1 = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.macRtl8139 = new System.Windows.Forms.TextBox();
			this.useRtl8139 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.ramsize)).BeginInit();
			this.SuspendLayout();
			// 
			// FileImageDlg1
			// 
			this.FileImageDlg1.FileName = "blank.vhd";
			resources.ApplyResources(this.FileImageDlg1, "FileImageDlg1");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// masterimg
			// 
			resources.ApplyResources(this.masterimg, "masterimg");
			this.masterimg.Name = "masterimg";
			// 
			// mastersel
			// 
			resources.ApplyResources(this.mastersel, "mastersel");
			this.mastersel.Name = "mastersel";
			this.mastersel.UseVisualStyleBackColor = true;
			this.mastersel.Click += new System.EventHandler(this.mastersel_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// resolution1
			// 
			this.resolution1.FormattingEnabled = true;
			this.resolution1.Items.AddRange(new object[] {
            resources.GetString("resolution1.Items"),
            resources.GetString("resolution1.Items1"),
            resources.GetString("resolution1.Items2"),
            resources.GetString("resolution1.Items3"),
            resources.GetString("resolution1.Items4"),
            resources.GetString("resolution1.Items5")});
			resources.ApplyResources(this.resolution1, "resolution1");
			this.resolution1.Name = "resolution1";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// interval1
			// 
			this.interval1.FormatString = "N0";
			this.interval1.FormattingEnabled = true;
			this.interval1.Items.AddRange(new object[] {
            resources.GetString("interval1.Items"),
            resources.GetString("interval1.Items1"),
            resources.GetString("interval1.Items2"),
            resources.GetString("interval1.Items3"),
            resources.GetString("interval1.Items4")});
			resources.ApplyResources(this.interval1, "interval1");
			this.interval1.Name = "interval1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// bootmethod1
			// 
			this.bootmethod1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.bootmethod1.Items.AddRange(new object[] {
            resources.GetString("bootmethod1.Items"),
            resources.GetString("bootmethod1.Items1"),
            resources.GetString("bootmethod1.Items2")});
			resources.ApplyResources(this.bootmethod1, "bootmethod1");
			this.bootmethod1.Name = "bootmethod1";
			// 
			// machargs1
			// 
			this.machargs1.FormattingEnabled = true;
			this.machargs1.Items.AddRange(new object[] {
            resources.GetString("machargs1.Items"),
            resources.GetString("machargs1.Items1")});
			resources.ApplyResources(this.machargs1, "machargs1");
			this.machargs1.Name = "machargs1";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// slaveimg
			// 
			resources.ApplyResources(this.slaveimg, "slaveimg");
			this.slaveimg.Name = "slaveimg";
			// 
			// slavesel
			// 
			resources.ApplyResources(this.slavesel, "slavesel");
			this.slavesel.Name = "slavesel";
			this.slavesel.UseVisualStyleBackColor = true;
			this.slavesel.Click += new System.EventHandler(this.slavesel_Click);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// nvram1
			// 
			resources.ApplyResources(this.nvram1, "nvram1");
			this.nvram1.Name = "nvram1";
			// 
			// nvramsel
			// 
			resources.ApplyResources(this.nvramsel, "nvramsel");
			this.nvramsel.Name = "nvramsel";
			this.nvramsel.UseVisualStyleBackColor = true;
			this.nvramsel.Click += new System.EventHandler(this.nvramsel_Click);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// cputype
			// 
			this.cputype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cputype.Items.AddRange(new object[] {
            resources.GetString("cputype.Items"),
            resources.GetString("cputype.Items1")});
			resources.ApplyResources(this.cputype, "cputype");
			this.cputype.Name = "cputype";
			// 
			// ramsize
			// 
			this.ramsize.LargeChange = 64;
			resources.ApplyResources(this.ramsize, "ramsize");
			this.ramsize.Maximum = 1280;
			this.ramsize.Minimum = 64;
			this.ramsize.Name = "ramsize";
			this.ramsize.TickFrequency = 64;
			this.ramsize.Value = 128;
			this.ramsize.ValueChanged += new System.EventHandler(this.ramsize_ValueChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// memsize1
			// 
			resources.ApplyResources(this.memsize1, "memsize1");
			this.memsize1.Name = "memsize1";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// mastertype
			// 
			this.mastertype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mastertype.Items.AddRange(new object[] {
            resources.GetString("mastertype.Items"),
            resources.GetString("mastertype.Items1"),
            resources.GetString("mastertype.Items2"),
            resources.GetString("mastertype.Items3")});
			resources.ApplyResources(this.mastertype, "mastertype");
			this.mastertype.Name = "mastertype";
			this.mastertype.SelectedIndexChanged += new System.EventHandler(this.mastertype_SelectedIndexChanged);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// slavetype
			// 
			this.slavetype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.slavetype.Items.AddRange(new object[] {
            resources.GetString("slavetype.Items"),
            resources.GetString("slavetype.Items1"),
            resources.GetString("slavetype.Items2"),
            resources.GetString("slavetype.Items3")});
			resources.ApplyResources(this.slavetype, "slavetype");
			this.slavetype.Name = "slavetype";
			this.slavetype.SelectedIndexChanged += new System.EventHandler(this.slavetype_SelectedIndexChanged);
			// 
			// OK1
			// 
			this.OK1.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.OK1, "OK1");
			this.OK1.Name = "OK1";
			this.OK1.UseVisualStyleBackColor = true;
			this.OK1.Click += new System.EventHandler(this.OK1_Click);
			// 
			// Cancel1
			// 
			this.Cancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.Cancel1, "Cancel1");
			this.Cancel1.Name = "Cancel1";
			this.Cancel1.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// macRtl8139
			// 
			resources.ApplyResources(this.macRtl8139, "macRtl8139");
			this.macRtl8139.Name = "macRtl8139";
			// 
			// useRtl8139
			// 
			resources.ApplyResources(this.useRtl8139, "useRtl8139");
			this.useRtl8139.Name = "useRtl8139";
			this.useRtl8139.UseVisualStyleBackColor = true;
			// 
			// vmconfig
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.useRtl8139);
			this.Controls.Add(this.Cancel1);
			this.Controls.Add(this.OK1);
			this.Controls.Add(this.interval1);
			this.Controls.Add(this.slavetype);
			this.Controls.Add(this.mastertype);
			this.Controls.Add(this.cputype);
			this.Controls.Add(this.bootmethod1);
			this.Controls.Add(this.machargs1);
			this.Controls.Add(this.resolution1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.memsize1);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nvramsel);
			this.Controls.Add(this.slavesel);
			this.Controls.Add(this.mastersel);
			this.Controls.Add(this.macRtl8139);
			this.Controls.Add(this.nvram1);
			this.Controls.Add(this.slaveimg);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.masterimg);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ramsize);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "vmconfig";
			this.Load += new System.EventHandler(this.vmconfig_Load);
			((System.ComponentModel.ISupportInitialize)(this.ramsize)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void vmconfig_Load(object sender, System.EventArgs e)
		{
			int mtype;
			int stype;
			string mimg;
			string simg;

			resolution1.Text = cfg.res;
			interval1.Text = cfg.interval.ToString();
			// The list has three items, so a bootmethod outside 0 to 2 makes this setter throw.
			bootmethod1.SelectedIndex = cfg.prom.bootmethod;
			machargs1.Text = cfg.prom.prom_env_machargs;

			// Only the default PVR maps to index 0; any other value shows index 1, and OK writes
			// 0x000C0000 for index 1, so an unrecognized PVR is replaced on OK.
			if(cfg.cpu_pvr == 0x00088202) { 
				cputype.SelectedIndex = 0;
			} else {
				cputype.SelectedIndex = 1;
			}
			// Bytes shifted right 20 give megabytes, e.g. 536870912 >> 20 = 512; a result outside
			// 64 to 1280 makes the Value setter throw.
			ramsize.Value = (int)(cfg.memory_size >> 20);

			if(cfg.master.installed) {
				// Adds one because index 0 stands for not installed, so imagetype 0 (hd) becomes
				// index 1; setting SelectedIndex raises the type handler that enables the matching
				// controls.
				mtype = cfg.master.imagetype + 1;
			} else {
				mtype = 0;
			}
			mastertype.SelectedIndex = mtype;

			if(cfg.master.image != null) {
				mimg = cfg.master.image;
			} else {
				mimg = "";
			}
			masterimg.Text = mimg;

			if(cfg.slave.installed) {
				stype = cfg.slave.imagetype + 1;
			} else {
				stype = 0;
			}
			slavetype.SelectedIndex = stype;

			if(cfg.slave.image != null) {
				simg = cfg.slave.image;
			} else {
				simg = "";
			}
			slaveimg.Text = simg;

			this.nvram1.Text = cfg.nvram_file;
			this.useRtl8139.Checked = cfg.rtl8139.installed;
			this.macRtl8139.Text = cfg.rtl8139.mac;
		}

		private void ramsize_ValueChanged(object sender, System.EventArgs e)
		{
			// TrackBar raises ValueChanged only when the value actually changes, so loading a 128
			// MB machine leaves the label at its designer text.
			memsize1.Text = this.ramsize.Value.ToString() + "MB";
		}

		private void mastertype_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 disables the path box and browse button, 1 and 2 enable both, and 3 enables
			// typing only.
			switch(mastertype.SelectedIndex) {
				case 0:
					masterimg.Enabled = false;
					mastersel.Enabled = false;
					break;
				case 1: 
				case 2:  	// ハードディスク、CD-ROM
					masterimg.Enabled = true;
					mastersel.Enabled = true;
					break;
				case 3:
					masterimg.Enabled = true;	// ホストCD-ROM
					mastersel.Enabled = false;
					break;
			}
		}

		private void slavetype_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same rules as the master handler, applied to the slave controls.
			switch(slavetype.SelectedIndex) {
				case 0:
					slaveimg.Enabled = false;
					slavesel.Enabled = false;
					break;
				case 1: 
				case 2:  	// ハードディスク、CD-ROM
					slaveimg.Enabled = true;
					slavesel.Enabled = true;
					break;
				case 3:
					slaveimg.Enabled = true;	// ホストCD-ROM
					slavesel.Enabled = false;
					break;
			}
		}

		private void OK1_Click(object sender, System.EventArgs e)
		{
			cfg.res = resolution1.Text;
			// A text that is not an integer from 0 to 65535 keeps the earlier interval.
			ushort interval;
			if(UInt16.TryParse(interval1.Text, out interval))
				cfg.interval = interval;
			cfg.prom.bootmethod = bootmethod1.SelectedIndex;
			cfg.prom.prom_env_machargs = machargs1.Text;

			if(cputype.SelectedIndex == 0) {
				cfg.cpu_pvr = 0x00088202;
			} else {
				cfg.cpu_pvr = 0x000C0000;
			}
			// Megabytes shifted left 20 give bytes, e.g. 1280 << 20 = 1342177280, which still fits
			// in an int before the uint cast.
			cfg.memory_size = (uint)(ramsize.Value << 20);
			// A drive counts as installed only with a type other than index 0 and a non-empty
			// path. The text is stored either way, and imagetype keeps its old value when the
			// drive is not installed.
			if(mastertype.SelectedIndex != 0 && masterimg.Text != "") {
				cfg.master.installed = true;
			} else {
				cfg.master.installed = false;
			}
			cfg.master.image = masterimg.Text;
			if(mastertype.SelectedIndex != 0 && masterimg.Text != "") {
				cfg.master.imagetype = mastertype.SelectedIndex -1;
			}

			if(slavetype.SelectedIndex != 0 && slaveimg.Text != "") {
				cfg.slave.installed = true;
			} else {
				cfg.slave.installed = false;
			}
			cfg.slave.image = slaveimg.Text;
			if(slavetype.SelectedIndex != 0 && slaveimg.Text != "") {
				cfg.slave.imagetype = slavetype.SelectedIndex -1;
			}
			cfg.lastupdated = DateTime.Now;

			// Taken as typed; the path is not checked here.
			cfg.nvram_file = nvram1.Text;
			if(this.useRtl8139.Checked) {
				cfg.rtl8139.installed = true;
			} else {
				cfg.rtl8139.installed = false;
			}
			cfg.rtl8139.mac = macRtl8139.Text;
		}

		private void mastersel_Click(object sender, System.EventArgs e)
		{
			FileImageDlg1.FileName = masterimg.Text;
			// Image files must exist; nvramsel turns this off so a new NVRAM file name can be
			// entered.
			FileImageDlg1.CheckFileExists = true;

			// A backslash means the text holds a directory, so browsing starts there; a bare name
			// or empty text starts in the program's folder.
			if(FileImageDlg1.FileName.IndexOf("\\") >= 0) {
				FileImageDlg1.InitialDirectory =
					Path.GetDirectoryName(FileImageDlg1.FileName);
			} else {
				FileImageDlg1.InitialDirectory = 
					System.Windows.Forms.Application.StartupPath;
			}

			if(FileImageDlg1.ShowDialog() == DialogResult.OK) {
				masterimg.Text = FileImageDlg1.FileName;
			}
		}

		private void slavesel_Click(object sender, System.EventArgs e)
		{
			FileImageDlg1.FileName = slaveimg.Text;
			FileImageDlg1.CheckFileExists = true;

			if(FileImageDlg1.FileName.IndexOf("\\") >= 0) {
				FileImageDlg1.InitialDirectory = 
					Path.GetDirectoryName(FileImageDlg1.FileName);
			} else {
				FileImageDlg1.InitialDirectory = 
					System.Windows.Forms.Application.StartupPath;
			}

			if(FileImageDlg1.ShowDialog() == DialogResult.OK) {
				slaveimg.Text = FileImageDlg1.FileName;
			}
		}

		private void nvramsel_Click(object sender, System.EventArgs e)
		{
			FileImageDlg1.FileName = nvram1.Text;
			FileImageDlg1.CheckFileExists = false;
			// FilterIndex stays at 2 for later image browsing because the image handlers never
			// reset it, while CheckFileExists is set by every handler.
			FileImageDlg1.FilterIndex =2;
			if(FileImageDlg1.FileName.IndexOf("\\") >= 0) {
				FileImageDlg1.InitialDirectory =
					Path.GetDirectoryName(FileImageDlg1.FileName);
			} else {
				FileImageDlg1.InitialDirectory = 
					System.Windows.Forms.Application.StartupPath;
			}

			if(FileImageDlg1.ShowDialog() == DialogResult.OK) {
				nvram1.Text = FileImageDlg1.FileName;
			}

		}
	}
}
