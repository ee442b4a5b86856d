/*
 * Runs a CassiniDev web server as a Windows service: it starts the server on start and continue,
 * and stops it on stop, pause, shutdown and dispose. Starting reads an XML settings file next to
 * the executable, resolves a relative application path against that folder, then builds and starts
 * the server held in the static _server field. A null _server means no server is running, and
 * every start and stop checks or resets it. Errors go to the Application event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Xml;
using System.Xml.Serialization;

namespace CassiniService
{
	class CassiniService : ServiceBase
	{
		/// <summary>
		/// Built once for the settings type and reused by every readConfig call.
		/// </summary>
		static XmlSerializer _serializer = new XmlSerializer(typeof(CassiniSettings));
		static CassiniDev.Server _server;

		public const string SERVICE_NAME = "Cassini Service";
		public const string SERVICE_DESCRIPTION = "Cassini ASP.NET web server";
		public const string LOG = "Application";
		const string CONFIG = "CassiniServiceConfig.xml";

		public CassiniService() {
			ServiceName = SERVICE_NAME;
			EventLog.Log = LOG;

			CanShutdown = true;
			CanPauseAndContinue = true;
			CanStop = true;
		}

		static void Main() {
			ServiceBase.Run(new CassiniService());
		}

		protected override void Dispose(bool disposing) {
			stopServer();
			base.Dispose(disposing);
		}

		protected override void OnStart(string[] args) {
			base.OnStart(args);
			startServer();
			// startServer only logs a failure; thrown here so the service manager sees the start
			// fail instead of a service that runs while serving nothing.
			if (_server == null)
				throw new Exception("Failed to start Cassini server");
		}

		protected override void OnStop() {
			stopServer();
			base.OnStop();
		}

		protected override void OnPause() {
			stopServer();
			base.OnPause();
		}

		protected override void OnShutdown() {
			stopServer();
			base.OnShutdown();
		}

		protected override void OnContinue() {
			base.OnContinue();
			startServer();
		}

		void startServer() {
			try {
				if (_server != null)
					throw new Exception("Cassini server already started");

				var settings = readConfig();

				// Relative paths resolve against the executable's folder, not the working
				// directory, so "..\web" from a service folder becomes the sibling web folder.
				if (!Path.IsPathRooted(settings.ApplicationPath)) {
					settings.ApplicationPath = Path.GetFullPath(Path.Combine(getDirectory(), settings.ApplicationPath));
				}

				_server = new CassiniDev.Server(settings.Port, settings.VirtualPath, settings.ApplicationPath, settings.Address, settings.HostName);
				try {
					_server.Start();
				}
				catch {
					// A server that failed to start is released, so a later start or continue is not
					// refused as already started.
					_server.Dispose();
					_server = null;
					throw;
				}
				logInfo("Cassini server started");
			}
			catch (Exception ex) {
				onError(ex);
				logError("Failed to start Cassini server");
			}
		}

		/// <summary>
		/// Does nothing when no server is held, so a dispose after stop writes no second entry.
		/// </summary>
		void stopServer() {
			try {
				if (_server != null) {
					_server.ShutDown();
					_server.Dispose();
					_server = null;
					logInfo("Cassini server stopped");
				}
			}
			catch (Exception ex) {
				onError(ex);
			}
		}

		string getDirectory() {
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		CassiniSettings readConfig() {
			var file = Path.Combine(getDirectory(), CONFIG);
			logInfo("Reading settings file " + file);

			// Prohibiting DTDs and clearing the resolver keeps the settings file from pulling in
			// external entities.
			using (var sr = new StreamReader(file))
			using (var reader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) {
				return (CassiniSettings)_serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Joins the whole inner-exception chain, so "A" wrapping "B" becomes one entry reading
		/// "A", newline, "B".
		/// </summary>
		void onError(Exception ex) {
			string message = string.Empty;
			while (ex != null) {
				message += ex.Message + Environment.NewLine;
				ex = ex.InnerException;
			}

			logError(message);
		}

		void logError(string error) {
			EventLog.WriteEntry(error, EventLogEntryType.Error);
		}

		void logInfo(string info) {
			EventLog.WriteEntry(info, EventLogEntryType.Information);
		}

	}
}
