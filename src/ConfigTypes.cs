namespace PPCControlBox
{
	/// <summary>
	/// Hot keys, written by VMConfig.save() as the key_* lines.
	/// </summary>
	public struct Keycodes {
		public string	keydialog;
		public string	changecd0;
		public string	changecd1;	// null leaves key_change_cd_1 out of the file
		public string	grabmouse;
		public string	fullscreen;
	}

	/// <summary>
	/// Open Firmware (PROM) options, written as the prom_* lines.
	/// </summary>
	public struct Promoptions {
		public int	bootmethod;	// 0 auto, 1 select, 2 force
		public string	prom_loadfile;
		public string	prom_env_bootpath;
		public string	prom_env_bootargs;
		public string	prom_env_machargs;
		public string	prom_driver_graphic;
	}

	/// <summary>
	/// One IDE drive.
	/// </summary>
	public struct IDEConfig {
		public bool	installed;
		public int	imagetype;	// 0 hd, 1 cdrom, 2 nativecdrom
		public string	image;
	}

	/// <summary>
	/// One network card.
	/// </summary>
	public struct NICConfig {
		public bool	installed;
		public string	mac;
	}
}
