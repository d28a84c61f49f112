/*
 * Runs a photo-album slideshow on either a desktop or a device. The constructor builds every form
 * and control, sets default globals, and then runs the start routine. That routine attaches helper
 * libraries, lists the subfolders of an Albums directory, and hands the shown form to the message
 * loop. Choosing a folder fills _alfiles with image paths. The shared string var_img is the
 * current position: the preview buttons, the hard keys and the slideshow timer all move it, and
 * every display routine first clamps it through _checkrange. Each sub keeps its state in string
 * fields parsed with the fixed culture cul, returns "", and passes any exception to ShowError,
 * which pauses running timers while it asks whether to continue.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using Dbasic.EnhancedControls;
using Brush = System.Drawing.Brush;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using SolidBrush = System.Drawing.SolidBrush;
using Form = System.Windows.Forms.Form;
using Control = System.Windows.Forms.Control;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using DialogResult = System.Windows.Forms.DialogResult;
using Timer = System.Windows.Forms.Timer;
using CheckBox = System.Windows.Forms.CheckBox;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Application = System.Windows.Forms.Application;
using Screen = System.Windows.Forms.Screen;
using StreamReader = System.IO.StreamReader;
using File = System.IO.File;
using Directory = System.IO.Directory;
using FileStream = System.IO.FileStream;
using FileMode = System.IO.FileMode;
using FileAccess = System.IO.FileAccess;
using Bitmap = System.Drawing.Bitmap;
using Exception = System.Exception;
using Assembly = System.Reflection.Assembly;
using Path = System.IO.Path;
using PlatformID = System.PlatformID;
using CIComparer = System.Collections.CaseInsensitiveComparer;
using Comparer  = System.Collections.Comparer;

namespace Dbasic
{
	//Main class...
	public class b4p
	{
		//globals
		public Dbasic.EnhancedControls.CEnhancedForm mainForm = null;
		/// <summary>
		/// Form handed to Application.Run at the end of the constructor; if it stays null, no
		/// message loop starts. CloseProgram sets it back to null.
		/// </summary>
		public Dbasic.EnhancedControls.CEnhancedForm shownForm = null;
		public Color transColor = Color.Violet;
		public SolidBrush foreBrush = new SolidBrush(Color.Violet);
		public CEnhancedObject CEnhancedObject = null;
		/// <summary>
		/// Set once the user declines to continue after an error, or once the program closes; after
		/// that ShowError returns true without showing any message.
		/// </summary>
		public bool quitFlag = false;
		/// <summary>
		/// Maps each sub name to a delegate of matching arity; it is filled at the end of
		/// initialize.
		/// </summary>
		public Hashtable htSubs = new Hashtable();
		/// <summary>
		/// Registry of forms, controls, timers, lists and library objects, keyed by "_" plus the
		/// lowercase name. Hashtable.Add throws on a duplicate key, so each name can be added only
		/// once unless it is removed first, as _app_start does. _changetovga and CloseProgram both
		/// walk this table.
		/// </summary>
		public Hashtable htControls = new Hashtable();
		public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
		public string sender = "";
		/// <summary>
		/// Every value stored here must implement IStream, because CloseProgram casts each entry to
		/// that interface before closing it.
		/// </summary>
		public Hashtable htStreams = new Hashtable();
		public CIComparer caseNotCompare;
		public Comparer caseCompare;
		public CCompareNumbers numbersCompare;
		private Other Other;
		public string dateFormat;
		public string timeFormat;
		/// <summary>
		/// Folder of the running assembly. It is the base for the Albums tree and for the
		/// executable path written to the registry.
		/// </summary>
		public string b4pdir;
		private string[] localVars = null;
		private string[] var_args;
		private Random rnd = new Random();
		/// <summary>
		/// Thread that ran the constructor, which is also the thread that later runs the message
		/// loop.
		/// </summary>
		public Thread tdRunning;
		/// <summary>
		/// Holds "true" or "false" as text and is read through bool.Parse or string comparison. It
		/// becomes "false" only when the assembly path carried a file: prefix and the OS platform
		/// is not Windows CE.
		/// </summary>
		private string cPPC;

		//Variables (to declare)...
		private Dbasic.EnhancedControls.CEnhancedForm _frmabout = null;
		private Dbasic.EnhancedControls.CEnhancedLabel _lababout = null;
		private Dbasic.EnhancedControls.CEnhancedForm _frmimage = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttnumber = null;
		private Dbasic.EnhancedControls.CEnhancedForm _frmmain = null;
		private Dbasic.EnhancedControls.CEnhancedTimer _timerreg = null;
		private Dbasic.EnhancedControls.CEnhancedTimer _timerfade = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttend = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttbeg = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttnext = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttprev = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttrot = null;
		private Dbasic.EnhancedControls.CEnhancedCheckBox _chkloop = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttstart = null;
		private Dbasic.EnhancedControls.CEnhancedCombo _cmbinterval = null;
		private Dbasic.EnhancedControls.CEnhancedTimer _timer1 = null;
		private Dbasic.EnhancedControls.CEnhancedListBox _lstfolders = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imgbuttpreview = null;
		private Dbasic.EnhancedControls.CEnhancedImageButton _imagebutton2 = null;
		/// <summary>
		/// _alfolders holds full album folder paths, _alfiles holds the image paths of the selected
		/// folder, and _ilcurrent holds the single bitmap being shown, always at index 0.
		/// </summary>
		private ArrayList _alfolders = null;
		private ArrayList _ilcurrent = null;
		private ArrayList _alfiles = null;
		private Dbasic.EnhancedControls.CEnhancedCheckBox _chkcaption = null;
		private Dbasic.EnhancedControls.CEnhancedCheckBox _chkauto = null;
		private Dbasic.EnhancedControls.CEnhancedLabel _labdetail = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnufile = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnuabout = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnuregister = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnuupdate = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnusep1 = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnuexit = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnusystem = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnubacklight = null;
		private Dbasic.EnhancedControls.CEnhancedMenu _mnuminimize = null;
		private dzImage.ImageClass _dr = null;
		private NotifyIconNS.NotifyIcon _ni = null;
		private System.HardKeys _hk = null;
		private System.Hardware _hard = null;
		private Registry.Registry _reg = null;
		private ControlsExDevice.InputBox _input = null;
		private FormLib.FormLib _flib = null;

		//Variables (declared)...
		private object var_controls = null;
		/// <summary>
		/// Replaced by _dr.ImageSize and then read as an int array holding width at index 0 and
		/// height at index 1.
		/// </summary>
		private object var_imgsize = null;
		/// <summary>
		/// Rotation in degrees as text; _imgbuttrot_click toggles it between "90" and "270".
		/// </summary>
		private string var_rotation = "";
		private string var_faded = "";
		/// <summary>
		/// "true" or "false"; it must stay in step with the checked state of _mnubacklight.
		/// </summary>
		private string var_backlight = "";
		private string var_honyaku = "";
		/// <summary>
		/// Zero-based index into _alfiles stored as text. Next, previous and the timer can push it
		/// outside the list for a moment; _checkrange or _timer1_tick pulls it back before it is
		/// used.
		/// </summary>
		private string var_img = "";
		private string var_regkey = "";
		/// <summary>
		/// Width divided by height, rounded to two decimals and kept as text; a value above 1 means
		/// a landscape image.
		/// </summary>
		private string var_ratio = "";
		private string var_browser = "";
		/// <summary>
		/// Layout scale factor: "1" by default and "2" after _changetovga has doubled the controls.
		/// Preview geometry and the about-box image are multiplied by it.
		/// </summary>
		private string var_fg = "";

		/// Program Start.
		private static void Main(string[] args)
		{
			// The constructor does all the work, including the message loop, so Main returns only
			// after the shown form closes.
			new b4p(args);
		}
		/// <summary>
		/// en-US culture with user overrides turned off. Numbers such as "1.33", and bool text,
		/// therefore format and parse the same way whatever the device locale is.
		/// </summary>
		public static CultureInfo cul = new CultureInfo("en-US", false);

		/// <summary>
		/// Controls that implement IEnhancedControl register the event themselves; any other object
		/// in htControls is handed to CEnhancedObject together with its name.
		/// </summary>
		private void AddRuntimeEvent(string name, string eventName, string subName)
		{
			if (htControls[name] is IEnhancedControl)
				((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
			else
				CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
		}

		/// <summary>
		/// Treats an empty string and "0" as equal in either order, so an unset variable matches
		/// zero. Otherwise it compares the strings exactly, so "90" and "90.0" do not match.
		/// </summary>
		public bool CompareEqual(string rSide, string lSide)
		{
			if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == ""))
				return true;
			return lSide == rSide;
		}

		/// <summary>
		/// Returns true when the program is quitting, either because quitFlag was already set or
		/// because the user answers No; it returns false when execution should continue.
		/// </summary>
		public bool ShowError(Exception ex, string subName)
		{
			Cursor.Current = Cursors.Default;
			if (quitFlag) return true;
			// Timers that are running are disabled before the modal message box appears, so their
			// ticks cannot raise further errors while it is open. Only those timers are re-enabled
			// afterwards.
			ArrayList stoppedTimers = new ArrayList();
			foreach (DictionaryEntry entry in htControls)
			{
				Timer timer = entry.Value as Timer;
				if (timer != null && timer.Enabled)
				{
					timer.Enabled = false;
					stoppedTimers.Add(timer);
				}
			}
			// Answering No sets quitFlag before closing mainForm. Any later error raised during
			// shutdown is then silently accepted.
			if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				quitFlag = true;
				if (mainForm != null) mainForm.Close();
				return true;
			}
			// Restores only the timers this call stopped; timers that were already off stay off.
			foreach (Timer timer in stoppedTimers)
			{
				timer.Enabled = true;
			}
			return false;
		}

		/// <summary>
		/// Shuts down all state held by this class: it closes streams, closes every form except
		/// mainForm, stops timers, and disposes anything disposable. It then clears both tables and
		/// forces a garbage collection.
		/// </summary>
		public void CloseProgram()
		{
			quitFlag = true;
			shownForm = null;
			if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
			foreach (DictionaryEntry entry in htStreams)
			{
				((IStream)entry.Value).Close();
			}
			htStreams.Clear();
			foreach (DictionaryEntry entry in htControls)
			{
				object item = entry.Value;
				if (item is CEnhancedForm && item != (object)mainForm)
					((CEnhancedForm)item).Close();
				else if (item is Timer)
					((Timer)item).Enabled = false;
				// A failure while disposing one entry is ignored, so the loop still reaches every
				// remaining entry.
				try
				{
					if (item is IDisposable) ((IDisposable)item).Dispose();
				}
				catch
				{
				}
			}
			htControls.Clear();
			GC.Collect();
			Cursor.Current = Cursors.Default;
		}

		//Constructor...
		public b4p(string[] args)
		{
			try
			{
				// Order matters: initialize must create and register the controls before _globals
				// sets the variables. _app_start then uses both.
				var_args = args;
				CEnhancedObject = new CEnhancedObject(this);
				Other = new Other(this);
				dateFormat = "MM/dd/yyyy";
				timeFormat = "HH:mm";
				tdRunning = System.Threading.Thread.CurrentThread;
				// CodeBase is a URI. When GetDirectoryName keeps its "file:" prefix, that prefix
				// and any leading backslashes are stripped below to get a usable local path.
				b4pdir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
				cPPC = "true";
				if (b4pdir.StartsWith("file:"))
				{
					b4pdir = b4pdir.Remove(0, 5).TrimStart('\\');
					// Only a file: path on a non-CE platform marks the program as running on a
					// desktop; any other case keeps cPPC at "true".
					if (Environment.OSVersion.Platform != System.PlatformID.WinCE) cPPC = "false";
				}
				initialize();

				//GlobalVarsValidation...
				_globals();

				//App_Start...
				_app_start();

				// The message loop runs only if something set shownForm during start-up; otherwise
				// the constructor returns and the process ends.
				if (shownForm != null)
					Application.Run(shownForm);
			}
			catch (Exception e46)
			{
				// The subs catch their own exceptions, but initialize has no handler of its own. A
				// failure while building controls, or anything else that escapes, ends up here as
				// a load error.
				MessageBox.Show(("Error loading program." + "\n" + e46.Message), "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}//End of Constructor.


		/// <summary>
		/// Delegate shapes for subs that take zero to three string arguments. Every sub returns a
		/// string so all of them fit one calling convention.
		/// </summary>
		public delegate string del0();
		public delegate string del1(string a);
		public delegate string del2(string a, string b);
		public delegate string del3(string a, string b, string c);

		//Global variables validation...
		private string _globals()
		{
			try
			{
				// Default values: scale 1, first image, backlight forced on, rotation of 90
				// degrees, and empty control and size arrays until real data replaces them.
				var_fg = "1";
				var_img = "0";
				var_faded = "0";
				var_backlight = "true";
				var_rotation = "90";
				var_honyaku = "REGISTRATION_KEY_PLACEHOLDER";
				var_regkey = @"Software\ZalroVia\Tooei";
				var_controls = new string[0];
				var_imgsize = new string[2];

				return "";

			}
			catch (Exception e0)
			{
				ShowError(e0, "_globals"); return "";
			}
		}//End of sub _globals.



		//Sub _Registration...
		private string _registration()
		{
			try
			{
				// The stored Owner value is compared with the expected key through CompareEqual. A
				// match disables the registration menu; any other value starts the 60-second timer
				// _timerreg.
				if (CompareEqual(Other.GetStringFromObject(_reg.GetValue(var_regkey, "Owner")), var_honyaku))
				{
					_mnuregister.Enabled = bool.Parse("False".ToLower(cul));
				}//End if.
				else
				{
					_timerreg.Enabled = bool.Parse("True".ToLower(cul));
				}//End if else.
				return "";

			}
			catch (Exception e1)
			{
				ShowError(e1, "_registration"); return "";
			}
		}//End of sub _registration.



		//Sub _RegisterPath...
		private string _registerpath()
		{
			try
			{
				// The root key is selected first, and the subkey is created before the value is
				// written, so SetStringValue always has an existing key to write into.
				_reg.RootKey(0x80000001);
				_reg.CreateSubKey("", var_regkey);
				_reg.SetStringValue(var_regkey, "Path", (b4pdir + (@"\tooei.exe")));

				return "";

			}
			catch (Exception e4)
			{
				ShowError(e4, "_registerpath"); return "";
			}
		}//End of sub _registerpath.



		//Sub _ImgButtBeg_Click...
		private string _imgbuttbeg_click()
		{
			try
			{
				// Moves to the first image; _displaypreview then clamps and shows it.
				var_img = "0";
				_displaypreview();

				return "";

			}
			catch (Exception e16)
			{
				ShowError(e16, "_imgbuttbeg_click"); return "";
			}
		}//End of sub _imgbuttbeg_click.



		//Sub _App_Start...
		private string _app_start()
		{
			try
			{
				// Each library object follows the same steps: drop any old entry, create the
				// object, register it in htControls, and record its name in htShemotAzamim.
				// Removing first keeps a repeated run from hitting Hashtable.Add's duplicate-key
				// exception.
				htControls.Remove("_reg");
				_reg = new Registry.Registry();
				htControls.Add("_reg", _reg);
				if (!CEnhancedObject.htShemotAzamim.Contains(_reg)) CEnhancedObject.htShemotAzamim.Add(_reg, "_reg");
				_reg.RootKey(0x80000001);
				// The registration menu starts disabled at start-up.
				_mnuregister.Enabled = bool.Parse("False".ToLower(cul));
				htControls.Remove("_flib");
				// FormLib is bound to the form looked up by the name "frmImage" and switches it to
				// full screen only when cPPC is "true".
				_flib = new FormLib.FormLib(((Form)CEnhancedObject.GetControlStringOrRef("frmImage")), this);
				htControls.Add("_flib", _flib);
				if (!CEnhancedObject.htShemotAzamim.Contains(_flib)) CEnhancedObject.htShemotAzamim.Add(_flib, "_flib");
				_flib.FullScreen(bool.Parse(((String)cPPC.ToLower(cul))));
				htControls.Remove("_hard");
				_hard = new System.Hardware();
				htControls.Add("_hard", _hard);
				if (!CEnhancedObject.htShemotAzamim.Contains(_hard)) CEnhancedObject.htShemotAzamim.Add(_hard, "_hard");
				htControls.Remove("_hk");
				_hk = new System.HardKeys(((Form)CEnhancedObject.GetControlStringOrRef("frmImage")), bool.Parse("True".ToLower(cul)), bool.Parse("False".ToLower(cul)), bool.Parse("True".ToLower(cul)));
				htControls.Add("_hk", _hk);
				if (!CEnhancedObject.htShemotAzamim.Contains(_hk)) CEnhancedObject.htShemotAzamim.Add(_hk, "_hk");
				// Hard-key presses and notify-icon clicks are routed through
				// CEnhancedObject.MetapelEruim instead of being bound directly to a sub.
				_hk.HardKeyPressed += new EventHandler(CEnhancedObject.MetapelEruim);
				htControls.Remove("_dr");
				_dr = new dzImage.ImageClass();
				htControls.Add("_dr", _dr);
				if (!CEnhancedObject.htShemotAzamim.Contains(_dr)) CEnhancedObject.htShemotAzamim.Add(_dr, "_dr");

				// On a device, memory is collected, a tray icon is added, the backlight is forced
				// on, and the device browser path is used. On a desktop, the System menu is
				// blanked and disabled instead.
				if (((String)cPPC) == "true")
				{
					_hard.GCCollect();
					htControls.Remove("_ni");
					_ni = new NotifyIconNS.NotifyIcon();
					htControls.Add("_ni", _ni);
					if (!CEnhancedObject.htShemotAzamim.Contains(_ni)) CEnhancedObject.htShemotAzamim.Add(_ni, "_ni");
					_ni.Click += new EventHandler(CEnhancedObject.MetapelEruim);
					_ni.Add();
					_hard.BackLightOn();
					var_browser = @"\windows\iexplore.exe";
				}//End if.
				else
				{
					_mnusystem.Text = "";
					_mnusystem.Enabled = bool.Parse("False".ToLower(cul));
					var_browser = @"c:\program files\internet explorer\iexplore.exe";
				}//End if else.
				// 52 pixels are taken off the screen height before the test. A 640-pixel screen
				// leaves 588, which is above 400, so the layout doubles; a 320-pixel screen leaves
				// 268, so it does not.
				if (Screen.PrimaryScreen.Bounds.Height - 52 > 400)
				{
					_changetovga();
				}//End if.
				// CreateDirectory does nothing if Albums already exists, so the folder scan below
				// always has a root to search.
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(b4pdir, "Albums"));
				_getfolders();
				// Index 2 selects the item "3"; _imgbuttstart_click turns that into a 3000 ms
				// slideshow interval.
				_cmbinterval.SelectedIndex = 2;
				_frmmain.show();

				return "";

			}
			catch (Exception e29)
			{
				ShowError(e29, "_app_start"); return "";
			}
		}//End of sub _app_start.



		//Sub _RotateImage...
		private string _rotateimage(string var_i)
		{
			try
			{
				// var_i is a numeric string index into _ilcurrent; an empty string counts as 0.
				var_imgsize = _dr.ImageSize(((Bitmap)_ilcurrent[(int)((var_i == "" ? 0.0 : double.Parse(var_i, cul)))]));
				// For example, a 640 by 480 image gives 1.33, which is above 1, so it is rotated
				// by var_rotation degrees. A 480 by 640 image gives 0.75 and is left upright.
				var_ratio = Math.Round((double)((int[])var_imgsize)[0] / (double)((int[])var_imgsize)[1], 2).ToString(cul);
				if ((var_ratio == "" ? 0.0 : double.Parse(var_ratio, cul)) > 1)
				{
					_ilcurrent[(int)((var_i == "" ? 0.0 : double.Parse(var_i, cul)))] = _dr.RotateImage(((Bitmap)_ilcurrent[(int)((var_i == "" ? 0.0 : double.Parse(var_i, cul)))]), (int)((var_rotation == "" ? 0.0 : double.Parse(var_rotation, cul))));
				}//End if.

				return "";

			}
			catch (Exception e42)
			{
				ShowError(e42, "_rotateimage"); return "";
			}
		}//End of sub _rotateimage.



		//Sub _Chkauto_Click...
		private string _chkauto_click()
		{
			try
			{
				// The interval box and the Loop option are usable only while Auto is checked, and
				// they follow its state on every click.
				_cmbinterval.Enabled = bool.Parse(((String)_chkauto.Checked.ToString(cul).ToLower(cul).ToLower(cul)));
				_chkloop.Enabled = bool.Parse(((String)_chkauto.Checked.ToString(cul).ToLower(cul).ToLower(cul)));

				return "";

			}
			catch (Exception e46)
			{
				ShowError(e46, "_chkauto_click"); return "";
			}
		}//End of sub _chkauto_click.



		//Sub _GetFolders...
		private string _getfolders()
		{
			string var_x = "";
			try
			{
				// DirSearch receives the list's registered name, "_alfolders", rather than the
				// list object, and adds its results to that list.
				_alfolders.Clear();
				Other.DirSearch("_alfolders", (b4pdir + @"\Albums"), "*").ToString(cul);
				// Sorting is done by the comparer that Other.GetComparar(1) returns; the list box
				// order follows that sort.
				_alfolders.Sort(Other.GetComparar((int)1));
				var_x = "0";
				// The double counter a and its text copy var_x advance together. The last index is
				// Count - 1, so an empty list gives -1 and the loop body never runs.
				double X_End = (_alfolders.Count - 1);
				for (double a = double.Parse(var_x, cul); a <= X_End; )
				{
					// Only the last path segment, the folder name, goes into the list box; the
					// full path stays in _alfolders.
					_lstfolders.Items.Add((System.IO.Path.GetFileName(_alfolders[(int)((var_x == "" ? 0.0 : double.Parse(var_x, cul)))].ToString())));
					var_x = ((a += 1)).ToString(cul);
				}//End for a.
				// The first folder is selected only when at least one exists.
				if (_lstfolders.Items.Count > 0)
				{
					_lstfolders.SelectedIndex = 0;
				}//End if.

				return "";

			}
			catch (Exception e0)
			{
				ShowError(e0, "_getfolders"); return "";
			}
		}//End of sub _getfolders.



		//Sub _lstfolders_SelectionChanged...
		private string _lstfolders_selectionchanged(string var_index, string var_value)
		{
			try
			{
				// A reported index of -1 means nothing is selected, so no folder is loaded.
				if (CompareEqual(var_index, ((double)(-1)).ToString(cul)))
				{
					return "";
				}//End if.
				// The folder path is built relative to b4pdir, matching where _getfolders
				// searched.
				_getimages(("\\Albums\\" + var_value));

				return "";

			}
			catch (Exception e2)
			{
				ShowError(e2, "_lstfolders_selectionchanged"); return "";
			}
		}//End of sub _lstfolders_selectionchanged.



		//Sub _GetImages...
		private string _getimages(string var_f)
		{
			try
			{
				_alfiles.Clear();
				// Four searches append jpg, gif, bmp and png paths into the same list. The sort
				// that follows mixes them, so image order does not depend on file type.
				Other.FileSearch("_alfiles", (b4pdir + var_f), "*.jpg").ToString(cul);
				Other.FileSearch("_alfiles", (b4pdir + var_f), "*.gif").ToString(cul);
				Other.FileSearch("_alfiles", (b4pdir + var_f), "*.bmp").ToString(cul);
				Other.FileSearch("_alfiles", (b4pdir + var_f), "*.png").ToString(cul);
				_alfiles.Sort(Other.GetComparar((int)1));
				_labdetail.Text = (_alfiles.Count.ToString(cul) + " images");
				// Every folder change restarts at the first image.
				var_img = "0";
				_displaypreview();

				return "";

			}
			catch (Exception e10)
			{
				ShowError(e10, "_getimages"); return "";
			}
		}//End of sub _getimages.



		//Sub _DisplayImage...
		private string _displayimage()
		{
			try
			{
				// The index is clamped before the list lookup. With an empty _alfiles it becomes
				// -1, the lookup throws, and the catch hands the error to ShowError.
				_checkrange();
				_ilcurrent.Clear();
				_ilcurrent.Add(Other.GetBitmapFromString(_alfiles[(int)((var_img == "" ? 0.0 : double.Parse(var_img, cul)))].ToString()));
				// Slot 0 may be replaced in place by a rotated bitmap before it is shown, so the
				// full-screen view turns landscape images while the preview does not.
				_rotateimage("0");
				_frmimage.MyBitmap = Other.GetBitmapFromString(_ilcurrent[(int)0]);

				return "";

			}
			catch (Exception e47)
			{
				ShowError(e47, "_displayimage"); return "";
			}
		}//End of sub _displayimage.



		//Sub _ImgButtNext_Click...
		private string _imgbuttnext_click()
		{
			try
			{
				// May step one past the last image; _displaypreview clamps it back through
				// _checkrange.
				var_img = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) + 1))).ToString(cul);
				_displaypreview();

				return "";

			}
			catch (Exception e5)
			{
				ShowError(e5, "_imgbuttnext_click"); return "";
			}
		}//End of sub _imgbuttnext_click.



		//Sub _MnuBackLight_Click...
		private string _mnubacklight_click()
		{
			try
			{
				// Flips the text flag, for example "true" to "false", then switches the backlight
				// and the menu check mark to match the new value.
				var_backlight = (!(bool.Parse(((String)var_backlight.ToLower(cul))))).ToString(cul).ToLower(cul);
				if (bool.Parse(((String)var_backlight.ToLower(cul))))
				{
					_hard.BackLightOn();
				}//End if.
				else
				{
					_hard.BackLightNormal();
				}//End if else.
				_mnubacklight.Checked = bool.Parse(((String)var_backlight.ToLower(cul)));

				return "";

			}
			catch (Exception e20)
			{
				ShowError(e20, "_mnubacklight_click"); return "";
			}
		}//End of sub _mnubacklight_click.



		//Sub _FrmMain_Close...
		private string _frmmain_close()
		{
			try
			{
				// Returns the backlight to normal when the main form closes, whatever the forced
				// setting was.
				_hard.BackLightNormal();
				_hard.GCCollect();

				return "";

			}
			catch (Exception e25)
			{
				ShowError(e25, "_frmmain_close"); return "";
			}
		}//End of sub _frmmain_close.



		//Sub _ImgButtPreview_ButtonUp...
		private string _imgbuttpreview_buttonup()
		{
			try
			{
				// Stretch mode is restored when the preview button is released;
				// _imgbuttpreview_buttondown switches to centre mode while it is held.
				_imgbuttpreview.imageMode = ((String)"cStretchImage".ToLower(cul));
				_imgbuttpreview.Refresh();

				return "";

			}
			catch (Exception e57)
			{
				ShowError(e57, "_imgbuttpreview_buttonup"); return "";
			}
		}//End of sub _imgbuttpreview_buttonup.



		//Sub _DisplayPreview...
		private string _displaypreview()
		{
			try
			{
				_checkrange();
				_ilcurrent.Clear();
				// The preview loads the same current image as _displayimage but never rotates it.
				// Only the preview box's shape changes with orientation.
				_ilcurrent.Add(Other.GetBitmapFromString(_alfiles[(int)((var_img == "" ? 0.0 : double.Parse(var_img, cul)))].ToString()));
				var_imgsize = _dr.ImageSize(((Bitmap)_ilcurrent[(int)0]));
				var_ratio = Math.Round((double)((int[])var_imgsize)[0] / (double)((int[])var_imgsize)[1], 2).ToString(cul);
				if ((var_ratio == "" ? 0.0 : double.Parse(var_ratio, cul)) > 1)
				{
					// Landscape images get a 120 by 90 box and portrait images a 90 by 120 box,
					// each scaled by var_fg. With var_fg at 2, a landscape preview is 240 by 180
					// at top 80 and left 10.
					_imgbuttpreview.Width = (int)((120 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Height = (int)((90 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Top = (int)((40 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Left = (int)((5 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
				}//End if.
				else
				{
					_imgbuttpreview.Width = (int)((90 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Height = (int)((120 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Top = (int)((25 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
					_imgbuttpreview.Left = (int)((20 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul))));
				}//End if else.
				_imgbuttpreview.MyBitmap = Other.GetBitmapFromString(_ilcurrent[(int)0]);

				return "";

			}
			catch (Exception e58)
			{
				ShowError(e58, "_displaypreview"); return "";
			}
		}//End of sub _displaypreview.



		//Sub _ImgButtStart_Click...
		private string _imgbuttstart_click()
		{
			try
			{
				// The image form is shown and the current image displayed before the timer is set
				// up, so the first picture appears without waiting for a tick.
				_frmimage.show();
				_displayimage();
				// Combo index plus one gives seconds: index 2 becomes 3 × 1000 = 3000 ms.
				_timer1.Interval = (int)((int.Parse(((int)((_cmbinterval.SelectedIndex + 1) * 1000)).ToString(cul))));
				_timer1.Enabled = bool.Parse(((String)_chkauto.Checked.ToString(cul).ToLower(cul).ToLower(cul)));
				// When Auto is on, one tick runs straight away. It shows the same image again and
				// advances var_img, so the first timed tick moves to the next picture.
				if (bool.Parse(((String)_timer1.Enabled.ToString(cul).ToLower(cul).ToLower(cul))))
				{
					_timer1_tick();
				}//End if.
				// The number caption on the image form appears only when Show Number is checked.
				_imgbuttnumber.Visible = bool.Parse(((String)_chkcaption.Checked.ToString(cul).ToLower(cul).ToLower(cul)));

				return "";

			}
			catch (Exception e41)
			{
				ShowError(e41, "_imgbuttstart_click"); return "";
			}
		}//End of sub _imgbuttstart_click.



		//Sub _CheckRange...
		private string _checkrange()
		{
			try
			{
				// Clamps var_img into 0 to Count - 1. With 5 images, 7 becomes "4" and -1 becomes
				// "0".
				if ((var_img == "" ? 0.0 : double.Parse(var_img, cul)) < 0)
				{
					var_img = "0";
				}//End if.
				// This test runs after the lower one. With an empty list it turns "0" into "-1",
				// so callers that index _alfiles still fail on an empty album.
				if ((var_img == "" ? 0.0 : double.Parse(var_img, cul)) > (_alfiles.Count - 1))
				{
					var_img = ((_alfiles.Count) - 1).ToString(cul);
				}//End if.

				return "";

			}
			catch (Exception e7)
			{
				ShowError(e7, "_checkrange"); return "";
			}
		}//End of sub _checkrange.



		//Sub _ImgButtEnd_Click...
		private string _imgbuttend_click()
		{
			try
			{
				// Jumps to the last index. For an empty list that index is -1, which _checkrange
				// leaves as it is.
				var_img = ((_alfiles.Count) - 1).ToString(cul);
				_displaypreview();

				return "";

			}
			catch (Exception e50)
			{
				ShowError(e50, "_imgbuttend_click"); return "";
			}
		}//End of sub _imgbuttend_click.



		//Sub _MnuMinimize_Click...
		private string _mnuminimize_click()
		{
			try
			{
				// Shows the device Today screen; the program itself keeps running.
				_hard.ShowTodayScreen();

				return "";

			}
			catch (Exception e35)
			{
				ShowError(e35, "_mnuminimize_click"); return "";
			}
		}//End of sub _mnuminimize_click.



		//Sub _ImgButtRot_Click...
		private string _imgbuttrot_click()
		{
			try
			{
				// The rotation toggles between 90 and 270 degrees, and the button icon is swapped
				// to match. The return after the first branch keeps the second test from
				// immediately undoing the change.
				if (CompareEqual(var_rotation, ((double)(90)).ToString(cul)))
				{
					var_rotation = "270";
					_imgbuttrot.MyBitmap = Other.GetBitmapFromString((string)("270.gif"));
					return "";
				}//End if.
				// Any value other than 90 or 270 passes both tests and stays unchanged.
				if (CompareEqual(var_rotation, ((double)(270)).ToString(cul)))
				{
					var_rotation = "90";
					_imgbuttrot.MyBitmap = Other.GetBitmapFromString((string)("90.gif"));
				}//End if.

				return "";

			}
			catch (Exception e56)
			{
				ShowError(e56, "_imgbuttrot_click"); return "";
			}
		}//End of sub _imgbuttrot_click.



		//Sub _MnuRegister_Click...
		private string _mnuregister_click()
		{
			string var_h = "";
			try
			{
				// The registration timer is paused while the input box is open, so it cannot fire
				// during the prompt.
				_timerreg.Enabled = bool.Parse("False".ToLower(cul));
				var_h = _input.Show((string)("Please enter your registration key\r\nand press the [OK] button."), (string)("Registration"), (string)(""), (int)(0), (int)(0));
				// On a match, the key is stored as Owner and the sub returns early, leaving
				// _timerreg stopped.
				if (var_h == var_honyaku)
				{
					_reg.RootKey(0x80000001);
					_reg.SetStringValue(var_regkey, "Owner", var_honyaku);
					((int)MessageBox.Show("The software is now registered. Thank you!", " Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1)).ToString(cul);

					return "";

				}//End if.
				// Empty input gets no error message. The timer is restarted whether the input was
				// empty or wrong.
				if (var_h != "")
				{
					((int)MessageBox.Show("Wrong registration key!", " Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1)).ToString(cul);
				}//End if.
				_timerreg.Enabled = bool.Parse("True".ToLower(cul));

				return "";

			}
			catch (Exception e18)
			{
				ShowError(e18, "_mnuregister_click"); return "";
			}
		}//End of sub _mnuregister_click.



		//Sub _Changetovga...
		private string _changetovga()
		{
			string var_cc = "";
			string var_n = "";
			try
			{
				// Collects the names of all controls; only the types listed below are resized.
				var_controls = Other.GetControls("");

				var_n = "0";
				double X_End133 = (((Array)var_controls).GetLength((int)0) - 1);
				for (double a = double.Parse(var_n, cul); a <= X_End133; )
				{
					var_cc = ((string[])var_controls)[(int)((var_n == "" ? 0.0 : double.Parse(var_n, cul)))];
					string SwitchVariable31 = Other.ControlType(var_cc == null ? "" : var_cc);
					// Forms, timers, menus and lists fall outside this list, so their geometry
					// stays the same. Every listed type must be a Control, because of the cast
					// below.
					if (SwitchVariable31 == "ListBox" || SwitchVariable31 == "NumUpDown" || SwitchVariable31 == "Button" || SwitchVariable31 == "TextBox" || SwitchVariable31 == "Label" || SwitchVariable31 == "ComboBox" || SwitchVariable31 == "Panel" || SwitchVariable31 == "RadioBtn" || SwitchVariable31 == "Table" || SwitchVariable31 == "ImageButton" || SwitchVariable31 == "CheckBox" || SwitchVariable31 == "Image")
					{
						// Controls are found through the same "_" plus lowercase-name key that
						// initialize used when registering them.
						Control ctl = (Control)htControls[("_" + (var_cc == null ? "" : var_cc).ToLower(cul))];
						// Position and size are all doubled; for example, a button at left 210 and
						// width 22 moves to left 420 and becomes 44 wide.
						ctl.Left = (int)((2 * ctl.Left));
						ctl.Top = (int)((2 * ctl.Top));
						ctl.Height = (int)((2 * ctl.Height));
						ctl.Width = (int)((2 * ctl.Width));
					}//End if.
					var_n = ((a += 1)).ToString(cul);
				}//End for a.
				// Layouts computed later, such as the preview box and the about-box image, pick up
				// this doubled scale.
				var_fg = "2";

				return "";

			}
			catch (Exception e29)
			{
				ShowError(e29, "_changetovga"); return "";
			}
		}//End of sub _changetovga.



		//Sub _Timer1_Tick...
		private string _timer1_tick()
		{
			try
			{
				// var_img is advanced after each display, so after the last image it equals Count.
				// With Loop on, it wraps to 0; with Loop off, the timer stops and the image form
				// closes.
				if ((var_img == "" ? 0.0 : double.Parse(var_img, cul)) > (_alfiles.Count - 1))
				{
					if (bool.Parse(((String)_chkloop.Checked.ToString(cul).ToLower(cul).ToLower(cul))))
					{
						var_img = "0";
					}//End if.
					else
					{
						_timer1.Enabled = bool.Parse("False".ToLower(cul));
						_frmimage.close();
						return "";
					}//End if else.
				}//End if.
				// The caption is one-based, so index 0 is shown as "1".
				_imgbuttnumber.Text = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) + 1))).ToString(cul);
				_displayimage();
				// The index advances only after the display, so the next tick shows the following
				// image.
				var_img = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) + 1))).ToString(cul);

				return "";

			}
			catch (Exception e17)
			{
				ShowError(e17, "_timer1_tick"); return "";
			}
		}//End of sub _timer1_tick.



		//Sub _FrmImage_MouseDown...
		private string _frmimage_mousedown(string var_x, string var_y)
		{
			try
			{
				// Tapping the image stops a running slideshow and returns to the main form.
				if (bool.Parse(((string)_timer1.Enabled.ToString(cul).ToLower(cul).ToLower(cul))))
				{
					_timer1.Enabled = bool.Parse("False".ToLower(cul));
				}//End if.
				_frmimage.close();

				return "";

			}
			catch (Exception e56)
			{
				ShowError(e56, "_frmimage_mousedown"); return "";
			}
		}//End of sub _frmimage_mousedown.



		//Sub _Ni_Click...
		private string _ni_click()
		{
			try
			{
				// A click on the tray icon brings the main form back.
				_frmmain.show();

				return "";

			}
			catch (Exception e62)
			{
				ShowError(e62, "_ni_click"); return "";
			}
		}//End of sub _ni_click.



		//Sub _MnuAbout_Click...
		private string _mnuabout_click()
		{
			string var_cap = "";
			try
			{
				// The first line of the about text depends on the platform flag; the rest is the
				// same everywhere.
				if (((String)cPPC.ToLower(cul)) == "true")
				{
					var_cap = "Tooei for the Pocket PC\r\n";
				}//End if.
				else
				{
					var_cap = "Tooei for Windows" + "\r\n";
				}//End if else.
				var_cap += "Ver 0.55 (provided as-is)" + "\r\n\r\n";
				var_cap += "Robert Melvadex" + "\r\n";
				var_cap += "www.torvetro.com/pocket/" + "\r\n";
				var_cap += "antares@torvetro.com" + "\r\n\r\n";
				var_cap += "Basic4PPC Ver 6.01" + "\r\n";
				// The framework version is read at run time from the hardware library.
				var_cap = (var_cap + ((".NET Ver " + _hard.NetVersion) + "\r\n"));
				var_cap += "Image library: P. Sample" + "\r\n";
				// The logo is drawn at (20, 20) with a size of 52 by 52, each value scaled by
				// var_fg; with var_fg at 2 it becomes (40, 40) and 104 by 104.
				_frmabout.drawImage(_frmabout.graphics, Other.GetBitmapFromString((string)("tooei.gif")), (int)((20 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul)))), (int)((20 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul)))), (int)((52 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul)))), (int)((52 * (var_fg == "" ? 0.0 : double.Parse(var_fg, cul)))));
				_lababout.Text = var_cap;
				_frmabout.show();

				return "";

			}
			catch (Exception e16)
			{
				ShowError(e16, "_mnuabout_click"); return "";
			}
		}//End of sub _mnuabout_click.



		//Sub _Hk_HardKeyPressed...
		private string _hk_hardkeypressed()
		{
			try
			{
				// Key codes are compared as culture-formatted strings against the library's Up,
				// Down and Enter codes; any other key does nothing.
				string SwitchVariable31 = (string)(_hk.KeyPressed.ToString(cul));
				if (SwitchVariable31 == _hk.KeyUp.ToString(cul))
				{
					// Up steps back and Down steps forward in the full-screen view; _displayimage
					// clamps the result into range.
					var_img = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) - 1))).ToString(cul);
					_displayimage();
				}
				else if (SwitchVariable31 == _hk.KeyDown.ToString(cul))
				{
					var_img = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) + 1))).ToString(cul);
					_displayimage();
				}
				else if (SwitchVariable31 == _hk.KeyEnter.ToString(cul))
				{
					// Enter acts like a tap on the image: it stops the timer and closes the image
					// form.
					if (bool.Parse(((String)_timer1.Enabled.ToString(cul).ToLower(cul).ToLower(cul))))
					{
						_timer1.Enabled = bool.Parse("False".ToLower(cul));
					}//End if.
					_frmimage.close();
				}//End if.
				return "";

			}
			catch (Exception e61)
			{
				ShowError(e61, "_hk_hardkeypressed"); return "";
			}
		}//End of sub _hk_hardkeypressed.



		//Sub _MnuExit_Click...
		private string _mnuexit_click()
		{
			try
			{
				// The executable path is written to the registry before the program exits.
				_registerpath();
				// Closing mainForm ends the session through the normal form shutdown; CloseProgram
				// is called directly only when there is no main form.
				if (this.mainForm != null) this.mainForm.Close(); else this.CloseProgram();

				return "";

			}
			catch (Exception e27)
			{
				ShowError(e27, "_mnuexit_click"); return "";
			}
		}//End of sub _mnuexit_click.



		//Sub _MnuUpdate_Click...
		private string _mnuupdate_click()
		{
			try
			{
				// The platform flag chooses which download link is opened in the browser path set
				// by _app_start.
				if (((String)cPPC) == "true")
				{
					Other.Shell((var_browser), @"http://www.torvetro.net/tooei/tooei.cab");
				}//End if.
				else
				{
					Other.Shell((var_browser), @"http://www.torvetro.net/tooei/tooei_desktop_setup.exe");
				}//End if else.

				return "";

			}
			catch (Exception e48)
			{
				ShowError(e48, "_mnuupdate_click"); return "";
			}
		}//End of sub _mnuupdate_click.



		//Sub _ImgButtPrev_Click...
		private string _imgbuttprev_click()
		{
			try
			{
				// May drop to -1; _displaypreview clamps it back to 0.
				var_img = ((((var_img == "" ? 0.0 : double.Parse(var_img, cul)) - 1))).ToString(cul);
				_displaypreview();

				return "";

			}
			catch (Exception e51)
			{
				ShowError(e51, "_imgbuttprev_click"); return "";
			}
		}//End of sub _imgbuttprev_click.



		//Sub _ImgButtPreview_ButtonDown...
		private string _imgbuttpreview_buttondown()
		{
			try
			{
				// Centre mode is used while the preview button is held; releasing it restores
				// stretch mode.
				_imgbuttpreview.imageMode = ((String)"cCenterImage".ToLower(cul));
				_imgbuttpreview.Refresh();

				return "";

			}
			catch (Exception e53)
			{
				ShowError(e53, "_imgbuttpreview_buttondown"); return "";
			}
		}//End of sub _imgbuttpreview_buttondown.




		private void initialize()
		{
			// Creates each form and control, sets its geometry and colours, attaches it to its
			// parent form, and registers it in htControls under its lowercase name. Controls are
			// added after their parent form, and menus after the object they are attached to,
			// because parents are looked up by name.
			_frmabout = new CEnhancedForm(this);
			_frmabout.name = "_frmabout";
			_frmabout.Text = "Tooei";
			_frmabout.BackColor = Color.FromArgb(-2302756);
			// The background is painted into the form's graphics surface so that later drawImage
			// calls on it start from the form colour.
			_frmabout.graphics.FillRectangle(new SolidBrush((Color)_frmabout.BackColor), 0, 0, _frmabout.Width, _frmabout.Height);
			_frmabout.AddEvents();
			htControls.Add("_frmabout", _frmabout);
			_lababout = new CEnhancedLabel(this);
			_lababout.name = "_lababout";
			_lababout.Left = (int)(70);
			_lababout.Top = (int)(20);
			_lababout.Width = (int)(170);
			_lababout.Height = (int)(235);
			_lababout.Text = "";
			_lababout.BackColor = Color.FromArgb(-2302756);
			_lababout.ForeColor = Color.FromArgb(-16777216);
			_lababout.Enabled = (bool.Parse("True".ToLower(cul)));
			_lababout.Visible = (bool.Parse("True".ToLower(cul)));
			_lababout.Font = new Font(_lababout.Font.Name, (int)9, _lababout.Font.Style);
			_frmabout.Controls.Add(_lababout);
			htControls.Add("_lababout", _lababout);
			_frmimage = new CEnhancedForm(this);
			_frmimage.name = "_frmimage";
			_frmimage.Text = "Tooei";
			_frmimage.BackColor = Color.FromArgb(-16777216);
			_frmimage.graphics.FillRectangle(new SolidBrush((Color)_frmimage.BackColor), 0, 0, _frmimage.Width, _frmimage.Height);
			_frmimage.AddEvents();
			htControls.Add("_frmimage", _frmimage);
			_imgbuttnumber = new CEnhancedImageButton(this);
			_imgbuttnumber.name = "_imgbuttnumber";
			_imgbuttnumber.Left = (int)(0);
			_imgbuttnumber.Top = (int)(0);
			_imgbuttnumber.Width = (int)(40);
			_imgbuttnumber.Height = (int)(20);
			_imgbuttnumber.Text = "0";
			_imgbuttnumber.BackColor = Color.FromArgb(-16777216);
			_imgbuttnumber.ForeColor = Color.FromArgb(-1);
			_imgbuttnumber.imageMode = "cCenterImage";
			_imgbuttnumber.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttnumber.Enabled = (bool.Parse("False".ToLower(cul)));
			// The number caption starts hidden and disabled; _imgbuttstart_click controls whether
			// it is shown.
			_imgbuttnumber.Visible = (bool.Parse("False".ToLower(cul)));
			_imgbuttnumber.Font = new Font(_imgbuttnumber.Font.Name, (int)8, _imgbuttnumber.Font.Style);
			_imgbuttnumber.AddEvents();
			_frmimage.Controls.Add(_imgbuttnumber);
			htControls.Add("_imgbuttnumber", _imgbuttnumber);
			_frmmain = new CEnhancedForm(this);
			_frmmain.name = "_frmmain";
			_frmmain.Text = "Tooei";
			_frmmain.BackColor = Color.FromArgb(-8355712);
			_frmmain.graphics.FillRectangle(new SolidBrush((Color)_frmmain.BackColor), 0, 0, _frmmain.Width, _frmmain.Height);
			_frmmain.AddEvents();
			htControls.Add("_frmmain", _frmmain);
			// 60000 ms gives a one-minute period; the timer stays off until _registration or
			// _mnuregister_click enables it.
			_timerreg = new CEnhancedTimer(this);
			_timerreg.name = "_timerreg";
			_timerreg.Enabled = (bool.Parse("False".ToLower(cul)));
			_timerreg.Interval = (int)(60000);
			_timerreg.AddEvents();
			htControls.Add("_timerreg", _timerreg);
			_timerfade = new CEnhancedTimer(this);
			_timerfade.name = "_timerfade";
			_timerfade.Enabled = (bool.Parse("False".ToLower(cul)));
			_timerfade.Interval = (int)(10);
			_timerfade.AddEvents();
			htControls.Add("_timerfade", _timerfade);
			_imgbuttend = new CEnhancedImageButton(this);
			_imgbuttend.name = "_imgbuttend";
			_imgbuttend.Left = (int)(210);
			_imgbuttend.Top = (int)(125);
			_imgbuttend.Width = (int)(22);
			_imgbuttend.Height = (int)(20);
			_imgbuttend.Text = "|";
			_imgbuttend.BackColor = Color.FromArgb(-2830136);
			_imgbuttend.ForeColor = Color.FromArgb(-1);
			_imgbuttend.imageMode = "cStretchImage";
			_imgbuttend.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttend.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttend.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttend.MyBitmap = Other.GetBitmapFromString((string)("black.gif"));
			_imgbuttend.Font = new Font(_imgbuttend.Font.Name, (int)8, _imgbuttend.Font.Style);
			_imgbuttend.AddEvents();
			_frmmain.Controls.Add(_imgbuttend);
			htControls.Add("_imgbuttend", _imgbuttend);
			_imgbuttbeg = new CEnhancedImageButton(this);
			_imgbuttbeg.name = "_imgbuttbeg";
			_imgbuttbeg.Left = (int)(137);
			_imgbuttbeg.Top = (int)(125);
			_imgbuttbeg.Width = (int)(22);
			_imgbuttbeg.Height = (int)(20);
			_imgbuttbeg.Text = "|";
			_imgbuttbeg.BackColor = Color.FromArgb(-2830136);
			_imgbuttbeg.ForeColor = Color.FromArgb(-1);
			_imgbuttbeg.imageMode = "cStretchImage";
			_imgbuttbeg.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttbeg.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttbeg.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttbeg.MyBitmap = Other.GetBitmapFromString((string)("black.gif"));
			_imgbuttbeg.Font = new Font(_imgbuttbeg.Font.Name, (int)8, _imgbuttbeg.Font.Style);
			_imgbuttbeg.AddEvents();
			_frmmain.Controls.Add(_imgbuttbeg);
			htControls.Add("_imgbuttbeg", _imgbuttbeg);
			_imgbuttnext = new CEnhancedImageButton(this);
			_imgbuttnext.name = "_imgbuttnext";
			_imgbuttnext.Left = (int)(185);
			_imgbuttnext.Top = (int)(125);
			_imgbuttnext.Width = (int)(24);
			_imgbuttnext.Height = (int)(20);
			_imgbuttnext.Text = ">";
			_imgbuttnext.BackColor = Color.FromArgb(-2830136);
			_imgbuttnext.ForeColor = Color.FromArgb(-1);
			_imgbuttnext.imageMode = "cStretchImage";
			_imgbuttnext.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttnext.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttnext.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttnext.MyBitmap = Other.GetBitmapFromString((string)("black.gif"));
			_imgbuttnext.Font = new Font(_imgbuttnext.Font.Name, (int)8, _imgbuttnext.Font.Style);
			_imgbuttnext.AddEvents();
			_frmmain.Controls.Add(_imgbuttnext);
			htControls.Add("_imgbuttnext", _imgbuttnext);
			_imgbuttprev = new CEnhancedImageButton(this);
			_imgbuttprev.name = "_imgbuttprev";
			_imgbuttprev.Left = (int)(160);
			_imgbuttprev.Top = (int)(125);
			_imgbuttprev.Width = (int)(24);
			_imgbuttprev.Height = (int)(20);
			_imgbuttprev.Text = "<";
			_imgbuttprev.BackColor = Color.FromArgb(-2830136);
			_imgbuttprev.ForeColor = Color.FromArgb(-1);
			_imgbuttprev.imageMode = "cStretchImage";
			_imgbuttprev.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttprev.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttprev.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttprev.MyBitmap = Other.GetBitmapFromString((string)("black.gif"));
			_imgbuttprev.Font = new Font(_imgbuttprev.Font.Name, (int)8, _imgbuttprev.Font.Style);
			_imgbuttprev.AddEvents();
			_frmmain.Controls.Add(_imgbuttprev);
			htControls.Add("_imgbuttprev", _imgbuttprev);
			_imgbuttrot = new CEnhancedImageButton(this);
			_imgbuttrot.name = "_imgbuttrot";
			_imgbuttrot.Left = (int)(190);
			_imgbuttrot.Top = (int)(90);
			_imgbuttrot.Width = (int)(39);
			_imgbuttrot.Height = (int)(25);
			_imgbuttrot.Text = "";
			_imgbuttrot.BackColor = Color.FromArgb(-2830136);
			_imgbuttrot.ForeColor = Color.FromArgb(-16777216);
			_imgbuttrot.imageMode = "cStretchImage";
			_imgbuttrot.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttrot.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttrot.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttrot.MyBitmap = Other.GetBitmapFromString((string)("90.gif"));
			_imgbuttrot.Font = new Font(_imgbuttrot.Font.Name, (int)9, _imgbuttrot.Font.Style);
			_imgbuttrot.AddEvents();
			_frmmain.Controls.Add(_imgbuttrot);
			htControls.Add("_imgbuttrot", _imgbuttrot);
			_chkloop = new CEnhancedCheckBox(this);
			_chkloop.name = "_chkloop";
			_chkloop.Left = (int)(135);
			_chkloop.Top = (int)(90);
			_chkloop.Width = (int)(95);
			_chkloop.Height = (int)(20);
			_chkloop.Text = "Loop";
			_chkloop.BackColor = Color.FromArgb(-8355712);
			_chkloop.ForeColor = Color.FromArgb(-1);
			// Loop starts disabled; _chkauto_click enables it together with Auto.
			_chkloop.Enabled = (bool.Parse("False".ToLower(cul)));
			_chkloop.Visible = (bool.Parse("True".ToLower(cul)));
			_chkloop.Checked = (bool.Parse("False".ToLower(cul)));
			_chkloop.Font = new Font(_chkloop.Font.Name, (int)9, _chkloop.Font.Style);
			_chkloop.AddEvents();
			_frmmain.Controls.Add(_chkloop);
			htControls.Add("_chkloop", _chkloop);
			_imgbuttstart = new CEnhancedImageButton(this);
			_imgbuttstart.name = "_imgbuttstart";
			_imgbuttstart.Left = (int)(0);
			_imgbuttstart.Top = (int)(150);
			_imgbuttstart.Width = (int)(240);
			_imgbuttstart.Height = (int)(20);
			_imgbuttstart.Text = "Full Screen";
			_imgbuttstart.BackColor = Color.FromArgb(-2830136);
			_imgbuttstart.ForeColor = Color.FromArgb(-1);
			_imgbuttstart.imageMode = "cStretchImage";
			_imgbuttstart.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttstart.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttstart.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttstart.MyBitmap = Other.GetBitmapFromString((string)("red.gif"));
			_imgbuttstart.Font = new Font(_imgbuttstart.Font.Name, (int)8, _imgbuttstart.Font.Style);
			_imgbuttstart.AddEvents();
			_frmmain.Controls.Add(_imgbuttstart);
			htControls.Add("_imgbuttstart", _imgbuttstart);
			// Disabled until Auto is checked. Its items "1" to "10" make item index plus one equal
			// the slideshow interval in seconds.
			_cmbinterval = new CEnhancedCombo(this);
			_cmbinterval.name = "_cmbinterval";
			_cmbinterval.Left = (int)(185);
			_cmbinterval.Top = (int)(40);
			_cmbinterval.Width = (int)(45);
			_cmbinterval.Height = (int)(22);
			_cmbinterval.Text = "";
			_cmbinterval.BackColor = Color.FromArgb(-1);
			_cmbinterval.ForeColor = Color.FromArgb(-16777216);
			_cmbinterval.Enabled = (bool.Parse("False".ToLower(cul)));
			_cmbinterval.Visible = (bool.Parse("True".ToLower(cul)));
			_cmbinterval.Font = new Font(_cmbinterval.Font.Name, (int)9, _cmbinterval.Font.Style);
			_cmbinterval.Items.Add("1");
			_cmbinterval.Items.Add("2");
			_cmbinterval.Items.Add("3");
			_cmbinterval.Items.Add("4");
			_cmbinterval.Items.Add("5");
			_cmbinterval.Items.Add("6");
			_cmbinterval.Items.Add("7");
			_cmbinterval.Items.Add("8");
			_cmbinterval.Items.Add("9");
			_cmbinterval.Items.Add("10");
			_frmmain.Controls.Add(_cmbinterval);
			htControls.Add("_cmbinterval", _cmbinterval);
			_cmbinterval.AddEvents();
			_timer1 = new CEnhancedTimer(this);
			_timer1.name = "_timer1";
			_timer1.Enabled = (bool.Parse("False".ToLower(cul)));
			// This 3000 ms default matches the interval produced by the combo index 2 that
			// _app_start selects.
			_timer1.Interval = (int)(3000);
			_timer1.AddEvents();
			htControls.Add("_timer1", _timer1);
			_lstfolders = new CEnhancedListBox(this);
			_lstfolders.name = "_lstfolders";
			_lstfolders.Left = (int)(0);
			_lstfolders.Top = (int)(170);
			_lstfolders.Width = (int)(240);
			_lstfolders.Height = (int)(105);
			_lstfolders.Text = "";
			_lstfolders.BackColor = Color.FromArgb(-16777216);
			_lstfolders.ForeColor = Color.FromArgb(-1);
			_lstfolders.Enabled = (bool.Parse("True".ToLower(cul)));
			_lstfolders.Visible = (bool.Parse("True".ToLower(cul)));
			_lstfolders.Font = new Font(_lstfolders.Font.Name, (int)9, _lstfolders.Font.Style);
			_frmmain.Controls.Add(_lstfolders);
			htControls.Add("_lstfolders", _lstfolders);
			_lstfolders.AddEvents();
			_imgbuttpreview = new CEnhancedImageButton(this);
			_imgbuttpreview.name = "_imgbuttpreview";
			_imgbuttpreview.Left = (int)(15);
			_imgbuttpreview.Top = (int)(25);
			_imgbuttpreview.Width = (int)(90);
			_imgbuttpreview.Height = (int)(120);
			_imgbuttpreview.Text = "";
			_imgbuttpreview.BackColor = Color.FromArgb(-2830136);
			_imgbuttpreview.ForeColor = Color.FromArgb(-16777216);
			_imgbuttpreview.imageMode = "cStretchImage";
			_imgbuttpreview.Transparent = (bool.Parse("False".ToLower(cul)));
			_imgbuttpreview.Enabled = (bool.Parse("True".ToLower(cul)));
			_imgbuttpreview.Visible = (bool.Parse("True".ToLower(cul)));
			_imgbuttpreview.Font = new Font(_imgbuttpreview.Font.Name, (int)9, _imgbuttpreview.Font.Style);
			_imgbuttpreview.AddEvents();
			_frmmain.Controls.Add(_imgbuttpreview);
			htControls.Add("_imgbuttpreview", _imgbuttpreview);
			_imagebutton2 = new CEnhancedImageButton(this);
			_imagebutton2.name = "_imagebutton2";
			_imagebutton2.Left = (int)(0);
			_imagebutton2.Top = (int)(0);
			_imagebutton2.Width = (int)(240);
			_imagebutton2.Height = (int)(20);
			_imagebutton2.Text = "Projector Panel";
			_imagebutton2.BackColor = Color.FromArgb(-2830136);
			_imagebutton2.ForeColor = Color.FromArgb(-1);
			_imagebutton2.imageMode = "cStretchImage";
			_imagebutton2.Transparent = (bool.Parse("False".ToLower(cul)));
			_imagebutton2.Enabled = (bool.Parse("False".ToLower(cul)));
			_imagebutton2.Visible = (bool.Parse("True".ToLower(cul)));
			_imagebutton2.MyBitmap = Other.GetBitmapFromString((string)("red.gif"));
			_imagebutton2.Font = new Font(_imagebutton2.Font.Name, (int)9, _imagebutton2.Font.Style);
			_imagebutton2.AddEvents();
			_frmmain.Controls.Add(_imagebutton2);
			htControls.Add("_imagebutton2", _imagebutton2);
			// The lists are registered by name, so the file and folder searches that receive
			// "_alfolders" and "_alfiles" can add results to them.
			_alfolders = new ArrayList();
			htControls.Add("_alfolders", _alfolders);
			_ilcurrent = new ArrayList();
			htControls.Add("_ilcurrent", _ilcurrent);
			_alfiles = new ArrayList();
			htControls.Add("_alfiles", _alfiles);
			_chkcaption = new CEnhancedCheckBox(this);
			_chkcaption.name = "_chkcaption";
			_chkcaption.Left = (int)(135);
			_chkcaption.Top = (int)(65);
			_chkcaption.Width = (int)(115);
			_chkcaption.Height = (int)(20);
			_chkcaption.Text = "Show Number";
			_chkcaption.BackColor = Color.FromArgb(-8355712);
			_chkcaption.ForeColor = Color.FromArgb(-1);
			_chkcaption.Enabled = (bool.Parse("True".ToLower(cul)));
			_chkcaption.Visible = (bool.Parse("True".ToLower(cul)));
			_chkcaption.Checked = (bool.Parse("False".ToLower(cul)));
			_chkcaption.Font = new Font(_chkcaption.Font.Name, (int)9, _chkcaption.Font.Style);
			_chkcaption.AddEvents();
			_frmmain.Controls.Add(_chkcaption);
			htControls.Add("_chkcaption", _chkcaption);
			_chkauto = new CEnhancedCheckBox(this);
			_chkauto.name = "_chkauto";
			_chkauto.Left = (int)(135);
			_chkauto.Top = (int)(40);
			_chkauto.Width = (int)(50);
			_chkauto.Height = (int)(20);
			_chkauto.Text = "Auto";
			_chkauto.BackColor = Color.FromArgb(-8355712);
			_chkauto.ForeColor = Color.FromArgb(-1);
			_chkauto.Enabled = (bool.Parse("True".ToLower(cul)));
			_chkauto.Visible = (bool.Parse("True".ToLower(cul)));
			_chkauto.Checked = (bool.Parse("False".ToLower(cul)));
			_chkauto.Font = new Font(_chkauto.Font.Name, (int)9, _chkauto.Font.Style);
			_chkauto.AddEvents();
			_frmmain.Controls.Add(_chkauto);
			htControls.Add("_chkauto", _chkauto);
			_labdetail = new CEnhancedLabel(this);
			_labdetail.name = "_labdetail";
			_labdetail.Left = (int)(135);
			_labdetail.Top = (int)(23);
			_labdetail.Width = (int)(95);
			_labdetail.Height = (int)(20);
			_labdetail.Text = "";
			_labdetail.BackColor = Color.FromArgb(-8355712);
			_labdetail.ForeColor = Color.FromArgb(-1);
			_labdetail.Enabled = (bool.Parse("True".ToLower(cul)));
			_labdetail.Visible = (bool.Parse("True".ToLower(cul)));
			_labdetail.Font = new Font(_labdetail.Font.Name, (int)9, _labdetail.Font.Style);
			_frmmain.Controls.Add(_labdetail);
			htControls.Add("_labdetail", _labdetail);
			_mnufile = new CEnhancedMenu(this);
			_mnufile.name = "_mnufile";
			_mnufile.Text = "Program";
			_mnufile.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnufile.Checked = (bool.Parse("False".ToLower(cul)));
			// Menus attach by name: this top menu goes onto the main form, and the items below
			// attach to "_mnufile" or "_mnusystem", so each parent must be registered before its
			// children.
			_mnufile.AddToObject("_frmmain");
			_mnufile.AddEvents();
			htControls.Add("_mnufile", _mnufile);
			_mnuabout = new CEnhancedMenu(this);
			_mnuabout.name = "_mnuabout";
			_mnuabout.Text = "About";
			_mnuabout.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnuabout.Checked = (bool.Parse("False".ToLower(cul)));
			_mnuabout.AddToObject("_mnufile");
			_mnuabout.AddEvents();
			htControls.Add("_mnuabout", _mnuabout);
			_mnuregister = new CEnhancedMenu(this);
			_mnuregister.name = "_mnuregister";
			_mnuregister.Text = "Registration";
			_mnuregister.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnuregister.Checked = (bool.Parse("False".ToLower(cul)));
			_mnuregister.AddToObject("_mnufile");
			_mnuregister.AddEvents();
			htControls.Add("_mnuregister", _mnuregister);
			_mnuupdate = new CEnhancedMenu(this);
			_mnuupdate.name = "_mnuupdate";
			_mnuupdate.Text = "Download CAB";
			_mnuupdate.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnuupdate.Checked = (bool.Parse("False".ToLower(cul)));
			_mnuupdate.AddToObject("_mnufile");
			_mnuupdate.AddEvents();
			htControls.Add("_mnuupdate", _mnuupdate);
			_mnusep1 = new CEnhancedMenu(this);
			_mnusep1.name = "_mnusep1";
			_mnusep1.Text = "-";
			_mnusep1.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnusep1.Checked = (bool.Parse("False".ToLower(cul)));
			_mnusep1.AddToObject("_mnufile");
			_mnusep1.AddEvents();
			htControls.Add("_mnusep1", _mnusep1);
			_mnuexit = new CEnhancedMenu(this);
			_mnuexit.name = "_mnuexit";
			_mnuexit.Text = "Exit";
			_mnuexit.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnuexit.Checked = (bool.Parse("False".ToLower(cul)));
			_mnuexit.AddToObject("_mnufile");
			_mnuexit.AddEvents();
			htControls.Add("_mnuexit", _mnuexit);
			_mnusystem = new CEnhancedMenu(this);
			_mnusystem.name = "_mnusystem";
			_mnusystem.Text = "System";
			_mnusystem.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnusystem.Checked = (bool.Parse("False".ToLower(cul)));
			_mnusystem.AddToObject("_frmmain");
			_mnusystem.AddEvents();
			htControls.Add("_mnusystem", _mnusystem);
			_mnubacklight = new CEnhancedMenu(this);
			_mnubacklight.name = "_mnubacklight";
			_mnubacklight.Text = "Force Backlight ON";
			_mnubacklight.Enabled = (bool.Parse("True".ToLower(cul)));
			// Starts checked, in step with var_backlight being "true" in _globals.
			_mnubacklight.Checked = (bool.Parse("True".ToLower(cul)));
			_mnubacklight.AddToObject("_mnusystem");
			_mnubacklight.AddEvents();
			htControls.Add("_mnubacklight", _mnubacklight);
			_mnuminimize = new CEnhancedMenu(this);
			_mnuminimize.name = "_mnuminimize";
			_mnuminimize.Text = "Minimize";
			_mnuminimize.Enabled = (bool.Parse("True".ToLower(cul)));
			_mnuminimize.Checked = (bool.Parse("False".ToLower(cul)));
			_mnuminimize.AddToObject("_mnusystem");
			_mnuminimize.AddEvents();
			htControls.Add("_mnuminimize", _mnuminimize);

			// Each sub is registered by name with the delegate type that matches its parameter
			// count: del1 for one argument, del2 for two, and del0 otherwise.
			htSubs.Add("_globals", new del0(_globals));
			htSubs.Add("_registration", new del0(_registration));
			htSubs.Add("_registerpath", new del0(_registerpath));
			htSubs.Add("_imgbuttbeg_click", new del0(_imgbuttbeg_click));
			htSubs.Add("_app_start", new del0(_app_start));
			htSubs.Add("_rotateimage", new del1(_rotateimage));
			htSubs.Add("_chkauto_click", new del0(_chkauto_click));
			htSubs.Add("_getfolders", new del0(_getfolders));
			htSubs.Add("_lstfolders_selectionchanged", new del2(_lstfolders_selectionchanged));
			htSubs.Add("_getimages", new del1(_getimages));
			htSubs.Add("_displayimage", new del0(_displayimage));
			htSubs.Add("_imgbuttnext_click", new del0(_imgbuttnext_click));
			htSubs.Add("_mnubacklight_click", new del0(_mnubacklight_click));
			htSubs.Add("_frmmain_close", new del0(_frmmain_close));
			htSubs.Add("_imgbuttpreview_buttonup", new del0(_imgbuttpreview_buttonup));
			htSubs.Add("_displaypreview", new del0(_displaypreview));
			htSubs.Add("_imgbuttstart_click", new del0(_imgbuttstart_click));
			htSubs.Add("_checkrange", new del0(_checkrange));
			htSubs.Add("_imgbuttend_click", new del0(_imgbuttend_click));
			htSubs.Add("_mnuminimize_click", new del0(_mnuminimize_click));
			htSubs.Add("_imgbuttrot_click", new del0(_imgbuttrot_click));
			htSubs.Add("_mnuregister_click", new del0(_mnuregister_click));
			htSubs.Add("_changetovga", new del0(_changetovga));
			htSubs.Add("_timer1_tick", new del0(_timer1_tick));
			htSubs.Add("_frmimage_mousedown", new del2(_frmimage_mousedown));
			htSubs.Add("_ni_click", new del0(_ni_click));
			htSubs.Add("_mnuabout_click", new del0(_mnuabout_click));
			htSubs.Add("_hk_hardkeypressed", new del0(_hk_hardkeypressed));
			htSubs.Add("_mnuexit_click", new del0(_mnuexit_click));
			htSubs.Add("_mnuupdate_click", new del0(_mnuupdate_click));
			htSubs.Add("_imgbuttprev_click", new del0(_imgbuttprev_click));
			htSubs.Add("_imgbuttpreview_buttondown", new del0(_imgbuttpreview_buttondown));
		}//End of InitMyVariables.
	}
}//Namespace end.
