/*
 * Holds shared enums and fixed strings: product names, registry key paths, log file locations,
 * msiexec exit codes and logging switches, and the resource folder layout.
 */
using System;
using System.IO;

namespace Setup
{
	public static class Constants
	{
		public enum InstallResult
		{ 
			Succsess,
			Failure
		}

		/// <summary>
		/// AppContext maps these statuses to an InstallationAction.
		/// </summary>
		public enum InstallStatus
		{
			Installed,
			Absent,
			Oldversion,
			Newerversion,
			Nodistr,
			Noinfo
		}

		/// <summary>
		/// CommandParams.Action returns No when no recognised switch is present, and Help for /? or
		/// /help.
		/// </summary>
		public enum InstallationAction
		{
			Install,
			Repair,
			Delete,
			UpgradeOldVersion,
			Help,
			No
		}

		public enum UpgradeVersionType
		{
			None,
			Major,
			Minor,
			Build,
			Revision
		}

		public const string CommonProductName = "Analytics Pack";
		public const string RegistryProductName = "AnalyticsPack";
		public const string ManufacturerName = "NorviVio";
		
		/// <summary>
		/// This culture is the last fallback in SetLanguage and is exempt from the .mst file in
		/// IsCultureFilesExist.
		/// </summary>
		public const string DefaultCultureName = "en";
		/// <summary>
		/// Static rather than const, because Path.Combine is not a compile-time constant. The value
		/// is Languages\Setup on Windows.
		/// </summary>
		public static string ResourceFolderName = Path.Combine(
			"Languages", "Setup");

		/// <summary>
		/// Path to place where put logs from Setup. Uses temp directory.
		/// </summary>
		public static string InstallLogFilePath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Analytics Pack install.log");
		public static string UnInstallLogFilePath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Analytics Pack uninstall.log");
		public static string MasterInstallerLog = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Analytics Pack setup.log");
		
		/// <summary>
		/// The transform file name is the culture name plus this extension, for example de.mst.
		/// </summary>
		public const string TransformFileExtension = ".mst";

		public const int MsiReturnOk = 0;           //MSI успешно завершена (произошла успешная установка или реконфигурация)
		public const int MsiReturnRebootNeed = 3010;//MSI обработана успешно и требуется системная перезагрузка


		public const string LanguagesFolderName = "Languages";
		/// <summary>
		/// Combined with ".resources.dll", this gives Setup.resources.dll in each language folder.
		/// </summary>
		public const string ResourceName = "Setup";

		/// <summary>
		/// These are msiexec /L logging switches. The debug set records far more detail than the
		/// default /Li, which records status messages.
		/// </summary>
		public const string DebugLogOptions = "/Liwrmo!vepacux+";
		public const string DefaultLogOptions = "/Li";

		public const string WindowsUninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
		public const string AddonsRegKey = @"SOFTWARE\NorviVio\Addons\";

		public const string ProductRegKey = @"SOFTWARE\NorviVio\AnalyticsPack";
		public const string ProductSetupPropertyRegKey = @"SOFTWARE\NorviVio\AnalyticsPack\InstallPropertyInfo";
		public const string ProductSetupRegKey = @"SOFTWARE\NorviVio\AnalyticsPack\Setup";

		public const string ProductCurrentVer = "4.0.0";
		public const string ProductUninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Analytics Pack";
		
		public const string MutexName = "Analytics PackDRAREREXSetupExeRunOnce_{26EC93C2-7C88-4AE7-B2ED-3CCD650E54B3}";

		public const string PendingFileRenameOperationsRegKey = @"System\CurrentControlSet\Control\Session Manager\PendingFileRenameOperations";
		public const string RunOnceParentRegKey = "Software\\Microsoft\\Windows\\CurrentVersion";
		public const string RunOnceKeyName = "RunOnce";
		/// <summary>
		/// Equals RunOnceParentRegKey + "\" + RunOnceKeyName.
		/// </summary>
		public const string RunOnceRegKey = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
		public const string WindowsPoliciesRegKey = "SOFTWARE\\Policies\\Microsoft\\Windows";
		public const string ExeName = "setup.exe";
	}
}
