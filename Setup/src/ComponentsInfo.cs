/*
 * Keeps the prerequisite objects held by Program, keyed by their Id, and looks them up by that Id.
 * Dictionary.Add throws on a duplicate key, so every Id must be distinct. Unknown Ids return null.
 */
using System.Collections.Generic;
using Setup.Prerequisites;

namespace Setup
{
	public class ComponentsInfo
	{
		public delegate Constants.InstallStatus IsInstalledFunc(string exePath);
		public delegate Constants.InstallResult InstallingFunc(string path, string cmdLine);
		private readonly Dictionary<string, IPrerequisite> _componentsInfoMap;
		public ComponentsInfo()
		{
			_componentsInfoMap = new Dictionary<string, IPrerequisite>();
			fillComponentsInfo();
		}

		public IPrerequisite GetDataById(string idStr)
		{
			return _componentsInfoMap.ContainsKey(idStr) ? _componentsInfoMap[idStr] : null;
		}

		private void fillComponentsInfo()
		{
			addPrerequisite(Program.Postgres);
            addPrerequisite(Program.ErlangX86);
			addPrerequisite(Program.ErlangX64);
			addPrerequisite(Program.MsiBaseProduct);
			addPrerequisite(Program.RabbitMq);
			addPrerequisite(Program.DotNet40PatchX86);
			addPrerequisite(Program.DotNet40PatchX64);
		}

		private void addPrerequisite(IPrerequisite prerequisite)
		{
			_componentsInfoMap.Add(prerequisite.Id, prerequisite);
		}
	}
}
