// Replaces the Registry library (Registry.Registry): string values under a root key, on Microsoft.Win32.Registry.
using Microsoft.Win32;

namespace Registry
{
	public class Registry
	{
		private RegistryKey root = Microsoft.Win32.Registry.CurrentUser;

		//The root key by its Win32 number, from HKEY_CLASSES_ROOT (0x80000000) on.
		public void RootKey(uint key)
		{
			root = new RegistryKey[] { Microsoft.Win32.Registry.ClassesRoot, Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine, Microsoft.Win32.Registry.Users }[key - 0x80000000];
		}

		public void CreateSubKey(string parent, string key)
		{
			root.CreateSubKey(parent == "" ? key : parent + @"\" + key).Close();
		}

		public void SetStringValue(string key, string name, string value)
		{
			RegistryKey subKey = root.CreateSubKey(key);
			subKey.SetValue(name, value);
			subKey.Close();
		}

		public object GetValue(string key, string name)
		{
			RegistryKey subKey = root.OpenSubKey(key);
			if (subKey == null) return null;
			object value = subKey.GetValue(name);
			subKey.Close();
			return value;
		}
	}
}
