/*
 * Starts, stops and inspects Windows services through ServiceController, reporting each outcome as
 * a bool plus an error string instead of letting exceptions escape. Every helper turns a blank
 * host name into ".", meaning the local machine, then checks the GetServices list before opening
 * the named service, so a missing service is not treated as an exception. The public methods fix
 * the host to local and take service names from Constants. RestartLocalDataCollectionService
 * chains a stop, a polled wait for Stopped, a start and a polled wait for Running, each limited by
 * the 30-second setting.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text;

namespace DbCustomAction
{
    public class WindowsServicesHelper
    {
        /// <summary>
        /// This value is in seconds. Callers multiply it by 1000 to get the 30000 ms passed as
        /// start timeouts and polling budgets.
        /// </summary>
        private static int StartWindowsServicesTimeoutInSeconds = 30;
        private static bool StartWindowsService(string serverHostName, string serviceName, int timeoutMilliseconds, out string errorMessage)
        {
            // A blank name fails at once with its own message, before the host is resolved.
            if (String.IsNullOrWhiteSpace(serviceName))
            {
                errorMessage = "Service name is required to start Windows Service. Found empty service name instead";
                return false;
            }
            errorMessage = null;
            bool isSuccess = false;
            try
            {
                if (String.IsNullOrWhiteSpace(serverHostName))
                {
                    serverHostName = ".";
                }
                ServiceController[] services = ServiceController.GetServices(serverHostName);

                // If the service is not installed on that host, or the list is empty, isSuccess
                // stays false and errorMessage stays null, so the caller sees a failure with no
                // message.
                if (services != null && services.Length > 0 && services.Any(s => s.ServiceName == serviceName))
                {
                    ServiceController service = new ServiceController(serviceName, serverHostName);
                    // A service that is already running counts as success without calling Start.
                    // Otherwise WaitForStatus blocks for up to the timeout and throws
                    // TimeoutException, which the first catch handles, if Running is not reached.
                    if (!service.Status.Equals(ServiceControllerStatus.Running))
                    {
                        TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    }
                    isSuccess = true;
                }

            }
            catch (System.ServiceProcess.TimeoutException)
            {
                errorMessage = $"Unable to start service:'{serviceName}' within timeout limit:'{timeoutMilliseconds.ToString()} ms'.{System.Environment.NewLine}Please start '{serviceName}' services manually if necessary.";
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to start service:'{serviceName}' due to '{ex.Message}'.{System.Environment.NewLine}Please start '{serviceName}' services manually if necessary.";
            }
            return isSuccess;
        }

        /// <summary>
        /// Stop only sends the request and returns, so this method does not wait for the service to
        /// reach Stopped. A caller that needs it stopped must poll afterwards, as
        /// RestartLocalDataCollectionService does.
        /// </summary>
        private static bool StopWindowsService(string appServerHostName, string serviceName, out string errorMessage)
        {
            if (String.IsNullOrWhiteSpace(serviceName))
            {
                errorMessage = "Service name is required to stop Windows Service. Found empty service name instead";
                return false;
            }
            errorMessage = null;
            bool isSuccess = false;
            try
            {
                if (string.IsNullOrWhiteSpace(appServerHostName))
                {
                    appServerHostName = ".";
                }
                ServiceController[] services = ServiceController.GetServices(appServerHostName);

                if (services != null && services.Length > 0)
                {
                    // A service that is not installed counts as stopped and returns true, unlike
                    // the start path. A service in any status other than Stopped or Running, such
                    // as a pending one, leaves isSuccess false and errorMessage null.
                    if (services.Any(s => s.ServiceName == serviceName))
                    {
                        ServiceController service = new ServiceController(serviceName, appServerHostName);
                        if (service.Status.Equals(ServiceControllerStatus.Stopped))
                        {
                            isSuccess = true;
                        }
                        else if (service.Status.Equals(ServiceControllerStatus.Running))
                        {
                            service.Stop();
                            isSuccess = true;
                        }
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to stop service:'{serviceName}' due to '{ex.Message}'.{System.Environment.NewLine}Please stop '{serviceName}' services manually if necessary.";
            }
            return isSuccess;
        }


        /// <summary>
        /// Handles every service in the list even after one fails, ANDing the results and adding
        /// each failure's message on its own line. For example, if only the second stop fails, the
        /// result is false and errorMessage holds that one message plus a newline. On full success
        /// errorMessage is an empty string, not null.
        /// </summary>
        private static bool StartOrStopAllSelrifenDcsServices(bool startService, string serverHostName, out string errorMessage)
        {
            StringBuilder errorBuilder = new StringBuilder();
            string serviceError;
            bool isServiceSucceeded;
            bool isSuccess = true;
            List<string> selrifenDcsServices = new List<string>
            {
                Constants.SelrifenDataCollectionServiceName
                ,Constants.LordeToServiceName
            };
            if (!startService)
            {
                //If 'stop' is called, then also stop the deprecated/renamed service
                selrifenDcsServices.Add(Constants.DeprecatedLordeToServiceName);
            }

            foreach (string serviceName in selrifenDcsServices)
            {
                if (startService)
                {
                    // Each start can block for up to 30 * 1000 = 30000 ms, and the services are
                    // handled one after another, so starting both can wait about a minute in
                    // total.
                    isServiceSucceeded = StartWindowsService(serverHostName, serviceName, StartWindowsServicesTimeoutInSeconds * 1000, out serviceError);
                }
                else
                {
                    isServiceSucceeded = StopWindowsService(serverHostName, serviceName, out serviceError);
                }
                isSuccess = isSuccess && isServiceSucceeded;
                if (!isServiceSucceeded)
                {
                    errorBuilder.Append($"{serviceError}{System.Environment.NewLine}");
                }
                serviceError = null;
            }

            errorMessage = errorBuilder.ToString();


            return isSuccess;
        }
        public static bool StartAllLocalSelrifenDcsServices(out string errorMessage)
        {
            return StartOrStopAllSelrifenDcsServices(true, null, out errorMessage);
        }

        public static bool StopAllLocalSelrifenDcsServices(out string errorMessage)
        {
            return StartOrStopAllSelrifenDcsServices(false, null, out errorMessage);
        }

        /// <summary>
        /// Returns true whenever nothing throws, including when the service is absent, in which
        /// case serviceStatus stays null. It returns false only when listing or querying the
        /// services throws.
        /// </summary>
        public static bool GetServiceStatus(string serverHostName, string serviceName, out ServiceControllerStatus? serviceStatus, out string errorMessage)
        {
            serviceStatus = null;
            errorMessage = null;
            try
            {
                if (string.IsNullOrWhiteSpace(serverHostName))
                {
                    serverHostName = ".";
                }
                ServiceController[] services = ServiceController.GetServices(serverHostName);

                if (services != null && services.Length > 0)
                {
                    if (services.Any(s => s.ServiceName == serviceName))
                    {
                        ServiceController service = new ServiceController(serviceName, serverHostName);
                        serviceStatus = service.Status;
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to find service:'{serviceName}' due to '{ex.Message}'.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Polls every 100 ms, subtracts each pause from reTryInMilliseconds, and returns true as
        /// soon as a refreshed Status matches. With 250 ms, for example: check, pause 100 (150
        /// left), check, pause 100 (50 left), check, then a final 50 ms pause sets the budget to 0
        /// and the loop ends with no further check. The status at that point goes into
        /// serviceStatus and the result is false. An absent service gives false with serviceStatus
        /// null.
        /// </summary>
        private static bool WaitForServiceInStatus(string serverHostName, string serviceName, ServiceControllerStatus waitForStatus, int reTryInMilliseconds, out string serviceStatus, out string errorMessage)
        {
            errorMessage = null;
            serviceStatus = null;
            try
            {
                if (string.IsNullOrWhiteSpace(serverHostName))
                {
                    serverHostName = ".";
                }

                int waitForMilliSeconds = 100;
                ServiceController[] services = ServiceController.GetServices(serverHostName);
                if (services != null && services.Length > 0)
                {
                    if (services.Any(s => s.ServiceName == serviceName))
                    {
                        ServiceController service = new ServiceController(serviceName, serverHostName);
                        bool waitOver = false;
                        while (waitOver == false && reTryInMilliseconds > 0)
                        {
                            // ServiceController caches Status until Refresh is called, so without
                            // this call the loop would keep reading the first value it saw.
                            service.Refresh();
                            if (service.Status == waitForStatus)
                            {
                                return true;
                            }
                            if (reTryInMilliseconds > waitForMilliSeconds)
                            {
                                reTryInMilliseconds = (reTryInMilliseconds - waitForMilliSeconds);
                            }
                            else
                            {
                                waitForMilliSeconds = reTryInMilliseconds; //Last wait
                                reTryInMilliseconds = 0;
                            }
                            System.Threading.Thread.Sleep(waitForMilliSeconds); //Pause to check service status again
                        }
                        serviceStatus = service.Status.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to find service:'{serviceName}' due to '{ex.Message}'.";
            }
            return false;
        }

        /// <summary>
        /// Stops the service, waits up to 30000 ms for Stopped, starts it and then waits for
        /// Running, with each step running only if the previous one succeeded. The returned value
        /// comes from whichever ran last of the stop, the first wait and the start.
        /// </summary>
        public static bool RestartLocalDataCollectionService(out string errorMessage)
        {
            bool isSuccess = false;
            isSuccess = StopWindowsService(null, Constants.SelrifenDataCollectionServiceName, out errorMessage);

            string serviceStatus;
            if (isSuccess)
            {
                //wait for service to stop
                isSuccess = WaitForServiceInStatus(null, Constants.SelrifenDataCollectionServiceName, ServiceControllerStatus.Stopped, StartWindowsServicesTimeoutInSeconds * 1000, out serviceStatus, out errorMessage);
                if (isSuccess)
                {
                    //Restart to load new registry settings.
                    isSuccess = StartWindowsService(null, Constants.SelrifenDataCollectionServiceName, StartWindowsServicesTimeoutInSeconds * 1000, out errorMessage);
                    WaitForServiceInStatus(null, Constants.SelrifenDataCollectionServiceName, ServiceControllerStatus.Running, StartWindowsServicesTimeoutInSeconds * 1000, out serviceStatus, out errorMessage);
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// These private versions take a host name. The public Local versions call
        /// StartWindowsService and StopWindowsService directly with a null host instead of going
        /// through them.
        /// </summary>
        private static bool StartSelrifenAppServer(string appServerHostName, out string errorMessage)
        {
            return StartWindowsService(appServerHostName, Constants.SelrifenAppServiceName, StartWindowsServicesTimeoutInSeconds * 1000, out errorMessage);
        }
        public static bool StartLocalSelrifenAppServer(out string errorMessage)
        {
            return StartWindowsService(null, Constants.SelrifenAppServiceName, StartWindowsServicesTimeoutInSeconds * 1000, out errorMessage);
        }

        private static bool StopSelrifenAppServer(string appServerHostName, out string errorMessage)
        {
            return StopWindowsService(appServerHostName, Constants.SelrifenAppServiceName, out errorMessage);
        }
        public static bool StopLocalSelrifenAppServer(out string errorMessage)
        {
            return StopWindowsService(null, Constants.SelrifenAppServiceName, out errorMessage);
        }
    }
}
