/*
 * Wraps Windows Forms controls so that their events run the program's subs by name. Each control
 * keeps a name and the program. Its AddEvents hooks the native events to handlers that call the
 * shared CEnhancedObject's RunEvent with that name, a lowercase event name and any arguments as
 * strings. RunEvent builds name_event, swaps in a sub set through AddRunTimeEvent when there is
 * one, and invokes the matching delegate from program.htSubs. The name must be set and AddEvents
 * called before a control's events can reach a sub.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	//Points an event of a control at another sub.
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	//Runs the subs of the events, and keeps the names of the library objects.
	public class CEnhancedObject
	{
		/// <summary>
		/// Maps each library object to its name, so MetapelEruim can tell which object raised an
		/// event.
		/// </summary>
		public Hashtable htShemotAzamim = new Hashtable();
		/// <summary>
		/// Keys are name_event with the event lowercased; values are the lowercase subs that
		/// replace the default name_event sub.
		/// </summary>
		private Hashtable htEvents = new Hashtable();
		private b4p program;

		public CEnhancedObject(b4p program)
		{
			this.program = program;
		}

		//Runs the sub <name>_<event>, or the one set at run time, when it exists.
		public void RunEvent(string name, string eventName, params string[] args)
		{
			string subName = name + "_" + eventName;
			// Example: after AddRunTimeEvent on a form named main for "MouseDown" with "_probe",
			// the key main_mousedown holds _probe, so a mouse-down runs _probe instead of
			// main_mousedown.
			if (htEvents.Contains(subName)) subName = (string)htEvents[subName];
			Delegate sub = (Delegate)program.htSubs[subName];
			// A missing sub is skipped silently. DynamicInvoke takes the string array as its
			// argument list, so the sub must take exactly as many parameters as strings are
			// passed, or the call throws.
			if (sub != null) sub.DynamicInvoke(args);
		}

		public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
		{
			// obj is not used. The key holds the control's name and the lowercased event name, and
			// a later call for the same pair replaces the earlier sub.
			htEvents[name + "_" + eventName.ToLower(b4p.cul)] = subName.ToLower(b4p.cul);
		}

		//A library object raises its one event.
		public void MetapelEruim(object sender, EventArgs e)
		{
			// Uses the first event that reflection lists for the sender's type, lowercased, so it
			// fits objects that declare one event. The sender must already be stored in
			// htShemotAzamim.
			RunEvent((string)htShemotAzamim[sender], sender.GetType().GetEvents()[0].Name.ToLower(b4p.cul));
		}

		public object GetControlStringOrRef(object x)
		{
			// A string is taken as a control name and looked up under its htControls key, an
			// underscore and the lowercase name; a name that is not there gives null. Anything
			// else is returned as it is.
			if (x is string) return program.htControls["_" + ((string)x).ToLower(b4p.cul)];
			return x;
		}
	}

	public class CEnhancedForm : Form, IEnhancedControl
	{
		public string name;
		public Graphics graphics;
		public b4p program;

		public CEnhancedForm(b4p program)
		{
			this.program = program;
			//Forms fill the screen's working area, as on the device.
			StartPosition = FormStartPosition.Manual;
			// The background bitmap is made after Bounds is set, so it has the working area's size
			// and drawing on it can cover the whole form.
			Bounds = Screen.PrimaryScreen.WorkingArea;
			BackgroundImage = new Bitmap(Width, Height);
			// None keeps the bitmap at its own size at the top-left, so what is drawn through
			// graphics appears pixel for pixel.
			BackgroundImageLayout = ImageLayout.None;
			// graphics stays bound to this first bitmap; drawing through it shows only while this
			// bitmap is the background.
			graphics = Graphics.FromImage(BackgroundImage);
		}

		//Shows a picture stretched over the form.
		public Bitmap MyBitmap
		{
			set
			{
				BackgroundImage = value;
				BackgroundImageLayout = ImageLayout.Stretch;
			}
		}

		public void drawImage(Graphics g, Bitmap b, int x, int y, int width, int height)
		{
			g.DrawImage(b, x, y, width, height);
			// Drawing on the background bitmap does not repaint the form, so Invalidate asks for a
			// repaint.
			Invalidate();
		}

		public void show()
		{
			//The first form shown is the one that the program runs.
			if (program.mainForm == null)
			{
				// mainForm and shownForm both start at this form, and the return skips Show, so
				// this first call only records the form.
				program.mainForm = this;
				program.shownForm = this;
				return;
			}
			// Normal undoes a minimised state, such as the one ShowTodayScreen leaves, before
			// showing and activating.
			WindowState = FormWindowState.Normal;
			Show();
			BringToFront();
			Activate();
		}

		public void close()
		{
			// Closing the main form ends the program through OnFormClosed; other forms only hide,
			// keeping their controls and state for the next show.
			if (this == program.mainForm) Close();
			else Hide();
		}

		public void AddEvents()
		{
			// FormClosing runs the close sub even for forms that OnFormClosing then only hides.
			FormClosing += new FormClosingEventHandler(form_FormClosing);
			MouseDown += new MouseEventHandler(form_MouseDown);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "close");
		}

		private void form_MouseDown(object sender, MouseEventArgs e)
		{
			// Coordinates are client pixels passed as text; a tap at 12,34 gives "12" and "34".
			program.CEnhancedObject.RunEvent(name, "mousedown", e.X.ToString(b4p.cul), e.Y.ToString(b4p.cul));
		}

		//Only the main form closes, and the program with it; the others hide.
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The base call raises FormClosing first, so the close sub runs before the close is
			// cancelled.
			base.OnFormClosing(e);
			// With quitFlag set, the other forms close for real, as when the program ends.
			if (this != program.mainForm && !program.quitFlag)
			{
				e.Cancel = true;
				Hide();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (this == program.mainForm) program.CloseProgram();
		}
	}

	public class CEnhancedLabel : Label
	{
		public string name;

		public CEnhancedLabel(b4p program)
		{
		}
	}

	//A button that paints its BackColor, its picture and its text.
	public class CEnhancedImageButton : Control, IEnhancedControl
	{
		public string name;
		/// <summary>
		/// When true, pixels of program.transColor in the picture are not drawn, so the BackColor
		/// shows through.
		/// </summary>
		public bool Transparent;
		public b4p program;
		private Bitmap bitmap;
		/// <summary>
		/// Any value other than cCenterImage, in any case, stretches the picture.
		/// </summary>
		private string mode = "cStretchImage";

		public CEnhancedImageButton(b4p program)
		{
			this.program = program;
			// UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and ResizeRedraw
			// repaints after a resize, so a stretched picture follows the new size.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
		}

		public Bitmap MyBitmap
		{
			get { return bitmap; }
			set { bitmap = value; Invalidate(); }
		}

		//cStretchImage or cCenterImage.
		public string imageMode
		{
			get { return mode; }
			set { mode = value; Invalidate(); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// The text is painted by OnPaint, so a new text needs a repaint.
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rect = new Rectangle(0, 0, Width, Height);
			if (bitmap != null)
			{
				Rectangle dest = rect;
				// Centring draws the picture at its own size: a 40x30 picture on a 240x180 button
				// goes to (100, 75, 40, 30). A picture larger than the button gets negative
				// offsets and is cut equally on both sides.
				if (string.Compare(mode, "cCenterImage", true, b4p.cul) == 0)
					dest = new Rectangle((Width - bitmap.Width) / 2, (Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);
				ImageAttributes attributes = new ImageAttributes();
				// The same colour as both low and high key makes just that colour transparent.
				if (Transparent) attributes.SetColorKey(program.transColor, program.transColor);
				e.Graphics.DrawImage(bitmap, dest, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			// The text is drawn last, centred both ways over the whole button and on top of the
			// picture.
			e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), rect, format);
		}

		public void AddEvents()
		{
			Click += new EventHandler(button_Click);
			// Mouse down and up run the buttondown and buttonup subs, which can act while the
			// button is held.
			MouseDown += new MouseEventHandler(button_MouseDown);
			MouseUp += new MouseEventHandler(button_MouseUp);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void button_Click(object sender, EventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "click");
		}

		private void button_MouseDown(object sender, MouseEventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "buttondown");
		}

		private void button_MouseUp(object sender, MouseEventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "buttonup");
		}
	}

	public class CEnhancedCheckBox : CheckBox, IEnhancedControl
	{
		public string name;
		public b4p program;

		public CEnhancedCheckBox(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			Click += new EventHandler(checkBox_Click);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void checkBox_Click(object sender, EventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "click");
		}
	}

	//A drop-down list of its Items.
	public class CEnhancedCombo : ComboBox, IEnhancedControl
	{
		public string name;
		public b4p program;

		public CEnhancedCombo(b4p program)
		{
			this.program = program;
			// DropDownList lets the user only pick from Items, so Text is one of them or empty.
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void AddEvents()
		{
			SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void combo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Passes the new index and text, e.g. "0" and the first item; with no selection the
			// index is "-1".
			program.CEnhancedObject.RunEvent(name, "selectionchanged", SelectedIndex.ToString(b4p.cul), Text);
		}
	}

	public class CEnhancedListBox : ListBox, IEnhancedControl
	{
		public string name;
		public b4p program;

		public CEnhancedListBox(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void list_SelectedIndexChanged(object sender, EventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "selectionchanged", SelectedIndex.ToString(b4p.cul), Text);
		}
	}

	public class CEnhancedTimer : Timer, IEnhancedControl
	{
		public string name;
		public b4p program;

		public CEnhancedTimer(b4p program)
		{
			this.program = program;
		}

		public void AddEvents()
		{
			Tick += new EventHandler(timer_Tick);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "tick");
		}
	}

	public class CEnhancedMenu : MenuItem, IEnhancedControl
	{
		public string name;
		public b4p program;

		public CEnhancedMenu(b4p program)
		{
			this.program = program;
		}

		//Into the main menu of a form, or under another menu item.
		public void AddToObject(string parentName)
		{
			// parentName is used as the htControls key itself, with no underscore added.
			object parent = program.htControls[parentName];
			// Any parent that is not a form must be a MenuItem, or the cast throws.
			if (parent is Form)
			{
				Form form = (Form)parent;
				// The first menu item of a form creates its MainMenu; later ones add to it.
				if (form.Menu == null) form.Menu = new MainMenu();
				form.Menu.MenuItems.Add(this);
			}
			else
				((MenuItem)parent).MenuItems.Add(this);
		}

		public void AddEvents()
		{
			Click += new EventHandler(menu_Click);
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			program.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}

		private void menu_Click(object sender, EventArgs e)
		{
			program.CEnhancedObject.RunEvent(name, "click");
		}
	}
}
