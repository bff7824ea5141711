/*
 * Turns line-oriented script output into a product version, policy records and error messages. It
 * also cleans backup records by trimming text, filling a blank name or description from the other,
 * and dropping ignored clients and duplicates. Finally, it expands each enabled computer-backup
 * policy into one derived policy per client, copying that policy's schedules, calendars, windows
 * and targets. The materializer appends to the caller's lists in place, and every id match is
 * case-insensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selrifen.ManagedAPI;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
  internal sealed class PowerShellPolicyCollectionResult
  {
    /// <summary>
    /// Null arguments become an empty string or an empty list, so readers of the result never meet
    /// null.
    /// </summary>
    internal PowerShellPolicyCollectionResult(string productVersion, List<VeeamBackupData> schedulePolicyData)
    {
      ProductVersion = productVersion ?? string.Empty;
      SchedulePolicyData = schedulePolicyData ?? new List<VeeamBackupData>();
    }

    internal string ProductVersion { get; }
    internal List<VeeamBackupData> SchedulePolicyData { get; }
  }

  internal static class PolicyCompatibilityMaterializer
  {
    /// <summary>
    /// Sits between a base id and a client id, so base "abc" and client "c1" give
    /// "abc|derived-client|c1".
    /// </summary>
    private const string DerivedPolicyMarker = "|derived-client|";
    private const string ComputerBackupPolicyTag = "ComputerBackupJob";

    /// <summary>
    /// Appends the derived rows to the six caller-owned lists and returns how many derived policies
    /// were added; if any argument is null it returns 0 and changes nothing.
    /// </summary>
    internal static int MaterializeDerivedComputerPolicies(
      IEnumerable<VeeamBackupData> schedulePolicyData,
      List<PolicyInfo> policyInfoList,
      List<PolicySchedule> policyScheduleList,
      List<PolicyCalendar> policyCalendarList,
      List<PolicyWindow> policyWindowList,
      List<PolicyClient> policyClientList,
      List<PolicyTarget> policyTargetList)
    {
      if (schedulePolicyData == null ||
        policyInfoList == null ||
        policyScheduleList == null ||
        policyCalendarList == null ||
        policyWindowList == null ||
        policyClientList == null ||
        policyTargetList == null)
      {
        return 0;
      }

      var policyIds = BuildComputerBackupPolicyIds(schedulePolicyData);
      if (policyIds.Count == 0)
        return 0;

      // ToDictionary throws if two policies have PolicyIDs that differ only by letter case.
      var policiesById = policyInfoList
        .Where(policy => policy != null && !string.IsNullOrWhiteSpace(policy.PolicyID))
        .ToDictionary(policy => policy.PolicyID, StringComparer.OrdinalIgnoreCase);
      // Lookups are built eagerly before the loop, so rows appended during the loop never appear
      // in them and derived policies are not expanded again.
      var clientsByPolicyId = policyClientList
        .Where(client => client != null && !string.IsNullOrWhiteSpace(client.PolicyID))
        .ToLookup(client => client.PolicyID, StringComparer.OrdinalIgnoreCase);
      var schedulesByPolicyId = policyScheduleList
        .Where(schedule => schedule != null && !string.IsNullOrWhiteSpace(schedule.PolicyID))
        .ToLookup(schedule => schedule.PolicyID, StringComparer.OrdinalIgnoreCase);
      var calendarsByScheduleId = policyCalendarList
        .Where(calendar => calendar != null && !string.IsNullOrWhiteSpace(calendar.ScheduleID))
        .ToLookup(calendar => calendar.ScheduleID, StringComparer.OrdinalIgnoreCase);
      var windowsByScheduleId = policyWindowList
        .Where(window => window != null && !string.IsNullOrWhiteSpace(window.ScheduleID))
        .ToLookup(window => window.ScheduleID, StringComparer.OrdinalIgnoreCase);
      var targetsByPolicyClientKey = policyTargetList
        .Where(target => target != null && !string.IsNullOrWhiteSpace(target.PolicyID) && !string.IsNullOrWhiteSpace(target.ClientID))
        .ToLookup(target => BuildPolicyClientKey(target.PolicyID, target.ClientID), StringComparer.OrdinalIgnoreCase);
      // Seeded with the existing ids; a failed Add skips a derived id that is already present, so
      // a second run over the same lists adds nothing twice.
      var policyIdLookup = new HashSet<string>(policyInfoList
        .Where(policy => policy != null && !string.IsNullOrWhiteSpace(policy.PolicyID))
        .Select(policy => policy.PolicyID), StringComparer.OrdinalIgnoreCase);

      int derivedPolicyCount = 0;
      foreach (string basePolicyId in policyIds)
      {
        if (!policiesById.TryGetValue(basePolicyId, out PolicyInfo basePolicy) || basePolicy == null)
          continue;

        // Only policies whose Enabled is exactly true are expanded.
        if (basePolicy.Enabled != true)
          continue;

        // A lookup returns an empty sequence for a missing key, so a policy without clients is
        // skipped here.
        var clients = clientsByPolicyId[basePolicyId].ToList();
        if (clients.Count == 0)
          continue;

        // Read once per policy and reused for every client of that policy.
        var schedules = schedulesByPolicyId[basePolicyId].ToList();
        foreach (PolicyClient client in clients)
        {
          string derivedPolicyName = BuildDerivedPolicyName(basePolicy.PolicyName, client.ClientName);
          string derivedPolicyId = BuildDerivedPolicyId(basePolicyId, client.ClientID);
          // A blank result is possible only when the base policy name is blank, because
          // BuildDerivedPolicyName then returns that name unchanged.
          if (string.IsNullOrWhiteSpace(derivedPolicyName) || string.IsNullOrWhiteSpace(derivedPolicyId))
            continue;
          if (!policyIdLookup.Add(derivedPolicyId))
            continue;

          derivedPolicyCount++;

          var derivedPolicy = new PolicyInfo
          {
            PolicyID = derivedPolicyId,
            PolicyName = derivedPolicyName,
            PolicyDescription = basePolicy.PolicyDescription,
            PolicyType = basePolicy.PolicyType,
            Enabled = basePolicy.Enabled,
          };
          policyInfoList.Add(derivedPolicy);

          var derivedClient = new PolicyClient
          {
            PolicyID = derivedPolicyId,
            ClientID = client.ClientID,
            ClientName = client.ClientName,
            ClientPlatform = client.ClientPlatform,
            PolicyInfo = derivedPolicy,
          };
          policyClientList.Add(derivedClient);

          // Uses the base policy id so the lookup finds this client's original targets.
          string policyClientKey = BuildPolicyClientKey(basePolicyId, client.ClientID);
          foreach (PolicyTarget target in targetsByPolicyClientKey[policyClientKey])
          {
            var derivedTarget = new PolicyTarget
            {
              PolicyID = derivedPolicyId,
              ClientID = derivedClient.ClientID,
              TargetID = BuildDerivedTargetId(derivedPolicyId, derivedClient.ClientID, target.TargetName),
              TargetName = target.TargetName,
              PolicyClient = derivedClient,
            };
            policyTargetList.Add(derivedTarget);
          }

          foreach (PolicySchedule baseSchedule in schedules)
          {
            // Each derived schedule gets its own id, and the copied calendars and windows point to
            // that id instead of the base schedule.
            string derivedScheduleId = BuildDerivedScheduleId(baseSchedule.ScheduleID, derivedClient.ClientID);
            var derivedSchedule = new PolicySchedule
            {
              PolicyID = derivedPolicyId,
              ScheduleID = derivedScheduleId,
              ScheduleName = baseSchedule.ScheduleName,
              Description = baseSchedule.Description,
              CanonicalLevel = baseSchedule.CanonicalLevel,
              EffectiveDate = baseSchedule.EffectiveDate,
              NumCopies = baseSchedule.NumCopies,
              ScheduleEnabled = baseSchedule.ScheduleEnabled,
              ScheduleType = baseSchedule.ScheduleType,
              PolicyInfo = derivedPolicy,
            };
            policyScheduleList.Add(derivedSchedule);

            foreach (PolicyCalendar calendar in calendarsByScheduleId[baseSchedule.ScheduleID])
            {
              var derivedCalendar = new PolicyCalendar
              {
                ScheduleID = derivedSchedule.ScheduleID,
                Day = calendar.Day,
                DayOfMonth = calendar.DayOfMonth,
                DayOfWeek = calendar.DayOfWeek,
                Enabled = calendar.Enabled,
                Hour = calendar.Hour,
                Minute = calendar.Minute,
                Month = calendar.Month,
                Second = calendar.Second,
                WeekNumber = calendar.WeekNumber,
                Year = calendar.Year,
                IsOneTime = calendar.IsOneTime,
                PolicySchedule = derivedSchedule,
              };
              policyCalendarList.Add(derivedCalendar);
            }

            foreach (PolicyWindow window in windowsByScheduleId[baseSchedule.ScheduleID])
            {
              var derivedWindow = new PolicyWindow
              {
                ScheduleID = derivedSchedule.ScheduleID,
                DayOfWeek = window.DayOfWeek,
                WindowOpen = window.WindowOpen,
                WindowClose = window.WindowClose,
                PolicySchedule = derivedSchedule,
              };
              policyWindowList.Add(derivedWindow);
            }
          }
        }
      }

      return derivedPolicyCount;
    }

    /// <summary>
    /// Takes RootJobId, or SessionID when RootJobId is empty, from records tagged ComputerBackupJob
    /// and skips records where both are empty. Guid.ToString gives lowercase hyphenated text, and
    /// the case-insensitive set and dictionary let it match stored PolicyIDs in any letter case.
    /// </summary>
    private static HashSet<string> BuildComputerBackupPolicyIds(IEnumerable<VeeamBackupData> schedulePolicyData)
    {
      var policyIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      foreach (VeeamBackupData record in schedulePolicyData)
      {
        if (record == null)
          continue;
        if (!string.Equals(record.BackupPolicyTag, ComputerBackupPolicyTag, StringComparison.OrdinalIgnoreCase))
          continue;

        Guid policyGuid = record.RootJobId != Guid.Empty ? record.RootJobId : record.SessionID;
        if (policyGuid == Guid.Empty)
          continue;

        policyIds.Add(policyGuid.ToString());
      }

      return policyIds;
    }

    /// <summary>
    /// Example: base "Web Servers" with client "web-01.corp.local" gives "Web Servers - web-01".
    /// Base "Nightly" with the same client gives "Nightly - web-01.corp.local".
    /// </summary>
    private static string BuildDerivedPolicyName(string basePolicyName, string clientName)
    {
      if (string.IsNullOrWhiteSpace(basePolicyName) || string.IsNullOrWhiteSpace(clientName))
        return basePolicyName;

      string clientSuffix = FormatDerivedPolicyClientSuffix(basePolicyName, clientName);
      return basePolicyName + " - " + clientSuffix;
    }

    private static string FormatDerivedPolicyClientSuffix(string basePolicyName, string clientName)
    {
      if (string.IsNullOrWhiteSpace(clientName))
        return string.Empty;

      string trimmed = clientName.Trim();
      // Requires dotIndex > 0, so a name that starts with a dot is kept whole.
      int dotIndex = trimmed.IndexOf('.');
      if (dotIndex > 0)
      {
        string hostOnly = trimmed.Substring(0, dotIndex);
        if (ShouldUseHostOnlySuffix(basePolicyName, hostOnly))
          return hostOnly;
      }

      return trimmed;
    }

    /// <summary>
    /// Returns true when a hyphen- or underscore-separated token of the host part appears anywhere
    /// in the policy name, ignoring case.
    /// </summary>
    private static bool ShouldUseHostOnlySuffix(string basePolicyName, string hostOnly)
    {
      if (string.IsNullOrWhiteSpace(basePolicyName) || string.IsNullOrWhiteSpace(hostOnly))
        return false;

      string[] tokens = hostOnly.Split(new[] { '-', '_' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (string token in tokens)
      {
        // Tokens under three characters are not checked, so a token such as "01" cannot shorten
        // the suffix.
        if (token.Length < 3)
          continue;

        if (basePolicyName.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0)
          return true;
      }

      return false;
    }

    private static string BuildDerivedPolicyId(string basePolicyId, string clientId)
    {
      return basePolicyId + DerivedPolicyMarker + clientId;
    }

    private static string BuildDerivedScheduleId(string baseScheduleId, string clientId)
    {
      return baseScheduleId + DerivedPolicyMarker + clientId;
    }

    /// <summary>
    /// A null target name becomes empty, so the id is still "policy|client|".
    /// </summary>
    private static string BuildDerivedTargetId(string policyId, string clientId, string targetName)
    {
      return policyId + "|" + clientId + "|" + (targetName ?? string.Empty);
    }

    private static string BuildPolicyClientKey(string policyId, string clientId)
    {
      return policyId + "|" + clientId;
    }
  }

  internal sealed class PowerShellPolicyNormalizer
  {
    private readonly VeeamPowerShellCollector _collector;
    private readonly string _serverName;

    internal PowerShellPolicyNormalizer(VeeamPowerShellCollector collector, string serverName)
    {
      _collector = collector ?? throw new ArgumentNullException(nameof(collector));
      _serverName = serverName;
    }

    /// <summary>
    /// Returns a new list that holds the same record objects, changed in place. Input order is
    /// kept, and for duplicates the first record wins.
    /// </summary>
    internal List<VeeamBackupData> Normalize(IEnumerable<VeeamBackupData> records)
    {
      var normalized = new List<VeeamBackupData>();
      if (records == null)
        return normalized;

      var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      foreach (VeeamBackupData record in records)
      {
        if (record == null)
          continue;

        // Runs before the key is built, so records that differ only in surrounding whitespace
        // share a key.
        NormalizeRecord(record, out bool ignoreRecord);
        if (ignoreRecord)
          continue;

        string key = BuildDeduplicationKey(record);
        if (!seen.Add(key))
          continue;

        normalized.Add(record);
      }

      return normalized;
    }

    private void NormalizeRecord(VeeamBackupData record, out bool ignoreRecord)
    {
      ignoreRecord = false;
      record.PolicyName = NormalizeText(record.PolicyName);
      record.Description = NormalizeText(record.Description);
      record.BackupPolicyTag = NormalizeText(record.BackupPolicyTag);
      record.Target = NormalizeText(record.Target);
      record.ScheduleXml = (record.ScheduleXml ?? string.Empty).Trim();
      record.OptionsXml = (record.OptionsXml ?? string.Empty).Trim();

      // Each field fills from the other; if both are blank, both stay empty.
      if (string.IsNullOrWhiteSpace(record.PolicyName))
        record.PolicyName = record.Description;
      if (string.IsNullOrWhiteSpace(record.Description))
        record.Description = record.PolicyName;

      // A blank client skips the collector calls and ends up as an empty string.
      string normalizedClient = NormalizeText(record.Client);
      if (!string.IsNullOrWhiteSpace(normalizedClient))
      {
        // The collector's normalized name replaces the client, and its isThisServer flag is passed
        // to ShouldIgnoreClient; a true result drops the whole record.
        normalizedClient = _collector.NormalizeThisServerClientName(normalizedClient, _serverName, out bool isThisServer);
        if (_collector.ShouldIgnoreClient(normalizedClient, isThisServer))
        {
          ignoreRecord = true;
          return;
        }
      }

      record.Client = normalizedClient ?? string.Empty;
      record.Target = record.Target ?? string.Empty;
    }

    private static string BuildDeduplicationKey(VeeamBackupData record)
    {
      // SessionID and RootJobId are part of the key, so identical content under different ids is
      // kept as separate records.
      return string.Join("|", new object[]
      {
        record.SessionID,
        record.RootJobId,
        record.PolicyName ?? string.Empty,
        record.Description ?? string.Empty,
        record.ScheduleEnabled ?? string.Empty,
        record.BackupPolicyTag ?? string.Empty,
        record.Client ?? string.Empty,
        record.Target ?? string.Empty,
        record.ScheduleXml ?? string.Empty,
        record.OptionsXml ?? string.Empty
      });
    }

    private static string NormalizeText(string value)
    {
      return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
    }
  }

  internal sealed class PowerShellPolicyRawParser
  {
    internal PowerShellPolicyParsedOutput Parse(string output)
    {
      var parsed = new PowerShellPolicyParsedOutput();
      if (string.IsNullOrWhiteSpace(output))
        return parsed;

      // Splitting on both characters with RemoveEmptyEntries treats CRLF and LF endings alike and
      // drops blank lines.
      var lines = output.Split(
        new[] { '\r', '\n' },
        StringSplitOptions.RemoveEmptyEntries);
      foreach (string rawLine in lines)
      {
        string line = rawLine.Trim();
        if (line.Length < 2)
          continue;

        string[] parts = line.Split('|');
        // The prefix match is case-sensitive, and lines with any other prefix are ignored.
        switch (parts[0])
        {
          case "V":
            // When several V lines appear, the last one wins.
            if (parts.Length >= 2)
              parsed.ProductVersion = parts[1];
            break;

          case "P":
            ParsePolicyRecord(parsed, parts);
            break;

          case "ERR":
            // "ERR|code|text" becomes "code: text"; fields after the third are dropped.
            if (parts.Length >= 3)
              parsed.Errors.Add(parts[1] + ": " + parts[2]);
            else if (parts.Length >= 2)
              parsed.Errors.Add(parts[1]);
            break;
        }
      }

      return parsed;
    }

    private static void ParsePolicyRecord(PowerShellPolicyParsedOutput parsed, string[] parts)
    {
      // Lines with fewer than 13 fields are dropped silently, and extra fields are ignored. Fields
      // 6 and 7 are base64, whose alphabet has no '|', so they cannot split the line.
      if (parts.Length < 13)
        return;

      parsed.Records.Add(new PowerShellPolicyRecord
      {
        PolicyName = parts[1],
        PolicyDescription = parts[2],
        PolicyId = parts[3],
        RootPolicyId = parts[4],
        ScheduleEnabled = parts[5],
        ScheduleXml = DecodeBase64(parts[6]),
        OptionsXml = DecodeBase64(parts[7]),
        ClientName = parts[8],
        TargetName = parts[9],
        BackupPolicyTag = parts[10],
        SourceType = parts[11],
        TypeToString = parts[12],
      });
    }

    /// <summary>
    /// Empty or malformed base64 yields an empty string instead of throwing, and the decoded bytes
    /// are read as UTF-8.
    /// </summary>
    private static string DecodeBase64(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return string.Empty;

      try
      {
        byte[] bytes = Convert.FromBase64String(value);
        return Encoding.UTF8.GetString(bytes);
      }
      catch
      {
        return string.Empty;
      }
    }
  }
}
