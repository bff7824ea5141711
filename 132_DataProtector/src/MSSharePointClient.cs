/*
 * Parses specification text into client records with targets, and into a retention result, keeping
 * warning and error counts in one running status. GetClients splits the text into per-client
 * sections and hands each one to GetClientInfo. GetClientInfo reads the description and name into
 * the shared clientProperties field, then asks HpDpUtility.GetTargets for targets using the name='
 * and '; markers. Nothing in this class resets the status, so the status each public method hands
 * back includes counts from earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;

namespace DataProtector {
	/// <summary>
	/// SharePoint backup.
	/// </summary>
	class MSSharePointClient : IHpDpClient {
		private static readonly string Name = "Name";
		private static readonly string Description = "Desc";
		private static readonly string DescriptionAndNameRegEx = "CLIENT\\s+\"(?<" + Description + ">.*)\"\\s+(?<" + Name + ">.+)\\s+";

		/// <summary>
		/// Overwritten by each section's property parse; GetClientProperty reads the latest one, so
		/// names must be read right after that parse.
		/// </summary>
		private ClientProperties clientProperties = null;
		private CollectionStatus collectionStatus = new CollectionStatus();

		/// <summary>
		/// *Reference.
		/// </summary>
		public bool SupportedClient() { return true; }

		/// <summary>
		/// *Reference.
		/// </summary>
		public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus) {
			RetentionInfo retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);

			collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
			return retentionInfo;
		}


		/// <summary>
		/// *Reference.
		/// </summary>
		public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus) {
			List<ClientInfo> clientInfoList = new List<ClientInfo>();
			// Empty content logs and counts a warning and yields an empty array rather than null.
			if (string.IsNullOrEmpty(content)) {
				Logger.LogWarn("No client and target found due to empty content");
				this.collectionStatus.FoundWarning();
			}
			else {
				uint warningCount;
				string[] clients = HpDpUtility.GetClientSection(content, out warningCount);
				this.collectionStatus.FoundWarning(warningCount);

				if (clients != null) {

					foreach (string perClientContent in clients) {
						// Sections that give no client are dropped, so the result can be shorter
						// than the section list.
						ClientInfo clientInfo = GetClientInfo(policyId, perClientContent);
						if (clientInfo != null)
							clientInfoList.Add(clientInfo);
					}
				}
			}

			collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
			return clientInfoList.ToArray();
		}


		private ClientInfo GetClientInfo(string policyId, string content) {
			if (string.IsNullOrEmpty(content)) {
				Logger.LogWarn("No client & target found due to empty content");
				collectionStatus.FoundWarning();
				return null;
			}
			ClientInfo clientInfo = null;
			uint warningCount;
			// If the property parse fails, null comes back and its warnings are not counted.
			if (HpDpUtility.GetClientProperties(content, DescriptionAndNameRegEx, out clientProperties, out warningCount)) {
				collectionStatus.FoundWarning(warningCount);
				string clientName = GetClientProperty(Name);
				string description = GetClientProperty(Description);

				// A blank name drops the section and counts a recoverable error; a missing
				// description becomes an empty string.
				if (!String.IsNullOrWhiteSpace(clientName)) {
					clientInfo = new ClientInfo {
						Name = clientName.Trim(),
						Description = (!String.IsNullOrEmpty(description)) ? description.Trim() : string.Empty
					};

					clientInfo.AddToPolicy(policyId);

					// Targets are read from the whole section text, not from clientProperties.
					string[] targets = HpDpUtility.GetTargets(content, "name='", "';");
					AddTargetToClient(clientInfo, targets);
				}
				else {
					Logger.LogError("Client name not found using input:'{0}'", content);
					collectionStatus.FoundRecoverableError();
				}
			}

			return clientInfo;

		}

		private string GetClientProperty(string key) {
			if (clientProperties != null)
				return clientProperties.GetProperty(key);
			return null;
		}

		/// <summary>
		/// Skips null and empty targets.
		/// </summary>
		private void AddTargetToClient(ClientInfo clientInfo, string[] targets) {
			if (clientInfo != null && targets != null) {
				foreach (string target in targets) {
					if (!string.IsNullOrEmpty(target)) {
						clientInfo.AddTarget(target);
					}
				}
			}
		}
	}
}
