// Replaces the FormLib library (FormLib.FormLib): a form that covers the whole screen without its border.
using System.Windows.Forms;

namespace FormLib
{
	public class FormLib
	{
		private Form form;

		public FormLib(Form form, object program)
		{
			this.form = form;
		}

		//On the device (true) the form also stays above its taskbar.
		public void FullScreen(bool hideTaskBar)
		{
			form.FormBorderStyle = FormBorderStyle.None;
			form.Bounds = Screen.PrimaryScreen.Bounds;
			form.TopMost = hideTaskBar;
		}
	}
}
