/*
 * Runs the whole program against pictures written to an Albums folder beside its assembly, and
 * checks its controls after simulated input. The constructor builds the folder for each test, and
 * Run starts the program on its own STA thread. Each job reads controls from program.htControls by
 * their underscore keys, and Dispose deletes the folder. Raise calls a control's protected On
 * methods, so the control's own events and the program's subs run as they would for real input.
 * The tests run one at a time because they share the folder, the screen and a registry key.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Runs Tooei as its Main does, on albums drawn here, with the screen of the README (480x640: controls doubled).
public class TooeiTests : IDisposable
{
	/// <summary>
	/// A test's checks, run on the program's thread while the program is running.
	/// </summary>
	delegate void Job(b4p program);

	/// <summary>
	/// CodeBase gives the assembly as a file URI and LocalPath turns it into a path. The albums go
	/// in that folder, which ExitRecordsThePathAndEnds expects the program to report as b4pdir.
	/// </summary>
	static string albums = Path.Combine(Path.GetDirectoryName(new Uri(typeof(b4p).Assembly.CodeBase).LocalPath), "Albums");

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with the same files.
	/// </summary>
	public TooeiTests()
	{
		//beach: a.jpg, c.gif landscape; b.png, D.BMP portrait; a note that is no picture.
		Picture("beach", "a.jpg", 40, 30);
		// Each picture has its own size, so the size tells which picture is shown and whether it
		// was turned.
		Picture("beach", "b.png", 30, 41);
		Picture("beach", "c.gif", 44, 33);
		Picture("beach", "D.BMP", 31, 42);
		// A file that is not a picture must be left out of the album's count, so beach counts four
		// images.
		File.WriteAllText(Path.Combine(albums, @"beach/notes.txt"), "");
		// The capital letter checks that albums are listed as they are named.
		Picture("City", "e.jpg", 50, 30);
	}

	public void Dispose()
	{
		// The recursive delete removes the albums and their pictures, so the next test starts
		// afresh.
		Directory.Delete(albums, true);
	}

	//The left half red, the rest blue: shows how a picture was turned.
	static void Picture(string album, string file, int width, int height)
	{
		Directory.CreateDirectory(Path.Combine(albums, album));
		Bitmap b = new Bitmap(width, height);
		Graphics g = Graphics.FromImage(b);
		g.Clear(Color.Blue);
		// width / 2 rounds down: a picture 40 wide gets red columns 0 to 19 and blue columns 20 to
		// 39.
		g.FillRectangle(Brushes.Red, 0, 0, width / 2, height);
		b.Save(Path.Combine(Path.Combine(albums, album), file));
	}

	//The job runs once the main form is up; then the main form closes, which ends the program.
	static void Run(Job job)
	{
		Exception error = null;
		// The thread ends when the b4p constructor returns, and the Join below waits for that.
		Thread thread = new Thread(delegate()
		{
			// Made on the program's thread, this Windows Forms timer ticks in that thread's
			// message loop, so the job runs on the thread that owns the controls.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Polls every 100 ms until the program has opened a form.
				if (Application.OpenForms.Count == 0) return;
				// The timer is stopped first so the job runs once, even when the job pumps
				// messages itself.
				timer.Enabled = false;
				// The first open form is a CEnhancedForm, whose program field leads to everything
				// the job checks.
				b4p program = ((CEnhancedForm)Application.OpenForms[0]).program;
				try
				{
					job(program);
				}
				catch (Exception e)
				{
					// The exception is kept for the test thread, since one thrown here would not
					// fail the test.
					error = e;
				}
				// A job that already quit, like the Exit test, leaves nothing to close. Otherwise
				// closing the main form ends the program and the thread.
				if (!program.quitFlag) program.mainForm.Close();
			};
			timer.Enabled = true;
			new b4p(new string[0]);
		});
		// Windows Forms needs a single-threaded apartment.
		thread.SetApartmentState(ApartmentState.STA);
		// A background thread cannot keep the test process alive if the program hangs.
		thread.IsBackground = true;
		thread.Start();
		// The test fails after 20 seconds if the program has not ended.
		Assert.True(thread.Join(20000), "the program did not end");
		// Rethrown on the test thread, with the job's exception as the inner exception so its
		// stack is kept.
		if (error != null) throw new Exception(error.Message, error);
	}

	//Raises a control's own event, as a click, a tap or a key would.
	static void Raise(object control, string method, EventArgs e)
	{
		// GetMethod with NonPublic finds protected On methods declared on base classes, such as
		// OnClick on Control, and these raise the events that AddEvents hooked.
		control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
	}

	static MouseEventArgs Tap()
	{
		// A left click at client point 12,34; EventsRunTheirSubsWithTextArguments expects these
		// numbers back as text.
		return new MouseEventArgs(MouseButtons.Left, 1, 12, 34, 0);
	}

	static Size Preview(b4p program)
	{
		// The size of the picture in the preview button tells which picture is shown.
		return ((CEnhancedImageButton)program.htControls["_imgbuttpreview"]).MyBitmap.Size;
	}

	static Bitmap FullScreen(b4p program)
	{
		// The full-screen form's background is the picture shown there.
		return (Bitmap)((Form)program.htControls["_frmimage"]).BackgroundImage;
	}

	[Fact]
	public void StartListsAlbumsAndPreviewsTheFirstPicture()
	{
		Run(delegate(b4p program)
		{
			ListBox list = (ListBox)program.htControls["_lstfolders"];
			Assert.Equal(new object[] { "beach", "City" }, new ArrayList(list.Items).ToArray());
			// The first album is selected at start, which previews a.jpg, 40x30.
			Assert.Equal(0, list.SelectedIndex);
			Assert.Equal("4 images", ((Label)program.htControls["_labdetail"]).Text);
			Assert.Equal(new Size(40, 30), Preview(program));
			// A landscape preview fills a 240x180 box at 10,80. A portrait one gets 180x240 at
			// 40,50, as BrowsingStaysWithinTheAlbum checks.
			Assert.Equal(new Rectangle(10, 80, 240, 180), ((Control)program.htControls["_imgbuttpreview"]).Bounds);
		});
	}

	[Fact]
	public void PickingAnAlbumShowsItsPictures()
	{
		Run(delegate(b4p program)
		{
			((ListBox)program.htControls["_lstfolders"]).SelectedIndex = 1;
			// Setting SelectedIndex raises SelectedIndexChanged, which runs the list's
			// selectionchanged sub. City holds one picture, e.jpg, 50x30.
			Assert.Equal("1 images", ((Label)program.htControls["_labdetail"]).Text);
			Assert.Equal(new Size(50, 30), Preview(program));
		});
	}

	[Fact]
	public void BrowsingStaysWithinTheAlbum()
	{
		Run(delegate(b4p program)
		{
			// Prev on the first picture keeps it, and next moves to b.png, 30x41.
			Raise(program.htControls["_imgbuttprev"], "OnClick", EventArgs.Empty);
			Assert.Equal(new Size(40, 30), Preview(program));
			Raise(program.htControls["_imgbuttnext"], "OnClick", EventArgs.Empty);
			Assert.Equal(new Size(30, 41), Preview(program));
			Assert.Equal(new Rectangle(40, 50, 180, 240), ((Control)program.htControls["_imgbuttpreview"]).Bounds);
			// End goes to D.BMP, the last picture. Next on it stays there, and Beg returns to
			// a.jpg.
			Raise(program.htControls["_imgbuttend"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttnext"], "OnClick", EventArgs.Empty);
			Assert.Equal(new Size(31, 42), Preview(program));
			Raise(program.htControls["_imgbuttbeg"], "OnClick", EventArgs.Empty);
			Assert.Equal(new Size(40, 30), Preview(program));
		});
	}

	[Fact]
	public void HoldingThePreviewCentresIt()
	{
		Run(delegate(b4p program)
		{
			CEnhancedImageButton preview = (CEnhancedImageButton)program.htControls["_imgbuttpreview"];
			Raise(preview, "OnMouseDown", Tap());
			// The sub sets the mode in lowercase. OnPaint compares it without case, so the picture
			// is still centred.
			Assert.Equal("ccenterimage", preview.imageMode);
			Raise(preview, "OnMouseUp", Tap());
			Assert.Equal("cstretchimage", preview.imageMode);
		});
	}

	[Fact]
	public void RotationTurnsLandscapePicturesInFullScreen()
	{
		Run(delegate(b4p program)
		{
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			// a.jpg, 40x30, is turned to 30x40 for the full-screen form.
			Assert.Equal(new Size(30, 40), FullScreen(program).Size);
			// Pixel (29,0) is the top-right corner. Turned 90 degrees clockwise it comes from the
			// original's top-left, which is red; turned 270 degrees it comes from the original's
			// top-right, which is blue.
			Assert.Equal(Color.Red.ToArgb(), FullScreen(program).GetPixel(29, 0).ToArgb());
			Raise(program.htControls["_imgbuttrot"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			Assert.Equal(Color.Blue.ToArgb(), FullScreen(program).GetPixel(29, 0).ToArgb());
			Raise(program.htControls["_imgbuttrot"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			Assert.Equal(Color.Red.ToArgb(), FullScreen(program).GetPixel(29, 0).ToArgb());
			Raise(program.htControls["_imgbuttnext"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			// A portrait picture, b.png, is not turned and stays 30x41.
			Assert.Equal(new Size(30, 41), FullScreen(program).Size);
		});
	}

	[Fact]
	public void AutoEnablesIntervalAndLoop()
	{
		Run(delegate(b4p program)
		{
			// CheckBox's OnClick flips Checked and raises Click, so each call toggles auto and
			// runs its sub.
			Raise(program.htControls["_chkauto"], "OnClick", EventArgs.Empty);
			Assert.True(((Control)program.htControls["_cmbinterval"]).Enabled);
			Assert.True(((Control)program.htControls["_chkloop"]).Enabled);
			Raise(program.htControls["_chkauto"], "OnClick", EventArgs.Empty);
			Assert.False(((Control)program.htControls["_cmbinterval"]).Enabled);
			Assert.False(((Control)program.htControls["_chkloop"]).Enabled);
		});
	}

	[Fact]
	public void FullScreenSlideShowStepsAndEnds()
	{
		Run(delegate(b4p program)
		{
			Form image = (Form)program.htControls["_frmimage"];
			Control number = (Control)program.htControls["_imgbuttnumber"];
			Timer timer = (Timer)program.htControls["_timer1"];
			// Caption makes imgbuttnumber show the picture number.
			Raise(program.htControls["_chkcaption"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_chkauto"], "OnClick", EventArgs.Empty);
			((ComboBox)program.htControls["_cmbinterval"]).SelectedIndex = 0;
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			Assert.True(image.Visible && number.Visible);
			Assert.Equal("1", number.Text);
			// Interval choice 0 gives 1000 ms.
			Assert.Equal(1000, timer.Interval);
			DateTime limit = DateTime.Now.AddSeconds(5);
			while (number.Text == "1" && DateTime.Now < limit) Application.DoEvents();
			Assert.Equal("2", number.Text);
			Assert.Equal(new Size(30, 41), FullScreen(program).Size);
			// Ticks raised by hand move on at once, to pictures 3 and 4.
			Raise(timer, "OnTick", EventArgs.Empty);
			Raise(timer, "OnTick", EventArgs.Empty);
			Assert.Equal("4", number.Text);
			// Without Loop, a tick after the last picture hides the form and stops the timer.
			Raise(timer, "OnTick", EventArgs.Empty);
			Assert.False(image.Visible || timer.Enabled);
			//With Loop, the last picture is followed by the first.
			Raise(program.htControls["_chkloop"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			Raise(timer, "OnTick", EventArgs.Empty);
			Assert.Equal("1", number.Text);
			Assert.True(image.Visible && timer.Enabled);
		});
	}

	[Fact]
	public void PictureFormTakesTapsAndKeys()
	{
		Run(delegate(b4p program)
		{
			Form image = (Form)program.htControls["_frmimage"];
			Timer timer = (Timer)program.htControls["_timer1"];
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			// Down shows the next picture and Up the one before. Two Ups from the second picture
			// stay at the first, a.jpg turned to 30x40.
			Raise(image, "OnKeyDown", new KeyEventArgs(Keys.Down));
			Assert.Equal(new Size(30, 41), FullScreen(program).Size);
			Raise(image, "OnKeyDown", new KeyEventArgs(Keys.Up));
			Raise(image, "OnKeyDown", new KeyEventArgs(Keys.Up));
			Assert.Equal(new Size(30, 40), FullScreen(program).Size);
			// Enter leaves full screen.
			Raise(image, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.False(image.Visible);
			Raise(program.htControls["_chkauto"], "OnClick", EventArgs.Empty);
			Raise(program.htControls["_imgbuttstart"], "OnClick", EventArgs.Empty);
			Assert.True(image.Visible && timer.Enabled);
			// A tap on the picture also ends an automatic show.
			Raise(image, "OnMouseDown", Tap());
			Assert.False(image.Visible || timer.Enabled);
		});
	}

	[Fact]
	public void AboutShowsTheDesktopTextAndHidesWhenClosed()
	{
		Run(delegate(b4p program)
		{
			Form about = (Form)program.htControls["_frmabout"];
			((MenuItem)program.htControls["_mnuabout"]).PerformClick();
			string text = ((Label)program.htControls["_lababout"]).Text;
			Assert.StartsWith("Tooei for Windows\r\nVer 0.55", text);
			Assert.Contains(".NET Ver " + Environment.Version, text);
			// A pixel at 60,60 that differs from BackColor shows that something was drawn on the
			// form's background bitmap.
			Assert.NotEqual(about.BackColor.ToArgb(), ((Bitmap)about.BackgroundImage).GetPixel(60, 60).ToArgb());
			Assert.True(about.Visible);
			// Closing the About form is cancelled and the form hidden, so it is not disposed and
			// the menu can show it again.
			about.Close();
			Assert.False(about.Visible || about.IsDisposed);
			((MenuItem)program.htControls["_mnuabout"]).PerformClick();
			Assert.True(about.Visible);
		});
	}

	[Fact]
	public void ExitRecordsThePathAndEnds()
	{
		string key = @"Software\ZalroVia\Tooei";
		// false means no exception when the key does not exist. Removing the key first means the
		// value checked below comes from this run.
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
		string dir = null;
		Run(delegate(b4p program)
		{
			dir = program.b4pdir;
			((MenuItem)program.htControls["_mnuexit"]).PerformClick();
			// quitFlag is set, so Run does not close the main form again.
			Assert.True(program.quitFlag);
		});
		Assert.Equal(Path.GetDirectoryName(albums), dir);
		// The path is recorded with a backslash and the executable's name.
		Assert.Equal(dir + @"\tooei.exe", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key).GetValue("Path"));
	}

	[Fact]
	public void TallScreenDoublesTheControls()
	{
		Run(delegate(b4p program)
		{
			Assert.Equal(new Rectangle(0, 300, 480, 40), ((Control)program.htControls["_imgbuttstart"]).Bounds);
			Assert.Equal(new Rectangle(270, 80, 100, 40), ((Control)program.htControls["_chkauto"]).Bounds);
		});
	}

	[Fact]
	public void BacklightMenuTogglesTheBacklight()
	{
		Run(delegate(b4p program)
		{
			MenuItem backlight = (MenuItem)program.htControls["_mnubacklight"];
			Hardware hard = (Hardware)program.htControls["_hard"];
			// The first click turns the backlight off and the second turns it on again, with the
			// menu check following hard.BackLight.
			backlight.PerformClick();
			Assert.False(backlight.Checked || hard.BackLight);
			backlight.PerformClick();
			Assert.True(backlight.Checked && hard.BackLight);
		});
	}

	[Fact]
	public void EventsRunTheirSubsWithTextArguments()
	{
		Run(delegate(b4p program)
		{
			string[] got = null;
			// Registers a two-string sub under _probe, the lowercase name that AddRunTimeEvent
			// will store.
			program.htSubs["_probe"] = new b4p.del2(delegate(string x, string y)
			{
				got = new string[] { x, y };
				return "";
			});
			Raise(program.htControls["_imagebutton2"], "OnClick", EventArgs.Empty);
			((IEnhancedControl)program.mainForm).AddRunTimeEvent("MouseDown", "_probe");
			// The main form's mouse-down now runs _probe with the tap's coordinates as text.
			Raise(program.mainForm, "OnMouseDown", Tap());
			Assert.Equal(new string[] { "12", "34" }, got);
		});
	}

	[Fact]
	public void KeywordsSearchSortAndListControls()
	{
		Run(delegate(b4p program)
		{
			Other other = new Other(program);
			ArrayList files = (ArrayList)program.htControls["_alfiles"];
			// The list is shared with the program, so it is emptied before counting.
			files.Clear();
			// Backslashes become the local separator. ? matches one character and case is ignored,
			// so b.png matches and the other files do not.
			Assert.Equal(1, other.FileSearch("_alfiles", program.b4pdir + @"\Albums\beach", "?.PNG"));
			Assert.Equal("b.png", Path.GetFileName((string)files[0]));
			// c* matches the City folder, ignoring case.
			Assert.Equal(1, other.DirSearch("_alfiles", program.b4pdir + @"\Albums", "c*"));
			Assert.Equal(0, other.GetComparar(1).Compare("abc", "ABC"));
			Assert.NotEqual(0, other.GetComparar(0).Compare("abc", "ABC"));
			// As numbers 9 comes before 10. As text "9" follows "10", because '9' sorts after '1'.
			Assert.True(other.GetComparar(2).Compare("9", "10") < 0);
			Assert.True(other.GetComparar(1).Compare("9", "10") > 0);
			// Only imgbuttnumber sits on frmImage, while an empty form name lists every key.
			Assert.Equal(new string[] { "imgbuttnumber" }, other.GetControls("frmImage"));
			Assert.Contains("lstfolders", other.GetControls(""));
			Assert.Equal("ImageButton", other.ControlType("imgButtPreview"));
			// CEnhanced is stripped from the type name, and Combo is reported as ComboBox.
			Assert.Equal("ComboBox", other.ControlType("cmbinterval"));
			// An empty string compares equal to 0 either way round, but not to 1.
			Assert.True(program.CompareEqual("", "0") && program.CompareEqual("0", ""));
			Assert.False(program.CompareEqual("", "1"));
		});
	}
}
