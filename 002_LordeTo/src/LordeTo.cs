/*
 * Implements the service operation by running PuTTY's plink.exe to execute a command file on a
 * remote host over SSH. It decrypts the password when asked, then looks for the server among
 * PuTTY's cached host keys in the current user's registry. It starts plink with quoted arguments
 * and redirected streams, and writes "y" to its input when no cached key was found. Standard
 * output is copied to the output file or discarded, while stderr is collected at the same time;
 * stderr text containing "ERROR" is logged and thrown, and any other stderr text is logged as
 * information.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace LordeTo
{
    /// <summary>
    /// LordeTo
    /// </summary>
    /// 

    class LordeTo : ILordeTo
    {

        public bool FetchData(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS)
        {

            if (IsEncryptPS)
            {
                // When IsEncryptPS is false, Password goes to plink exactly as received.
                Password = AESEncryption.Decrypt(Password, InteropUtils.GetEncryptionKey("unknown"));
            }

            string registryKey = @"SOFTWARE\SimonTatham\PuTTY\SshHostKeys";
            bool isRegistryKeyExists = false;
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(registryKey);
            if (rk != null)
            {
                string[] registryValueNames = rk.GetValueNames();

                // Greedy groups match value names of the form keytype@port:host; for
                // "rsa2@22:myhost" the server group is "myhost".
                const string pattern = @"(.+)@(\d+):(?<server>.+)";
                IDictionary<string, string> values;
                foreach (string name in registryValueNames)
                {
                    if (GetGroupNames(name, pattern, out values))
                    {
                        // Only the host part is compared, case-insensitively, so a cached key for
                        // any port or key type counts as a match.
                        if (Server.Equals(values["server"], StringComparison.InvariantCultureIgnoreCase))
                        {
                            isRegistryKeyExists = true;
                            break;
                        }
                    }
                }

            }


            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = string.Format("\"{0}\"", Path.Combine(ClientPath, "plink.exe"));
            // Every value is wrapped by QuoteArgument, and -m makes plink read the commands to run
            // from the file at commandFullName.
            processInfo.Arguments = string.Format("-ssh {0} -l {1} -pw {2} -m {3} -batch", QuoteArgument(Server), QuoteArgument(Username), QuoteArgument(Password), QuoteArgument(commandFullName));
            processInfo.CreateNoWindow = true;
            processInfo.RedirectStandardInput = true;
            processInfo.RedirectStandardOutput = true;
            processInfo.UseShellExecute = false;
            processInfo.RedirectStandardError = true;

            Process process = new Process();
            process.StartInfo = processInfo;

            var cmd = string.Format("Executing command: {0} {1}", processInfo.FileName, processInfo.Arguments);

            // Masks the quoted password, including escaped characters, before the command line is
            // logged; for example -pw "p\"q" becomes -pw ***.
            string pat = @"-pw\s""(?:\\.|[^""\\])*""";
            string replacement = "-pw ***";
            Regex rgx = new Regex(pat);
            Log.Info(rgx.Replace(cmd, replacement));

            process.Start();
            // Stderr is read asynchronously before stdout is drained, so a full stderr pipe cannot
            // stall plink while this thread waits on stdout.
            var plinkErrorTask = process.StandardError.ReadToEndAsync();

            // Also taken when the PuTTY registry key is missing entirely, so rk is never
            // dereferenced here when it is null.
            if (rk == null || !isRegistryKeyExists)
            {                
                process.StandardInput.Write("y");
                Log.Info("Server was not found in PuTTy's trusted servers list");
            }

            // GetFileName is empty for a null or empty path or one ending in a separator; stdout
            // is then read to the end and thrown away.
            if (!string.IsNullOrEmpty(Path.GetFileName(outputFileFullName)))
            {
                using (StreamWriter processOutput = File.CreateText(outputFileFullName))
                {
                    using (StreamReader processStandardOutput = process.StandardOutput)
                    {
                        // AutoFlush pushes each line to the file as soon as it is written.
                        processOutput.AutoFlush = true;
                        while (true)
                        {
                            String line = processStandardOutput.ReadLine();
                            if (line == null) break;
                            processOutput.WriteLine(line);
                        }
                    }
                }
            }
            else
            {
                process.StandardOutput.ReadToEnd();
            }

            // Result blocks until plink closes stderr.
            string plinkOutput = plinkErrorTask.Result;

            process.WaitForExit();
            process.Close();

            if (!string.IsNullOrEmpty(plinkOutput))
            {
                // If stdout produced nothing but stderr did, the stderr text is appended to the
                // still-empty output file, so the caller sees it there.
                if (!string.IsNullOrEmpty(Path.GetFileName(outputFileFullName)) && new FileInfo(outputFileFullName).Length == 0)
                {
                    using (StreamWriter processOutput = new StreamWriter(outputFileFullName, true))
                    {
                        processOutput.WriteLine(plinkOutput);
                    }
                }

                // Any case-insensitive "ERROR" in stderr fails the call with an exception after
                // the file is written; otherwise the method returns true and never returns false.
                if (plinkOutput.IndexOf("ERROR", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Log.Error(plinkOutput);
                    throw new Exception(plinkOutput);
                }
                Log.Info(plinkOutput);
            }
            return true;
        }

        /// <summary>
        /// A null value becomes "". Backslashes before a quote are doubled and the quote is
        /// escaped, and trailing backslashes are doubled so they cannot escape the closing quote:
        /// p"q gives "p\"q" and x\ gives "x\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// On a match, maps each group name except group 0 to its captured value, keeping the first
        /// entry when names repeat. For the registry pattern, "rsa2@22:myhost" yields keys "1", "2"
        /// and "server". On no match, names is left empty and the method returns false.
        /// </summary>
        public static bool GetGroupNames(string content, string pattern, out IDictionary<string, string> names)
        {
            names = new Dictionary<string, string>();
            Regex RegexObj = new Regex(pattern);
            Match MatchResults = RegexObj.Match(content);
            if (MatchResults != null && MatchResults.Success)
            {
                string[] groupNames = RegexObj.GetGroupNames();
                if (MatchResults.Groups != null && groupNames != null && MatchResults.Groups.Count == groupNames.Length)
                {
                    for (int groupIdx = 1; groupIdx < MatchResults.Groups.Count; ++groupIdx)
                    {
                        if (!names.ContainsKey(groupNames[groupIdx]))
                        {
                            names.Add(groupNames[groupIdx], MatchResults.Groups[groupIdx].Value);
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
