using System;
using System.Linq;
using System.Windows.Forms;

namespace PPCControlBox.Tests
{
	static class Modal
	{
		// Runs act on the form on top once the modal dialog that the caller opens next is up.
		public static void OnTop(Action<Form> act)
		{
			Timer t = new Timer();
			t.Interval = 300;
			t.Tick += delegate {
				t.Stop();
				act(Application.OpenForms.Cast<Form>().Last());
			};
			t.Start();
		}
	}
}
