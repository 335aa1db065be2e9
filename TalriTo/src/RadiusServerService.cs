using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using DalveVan.Radius;

namespace TalriTo
{
    /// <summary>
    /// RunInstaller(true) lets the installer tools find this class in the assembly.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class RadiusServerInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public RadiusServerInstaller()
            : base()
        {
            InitializeComponent();
            // Setup a new process installer
            ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
            // Setup a new service installer
            ServiceInstaller serviceInstaller = new ServiceInstaller();
            // Set process installer account to local system account
            processInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            // Set the service installer start type to Automatic
            serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // Set the service installer display name and description.
            serviceInstaller.ServiceName = "SyleLio Agent Radius Service";
            serviceInstaller.Description = "SyleLio Agent Radius Service";
            serviceInstaller.DisplayName = "SyleLio Agent Radius Service";
            // Add the installeres to the service.
            this.Installers.Add(serviceInstaller);
            this.Installers.Add(processInstaller);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }

    public class RadiusServerService : ServiceBase
    {
        private Thread _udpThread;
        private string _configFileOverride;
        private System.ComponentModel.IContainer components = null;
        private ServerRequestManagerUdp _udp = new ServerRequestManagerUdp();

        public RadiusServerService(string[] args)
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), string.Format("Radius Service Entry - Received {0} service ags:", args.Length), EventLogEntryType.Information);
            for (int i = 0; i < args.Length; i++)
            {
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), string.Format("Radius Service Entry - commandline[{0}] ={1}", i, args[i]), EventLogEntryType.Information);
                // Only the first argument is kept, as the configuration file path; the rest are
                // only logged. With no arguments the override stays null.
                if (i==0)
                {
                    this._configFileOverride = args[0];
                    RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service Entry - Setting _configFileOverride = " + args[0], EventLogEntryType.Information);

                }
            }
            // Construct the service
            InitializeComponent();
        }
        protected override void OnStart(string[] args)
        {
            // The event source is created on first start, under the account set by the installer.
            if (!EventLog.SourceExists(RadiusUtils.GetEventSourceName()))
            {
                EventLog.CreateEventSource(RadiusUtils.GetEventSourceName(), RadiusUtils.GetEventLogName());
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Created Event Source:" + RadiusUtils.GetEventSourceName() + " EventLogName:" + RadiusUtils.GetEventLogName(), EventLogEntryType.Information);
            }
            // call this function to start the service
            StartService();

        }

        protected override void OnStop()
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Stopping Service", EventLogEntryType.Information);
            // This runs both when the service control manager stops the service and from the
            // server thread's Stop() call.
            _udp.ServerStop();
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Service Stopped.", EventLogEntryType.Information);

        }

        protected void StartService()
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Starting Service", EventLogEntryType.Information);
            // The server runs on its own thread so that OnStart can return to the service control
            // manager right away. Its server is made here, so an OnStop that comes before the
            // thread runs stops the very server the thread starts.
            _udp = new ServerRequestManagerUdp();
            _udpThread = new Thread(StartServerThread);
            _udpThread.Start();
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Service Started", EventLogEntryType.Information);
        }


        private void StartServerThread()
        {
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-Starting Server Thread", EventLogEntryType.Information);
            
            // The thread waits here until ServerStart returns. Its result becomes the service's
            // exit code.
            int exitCode = _udp.ServerStart(this._configFileOverride);
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), string.Format("Radius Service-Application stopping SyleLioID Radius Service. Code={0}", exitCode), EventLogEntryType.Information);
            _udp.ServerStop();
            // ExitCode is set before Stop() so the stopped service reports the server's code.
            ExitCode = exitCode;
            // Stop() runs OnStop, so ServerStop is called a second time when the server ends on
            // its own.
            Stop();
            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(), "Radius Service-SyleLioID Radius Service Stopped", EventLogEntryType.Information);
        
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            components = new System.ComponentModel.Container();
            this.ServiceName = "SyleLioRadiusService";
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            // ServiceBase.Run blocks until the service stops. The args passed here are the
            // executable's own command line, not the start parameters that OnStart receives.
            ServiceBase.Run(new ServiceBase[]
            {
                new RadiusServerService(args)
            });
        }
    }
}
