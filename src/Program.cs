using System;
using System.Windows.Forms;

namespace PPCControlBox
{
	/// <summary>
	/// The start. With no argument it shows the settings dialog for a new machine and saves its
	/// config file on OK; with /about it shows the about box.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			if(args.Length == 1 && args[0] == "/about") {
				new aboutDlg().ShowDialog();
				return;
			}

			vmconfig dlg = new vmconfig();
			if(dlg.ShowDialog() == DialogResult.OK) {
				dlg.cfg.save();
			}
		}
	}
}
