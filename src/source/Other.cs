using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dbasic
{
	//The keywords of Basic4ppc that the program calls.
	public class Other
	{
		private b4p program;

		public Other(b4p program)
		{
			this.program = program;
			program.caseNotCompare = new CaseInsensitiveComparer(b4p.cul);
			program.caseCompare = new Comparer(b4p.cul);
			program.numbersCompare = new CCompareNumbers();
		}

		public string GetStringFromObject(object o)
		{
			return o == null ? "" : o.ToString();
		}

		public int DirSearch(string arrayListName, string path, string pattern)
		{
			return Search(arrayListName, Directory.GetDirectories(LocalPath(path)), pattern);
		}

		public int FileSearch(string arrayListName, string path, string pattern)
		{
			return Search(arrayListName, Directory.GetFiles(LocalPath(path)), pattern);
		}

		//Adds the paths whose names match the pattern, ignoring case as Windows does.
		private int Search(string arrayListName, string[] paths, string pattern)
		{
			ArrayList list = (ArrayList)program.htControls[arrayListName];
			Regex regex = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
			int count = 0;
			foreach (string path in paths)
			{
				if (regex.IsMatch(Path.GetFileName(path)))
				{
					list.Add(path);
					count++;
				}
			}
			return count;
		}

		//0: case sensitive, 1: case insensitive, 2: numbers.
		public IComparer GetComparar(int sortType)
		{
			if (sortType == 1) return program.caseNotCompare;
			if (sortType == 2) return program.numbersCompare;
			return program.caseCompare;
		}

		//A bare name is a picture in the program's folder.
		public Bitmap GetBitmapFromString(object o)
		{
			if (o is Bitmap) return (Bitmap)o;
			return new Bitmap(Path.Combine(program.b4pdir, LocalPath(o.ToString())));
		}

		public string[] GetControls(string formName)
		{
			ArrayList names = new ArrayList();
			object form = program.htControls["_" + formName.ToLower(b4p.cul)];
			foreach (DictionaryEntry entry in program.htControls)
			{
				Control ctl = entry.Value as Control;
				if (formName == "" || (ctl != null && ctl.Parent != null && ctl.Parent.FindForm() == form))
					names.Add(((string)entry.Key).Substring(1));
			}
			return (string[])names.ToArray(typeof(string));
		}

		public string ControlType(string name)
		{
			string type = program.htControls["_" + name.ToLower(b4p.cul)].GetType().Name.Replace("CEnhanced", "");
			if (type == "Combo") return "ComboBox";
			return type;
		}

		public void Shell(string file, string arguments)
		{
			Process.Start(file, arguments);
		}

		//The program writes its paths the Windows way.
		private string LocalPath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}

	//Compares by numeric value.
	public class CCompareNumbers : IComparer
	{
		public int Compare(object x, object y)
		{
			return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
		}
	}

	//A file that the program opened, closed when it ends.
	public interface IStream
	{
		void Close();
	}
}
