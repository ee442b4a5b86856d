/*
 * Lets the user pick a setup language from the folders under ResourcePath. On load, entries
 * without complete files are dropped from _culturesList, so list indices match combo box indices.
 * Install closes the form and raises InstallBtnClicked with the selected name and culture pair.
 * When /lang= was given, the form confirms itself as soon as it is activated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Setup.Properties;

namespace Setup
{
	public partial class ChooseLanguage : Form
	{
		public event DataEventHandler<KeyValuePair<string, CultureInfo>> InstallBtnClicked;
		private readonly List<KeyValuePair<string, CultureInfo>> _culturesList;
		public ChooseLanguage()
		{
			InitializeComponent();
			Icon = Resources.install;

			Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
			_culturesList = SetupHelpClass.GetCulturesList(PackageStructFolders.ResourcePath);
		}

		private void InstallBtn_Click(object sender, EventArgs e)
		{
			Close();
			if (InstallBtnClicked != null)
			{
				// Indexing into _culturesList is valid only because Load removed the entries that
				// were not added to the combo box.
				InstallBtnClicked(this, new DataEventArgs<KeyValuePair<string, CultureInfo>>(_culturesList[LanguageComboBox.SelectedIndex]));
			}
		}

		private void CancelBtn_Click(object sender, EventArgs e)
		{
			Program.Exit();
		}

		private void ChooseLanguage_Load(object sender, EventArgs e)
		{
			var notExistCulturesList = new List<KeyValuePair<string, CultureInfo>>();

			foreach (var culture in _culturesList)
			{
				if (AppContext.IsCultureFilesExist(culture.Key))
				{
				string dispalyName = culture.Value.NativeName;
				// Capitalises the native name for display, so "français" becomes "Français".
				dispalyName = Char.ToUpper(dispalyName[0]) + (dispalyName.Length > 1 ? dispalyName.Substring(1) : "");

					int index = LanguageComboBox.Items.Add(dispalyName);

					// Preselects the language that was already settled in Program.CurrentCulture.
					if (Program.CurrentCulture.Equals(culture.Value))
					{
						LanguageComboBox.SelectedIndex = index;
					}
				}
				else
				{
					notExistCulturesList.Add(culture);
				}
			}

			foreach (var notExistCulture in notExistCulturesList)
			{
				_culturesList.Remove(notExistCulture);
			}

			if (LanguageComboBox.Items.Count == 0)
			{
				MessageBox.Show(Program.GetString("ErrorFindMstFiles") + PackageStructFolders.ResourcePath,
					Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				Application.Exit();
			}

			// With no match, the first listed language is selected.
			if (LanguageComboBox.SelectedIndex == -1 && LanguageComboBox.Items.Count != 0)
			{
				LanguageComboBox.SelectedIndex = 0;
			}
		}

		private void ChooseLanguage_Activated(object sender, EventArgs e)
		{
			// Reached when /lang= was given but not settled by SetLanguage. The current selection
			// is accepted without user input.
			if (Program.CmdParams.LANG != null)
			{
				InstallBtn_Click(sender, e);
			}
		}
	}
}
