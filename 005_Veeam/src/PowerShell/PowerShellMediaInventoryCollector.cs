/*
 * Runs a fixed sequence of PowerShell scripts against a backup server and turns the combined text
 * output into media inventory records. The scripts run either live through a PsSession or replayed
 * through the capture gateway. CollectMediaInventoryData drives the flow: it gathers the raw text,
 * has the raw parser split it, validates the reported product version, maps the parsed data into
 * MediaInventoryData and fills its headers, then hands everything to the debug service. The mapped
 * result is kept in _data, so SaveDataToRepository works only after a collection has run. Live
 * runs open a fresh session for each attempt and retry bootstrap failures according to the
 * execution policy.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal sealed class PowerShellMediaInventoryCollector
    {
        private readonly string _server;
        private readonly string _username;
        private readonly string _password;
        private readonly string _pwshPath;
        private readonly string _modulePath;
        /// <summary>
        /// Decides whether the run is playback; both CollectMediaInventoryData and
        /// RunCollectSession branch on its IsPlayback flag.
        /// </summary>
        private readonly PowerShellCaptureGateway _captureGateway;
        private readonly PowerShellMediaInventoryRawParser _parser;
        private readonly PowerShellMediaInventoryMapper _mapper;
        private readonly PowerShellMediaInventoryPersistence _persistence;
        private readonly PowerShellMediaInventoryDebugService _debug;
        /// <summary>
        /// Controls how the helper-function phases are built and whether the extra SOBR object
        /// storage phase is sent.
        /// </summary>
        private readonly bool _extendedDebugLogging;
        private readonly PowerShellExecutionPolicy _executionPolicy;
        /// <summary>
        /// Holds the result of the last CollectMediaInventoryData call and stays null until then,
        /// which SaveDataToRepository checks.
        /// </summary>
        private MediaInventoryData _data;

        internal PowerShellMediaInventoryCollector(
            Repository repository,
            string server,
            string username,
            string password,
            string serverName,
            string pwshPath = "default",
            string modulePath = "default",
            string cacheDirectory = null,
            bool extendedDebugLogging = false,
            PowerShellExecutionPolicy executionPolicy = null,
            Capture captureMode = Capture.None,
            string captureDirectory = null,
            string captureName = "VeeamPowerShellCollector")
        {
            _server   = server;
            _username = username;
            _password = password;
            // ResolvePaths writes straight into the two readonly path fields through out
            // parameters, which the language allows only inside the constructor.
            VeeamPowerShellCollector.ResolvePaths(pwshPath, modulePath, out _pwshPath, out _modulePath);
            _extendedDebugLogging = extendedDebugLogging;
            // When no policy is supplied, a PowerShellExecutionPolicy(3, 15) is created, so
            // _executionPolicy is never null after construction.
            _executionPolicy = executionPolicy ?? new PowerShellExecutionPolicy(3, 15);
            _captureGateway = new PowerShellCaptureGateway(captureMode, captureDirectory, captureName);
            _parser = new PowerShellMediaInventoryRawParser();
            _mapper = new PowerShellMediaInventoryMapper();
            _persistence = new PowerShellMediaInventoryPersistence(repository, serverName);
            _debug = new PowerShellMediaInventoryDebugService(cacheDirectory, extendedDebugLogging);
        }

        /// <summary>
        /// The returned status accumulates outcomes from every step: one recoverable error for each
        /// script error the parser reports, plus a warning or a non-recoverable error from version
        /// validation. A bad status does not stop the pipeline, so mapping, header population and
        /// debug output still run after a version error.
        /// </summary>
        internal CollectionStatus CollectMediaInventoryData()
        {
            CollectionStatus status = new CollectionStatus();
            StringBuilder rawOutput = new StringBuilder();

            // Playback needs no session, so null is passed; RunCollectSession rejects any other
            // pairing of session and mode.
            if (_captureGateway.IsPlayback)
            {
                RunCollectSession(null, rawOutput);
            }
            else
            {
                RunLiveCollectSessionWithRetry(rawOutput);
            }

            string collectedText = rawOutput.ToString();
            // The output of all phases is parsed as one block of text, in the order the phases
            // were sent.
            MediaInventoryRawData raw = _parser.Parse(collectedText);

            foreach (string scriptError in raw.Errors)
            {
                Logger.LogDomWarn("Veeam PS media inventory script error: {0}", scriptError);
                status.FoundRecoverableError();
            }

            ValidateVersion(raw.ProductVersion, status);
            _data = _mapper.Map(raw, status);
            _persistence.PopulateHeaders(_data);
            // The debug service receives the raw text, the parsed form and the mapped data, after
            // the headers have been populated.
            _debug.Write(collectedText, raw, _data);

            Logger.LogDomInfo(
                "Veeam PS media inventory: devices={0}, pools={1}, volumes={2}, images={3}.",
                _data.DeviceRecords.Count,
                _data.PoolRecords.Count,
                _data.VolumeRecords.Count,
                _data.ImageRecords.Count);

            return status;
        }

        /// <summary>
        /// Persists the data from the most recent collection and throws InvalidOperationException
        /// if no collection has run yet.
        /// </summary>
        internal void SaveDataToRepository()
        {
            if (_data == null)
            {
                throw new InvalidOperationException("Veeam PowerShell media inventory data has not been collected.");
            }

            _persistence.Save(_data);
        }

        /// <summary>
        /// Makes up to RetryCount + 1 attempts, each in a new PsSession built with the same
        /// environment variables. For example, with RetryCount 3 the loop runs attempts 0 to 3 and
        /// logs them as 1/4 through 4/4. A failure is caught only when the policy's
        /// ShouldRetryBootstrapPhase filter accepts it; any other exception leaves the method at
        /// once, with no delay.
        /// </summary>
        private void RunLiveCollectSessionWithRetry(StringBuilder output)
        {
            System.Exception lastException = null;
            IDictionary<string, string> envVars = BuildEnvVars();

            for (int attempt = 0; attempt <= _executionPolicy.RetryCount; attempt++)
            {
                try
                {
                    using (PsSession session = new PsSession(_pwshPath, envVars))
                    {
                        // Each attempt writes to its own buffer, and that buffer is copied to
                        // output only after the whole session succeeds, so text from a failed
                        // attempt never reaches the parser.
                        StringBuilder attemptOutput = new StringBuilder();
                        RunCollectSession(session, attemptOutput);
                        output.Clear();
                        output.Append(attemptOutput.ToString());
                        return;
                    }
                }
                catch (System.Exception ex) when (_executionPolicy.ShouldRetryBootstrapPhase(ex, attempt, out string phase))
                {
                    // The filter also runs on the final attempt; if it accepts that failure, the
                    // loop ends and the saved exception is rethrown below.
                    lastException = ex;
                    Logger.LogInfo(
                        "Veeam PS media inventory: phase '{0}' failed on attempt {1}/{2}; retrying after {3} s. Error: {4}",
                        phase,
                        attempt + 1,
                        _executionPolicy.RetryCount + 1,
                        _executionPolicy.RetryDelayMs / 1000,
                        ex.Message);

                    // The delay is skipped when it is zero or negative, and it is also applied
                    // after the last failed attempt, before the rethrow.
                    if (_executionPolicy.RetryDelayMs > 0)
                    {
                        Thread.Sleep(_executionPolicy.RetryDelayMs);
                    }
                }
            }

            if (lastException != null)
            {
                // ExceptionDispatchInfo rethrows the last retried exception with its original
                // stack trace.
                ExceptionDispatchInfo.Capture(lastException).Throw();
            }

            // Reached only when the loop body never ran, which happens if RetryCount is negative.
            throw new InvalidOperationException("Veeam PS media inventory: live collection retry loop exited unexpectedly.");
        }

        /// <summary>
        /// Sends every collection phase in a fixed order through a PowerShellExecutionService bound
        /// to the given session and the capture gateway. The setup phases (helper functions, debug
        /// flag, module import, connect) pass throwOnError as true. The data phases pass false, and
        /// each of their replies is appended to output in send order.
        /// </summary>
        private void RunCollectSession(PsSession session, StringBuilder output)
        {
            // Playback and a live session exclude each other; these two checks make the session
            // argument match the capture mode.
            if (_captureGateway.IsPlayback && session != null)
            {
                throw new InvalidOperationException("Veeam PowerShell playback cannot execute with a live PsSession.");
            }

            if (!_captureGateway.IsPlayback && session == null)
            {
                throw new InvalidOperationException("Veeam PowerShell live media inventory requires a PsSession. CaptureMode=" + _captureGateway.ModeName + ".");
            }

            Logger.LogDomInfo("Veeam PS media inventory: running collection. CaptureMode={0}, Playback={1}.", _captureGateway.ModeName, _captureGateway.IsPlayback);

            PowerShellExecutionService exec = new PowerShellExecutionService(
                (phase, script, throwOnError) => session.Send(phase, script, throwOnError),
                _captureGateway);

            // Each helper phase key is prefixed with media.init., so every helper is sent under
            // its own phase name.
            foreach (KeyValuePair<string, string> helper in PowerShellMediaInventoryScriptBuilder.BuildHelperFunctionPhases(_extendedDebugLogging))
            {
                exec.Send("media.init." + helper.Key, helper.Value, true);
            }

            exec.Send(
                "media.debug_flag",
                PowerShellMediaInventoryScriptBuilder.BuildRuntimeDebugFlagScript(_extendedDebugLogging),
                true);

            // Single quotes in the module path are doubled to escape them inside the PowerShell
            // single-quoted literal; for example C:\a'b\m.psd1 becomes 'C:\a''b\m.psd1'.
            exec.Send("media.import", "Import-Module '" + _modulePath.Replace("'", "''") + "' -ErrorAction Stop", true);
            exec.Send("media.connect", PowerShellScriptBuilder.BuildConnectScript(), true);

            // From here on throwOnError is false, and each phase reply is appended to output right
            // after it is sent.
            exec.AppendOutput(output, exec.Send("media.version", PowerShellMediaInventoryScriptBuilder.BuildVersionScript(), false));
            exec.AppendOutput(output, exec.Send("media.repos_disk", PowerShellMediaInventoryScriptBuilder.BuildDiskRepositoriesScript(), false));
            exec.AppendOutput(output, exec.Send("media.repos_scaleout", PowerShellMediaInventoryScriptBuilder.BuildScaleOutRepositoriesScript(), false));
            exec.AppendOutput(output, exec.Send("media.repos_object", PowerShellMediaInventoryScriptBuilder.BuildObjectRepositoriesScript(), false));
            exec.AppendOutput(output, exec.Send("media.repos_cloud", PowerShellMediaInventoryScriptBuilder.BuildCloudRepositoriesScript(), false));
            exec.AppendOutput(output, exec.Send("media.tape_libraries", PowerShellMediaInventoryScriptBuilder.BuildTapeLibrariesScript(), false));
            exec.AppendOutput(output, exec.Send("media.tape_pools", PowerShellMediaInventoryScriptBuilder.BuildTapePoolsScript(), false));
            exec.AppendOutput(output, exec.Send("media.tape_media", PowerShellMediaInventoryScriptBuilder.BuildTapeMediaScript(), false));
            exec.AppendOutput(output, exec.Send("media.backups", PowerShellMediaInventoryScriptBuilder.BuildBackupsScript(), false));
            exec.AppendOutput(output, exec.Send("media.restore_points", PowerShellMediaInventoryScriptBuilder.BuildRestorePointsScript(), false));

            // The SOBR object storage phase is sent only when extended debug logging is on.
            if (_extendedDebugLogging)
            {
                exec.AppendOutput(output, exec.Send(
                    "media.sobr_object_storage",
                    PowerShellMediaInventoryScriptBuilder.BuildSobrObjectStorageScript(),
                    false));
            }
        }

        /// <summary>
        /// The server name and credentials reach each PsSession as environment variables, with null
        /// values turned into empty strings. VEEAM_CONSOLE_PATH is derived from the resolved module
        /// path.
        /// </summary>
        private IDictionary<string, string> BuildEnvVars()
        {
            return new Dictionary<string, string>
            {
                ["VEEAM_SERVER"]       = _server   ?? string.Empty,
                ["VEEAM_USER"]         = _username ?? string.Empty,
                ["VEEAM_PASS"]         = _password ?? string.Empty,
                ["VEEAM_CONSOLE_PATH"] = PowerShellProcessRunner.DerivConsolePath(_modulePath)
            };
        }

        /// <summary>
        /// Only the first dot-separated component is checked. For example, "12.3.0" gives major 12
        /// and a non-recoverable error, "13.0.1" passes, and "v13.0" fails to parse and records a
        /// warning. A blank version is logged and leaves the status unchanged.
        /// </summary>
        private static void ValidateVersion(string productVersion, CollectionStatus status)
        {
            if (string.IsNullOrWhiteSpace(productVersion))
            {
                Logger.LogDomInfo("Veeam PS media inventory: server version was not returned by PowerShell.");
                return;
            }

            string[] components = productVersion.Split('.');
            int major;
            if (components.Length == 0 || !int.TryParse(components[0], out major))
            {
                Logger.LogDomWarn("Veeam PS media inventory: unable to parse server version '{0}'.", productVersion);
                status.FoundWarning();
                return;
            }

            if (major < 13)
            {
                Logger.LogDomError("Veeam PS media inventory requires VBR 13 or later. Detected version: {0}.", productVersion);
                status.FoundNonRecoverableError();
            }
        }
    }
}
