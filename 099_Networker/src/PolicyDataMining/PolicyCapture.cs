/*
 * Captures backup policy definitions from a server by running the nsrpolicy command through
 * ProcessShellCapture and storing each policy's name and text in the repository's
 * NSRPolicyOutputs. GetCapture drives the work: getPolicyOutputs asks getPolicyNames for one name
 * per output line, then calls getPolicyDefinition once per non-blank name and joins that output
 * into a single text. Both helpers are lazy iterators, so the shell commands run only while
 * BulkInsert enumerates the outputs, one policy at a time. Every capture takes its server,
 * credentials, bin path and capture folder from the IPolicyProperties given to the constructor.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Linq;

namespace Networker.PolicyDataMining
{
    public class PolicyCapture : IDisposable
    {
        /// <summary>
        /// Characters that AsIdentifier is told to keep when a policy name is turned into batch and
        /// output file names.
        /// </summary>
        const string const_FileNameKeepCharacters = " ~!@#$%^&()_+`-={}[];'\",.";

        IPolicyProperties _properties;
        /// <summary>
        /// Set by GetCapture and read only there.
        /// </summary>
        NsrRepository _nsrRepository;

        public PolicyCapture(IPolicyProperties properties)
        {
            _properties = properties;
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// Unless the capture type is WorkDatabase, new policy rows are bulk-inserted first. The
        /// result is whether NSRPolicyOutputs holds any rows afterwards, so in WorkDatabase mode it
        /// reports rows that were already there.
        /// </summary>
        public bool GetCapture(NsrRepository nsrRepository)
        {
            bool has_rows = false;
            _nsrRepository = nsrRepository;
            if (_properties.PlaybackCaptureType != PlaybackCaptureTypes.WorkDatabase)
                _nsrRepository.NSRPolicyOutputs.BulkInsert(getPolicyOutputs());
            if (_nsrRepository.NSRPolicyOutputs.Any()) has_rows = true;
            return has_rows;
        }
        /// <summary>
        /// Returns the number of lines the policy list command produced, blank lines included. Zero
        /// means the command produced no output or its reader was null.
        /// </summary>
        public int TestConnection()
        {
            return getPolicyNames().Count();
        }

        private System.Collections.Generic.IEnumerable<NSRPolicyOutput> getPolicyOutputs()
        {
            foreach (string policy_name in getPolicyNames())
            {
                // Blank lines in the list output are skipped, so no definition command runs for
                // them.
                if (!string.IsNullOrWhiteSpace(policy_name))
                {
                    // Each output line is appended with a line break, so two lines "a" and "b"
                    // become "a\nb\n" using the platform newline. A definition with no output
                    // becomes an empty string.
                    string policy_text =
                        getPolicyDefinition(policy_name).
                        Aggregate(new System.Text.StringBuilder(""), (sb, line) => sb.AppendLine(line)).
                        ToString();

                    var output = new NSRPolicyOutput
                    {
                        PolicyName = policy_name,
                        PolicyText = policy_text
                    };
                    yield return output;
                }
            }
        }

        /// <summary>
        /// Yields each raw line of the "policy list" output unchanged, blank lines included. The
        /// capture reuses the fixed batch and output file names on every call.
        /// </summary>
        private System.Collections.Generic.IEnumerable<String> getPolicyNames()
        {
            ProcessShellCapture process_shell_capture = new ProcessShellCapture
            {
                CaptureDescription = "list of policies from server",
                ServerName = _properties.Server,
                Username = _properties.Username,
                UserPassword = _properties.UserPassword,
                AccessMethod = _properties.LogAccessMethod,
                ServerBinPath = _properties.ServerBinPath,
                PlaybackCapture = (_properties.PlaybackCaptureType == PlaybackCaptureTypes.OutputFiles),
                ProcessFolder = _properties.CapturePath,
                BatchFileName = "NsrPolicies.cmd",
                CaptureFileName = "NsrPolicies.out",
                CommandFactory = (sh) =>
                    $"\"{sh.GetBinCommand("nsrpolicy")}\"" +
                    $" policy list" +
                    $" -s {_properties.Server}"
            };

            using (var reader = process_shell_capture.Execute())
            {
                // A null reader yields no names, and no exception is raised.
                if (reader != null)
                {
                    while (!reader.EndOfStream)
                    {
                        yield return reader.ReadLine();
                    }
                }
            }
        }
        private System.Collections.Generic.IEnumerable<String> getPolicyDefinition(
            String policyName)
        {
            // Each policy gets its own batch and output file pair, named from the policy name
            // after AsIdentifier is applied.
            string capture_name = "NsrPolicy_" +
                policyName.AsIdentifier(const_FileNameKeepCharacters, ".");
            // Double quotes are removed so the name can sit inside the quoted -p argument without
            // ending it early.
            string quoted_policy_name = policyName.Replace("\"", "");

            ProcessShellCapture process_shell_capture = new ProcessShellCapture
            {
                CaptureDescription = $"definition for policy \"{policyName}\"",
                ServerName = _properties.Server,
                Username = _properties.Username,
                UserPassword = _properties.UserPassword,
                AccessMethod = _properties.LogAccessMethod,
                ServerBinPath = _properties.ServerBinPath,
                PlaybackCapture = (_properties.PlaybackCaptureType == PlaybackCaptureTypes.OutputFiles),
                ProcessFolder = _properties.CapturePath,
                BatchFileName = capture_name + ".cmd",
                CaptureFileName = capture_name + ".out",
                CommandFactory = (sh) =>
                    $"\"{sh.GetBinCommand("nsrpolicy")}\"" +
                    $" policy display" +
                    $" -s {_properties.Server}" +
                    $" -p \"{quoted_policy_name}\""
            };

            using (var reader = process_shell_capture.Execute())
            {
                if (reader != null)
                {
                    while (!reader.EndOfStream)
                    {
                        yield return reader.ReadLine();
                    }
                }
            }
        }
    }
}
