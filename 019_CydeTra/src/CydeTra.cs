/*
 * Runs one metering pass as a console program and reports how it ended through the exit code. Main
 * validates the argument under a single-instance mutex, opens a WCF client to the app server and
 * reads an install-type registry value. A value that is read but does not match disables the meter
 * schedule and exits with 1. Otherwise StartMetering reads license usage and the last metering
 * status, posts a usage event to the Azure metering API with retries, and writes the result back
 * through the same client. RequestId, set from the argument, decides whether messages also reach
 * the activity log.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Common.RemoteWcf;

using DAL;
using Entities.AwsMetering;
using System.Security.Cryptography;
using CydeTra.ServiceReference1;

namespace CydeTra
{
    class CydeTraMain
    {
        #region Private Variables
        
        /// <summary>
        /// Opened in Main by ConnectToAppServer and used by every server call made from this class.
        /// </summary>
        private Server1Client serverClient = null;

        public const string ResourceId = "TODO";
        public const string DimensionId = "licensed_units";
        public const string PlanId = "selrifen-payg";

        #endregion

        #region Static Methods

        /// <summary>
        /// Writes the same line, prefixed with the local time, to both the trace source and the
        /// console.
        /// </summary>
        static void TraceLog(string logMessage)
        {
            CydeTraTrace.TraceSource.TraceInformation(DateTime.Now.ToString() + ": " + logMessage);
            Console.WriteLine(DateTime.Now.ToString() + ": " + logMessage);
        }

        #endregion Static Methods

        #region Private members

        /// <summary>
        /// Gets OR sets the RequestID
        /// </summary>
        private int? RequestId { get; set; }

        #endregion

        #region Ctor
        /// <summary>
        /// Private, so an instance exists only after Main has validated the argument and opened the
        /// server client.
        /// </summary>
        private CydeTraMain(int? requestId, Server1Client client)
        {
            RequestId = requestId;
            serverClient = client;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exit codes are 32 when another instance is running, 87 for a bad argument, 3 for a
        /// server connection failure, 1 when the install is not set for cloud metering, 6 when
        /// metering throws, and 0 when it completes. A metering call that fails without throwing
        /// still ends with 0, because its outcome is stored as a status row.
        /// </summary>
        static void Main(string[] args)
        {
            int? requestId = null;
            if (!ValidateParameter(args, out requestId))
            {
                return;
            }

            Server1Client serverClient = null;
            if (!ConnectToAppServer(out serverClient))
            {
                return;
            }

            CydeTraMain main = new CydeTraMain(requestId, serverClient);

            try
            {
                Exception registryException;
                string LocalRegistryValue = RegistryHelper.GetLocalMachineRegistryString($"{DalneNoCloudRegistryKey.DalneNoCloudPrefix}{DalneNoCloudRegistryKey.InstallTypeName}", out registryException);
                // A registry read error is only logged, and metering still goes ahead. The run
                // stops only when a value was read and differs, ignoring case, from the expected
                // install type; a null value also compares unequal to a non-null expected value.
                if (registryException != null)
                {
                    main.ToActivityLogAndLogFile($"Failed to get Selrifen LLC cloud registry with exception:{registryException.Message}", ActivityLog.LevelCode.Error);
                }
                else if (string.Compare(LocalRegistryValue, DalneNoCloudRegistryKey.InstallTypeValue, true) != 0)
                {
                    main.ToActivityLogAndLogFile($"Not set for cloud metering, value:{LocalRegistryValue}", ActivityLog.LevelCode.Warning);

                    //Disable Meter Schedule.
                    main.DisableMeterSchedule();

                    Environment.ExitCode = 1;
                    return;
                }
            }
            catch (Exception ex)
            {
                main.ToActivityLogAndLogFile($"Failed to get metering value from registry: {ex.Message}", ActivityLog.LevelCode.Error);
                CloseServerConnection(ref serverClient);
                return;
            }

            try
            {
                main.StartMetering();
            }
            catch (Exception ex)
            {
                main.ToActivityLogAndLogFile($"{Environment.NewLine}Launch CydeTra failed with exception:{ex.Message}", ActivityLog.LevelCode.Warning);
                Environment.ExitCode = 6;
                return;
            }
            finally
            {
                // Runs after both success and failure, so the WCF channel is released before Main
                // returns either way.
                CloseServerConnection(ref serverClient);
                                
            }

            main.ToActivityLogAndLogFile($"Launch CydeTra completed for requestId = {(requestId.HasValue==true?requestId.ToString():"none provided")}", ActivityLog.LevelCode.Warning);
            
            //Success!!
            Environment.ExitCode = 0;
        }

        /// <summary>
        /// Sets Environment.ExitCode before returning false, so Main only has to stop. On success
        /// requestId is -1 or a non-negative number, and StartMetering later turns -1 into null.
        /// </summary>
        private static bool ValidateParameter(string[] args, out int? requestId)
        {
            //Special request ID
            requestId = -2;

            //In case is running as interactive session
            bool isAppRunning;
            // The out flag is true only when this call created the named mutex; false means
            // another process already owns it, so this run exits with 32.
            Mutex mutex = new Mutex(true, "CydeTra", out isAppRunning);
            if (!isAppRunning)
            {
                Console.WriteLine($"Error: CydeTra.exe is already running in another process.{Environment.NewLine}");
                Environment.ExitCode = 32;
                return false;
            }
            GC.KeepAlive(mutex);

            TraceLog("Selrifen AzureMetering");

            //Check format
            if ((args == null) || (args.Length == 0) || (args[0] == "/?"))
            {
                TraceLog($"Incorrect format for input arguments{Environment.NewLine}");

                Console.WriteLine($"Usage: CydeTra.exe <request_id>{Environment.NewLine}");
                Console.WriteLine($"Usage: CydeTra.exe -1 (to run with no request ID){Environment.NewLine}");
                Environment.ExitCode = 87;
                return false;
            }

            int temp;
            // A non-numeric argument becomes -2 so that the range check below rejects it. "abc"
            // gives exit code 87, while "-1" and "0" pass, though "0" never writes activity log
            // rows because ToActivityLog needs a positive ID.
            if (!Int32.TryParse(args[0], out temp))
            {
                temp = -2;
            }

            requestId = temp;
            //Validate Request ID range
            if (requestId < -1)
            {
                TraceLog($"Invalid request ID - {args[0]}");
                Environment.ExitCode = 87;
                return false;
            }

            return true;
        }

        private static bool ConnectToAppServer(out Server1Client serverClient)
        {
            //Assume failure
            serverClient = null;

            //Start client
            CydeTraMain.TraceLog("Getting endpoint address for app server...");
            string uri = RemoteWcfHelpers.GetEndpointAddressUri();
            if (string.IsNullOrEmpty(uri))
            {
                CydeTraMain.TraceLog("WCF endpoint URI could not be acquired");
                Environment.ExitCode = 3;
                return false;
            }

            try
            {
                Uri myUri = new Uri(uri);
                // The expected server identity is an SPN built from the endpoint's host and port;
                // a URI on host srv and port 808 gives HOST/srv:808.
                string dns = string.Format("HOST/{0}:{1}", myUri.Host, myUri.Port);
                EndpointIdentity identity = EndpointIdentity.CreateSpnIdentity(dns);
                EndpointAddress endpoint = new EndpointAddress(myUri, identity, new AddressHeader[] { });
                // The binding is looked up by the configuration name NetTcpBinding_Server, so
                // construction throws if that endpoint configuration is absent.
                serverClient = new Server1Client("NetTcpBinding_Server", endpoint);
            }
            catch (Exception ex)
            {
                CydeTraMain.TraceLog($"Connecting to PelroRix failed with exception: {ex.Message}");
                Environment.ExitCode = 3;
                return false;
            }
            CydeTraMain.TraceLog($"Opening server connection to: {uri}");
            try
            {
                serverClient.Open();
            }
            catch (Exception ex)
            {
                CydeTraMain.TraceLog($"{Environment.NewLine}Failed to open connection to Selrifen WCF service at: {uri}");
                CydeTraMain.TraceLog($"{Environment.NewLine}{ex.Message}{Environment.NewLine}");
                Environment.ExitCode = 3;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Close shuts the channel down in order and can throw on a faulted or timed-out channel;
        /// those two exceptions fall back to Abort, which tears it down without waiting. The
        /// caller's variable is set to null through ref, so a second call does nothing.
        /// </summary>
        private static void CloseServerConnection(ref Server1Client serverProxy)
        {
            if (serverProxy != null)
            {
                try
                {
                    serverProxy.Close();
                }
                catch (CommunicationException)
                {
                    serverProxy.Abort();
                }
                catch (TimeoutException)
                {
                    serverProxy.Abort();
                }
                serverProxy = null;
            }
        }

        private void LogError(string message)
        {
            CydeTraMain.TraceLog(message);
        }

        private void LogException(Exception ex, bool logActivity = false, HttpStatusCode? statusCode = null)
        {
            // When an HTTP status is given, its name replaces the exception type, as in "Exception
            // type: Conflict with message:...".
            string exMsg = $"Exception type: {(statusCode.HasValue ? statusCode.ToString() : ex.GetType().ToString())} with message:{ex.Message}";
            LogError(exMsg);

            if (logActivity)
            {
                ToActivityLog(exMsg, ActivityLog.LevelCode.Warning);
            }
        }

        /// <summary>
        /// Rows are written only for a positive RequestId and a non-empty message. Longer messages
        /// are cut to their first 512 characters, so a 600-character message loses its last 88.
        /// </summary>
        private void ToActivityLog(string message, ActivityLog.LevelCode levelCode = ActivityLog.LevelCode.Warning)
        {
            //Add entry to ActivityLog table
            if (RequestId != null)
            {
                if ((RequestId.Value > 0) && (!string.IsNullOrEmpty(message)))
                {
                    if (message.Length > 512)
                        message = message.Substring(0, 512);
                    DAL.ActivityLog.AddActivityLog(message, RequestId, levelCode, "");
                }
            }
        }

        private void ToActivityLogAndLogFile(string message, ActivityLog.LevelCode levelCode = ActivityLog.LevelCode.Warning)
        {
            ToActivityLog(message, levelCode); 
            TraceLog(message);
        }

        /// <summary>
        /// A non-success result is only traced and does not change the exit code that Main sets
        /// afterwards.
        /// </summary>
        private void DisableMeterSchedule()
        {
            Common.Enums.EDBResult disable = this.serverClient.DisableAzureMeterSchedule();
            if (disable != Common.Enums.EDBResult.Success)
            {
                LogError("Failed to disable Azure Meter schedule");
            }
        }

        /// <summary>
        /// Each attempt authenticates and then posts one usage event, for at most three attempts
        /// and with no delay between them. A Conflict status returns DuplicateRequestFailure and a
        /// BadRequest returns UnExpectedExpection at once, without retrying. Three failed
        /// authentications return CreateMeterClientFailure, and three other exceptions leave the
        /// loop and return Failed.
        /// </summary>
        private MeteringStatusCode StartMeter(int unitInUsed, DateTime timestamp, out string errorMessage)
        {
            errorMessage = string.Empty;
            AzureRequestManager rm = new AzureRequestManager();
            string usageRequestUrl = $"api/usageEvent?api-version=2018-08-31";
            // The sortable "s" format with the invariant culture gives an ISO 8601 date and time
            // with no offset.
            var usageEvent = new { resourceId = ResourceId, quantity = 10, dimension = DimensionId, effectiveStartTime = timestamp.ToString("s", System.Globalization.DateTimeFormatInfo.InvariantInfo), planId = PlanId };
            int maxRetry = 3;
            int retry = 0;
            do
            {
                try
                {
                    bool isAuthenticated = rm.Authenticate();
                    if (isAuthenticated)
                    {
                        UsageEventRsp usageEventRsp = rm.ExecutePostRequest<UsageEventRsp>(usageRequestUrl, usageEvent, true);
                        LogError($"Meter sent with status:{rm.statusCode.ToString()}");

                        //Successfull
                        errorMessage = string.Empty;
                        return MeteringStatusCode.Okay;
                    }
                    else
                    {
                        retry++;
                        if (retry >= maxRetry)
                        {
                            errorMessage = $"Exceed retry max. Retry count:{retry.ToString()}, max:{maxRetry.ToString()}";
                            ToActivityLogAndLogFile(errorMessage, ActivityLog.LevelCode.Warning);

                            errorMessage = "Failed to create Azure market place meterting client";
                            return MeteringStatusCode.CreateMeterClientFailure;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The status code read from the request manager after the exception decides
                    // whether the failure is final or gets another attempt.
                    if (rm.statusCode == HttpStatusCode.Conflict)
                    {
                        errorMessage = $"{rm.statusCode.ToString()}{ex.Message}";
                        ToActivityLogAndLogFile(errorMessage, ActivityLog.LevelCode.Warning);
                        LogException(ex, false, rm.statusCode);
                        return MeteringStatusCode.DuplicateRequestFailure;
                    }
                    else if (rm.statusCode == HttpStatusCode.BadRequest)
                    {
                        //400
                        LogException(ex, true, rm.statusCode);
                        return MeteringStatusCode.UnExpectedExpection;
                    }
                    else
                    {
                        // On the first two such failures the error is only traced. On the third,
                        // retry reaches 3, the failure also goes to the activity log, and the loop
                        // ends with the retry-count message left in errorMessage.
                        retry++;
                        if (retry >= maxRetry)
                        {
                            errorMessage = $"Exceed retry max. Retry count:{retry.ToString()}, max:{maxRetry.ToString()}";
                            ToActivityLogAndLogFile(errorMessage, ActivityLog.LevelCode.Warning);
                            LogException(ex, true, rm.statusCode);
                        }
                        else
                        {
                            LogException(ex, false, rm.statusCode);
                        }
                    }
                }           
            } while (retry < maxRetry);

            return MeteringStatusCode.Failed;
        }

        /// <summary>
        /// Folds one result into the consecutive-failure count. With 2 prior failures, Okay gives
        /// 0, and Failed or UnExpectedExpection gives 3. The endpoint, client-creation and
        /// duplicate-request failures, like any other code, leave the count at 2.
        /// </summary>
        private int GetNumberOfFailedMetering(MeteringStatusCode code, int numberOfPriorFailures)
        {
            switch (code)
            {
                case MeteringStatusCode.Okay:
                    return 0;
                case MeteringStatusCode.Failed:
                case MeteringStatusCode.UnExpectedExpection:
                    return numberOfPriorFailures + 1;
                case MeteringStatusCode.EndPointFailure:
                case MeteringStatusCode.CreateMeterClientFailure:
                case MeteringStatusCode.DuplicateRequestFailure:
                    //When server side is failure, project no license to customer, don't update meter status at all
                    return numberOfPriorFailures;
                default:
                    return numberOfPriorFailures;
            }
        }

        /// <summary>
        /// Any exception from the server or database calls is logged, also to the activity log, and
        /// rethrown so that Main exits with 6. A non-Okay metering result does not throw and is
        /// recorded instead.
        /// </summary>
        private void StartMetering()
        {
            TraceLog($"Starting Azure metering ...");
            // Only -1 can reach here as a negative value. It becomes null, so no activity log rows
            // are written and null is passed to AddAwsMeteringStatus.
            if ((RequestId != null) && (RequestId.Value < 0))
            {
                RequestId = null;
            }

            try
            {
                int numberOfPriorFailures = 0;

                int NumberOfLicensedObjects = serverClient.GetLicenseUsage();
                //Get system level metering last status
                AwsMeteringStatus systemLastestMeteringStatus = serverClient.GetLastestAwsMeteringStatus();
                if (systemLastestMeteringStatus != null)
                {
                    numberOfPriorFailures = systemLastestMeteringStatus.ConsecutiveFailures ?? 0;
                }

                //Add a random seconds, lowering the possiblity of duplicate key error
                Random rdmGenerator = new Random(DateTime.UtcNow.Millisecond);
                System.DateTime start = DateTime.UtcNow;
                System.DateTime executeTime = DateTime.Now;
                System.DateTime neverTime = start;
                // NextDouble lies in [0, 1), so the product lies in (-60, 0] and the int cast
                // truncates toward zero, giving -59 to 0 whole seconds; 0.5 gives -30. The UTC
                // start time and the local execute time move back by the same amount.
                int randomSeconds = (int)(rdmGenerator.NextDouble() * 60 * -1);
                start = start.AddSeconds(randomSeconds);
                executeTime = executeTime.AddSeconds(randomSeconds);

                if (NumberOfLicensedObjects < 0)
                {
                    NumberOfLicensedObjects = 0;
                    ToActivityLogAndLogFile("Zero unit used", ActivityLog.LevelCode.Warning);
                }

                string errorMessage;
                MeteringStatusCode meteringResult = StartMeter(
                    NumberOfLicensedObjects,
                    start,
                    out errorMessage);
                numberOfPriorFailures = GetNumberOfFailedMetering(meteringResult, numberOfPriorFailures);


                // neverTime holds the unshifted UTC run time; if metering did not succeed, it is
                // moved two years back before it is encrypted below.
                if (meteringResult != MeteringStatusCode.Okay)
                {
                    neverTime = neverTime.AddYears(-2);
                }

                //check encrption flag
                string encryptionFlag = ConfigParamDAL.GetConfigParam("EnableSHA256Encryption");
                // Only a config value equal to TRUE, ignoring case, enables encryption; a missing
                // or different value passes false to Encrypt.
                bool enableEncryption = string.Equals(encryptionFlag, "TRUE", StringComparison.OrdinalIgnoreCase);

                string neverTimestamp = Common.Crypto.AESEncryption.Encrypt(neverTime.ToString("MM/dd/yyyy HH:mm:ss 'GMT'"), GeneralSettingsDAL.Instance.GetEncryptionKey("911rem"), enableEncryption);

                // The failure count passed here is the one GetNumberOfFailedMetering derived from
                // the last stored status and this run's result.
                serverClient.AddAwsMeteringStatus(start, executeTime, RequestId, (int)meteringResult, errorMessage, numberOfPriorFailures, neverTimestamp);
            }
            catch (Exception ex)
            {
                LogException(ex, true);
                throw;
            }
        }

        #endregion
    }

    /// <summary>
    /// Shape of the response body for a usage-event post; StartMeter passes it as the type for
    /// ExecutePostRequest to fill.
    /// </summary>
    internal class UsageEventRsp
    {
        public string usageEventId { get; set; }
        public string status { get; set; }
        public string messageTime { get; set; }
        public string resourceId { get; set; }
        public double quantity { get; set; }
        public string dimension { get; set; }
        public string effectiveStartTime { get; set; }
        public string planId { get; set; }
    }

}
