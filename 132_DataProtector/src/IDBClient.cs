/*
 * Turns IDB client configuration text into ClientInfo records and retention settings for the
 * IHpDpClient contract. GetClients cuts the content into CLIENT sections and matches each against
 * the description-and-name pattern. It then tags each resulting client with the policy id and adds
 * targets taken from quoted "-backup" entries. Every call adds its issues to one instance-level
 * CollectionStatus that is never reset, so the copy handed back includes counts from earlier calls
 * on the same object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace DataProtector
{
  class IDBClient : IHpDpClient
  {
    #region DP Definitions
    private static readonly string Name = "Name";
    private static readonly string Description = "Desc";
    /// <summary>
    /// Takes the double-quoted text after CLIENT as the description and the rest of that line as
    /// the name. At least one whitespace character must follow the name, and the name can keep
    /// trailing spaces, which is why both values are trimmed later.
    /// </summary>
    private static readonly string DescriptionAndNameRegEx = "CLIENT\\s+\"(?<" + Description + ">.*)\"\\s+(?<" + Name + ">.+)\\s+";
    /// <summary>
    /// Captures whatever lies between "-backup" and the last double quote on the line, so a bare
    /// quoted -backup gives an empty target.
    /// </summary>
    private static readonly string TargetRegEx = "\"-backup(?<target>.*)\"";
    private static readonly string DefaultTargetName = "IDB";     // empty targets are added as "IDB"
    #endregion

    #region IHpDpClient Members
    /// <summary>
    /// Holds the properties of the section being parsed. Each GetClientInfo call overwrites it
    /// before GetClientProperty reads it, so the two must run in that order.
    /// </summary>
    private ClientProperties clientProperties;
    private CollectionStatus collectionStatus = new CollectionStatus();
    public bool SupportedClient()
    {
      return true;
    }
    public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus)
    {
      // HpDpUtility records its warnings on the shared status before the copy is taken, so the
      // returned copy includes them.
      RetentionInfo retention = HpDpUtility.GetRetention(content, this.collectionStatus);
      collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
      return retention;
    }
    public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus)
    {
      List<ClientInfo> clients = new List<ClientInfo>();

      if (string.IsNullOrEmpty(content))
      {
        Logger.LogWarn("No client and target found due to empty content");
        this.collectionStatus.FoundWarning();
      }
      else
      {
        uint numError;
        string[] clientSections = HpDpUtility.GetClientSection(content, out numError);
        // Warnings from splitting are counted even when some sections were still returned.
        this.collectionStatus.FoundWarning(numError);

        if (clientSections != null)
        {
          foreach (string clientSection in clientSections)
          {
            // Sections that fail the name pattern or have a blank name give null and are skipped.
            ClientInfo info = this.GetClientInfo(policyId, clientSection);
            if (info != null)
            {
              clients.Add(info);
            }
          }
        }
      }
      collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
      return clients.ToArray();
    }
    #endregion

    #region Privates
    private ClientInfo GetClientInfo(string policyId, string content)
    {
      if (string.IsNullOrEmpty(content))
      {
        Logger.LogWarn("No client & target found due to empty content");
        this.collectionStatus.FoundWarning();
        return null;
      }

      ClientInfo clientInfo = null;
      uint numError;
      // On a failed match, null is returned and the warnings reported through numError are not
      // added to the status.
      if (HpDpUtility.GetClientProperties(content, DescriptionAndNameRegEx, out this.clientProperties, out numError))
      {
        this.collectionStatus.FoundWarning(numError);
        string name = this.GetClientProperty(Name);
        string description = this.GetClientProperty(Description);

        // A blank name counts as a recoverable error and produces no client; a missing description
        // becomes an empty string.
        if (!string.IsNullOrWhiteSpace(name))
        {
          clientInfo = new ClientInfo()
          {
            Name = name.Trim(),
            Description = !string.IsNullOrEmpty(description) ? description.Trim() : string.Empty
          };

          clientInfo.AddToPolicy(policyId);

          string[] targets = this.GetTargets(content);
          this.AddTargetToClient(clientInfo, targets);
        }
        else
        {
          Logger.LogError("Client name not found using input:'{0}'", content);
          this.collectionStatus.FoundRecoverableError();
        }
      }
      return clientInfo;
    }
    private string GetClientProperty(string key)
    {
      if (this.clientProperties != null)
      {
        return this.clientProperties.GetProperty(key);
      }
      return null;
    }
    private void AddTargetToClient(ClientInfo clientInfo, string[] targets)
    {
      if (clientInfo != null && targets != null)
      {
        foreach (string target in targets)
        {
          if (!string.IsNullOrEmpty(target))
          {
            clientInfo.AddTarget(target);
          }
        }
      }
    }
    /// <summary>
    /// Collects one target per "-backup" match. Blank matches become the default "IDB" name only
    /// once per section, while non-blank duplicates are all kept.
    /// </summary>
    private string[] GetTargets(string content)
    {
      bool defaultTargetFound = false;
      List<string> targets = new List<string>();

      if (!string.IsNullOrEmpty(content))
      {
        Regex re = new Regex(TargetRegEx);
        MatchCollection matches = re.Matches(content);

        if (matches != null)
        {
          for (int count = 0; count < matches.Count; count++)
          {
            string target = RegExUtility.GetRegExMatch(matches, count);

            if (string.IsNullOrWhiteSpace(target))
            {
              if (!defaultTargetFound)
              {
                targets.Add(DefaultTargetName);
                defaultTargetFound = true;
              }
            }
            else
            {
              targets.Add(target.Trim());
            }
          }
        }
      }

      return targets.ToArray();
    }
    #endregion
  }
}
