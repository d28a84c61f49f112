// Replaces the InputBox of the ControlsExDevice library: a small modal dialog that asks for a line of text.
using System.Drawing;
using System.Windows.Forms;

namespace ControlsExDevice
{
	public class InputBox
	{
		//Returns what was typed, "" on Cancel.
		public string Show(string prompt, string title, string defaultText, int x, int y)
		{
			Form dialog = new Form();
			dialog.Text = title;
			dialog.ClientSize = new Size(240, 110);
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			Label label = new Label();
			label.Text = prompt;
			label.Bounds = new Rectangle(5, 5, 230, 35);
			TextBox text = new TextBox();
			text.Text = defaultText;
			text.Bounds = new Rectangle(5, 45, 230, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Bounds = new Rectangle(80, 75, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Bounds = new Rectangle(160, 75, 75, 25);
			dialog.Controls.AddRange(new Control[] { label, text, ok, cancel });
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;
			string result = dialog.ShowDialog() == DialogResult.OK ? text.Text : "";
			dialog.Dispose();
			return result;
		}
	}
}
