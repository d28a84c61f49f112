// Replaces the HardKeys library (System.HardKeys): the device's hardware keys, here the keyboard's keys pressed on the form.
using System.Windows.Forms;

namespace System
{
	public class HardKeys
	{
		public int KeyUp = (int)Keys.Up;
		public int KeyDown = (int)Keys.Down;
		public int KeyEnter = (int)Keys.Enter;
		public int KeyPressed;
		public event EventHandler HardKeyPressed;
		private bool upDown;
		private bool leftRight;
		private bool enter;

		//Takes the Up and Down keys, the Left and Right keys and the Enter key, as asked.
		public HardKeys(Form form, bool upDown, bool leftRight, bool enter)
		{
			this.upDown = upDown;
			this.leftRight = leftRight;
			this.enter = enter;
			form.KeyPreview = true;
			form.KeyDown += new KeyEventHandler(form_KeyDown);
		}

		private void form_KeyDown(object sender, KeyEventArgs e)
		{
			Keys key = e.KeyCode;
			if ((upDown && (key == Keys.Up || key == Keys.Down)) || (leftRight && (key == Keys.Left || key == Keys.Right)) || (enter && key == Keys.Enter))
			{
				KeyPressed = (int)key;
				e.Handled = true;
				if (HardKeyPressed != null) HardKeyPressed(this, EventArgs.Empty);
			}
		}
	}
}
