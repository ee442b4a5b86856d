using Microsoft.Win32;

namespace Setup
{
	/// <summary>
	/// Opens registry keys in the 32-bit or 64-bit view, whatever the bitness of setup itself.
	/// </summary>
	public static class RegistryHelper
	{
		public enum RegWow64Options
		{
			None = 0,
			KEY_WOW64_64KEY = 0x0100,
			KEY_WOW64_32KEY = 0x0200
		}

		/// <summary>
		/// Null when the key does not exist.
		/// </summary>
		public static RegistryKey OpenSubKey(RegistryKey root, string name, bool writable, RegWow64Options options)
		{
			var hive = root.Name == Registry.CurrentUser.Name ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
			var view = options == RegWow64Options.KEY_WOW64_64KEY ? RegistryView.Registry64
				: options == RegWow64Options.KEY_WOW64_32KEY ? RegistryView.Registry32 : RegistryView.Default;
			return RegistryKey.OpenBaseKey(hive, view).OpenSubKey(name, writable);
		}

		/// <summary>
		/// Reads a string value under HKLM in the view of that platform; null when it is missing.
		/// </summary>
		public static string GetRegStringValue(string key, string valueName, SetupOSInfo.Platform platform)
		{
			var options = platform == SetupOSInfo.Platform.amd64 ? RegWow64Options.KEY_WOW64_64KEY
				: platform == SetupOSInfo.Platform.x86 ? RegWow64Options.KEY_WOW64_32KEY : RegWow64Options.None;
			using (var subKey = OpenSubKey(Registry.LocalMachine, key, false, options))
			{
				var value = subKey == null ? null : subKey.GetValue(valueName);
				return value == null ? null : value.ToString();
			}
		}
	}
}
