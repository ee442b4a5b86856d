using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace CassiniService {
	[RunInstaller(true)]
	public class CassiniServiceInstaller : Installer
	{
		public CassiniServiceInstaller()
		{
			var processInstaller = new ServiceProcessInstaller();
			// Runs as LocalSystem, so the web server has full machine rights.
			processInstaller.Account = ServiceAccount.LocalSystem;

			var serviceInstaller = new ServiceInstaller();
			serviceInstaller.DisplayName = "Cassini Service";
			serviceInstaller.StartType = ServiceStartMode.Automatic;
			// Must match CassiniService.SERVICE_NAME, or ServiceBase.Run registers under a name
			// the installed service does not have.
			serviceInstaller.ServiceName = "Cassini Service";
			serviceInstaller.Description = "Cassini ASP.NET web server";

			Installers.Add(processInstaller);
			Installers.Add(serviceInstaller);
		}
	}
}
