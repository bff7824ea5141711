using System;
using System.Diagnostics;
using System.IO;
using Renci.SshNet;

namespace Networker
{
    /// <summary>
    /// Runs a NetWorker command into a capture file in ProcessFolder, or plays that file back: locally through a
    /// batch file (as the nsradmin captures are run), or over SSH on the server when the access method is SSH.
    /// Execute returns a reader of the captured output; a playback without its file gives null.
    /// </summary>
    public class ProcessShellCapture
    {
        public string CaptureDescription { get; set; }
        public string ServerName { get; set; }
        public string Username { get; set; }
        public string UserPassword { get; set; }
        public LogAccessMethod AccessMethod { get; set; }
        public string ServerBinPath { get; set; }
        public bool PlaybackCapture { get; set; }
        public string ProcessFolder { get; set; }
        public string BatchFileName { get; set; }
        public string CaptureFileName { get; set; }

        /// <summary>The command line, built from this capture (e.g. with GetBinCommand).</summary>
        public Func<ProcessShellCapture, string> CommandFactory { get; set; }

        /// <summary>
        /// The path of a NetWorker command: in ServerBinPath, or when that is "default", in the NetWorker bin folder
        /// of this machine (over SSH: the command as the server's path finds it).
        /// </summary>
        public string GetBinCommand(string command)
        {
            bool defaultPath = string.IsNullOrWhiteSpace(ServerBinPath) || ServerBinPath == "default";
            if (AccessMethod == LogAccessMethod.SSH)
            {
                return defaultPath ? command : ServerBinPath.TrimEnd('/') + "/" + command;
            }
            return Path.Combine(defaultPath ? ConstantsExtension.GetNetworkerBinDir() : ServerBinPath, command + ".exe");
        }

        public StreamReader Execute()
        {
            string captureFile = Path.Combine(ProcessFolder, CaptureFileName);
            if (PlaybackCapture)
            {
                TimeLogger.LogDomInfo("Reading playback of {0} from {1}", CaptureDescription, captureFile);
                return File.Exists(captureFile) ? new StreamReader(captureFile) : null;
            }

            string command = CommandFactory(this);
            TimeLogger.LogDomInfo("Reading {0}: {1}", CaptureDescription, command);
            string stdErr;
            if (AccessMethod == LogAccessMethod.SSH)
            {
                using (var ssh = new SshClient(ServerName, Username, UserPassword))
                {
                    ssh.Connect();
                    using (var result = ssh.RunCommand(command))
                    {
                        File.WriteAllText(captureFile, result.Result);
                        stdErr = result.Error;
                    }
                }
            }
            else
            {
                string batchFile = Path.Combine(ProcessFolder, BatchFileName);
                File.WriteAllText(batchFile, string.Format("@echo off\r\n{0} > \"{1}\"\r\n", command, captureFile));
                var process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = batchFile,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardError = true
                    }
                };
                process.Start();
                stdErr = process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            if (!string.IsNullOrEmpty(stdErr))
            {
                TimeLogger.LogDomWarn(stdErr);
            }
            return new StreamReader(captureFile);
        }
    }
}
