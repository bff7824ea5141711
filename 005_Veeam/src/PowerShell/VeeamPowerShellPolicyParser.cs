/*
 * Hold what the raw parser extracts: one record per 13-field P line, with both XML fields already
 * decoded, plus the last reported version and the error messages.
 */
using System.Collections.Generic;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
  internal sealed class PowerShellPolicyRecord
  {
    public string PolicyName { get; set; }
    public string PolicyDescription { get; set; }
    public string PolicyId { get; set; }
    public string RootPolicyId { get; set; }
    public string ScheduleEnabled { get; set; }
    public string ScheduleXml { get; set; }
    public string OptionsXml { get; set; }
    public string ClientName { get; set; }
    public string TargetName { get; set; }
    public string BackupPolicyTag { get; set; }
    public string SourceType { get; set; }
    public string TypeToString { get; set; }
  }

  internal sealed class PowerShellPolicyParsedOutput
  {
    /// <summary>
    /// Starts empty so callers get an empty string rather than null when no V line appears.
    /// </summary>
    public string ProductVersion { get; set; } = string.Empty;
    public List<PowerShellPolicyRecord> Records { get; } = new List<PowerShellPolicyRecord>();
    public List<string> Errors { get; } = new List<string>();
  }
}
