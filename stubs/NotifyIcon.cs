// Replaces the NotifyIcon library (NotifyIconNS.NotifyIcon): the program's icon in the system tray, on Windows Forms' NotifyIcon.
using System;
using System.Drawing;

namespace NotifyIconNS
{
	public class NotifyIcon : IDisposable
	{
		public event EventHandler Click;
		private System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();

		public void Add()
		{
			icon.Icon = SystemIcons.Application;
			icon.Click += new EventHandler(icon_Click);
			icon.Visible = true;
		}

		private void icon_Click(object sender, EventArgs e)
		{
			if (Click != null) Click(this, e);
		}

		public void Dispose()
		{
			icon.Dispose();
		}
	}
}
