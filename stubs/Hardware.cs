// Replaces the Hardware library (System.Hardware). GCCollect and NetVersion are real; the backlight and the Today
// screen are the device's own, so BackLightOn, BackLightNormal and ShowTodayScreen are plain stand-ins here.
using System.Windows.Forms;

namespace System
{
	public class Hardware
	{
		//The stand-in's backlight: true while forced on.
		public bool BackLight;

		public void GCCollect()
		{
			GC.Collect();
		}

		public string NetVersion
		{
			get { return Environment.Version.ToString(); }
		}

		public void BackLightOn()
		{
			BackLight = true;
		}

		public void BackLightNormal()
		{
			BackLight = false;
		}

		//Stand-in for the Today screen: the program's forms are minimised.
		public void ShowTodayScreen()
		{
			foreach (Form form in Application.OpenForms)
				form.WindowState = FormWindowState.Minimized;
		}
	}
}
