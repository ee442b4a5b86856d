/*
 * Registers the service with the install tooling by adding a process installer and a service
 * installer, so the service is set to start automatically under the name that the service class
 * itself uses.
 */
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
			// Uses the same constant that the service's constructor assigns, so the installed name
			// and the running service's name stay equal.
			serviceInstaller.ServiceName = CassiniService.SERVICE_NAME;
			serviceInstaller.Description = CassiniService.SERVICE_DESCRIPTION;

			Installers.Add(processInstaller);
			Installers.Add(serviceInstaller);
		}
	}
}
