/*
 * Parses specification text that holds CLIENT lines and an -input block into client records with
 * backup targets, and into a retention result, counting every problem in one status object.
 * GetClients splits the text into per-client sections, and GetClientInfo reads each section's
 * description and name. The targets are then pulled from the section's -input block, parsed into
 * numbered entries that list the entries they include, and walked from entry 0 to build
 * slash-joined paths. The clientProperties and collectionStatus fields are shared by these calls.
 * Nothing in this class resets collectionStatus, so the status each public method hands back
 * includes counts from earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Selrifen.ManagedAPI;

namespace DataProtector {
	/// <summary>
	/// Exchange 2010 backup.
	/// </summary>
	class MSExchange2010Client : IHpDpClient {
		private static readonly string Name = "Name";
		private static readonly string Description = "Desc";
		private static readonly string Targets = "Targets";
		/// <summary>
		/// Captures the quoted description after CLIENT and then the name; the name group is greedy
		/// and can carry trailing spaces before the final whitespace, which is why GetClientInfo
		/// trims it.
		/// </summary>
		private static readonly string DescriptionAndNameRegEx = "CLIENT\\s+\"(?<" + Description + ">.*)\"\\s+(?<" + Name + ">.+)\\s+";
		/// <summary>
		/// Captures the one-line text between -input {, whitespace and a quote, and whitespace, }
		/// and -public; that text holds the target entries, each ending in };.
		/// </summary>
		private static readonly string TargetRegEx = "-input {\\s+\"(?<" + Targets + ">.+)\\s+}\\s+-public";

		/// <summary>
		/// Overwritten by each section's property parse and read by GetClientProperty, so a
		/// section's name and description must be read right after its own parse.
		/// </summary>
		private ClientProperties clientProperties = null;
		/// <summary>
		/// Running warning and error counts for this instance; each public method builds its out
		/// status from it.
		/// </summary>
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

			// The out status is built after retention parsing, so it includes anything that parse
			// counted as well as earlier calls.
			collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
			return retentionInfo;
		}

		/// <summary>
		/// *Reference.
		/// </summary>
		public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus) {
			List<ClientInfo> clientInfoList = new List<ClientInfo>();
			if (String.IsNullOrEmpty(content)) {
				HpDpUtility.LogIssue(this.collectionStatus, LoggingFlag.Warning, "No client and target found due to empty content");
			}
			else {
				uint warningCount;
				// Problems found while splitting into sections are counted before any client is
				// parsed; a null section list simply yields no clients.
				string[] clients = HpDpUtility.GetClientSection(content, out warningCount);
				this.collectionStatus.FoundWarning(warningCount);

				if (clients != null) {

					// Sections that give no client (empty, unparsable or nameless) are dropped, so
					// the result can be shorter than the section list.
					foreach (string perClientContent in clients) {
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
			if (String.IsNullOrEmpty(content)) {
				HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client & target found due to empty content");
				return null;
			}
			ClientInfo clientInfo = null;
			uint warningCount;
			// When the property parse fails, null comes back with no logging here, and its
			// warningCount is counted only on success.
			if (HpDpUtility.GetClientProperties(content, DescriptionAndNameRegEx, out clientProperties, out warningCount)) {
				collectionStatus.FoundWarning(warningCount);
				string clientName = GetClientProperty(Name);
				string description = GetClientProperty(Description);

				// A missing or blank name rejects the section as a recoverable error; a missing
				// description just becomes an empty string.
				if (!String.IsNullOrWhiteSpace(clientName)) {
					clientInfo = new ClientInfo {
						Name = clientName.Trim(),
						Description = (!String.IsNullOrEmpty(description)) ? description.Trim() : string.Empty
					};

					clientInfo.AddToPolicy(policyId);

					// Targets are read from the whole section text, not from clientProperties.
					string[] targets = GetTargets(content);
					AddTargetToClient(clientInfo, targets);
				}
				else {
					HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Client name not found using input:'{0}'", content));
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
		/// Returns an empty array rather than null when the text is empty or has no target list; a
		/// missing -input pattern also logs a warning.
		/// </summary>
		private string[] GetTargets(string perClientContent) {
			if (!String.IsNullOrEmpty(perClientContent)) {
				Match match = new Regex(TargetRegEx).Match(perClientContent);
				if (match != null && match.Success && match.Groups.Count > 1) {
					string targetEntry = match.Groups[Targets].Value;

					if (!String.IsNullOrEmpty(targetEntry)) {
						// Splitting on }; gives one text per entry, e.g. 0={...};1={...}; becomes
						// two pieces, and RemoveEmptyEntries drops the empty piece after the last
						// };.
						string[] targetEntries = targetEntry.Split(new string[] { "};" }, StringSplitOptions.RemoveEmptyEntries);
						if (targetEntries != null)
							return GetTargets(targetEntries);
						else
							HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, string.Format("No valid target entry found in: {0}", targetEntry));
					}
				}
				else {
					HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, string.Format("Input pattern not found in content: {0}", perClientContent));
				}
			}
			return new string[] { };
		}

		/// <summary>
		/// Builds paths by walking the include lists from entryId: an entry with no includes yields
		/// prefix plus its name, otherwise the paths of each included entry are gathered in list
		/// order. Entry 0 adds nothing to the prefix, other entries add their name and a slash.
		/// Example: 0 includes (1), 1 named DB includes (2,3), 2 named A and 3 named B give DB/A
		/// and DB/B.
		/// </summary>
		private string[] GetTargetsName(IDictionary<int, E2010TargetEntry> targetEntries, int entryId, string prefix) {
			List<string> targets = new List<string>();
			if (prefix == null)
				prefix = string.Empty;

			if (targetEntries.ContainsKey(entryId)) {
				E2010TargetEntry targetEntry = targetEntries[entryId];
				if (targetEntry != null && targetEntry.EntriesIncluded.Length == 0) {
					return new string[] { prefix + targetEntry.Name };
				}
				else if (targetEntry != null) {
					foreach (int includedEntryId in targetEntry.EntriesIncluded) {
						string[] includedTargets = GetTargetsName(targetEntries, includedEntryId, (targetEntry.EntryId == 0) ? prefix : prefix + targetEntry.Name + "/");
						if (includedTargets != null)
							targets.AddRange(includedTargets);
					}
				}
			}
			else {
				// An unknown id is logged as a recoverable error and adds no paths; the walk of
				// its siblings goes on.
				HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Cannot find target entry id: {0}", entryId));
			}
			return targets.ToArray();
		}

		/// <summary>
		/// Indexes the parsed entries by id and walks from 0, so text without an entry 0 logs one
		/// error and yields no targets.
		/// </summary>
		private string[] GetTargets(string[] targetTextEntries) {
			if (targetTextEntries != null) {
				IDictionary<int, E2010TargetEntry> targetEntries = new Dictionary<int, E2010TargetEntry>();
				foreach (string targetTextEntry in targetTextEntries) {
					E2010TargetEntry targetEntry = GetTargetEntry(targetTextEntry);
					if (targetEntry != null) {
						// Dictionary.Add throws ArgumentException when two entries share an id.
						targetEntries.Add(targetEntry.EntryId, targetEntry);
					}
				}

				return GetTargetsName(targetEntries, 0, string.Empty);
			}
			HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, string.Format("Unexpected empty target entry"));
			return new string[] { };
		}

		/// <summary>
		/// Parses one id={name='...';...host='...';...; text into an entry; null comes back when
		/// the pattern fails, the id is not a number or the name is empty.
		/// </summary>
		private E2010TargetEntry GetTargetEntry(string targetTextEntry) {
			if (!String.IsNullOrEmpty(targetTextEntry)) {
				// Named groups are numbered in order of appearance: 1 entryId, 2 target, 3 host, 4
				// rest; the code below reads them by those numbers.
				var regex = new Regex("(?<entryId>.+)={name='(?<target>.+)';.*host='(?<host>.+)';(?<rest>.+);");
				if (regex != null) {
					Match match = regex.Match(targetTextEntry);
					if (match.Success) {
						int? targetEntryId = null;
						string name = null;
						string entriesIncluded = null;

						if (match.Groups.Count > 1) {
							int id;
							// int.TryParse accepts surrounding whitespace, so a leading newline
							// left over from the }; split still parses.
							if (int.TryParse(match.Groups[1].Value, out id))
								targetEntryId = id;
							else
								HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Missing entry id from: {0}", targetTextEntry));
						}

						if (match.Groups.Count > 2) {
							string nameEntry = match.Groups[2].Value;
							if (!string.IsNullOrEmpty(nameEntry)) {
								// The greedy target group runs to the last '; before host, e.g.
								// name='DB1';type='x';host= captures DB1';type='x, and cutting at
								// the first '; leaves DB1.
								int endIndex = nameEntry.IndexOf("';", StringComparison.OrdinalIgnoreCase);
								if (endIndex > -1)
									name = nameEntry.Substring(0, endIndex);
								else
									name = nameEntry;

								if (string.IsNullOrEmpty(name))
									HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Unexpected empty target name from: {0}", targetTextEntry));
							}
							else {
								HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Missing target name from: {0}", targetTextEntry));
							}
						}

						// Group 4 holds the text after host='...'; and is searched for an
						// include=(...) list; without one, entriesIncluded stays null and the
						// entry is a leaf.
						if (match.Groups.Count > 4) {
							string textEntry = match.Groups[4].Value;
							if (!string.IsNullOrEmpty(textEntry)) {
								string toSearch = "include=(";
								int startIndex = textEntry.IndexOf(toSearch, StringComparison.OrdinalIgnoreCase);
								if (startIndex > -1) {
									startIndex += toSearch.Length;
									int endIndex = textEntry.IndexOf(")", startIndex, StringComparison.OrdinalIgnoreCase);
									// Steps endIndex back onto the last character inside the
									// parentheses.
									if (endIndex > startIndex) {
										endIndex--;
									}
									else {
										// When no ) follows the list, or it sits right at
										// startIndex, the list runs to the end of the text and a
										// warning is counted.
										endIndex = (textEntry.Length - 1);
										HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, string.Format("Missing ) from include list: {0}", targetTextEntry));
									}

									// Example: include=(2,3) at index 0 gives startIndex 9 and )
									// at 12, so endIndex is 11 and Substring(9, 3) yields 2,3.
									entriesIncluded = textEntry.Substring(startIndex, endIndex - startIndex + 1);
								}
							}
							else {
								HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Missing target information after host name in: {0}", targetTextEntry));
							}
						}

						if (targetEntryId != null && !string.IsNullOrEmpty(name)) {
							E2010TargetEntry targetEntryObject = new E2010TargetEntry(entriesIncluded) { EntryId = targetEntryId.Value, Name = name };
							if (targetEntryObject != null) {
								// Include ids that failed to parse were counted in the entry's own
								// status and are folded into this one here.
								collectionStatus.FoundNonRecoverableError(targetEntryObject.NumberOfNonRecoverableErrors);
								collectionStatus.FoundRecoverableError(targetEntryObject.NumberOfRecoverableErrors);
								collectionStatus.FoundWarning(targetEntryObject.NumberOfWarnings);
							}
							else {
								HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Failed to create target entry for id: {0}, name: {1}", targetEntryId.Value, name));
							}
							return targetEntryObject;
						}
					}
				}
			}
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
		/// <summary>
		/// One numbered target entry with its name and the ids it includes; its own status counts
		/// include ids that fail to parse, for the parser to collect.
		/// </summary>
		private class E2010TargetEntry {
			private List<int> listOfEntriesIncluded = new List<int>();
			private CollectionStatus collectionStatus = new CollectionStatus();

			public E2010TargetEntry(string entriesInclded) {
				SetIncludedEntries(entriesInclded);
			}

			public uint NumberOfNonRecoverableErrors { get { return collectionStatus.NumberOfNonRecoverableErrors; } }

			public uint NumberOfRecoverableErrors { get { return collectionStatus.NumberOfRecoverableErrors; } }

			public uint NumberOfWarnings { get { return collectionStatus.NumberOfWarnings; } }

			public int EntryId { get; set; }

			public string Name { get; set; }

			/// <summary>
			/// Builds a new array from the list on each read.
			/// </summary>
			public int[] EntriesIncluded {
				get {
					return listOfEntriesIncluded.ToArray();
				}
			}

			/// <summary>
			/// Splits the comma list and keeps each id once, in first-seen order, e.g. 2,3,2 gives
			/// [2, 3]; spaces around ids are accepted by TryParse. A non-number is logged and
			/// counted as a recoverable error, and parsing goes on with the next id.
			/// </summary>
			private void SetIncludedEntries(string entriesIncluded) {
				if (!string.IsNullOrEmpty(entriesIncluded)) {
					string[] entryIdList = entriesIncluded.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (entryIdList != null) {
						foreach (string entryId in entryIdList) {
							int id;
							if (int.TryParse(entryId, out id)) {
								if (!listOfEntriesIncluded.Contains(id)) {
									listOfEntriesIncluded.Add(id);
								}
							}
							else {
								Logger.LogError("Found invalid entry id:{0} in {1}", entryId, entriesIncluded);
								collectionStatus.FoundRecoverableError();
							}
						}
					}
				}
			}
		}
	}
}
