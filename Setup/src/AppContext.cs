/*
 * Runs the whole start-up of the setup program and then hands control to a silent action or to the
 * dialogs. The constructor gathers OS details, parses the arguments into Program.CmdParams,
 * settles the UI language, checks the OS and shows help if asked. It then composes the msiexec
 * command line and maps the base product's install status to Program.InstallationAction. Finally
 * it dispatches to a silent install, uninstall or repair, or to InstallWithUI. All state is passed
 * through static Program members, so each step depends on the fields that the steps before it have
 * set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Setup.Properties;

namespace Setup
{
	internal class AppContext : ApplicationContext
	{
		/// <summary>
		/// Cleared by SetLanguage only when the language came from /lang= or from
		/// BaseIntellectInfo. While it stays true, InstallWithUI shows the language chooser instead
		/// of going straight on.
		/// </summary>
		private static bool _isUserHaveToChooseLanguage = true;

		public AppContext(string[] args)
		{
			Program.CurrentOsInfo = new SetupOSInfo();
			// CurrentOsInfo must be assigned first, because CurrentPlatform is read from it.
			Program.CurrentPlatform = Program.CurrentOsInfo.CurrentPlatform;
			Program.Logger.Info(Program.CurrentOsInfo.Print());

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// CmdParams must exist before SetLanguage runs, because SetLanguage reads LANG.
			Program.CmdParams = new CommandParams(args);

			// Action returns Install only for /qn or /quiet, so a silent install means exactly one
			// of those switches.
			Program.IsSilentInstall = (Program.CmdParams.Action == Constants.InstallationAction.Install);

			// SetLanguage has already shown its own message when it fails. Returning here leaves
			// the constructor without installing anything.
			if (!SetLanguage())
			{
				Program.Logger.Close();
				return;
			}

			if (!Program.CurrentOsInfo.CheckOSInfo())
			{
				// A failed OS check stops setup unless /nooscheck is given. In that case
				// NOOSCHECK="1" is passed on to msiexec.
				if (!Program.CmdParams.noOSCheck)
				{
					Program.Logger.Close();
					return;
				}

                Program.CurrentInstallCommandLine += " NOOSCHECK=\"1\"";
			}

			// Help is handled after the language and OS checks, so the help dialog uses the chosen
			// culture. Application.Run blocks until the dialog closes.
			if (Program.CmdParams.Action == Constants.InstallationAction.Help)
			{
                var helpForm = new HelpDialog();
                Application.Run(helpForm);
				Program.Logger.Close();
				return;
			}

			RegistryParams.CreateRunOnce();
			//Удалить все имеющиеся компоненты для последующего повторного выбора и установки с помощью UI интерфейса.
			//При этом не удаляются продукты, которые уже имеются.
			Program.IsToRemoveAll = Program.CmdParams.IsToRemoveAll;
			// Debug mode is on with either the /debug switch or a registry DEBUG value of exactly
			// "1".
			Program.IsDebug = Program.CmdParams.Debug || (RegistryParams.Get(RegistryParams.DEBUG) == "1");

            // A CMD value on the command line replaces the registry value rather than adding to
            // it. For example, /cmd=A='1' appends A="1".
            if (!String.IsNullOrEmpty(Program.CmdParams.CMD))
            {
            	//Если есть что-то в значении ключа CMD, то нужно к строке msiexec.exe прибавить
            	//содержимое ключа CMD, это касается для Install, Update, Repair and Modify.
				Program.CurrentInstallCommandLine += " " + Program.CmdParams.CMD;
				Program.Logger.Info("Add to CurrentInstallCommandLine CMD value from command line. " + 
					"CurrentInstallCommandLine = " + Program.CurrentInstallCommandLine);
            }
            else
            {
            	Program.CurrentInstallCommandLine += " " + RegistryParams.Get(RegistryParams.CMD);
				Program.Logger.Info("Add to CurrentInstallCommandLine CMD value from registry. " + 
					"CurrentInstallCommandLine = " + Program.CurrentInstallCommandLine);
            }

			//Проверка базового продукта.
			var baseProductStatus = Program.MsiBaseProduct.IsInstalled(Program.MsiBaseProduct.DistrPath);
			// Only the exact Installed status counts as installed, so Newerversion still selects
			// Repair below but never enables the silent repair or delete branches.
			var isBaseProductInstalled = baseProductStatus == Constants.InstallStatus.Installed;

			// Oldversion maps to an upgrade, Installed and Newerversion map to repair, and Absent,
			// Nodistr and Noinfo map to a fresh install.
			if (baseProductStatus == Constants.InstallStatus.Oldversion)
			{
				Program.InstallationAction = Constants.InstallationAction.UpgradeOldVersion;
			}
			else if (baseProductStatus == Constants.InstallStatus.Installed || baseProductStatus == Constants.InstallStatus.Newerversion)
			{
				Program.InstallationAction = Constants.InstallationAction.Repair;
			}
			else
			{
				Program.InstallationAction = Constants.InstallationAction.Install;
			}

			//Если параметры ADD или REMOVE не указаны, то устанавливаем их значения, которые хранятся в реестре.
			Program.CurrentAddComponents = String.IsNullOrEmpty(Program.CmdParams.AddList) ? RegistryParams.Get(RegistryParams.ADD) : Program.CmdParams.AddList;
			// An empty list counts as missing, so /add= with nothing after it still falls back to
			// the registry.
			Program.CurrentRemoveComponents = String.IsNullOrEmpty(Program.CmdParams.RemoveList) ? RegistryParams.Get(RegistryParams.REMOVE) : Program.CmdParams.RemoveList;

			// The silent branches apply only when they fit the base product's state. For example,
			// /quiet with the product installed, or /x with it absent, falls through to the UI.
			if (!isBaseProductInstalled && Program.IsSilentInstall)
			{
				RegistryParams.RemoveParamsFromRegistry();
				InstallerActions.SilentInstall();
			}
			else if (isBaseProductInstalled && Program.CmdParams.Action == Constants.InstallationAction.Delete)
			{
				Program.InstallationAction = Constants.InstallationAction.Delete;
				InstallerActions.UninstallProduct();
			}
			else if (isBaseProductInstalled && Program.CmdParams.Action == Constants.InstallationAction.Repair)
			{
				InstallerActions.SilentRepair();
			}
			else
			{
				InstallWithUI();
			}
		}

		/// <summary>
		/// Either shows the chooser modelessly, or calls the chooser's handler directly with the
		/// already settled language and culture, as if the user had picked them.
		/// </summary>
		private void InstallWithUI()
		{
			//We dont have any language resource files for current UI culture name so
			//we have to show dialog for language chosing.

			if (_isUserHaveToChooseLanguage)
			{
				var chooseLangDlg = new ChooseLanguage();
				chooseLangDlg.InstallBtnClicked +=
					ChooseLangDlgOnInstallBtnClicked;
				chooseLangDlg.Show();
			}
			else
			{
				ChooseLangDlgOnInstallBtnClicked(this, new DataEventArgs<KeyValuePair<string, CultureInfo>>(
					new KeyValuePair<string, CultureInfo>(Program.CurrentLanguage, Program.CurrentCulture)));
			}
		}

		/// <summary>
		/// Tries language sources in priority order: /lang=, then the language from
		/// BaseIntellectInfo, then the thread's two-letter UI language, then DefaultCultureName.
		/// Returns false when /lang= is not a valid culture or when no source has resource files. A
		/// valid /lang= whose files are missing falls through to the later sources.
		/// </summary>
		private static bool SetLanguage()
		{
			if (Program.CmdParams.LANG != null)
			{
				try
				{
					// CreateSpecificCulture throws for unknown names. The catch covers that, and
					// also any exception from the file check.
					Program.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Program.CmdParams.LANG);
					if (IsCultureFilesExist(Program.CmdParams.LANG))
					{
						Program.CurrentLanguage = Program.CmdParams.LANG;
						// Only this branch sets the thread culture here. The other paths set it
						// later through SetThreadLanguage.
						Thread.CurrentThread.CurrentCulture = Program.CurrentCulture;
						Thread.CurrentThread.CurrentUICulture = Program.CurrentCulture;
						_isUserHaveToChooseLanguage = false;
						return true;
					}
				}
				catch
				{
					MessageBox.Show(Resources.Program_SetLanguage_Invalid_language_parameter, "Setup", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}

			//Если язык установлен, то будет использоваться он вместо определённого автоматически
			//с помощью системы, например: RU, а задействован en.
			var intellectInfo = new Prerequisites.BaseIntellectInfo();

			if (true == intellectInfo.IsInstalled())
			{
				var intellectlanguage = intellectInfo.GetIntellectLanguage();

				if (true == IsCultureFilesExist(intellectlanguage))
				{
					Program.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(intellectlanguage);
					Program.CurrentLanguage = intellectlanguage;
					_isUserHaveToChooseLanguage = false;

					return true;
				}
			}
			//Cultures check.
			if (IsCultureFilesExist(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
			{
				// The culture may stay region-specific, such as ru-RU, while CurrentLanguage holds
				// only the two letters, "ru".
				Program.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
				Program.CurrentLanguage = Program.CurrentCulture.TwoLetterISOLanguageName;
			}
			else if (IsCultureFilesExist(Constants.DefaultCultureName))
			{
				Program.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(Constants.DefaultCultureName);
				Program.CurrentLanguage = Constants.DefaultCultureName;
			}
			else
			{
				MessageBox.Show(Program.GetString("ErrorFindMstFiles") + PackageStructFolders.ResourcePath, "Setup", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			return true;
		}

		private static void ShowComponentsDialog()
		{
			// Install and UpgradeOldVersion open the component selection dialog, and any other
			// action opens the remove/repair dialog.
			if (Program.InstallationAction == Constants.InstallationAction.Install
				|| Program.InstallationAction ==
				Constants.InstallationAction.UpgradeOldVersion)
			{
				var s = new InstallComponents();
				s.Show();
			}
			else
			{
				var s = new RemoveRepairDialog();
				s.Show();
			}
		}

		/// <summary>
		/// Receives the chosen name and culture pair, from the chooser or from InstallWithUI. It
		/// applies the pair and exits the application when BaseIntellectInfo reports nothing
		/// installed.
		/// </summary>
		private static void ChooseLangDlgOnInstallBtnClicked(object sender, DataEventArgs<KeyValuePair<string, CultureInfo>> eventArgs)
		{
			SetThreadLanguage(eventArgs.Data.Key, eventArgs.Data.Value);

			var intellectInfo = new Prerequisites.BaseIntellectInfo();
			//if there isn't installed intellect product -> inform user and exit.
			if (!intellectInfo.IsInstalled())
			{
				MessageBox.Show(Program.GetString("IntellectIsNotInstalled"), "Setup", MessageBoxButtons.OK);
				Application.Exit();
			}
			else
			{
				ShowComponentsDialog();
			}
		}

		/// <summary>
		/// CurrentCulture affects formatting and CurrentUICulture affects resource lookup, so both
		/// are set together with the Program copies.
		/// </summary>
		private static void SetThreadLanguage(string cultureName, CultureInfo cultureInfo)
		{
			Program.CurrentLanguage = cultureName;
			Thread.CurrentThread.CurrentCulture = cultureInfo;
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
			Program.CurrentCulture = cultureInfo;
		}

		/// <summary>
		/// A language needs ResourcePath\&lt;name&gt;\&lt;name&gt;.mst and
		/// ResourcePath\&lt;name&gt;\Setup.resources.dll. DefaultCultureName needs only the dll.
		/// For example, "de" needs de\de.mst and de\Setup.resources.dll, while "en" needs only
		/// en\Setup.resources.dll.
		/// </summary>
		public static bool IsCultureFilesExist(string cultureName)
		{
			string languageDirecory = Path.Combine(PackageStructFolders.ResourcePath, cultureName);
			string languageTransformFile = Path.Combine(languageDirecory, cultureName + Constants.TransformFileExtension);
			var resourceFileName = Path.Combine(languageDirecory, Constants.ResourceName + ".resources.dll");

			return (File.Exists(languageTransformFile) || cultureName == Constants.DefaultCultureName) && File.Exists(resourceFileName);
		}

		/// <summary>
		/// ShowDialog is modal, so this blocks the caller until the wait dialog is closed.
		/// </summary>
		public static void ShowDlg()
		{
			var waitDialog = new WaitDialog();
			waitDialog.ShowDialog();
			return;
		}
	}
}
