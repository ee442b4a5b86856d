/*
 * Reads an uninstall entry under HKEY_LOCAL_MACHINE to tell whether the base product is installed
 * and which language it uses. AppContext uses the language to settle the setup language, and
 * IsInstalled to allow or stop the UI path. Both readers log a message and return "" for a missing
 * key, a missing value or an error instead of throwing.
 */
using System;
using Microsoft.Win32;

namespace Setup.Prerequisites
{
	public class BaseIntellectInfo
	{
		public const string IntellectUninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Intellect";

		/// <summary>
		/// Differs from the key above only in letter case. Registry key names are case-insensitive,
		/// so both open the same key.
		/// </summary>
		public const string IntellectinstallPropertiesRegKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Intellect";

		public string GetIntellectLanguage()
		{
			var result = "";
			try
			{
				using (var localKey = Registry.LocalMachine.OpenSubKey(IntellectinstallPropertiesRegKey))
				{
					if (localKey == null)
					{
						Program.Logger.Info(
							string.Format("Registry key {0} was not found.", IntellectinstallPropertiesRegKey));
					}
					else
					{
						// A missing LANGUAGE value makes GetValue return null, so ToString throws.
						// The catch then leaves the result as "".
						result = localKey.GetValue("LANGUAGE").ToString();
					}
				}
			}
			catch
			{
				Program.Logger.Warn(string.Format("Can't open registry key {0}.", IntellectinstallPropertiesRegKey));
			}

			return result;
		}

		/// <summary>
		/// True only when DisplayVersion is present and not empty.
		/// </summary>
		public bool IsInstalled()
		{
			try
			{
				var ver = getInstalledVersion();
				if (!String.IsNullOrEmpty(ver))
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				Program.Logger.Warn("Unable to determine is intellect product installed. Exception: " + ex.Message);
			}
			return false;
		}

		private string getInstalledVersion()
		{
			var result = "";
			try
			{
				using (var localKey = Registry.LocalMachine.OpenSubKey(IntellectUninstallRegKey))
				{
					if (localKey == null)
					{
						Program.Logger.Info(
							string.Format("Registry key {0} was not found.", IntellectUninstallRegKey));
					}
					else
					{
						result = localKey.GetValue("DisplayVersion").ToString();
					}
				}
			}
			catch
			{
				Program.Logger.Warn(string.Format("Can't open registry key {0}.", IntellectUninstallRegKey));
			}

			return result;
		}
	}
}
