using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;

namespace LordeTo
{
    public partial class LordeToService : ServiceBase
    {
        internal static ServiceHost _sHost;

        private IContainer components;

        public LordeToService()
        {
            InitializeComponent();
        }

        private static void TraceLog(string logMessage)
        {
            LordeToTrace.TraceSource.TraceInformation(DateTime.Now + ": " + logMessage);
            Console.WriteLine(DateTime.Now + ": " + logMessage);
        }

        public static void Main(String[] argv)
        {
            if (argv != null && argv.Length > 0 && argv[0].ToLower() == "/console")
                RunAsConsole(argv);

            else
            {
                // Loading service into SCM process
                ServiceBase.Run(new LordeToService());
            }

        }

        private static void RunAsConsole(String[] argv)
        {
            Console.WriteLine("Starting the LordeTo Service (LordeToService) ...");

            using (var myService = new LordeToService())
            {
                try
                {
                    myService.OnStart(argv);
                }
                catch (AddressAlreadyInUseException e)
                {
                    string msg = "\nERROR: Failed to start LordeToService because it is already running.\n";
                    TraceLog((e.InnerException ?? e).ToString());
                    Console.WriteLine(e.InnerException);
                    TraceLog(msg);
                    Console.WriteLine(msg);
                    return;
                }
                catch (Exception e)
                {
                    string msg = "\nERROR: Failed to start LordeToService.\n";
                    TraceLog((e.InnerException ?? e).ToString());
                    Console.WriteLine(e.InnerException);
                    TraceLog(msg);
                    Console.WriteLine(msg);
                    return;
                }

                Console.WriteLine("Service is started as console");
                TraceLog("Service is started as console");
                Console.WriteLine("Press <ENTER> to terminate service.");

                Console.ReadLine();
            }
        }

        protected override void OnStart(String[] args)
        {
            TraceLog("Service starting.");

            if (_sHost != null)
            {
                _sHost.Close();
            }

            _sHost = new ServiceHost(typeof(LordeTo));
            // OPEN the Host and let the clients get what they want!
            _sHost.Open();
        }

        protected override void OnStop()
        {
            TraceLog("Service stopping.");

            if (_sHost != null)
            {
                _sHost.Close();
                _sHost = null;
            }
        }

        public sealed class LordeToTrace
        {
            private static TraceSource _ts = null;
            private static readonly object _createLock = new object();

            public static TraceSource TraceSource
            {
                get
                {
                    lock (_createLock)
                    {
                        if (_ts == null)
                            _ts = new TraceSource("LordeTo", SourceLevels.All);
                        return _ts;
                    }
                }
            }
        }

        #region Initialize Service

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
            this.ServiceName = "LordeToService";
        }

        #endregion
    }
}
