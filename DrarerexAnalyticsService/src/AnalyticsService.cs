/*
 * Hosts a Windows service that, when the HeatMap configuration section is enabled, builds a Unity
 * container holding an Entity Framework context factory and a heat map writer. It then creates a
 * consumer pool from the configured rabbit host, the configured source groups and that writer.
 * OnStart builds the container before the pool because the pool is handed a writer resolved from
 * it, and OnStop releases them in the reverse order. With a debugger attached, Main runs the same
 * start and stop in a console loop instead of under the service controller. An installer registers
 * the service and starts it once installation commits.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Diagnostics;
using System.Security;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using DRAREREX.Utility.Logging;
using DRAREREX.Utility;
using System.Threading;
using Drarerex.Analytics.RabbitMQ;
using Drarerex.Analytics.DataAccess;
using Drarerex.Analytics.DataAccess.BL;
using Drarerex.Analytics.DataAccess.Model;
using Unity;
using Unity.Lifetime;

namespace Drarerex.Analytics.Service
{
    public class AnalyticsService : ServiceBase
    {
        public const string SERVICE_NAME = "DRAREREX.Analytics.Service";
        private const string AnalyticsConnection = "Analytics";

        /// <summary>
        /// Without a debugger, the service controller drives OnStart and OnStop through Run; under
        /// a debugger there is no controller, so DebugRun calls them directly with the command-line
        /// arguments.
        /// </summary>
        static void Main(string[] args)
        {
            Log.Info("AnalyticsService.Main");

            var service = new AnalyticsService();
            if (!Debugger.IsAttached)
                Run(service);
            else
                // exeにF5デバッグ実行すると引数がないので、動作確認時には以下のような引数を付けて実行する
                // Run.exe analytics DebugRun 7341 Analytics.Service.exe7341 DRAREREX.Analytics.Service
                DebugRun(service, args);
        }

        /// <summary>
        /// Installs a single-thread context so work posted back to this thread runs here, calls
        /// OnStart, then pumps posted callbacks until Esc is pressed. Any other key only resumes
        /// pumping, and OnStop runs in the finally block whether startup failed or not.
        /// </summary>
        static void DebugRun(AnalyticsService service, string[] args)
        {
            try
            {
                Log.Info("AnalyticsService.DebugRun");

                // Create service SynchronizationContext in this thread.
                // All non-static objects used in this thread can be marshaled (if needed) to any other thread using this context.
                var context = new SingleThreadSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);

                service.OnStart(args);

                Console.WriteLine("Service running in debug mode.");
                Console.WriteLine("Press Esc to quit");
                do
                {
                    // RunOnCurrentThread returns once no work has been posted for 500 ms, which
                    // lets this loop check for a key press.
                    while (Console.KeyAvailable == false)
                        context.RunOnCurrentThread();
                } while (Console.ReadKey(true).Key != ConsoleKey.Escape);
            }
            catch (Exception Ex)
            {
                Log.Error(Ex, "DebugRun(..., {0}) failed", string.Join(", ", args));
                throw;
            }
            finally
            {
                // If OnStart failed it has already called OnStop, so this second call finds both
                // fields null and only logs.
                service.OnStop();
            }
        }

        public AnalyticsService()
        {
            InitializeComponent();

            ServiceName = SERVICE_NAME;

            // With AutoLog set, the base class writes start and stop entries to the Application
            // event log, using the service name as the source.
            EventLog.Source = SERVICE_NAME;
            EventLog.Log = "Application";
            AutoLog = true;

        }

        protected override void OnStart(string[] args)
        {
            try
            {
                Log.Info("AnalyticsService.OnStart");

                // When the section is disabled nothing is created, and the service stays running
                // but idle until it is stopped.
                if (HeatMapConfigSection.Instance.IsEnabled)
                {
                    // The container must exist before the pool, because the pool's writer service
                    // is resolved from it.
                    initializeContainer();

                    // One source group name per configured consumer element, in configuration
                    // order; for example, two consumer entries give a two-element array.
                    _heatmapConsumerPool = new HeatmapConsumerPool(
                        HeatMapConfigSection.Instance.RabbitHost,
                        (from c in HeatMapConfigSection.Instance.Consumers.Cast<HeatMapConfigSection.ConsumerConfig>()
                        select c.SourceGroup).ToArray(),
                        _container.Resolve<IHeatMapDataWriterService>());
                }
                else
                {
                    Log.Info("HeatMapConfigSection.Instance.IsEnabled == false");
                }
            }
            catch (Exception Ex)
            {
                // Releases whatever was created before the failure, then rethrows so the start is
                // reported as failed.
                Log.Error(Ex, "OnStart({0}) failed", string.Join(", ", args));
                OnStop();
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                Log.Info("AnalyticsService.OnStop");

                // The pool is disposed before the container, so it stops before the container that
                // supplied its writer is released; nulling each field lets OnStop run more than
                // once.
                if (_heatmapConsumerPool != null)
                {
                    _heatmapConsumerPool.Dispose();
                    _heatmapConsumerPool = null;
                }

                if (_container != null)
                {
                    _container.Dispose();
                    _container = null;
                }
            }
            catch (Exception Ex)
            {
                Log.Error(Ex, "OnStop() failed");
                throw;
            }
        }

        private void initializeContainer()
        {
            var connectionStringSettings = ConfigurationManager.ConnectionStrings[AnalyticsConnection];
            // A missing connection string entry counts as not SQL CE.
            bool isSqlCe = connectionStringSettings != null &&
                string.Equals(connectionStringSettings.ProviderName, "System.Data.SqlServerCe.4.0", StringComparison.OrdinalIgnoreCase);

            // For SQL CE 4.0, Entity Framework creates the database on first use if it is absent;
            // for any other provider, the null initializer turns off Entity Framework's own
            // initialization for Storage.
            if (isSqlCe)
                Database.SetInitializer(new CreateDatabaseIfNotExists<Storage>());
            else
                Database.SetInitializer<Storage>(null);

            _container = new UnityContainer();

            // Both registrations use a container-controlled lifetime, so every resolve returns the
            // same factory and the same writer until the container is disposed.
            _container.RegisterInstance<IDbContextFactory<Storage>>(new DbContextFactory<Storage>(AnalyticsConnection), new ContainerControlledLifetimeManager());

            _container.RegisterType<IHeatMapDataWriterService, HeatMapDataWriterService>(new ContainerControlledLifetimeManager());

            // Creates the database up front for every provider, so a failure to reach or create it
            // is thrown during OnStart rather than on the first write; the context is disposed at
            // once.
            using (var context = _container.Resolve<IDbContextFactory<Storage>>().Create())
                context.Database.CreateIfNotExists();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Held only as IDisposable, since the service does nothing with the pool except dispose
        /// it.
        /// </summary>
        private System.IDisposable _heatmapConsumerPool;
        /// <summary>
        /// Static, unlike the other fields, so it is shared by all instances; Main creates only
        /// one.
        /// </summary>
        private static IUnityContainer _container;
        private IContainer components;
    }

    /// <summary>
    /// Maps the HeatMap section of the application configuration: an enable flag, a rabbit host
    /// address, and a collection of consumer elements keyed by source group.
    /// </summary>
    class HeatMapConfigSection : ConfigurationSection
    {
        private const string SectionName = "HeatMap";

        public static HeatMapConfigSection Instance
        {
            get
            {
                try
                {
                    return (HeatMapConfigSection)ConfigurationManager.GetSection(SectionName);
                }
                catch (SecurityException)
                {
                    // A denied read yields null here, just as GetSection yields null when the
                    // section is absent.
                    return null;
                }
            }
        }

        /// <summary>
        /// Writes the section to the executable's configuration file, adding a new section if none
        /// is declared. ForceSave makes that new section be written even though it holds only
        /// defaults, and Full mode writes every property.
        /// </summary>
        internal void Save()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.Sections[SectionName] == null)
            {
                var section = new HeatMapConfigSection();
                config.Sections.Add(SectionName, section);
                section.SectionInformation.ForceSave = true;
            }
            config.Save(ConfigurationSaveMode.Full);
        }

        [ConfigurationProperty("enable", IsRequired = true, DefaultValue = false)]
        public bool IsEnabled
        {
            get { return (bool)this["enable"]; }
            set { this["enable"] = value; }
        }

        [ConfigurationProperty("rabbit", IsRequired = true, DefaultValue = "127.0.0.1")]
        public string RabbitHost
        {
            get { return (string)this["rabbit"]; }
            set { this["rabbit"] = value; }
        }

        [ConfigurationProperty("consumers", IsRequired = true)]
        public ConsumersCollection Consumers
        {
            get { return this["consumers"] as ConsumersCollection; }
        }

        [ConfigurationCollection(typeof(ConsumerConfig), AddItemName = "consumer")]
        public class ConsumersCollection : ConfigurationElementCollection
        {
            protected override ConfigurationElement CreateNewElement()
            {
                return new ConsumerConfig();
            }

            /// <summary>
            /// The source group is the element key, so each consumer element is identified by its
            /// source group; an element of another type yields a null key.
            /// </summary>
            protected override Object GetElementKey(ConfigurationElement element)
            {
                ConsumerConfig c = element as ConsumerConfig;
                return c != null ? c.SourceGroup : null;
            }

            public ConsumerConfig this[int index]
            {
                get { return this.BaseGet(index) as ConsumerConfig; }
            }
        }

        [System.Diagnostics.DebuggerDisplay("consumer[{SourceGroup}]")]
        public class ConsumerConfig : ConfigurationElement
        {
            [ConfigurationProperty("sourceGroup", IsRequired = true, IsKey = true)]
            public string SourceGroup
            {
                get { return this["sourceGroup"] as string; }
                set { this["sourceGroup"] = value; }
            }
        }
    }

    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;

        /// <summary>
        /// Account is set after InitializeComponent, so the service runs as LocalService and starts
        /// automatically at boot.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
            serviceProcessInstaller1.Account = ServiceAccount.LocalService;
            serviceInstaller1.StartType = ServiceStartMode.Automatic;
            this.Committed += new System.Configuration.Install.InstallEventHandler(ProjectInstaller_Committed);
        }

        /// <summary>
        /// Starts the service right after installation commits, so no reboot or manual start is
        /// needed.
        /// </summary>
        void ProjectInstaller_Committed(object sender, InstallEventArgs e)
        {
            using (ServiceController sc = new ServiceController(AnalyticsService.SERVICE_NAME))
                sc.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.ServiceName = AnalyticsService.SERVICE_NAME;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
        }
    }
}
