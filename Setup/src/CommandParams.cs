/*
 * Wraps the raw arguments and reads each option on demand. Every property rescans the arguments
 * each time it is read. The switch name is compared in lower case, the value keeps its original
 * case, and the first matching argument wins. Get builds a command line that restarts this
 * executable with the current language and flags.
 */
using System;
using System.Windows.Forms;

namespace Setup
{
	public class CommandParams
	{
		private readonly string[] _arguments;

		public CommandParams(string[] args)
		{
			_arguments = args;
		}

		public string LANG
		{
			// Returns null when the switch is absent, which callers treat as not given. /lang=
			// with nothing after it gives "". For example, /LANG=de gives "de".
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.Lang)) return x.Remove(0, ParamNames.Lang.Length); return null; }
		}

		public bool NoRestart
		{
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.NoRestart)) return true; return false; }
		}

		public bool Debug
		{
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.Debug)) return true; return false; }
		}

		public bool noOSCheck
		{
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.NoOsCheck)) return true; return false; }
		}

		public string CMD
		{
			// Single quotes become double quotes, so /cmd=PROP='a b' yields PROP="a b".
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.Cmd)) return x.Remove(0, ParamNames.Cmd.Length).Replace('\'', '"'); return ""; }
		}

		public string AddList
		{
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.Add)) return x.Remove(0, ParamNames.Add.Length); return ""; }
		}

		public string RemoveList
		{
			// /removeall does not match /remove= because the '=' is required, so RemoveList and
			// IsToRemoveAll are independent.
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.Remove)) return x.Remove(0, ParamNames.Remove.Length); return ""; }
		}

		public bool IsToRemoveAll
		{
			get { foreach (string x in _arguments) if (x.ToLower().StartsWith(ParamNames.RemoveAll)) return true; return false; }
		}

		public Constants.InstallationAction Action
		{
			// Matches whole arguments only, so /quiet=1 matches nothing. The first recognised
			// argument decides: "/x /r" yields Delete. No match yields No.
			get
			{
				foreach (var x in _arguments)
				{
					switch (x.ToLower())
					{
						case @"/x":
						case @"/uninstall":
							return Constants.InstallationAction.Delete;
						case @"/r":
						case @"/repair":
							return Constants.InstallationAction.Repair;
						case @"/qn":
						case @"/quiet":
							return Constants.InstallationAction.Install;
						case @"/?":
						case @"/help":
							return Constants.InstallationAction.Help;
					}
				}

				return Constants.InstallationAction.No;
			}
		}

		/// <summary>
		/// Produces, for example, "C:\path\setup.exe" /lang="de" /quiet /nooscheck, keeping only
		/// the language, silent and OS-check flags.
		/// </summary>
		internal static string Get()
		{
			// Quoted, since the path may hold spaces.
			var result = "\"" + Application.ExecutablePath + "\"" +
					   " /lang=\"" + Program.CurrentLanguage + "\"";
			if (Program.IsSilentInstall)
			{
				result += " /quiet";
			}
			if (Program.CmdParams.noOSCheck)
			{
				result += " /nooscheck";
			}
			return result;
		}

		public class ParamNames
		{
			public const string Lang = "/lang=";
			public const string NoRestart = "/norestart";
			public const string Debug = "/debug";
			public const string NoOsCheck = "/nooscheck";
			public const string Installtype = "/installtype=";
			public const string Cmd = "/cmd=";
			public const string Add = "/add=";
			public const string Remove = "/remove=";
			public const string RemoveAll = "/removeall";
		}
	}
}
