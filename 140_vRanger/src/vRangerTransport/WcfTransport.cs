/*
 * Opens WCF duplex connections to a vRanger VAPIHost service, each built on an InstanceContext
 * that wraps a new vRangerAPICallbackImpl. GetHost builds one client and reuses it. InitConnection
 * and CreateWcfInstance each build their own client from default endpoint configuration and make
 * one service call.
 */
using System;
using System.ServiceModel;
using vRanger.vRangerWCF;

namespace vRanger.vRangerTransport
{
    class WcfTransport
    {
        /// <summary>
        /// Cached by GetHost; once it is set, later remoteAddress arguments are ignored.
        /// </summary>
        private VAPIHostClient _host { get; set; }

        private void Initialize(string remoteAddress)
        {
            InstanceContext context = new InstanceContext(new vRangerAPICallbackImpl());
            _host = new VAPIHostClient(context, "VAPIHost.svc", remoteAddress);
        }

        /// <summary>
        /// Creates the client only on the first call, so every later call gets the same instance
        /// for the first address.
        /// </summary>
        public VAPIHostClient GetHost(string remoteAddress)
        {
            if (_host == null)
            {
                Initialize(remoteAddress);
            }

            return _host;
        }

        public void TestNamedConnection(string remoteAddress)
        {
            VAPIHostClient host = this.GetHost(remoteAddress);

            host.GetConfigOptions(ConfigOptionsTypes1.General);
        }

        /// <summary>
        /// This is a test method to test the wcf c# behaviour on the box
        /// </summary>
        public void CreateWcfInstance()
        {
            
                // Lists jobs completed in the last two days on the console, using the default
                // endpoint instead of the cached host.
                VAPIHostClient cln = new VAPIHostClient(new System.ServiceModel.InstanceContext(new vRangerAPICallbackImpl()));

                DateTime now = DateTime.Now;

                vRanger.vRangerWCF.Job[] jobs = cln.GetJobs(now.AddDays(-2), DateTime.Now, JobStateType.Completed);
                
                Console.WriteLine("RECENT JOBS --->");
                Console.WriteLine();

                foreach (vRanger.vRangerWCF.Job job in jobs)
                {
                    Console.WriteLine(job.ToString());
                    Console.WriteLine();
                }
        }

        public void InitConnection()
        {
            // Builds a new client on each call and makes one GetConfigOptions request, so a failed
            // call surfaces as an exception to the caller.
            VAPIHostClient cln = new VAPIHostClient(new System.ServiceModel.InstanceContext(new vRangerAPICallbackImpl()));
            cln.GetConfigOptions(ConfigOptionsTypes1.General);
        }
    }
}
