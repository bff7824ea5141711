/*
 * Rebuilds policy, schedule, client and target data from JSON files captured earlier in a folder.
 * PlaybackCapture reads the storage-profile file first and fills a name-to-policy lookup. The VM
 * pass and the database pass then use that lookup to attach clients by storage-profile name. The
 * hypervisor file only sets how many lines of the client file are read, matched one to one in
 * order. All results go into the caller's collections, which are passed by ref and added to.
 */
namespace SpectrumProtectPlus{
	using System;
	using System.IO;
	using System.Linq;
	using System.Web.Script.Serialization;
	using Selrifen.ManagedAPI;
    using System.Collections.Generic;
    using System.Dynamic;

	partial class PolicyDataCollector
	{
		/// <summary>
		/// Only the first line of the policy, hypervisor and client files is read per object, while
		/// the application file is read to its end; a missing file throws from the StreamReader
		/// constructor.
		/// </summary>
		public void PlaybackCapture(
			string path,
			ref List<PolicyInfo> policyInfoList,
			ref Dictionary<string, List<PolicyClient>> policyClientDictionary, 
			ref List<PolicyTarget> policyTargetList,
			ref List<PolicySchedule> policyScheduleList 
			)
		{
			//Policy
			Dictionary<string, PolicyInfo> policyNameLookup = new Dictionary<string, PolicyInfo>();

			var policyFilePath = Path.Combine(path, spFileName);
			using (var sr = new StreamReader(policyFilePath))
			{
				var line = sr.ReadLine();
				// DeserializeObject yields dictionaries for JSON objects and object arrays for
				// JSON arrays, so indexing a missing key throws KeyNotFoundException.
				dynamic policyData = _serializer.DeserializeObject(line);

				foreach (var storageProfile in policyData["storageprofiles"])
				{
					var policyInfo = new PolicyInfo()
					{
						PolicyID = storageProfile["id"],
						PolicyName = storageProfile["name"],
						PolicyDescription = storageProfile["description"],
						PolicyType = storageProfile["type"],
						Enabled = true

					};

					foreach (var scheduleGroup in storageProfile["spec"]["subpolicy"])
					{
						// Each subpolicy type is appended, so a profile of type "A" with
						// subpolicies "B" and "C" ends with PolicyType "A B C".
						policyInfo.PolicyType = policyInfo.PolicyType + " " + scheduleGroup["type"];

						// Falls back to the name only when the key is absent; a present but null
						// description stays null.
						string description = scheduleGroup.ContainsKey("description") ? scheduleGroup["description"] : scheduleGroup["name"];
						var policySchedule = new PolicySchedule();
						policySchedule.ScheduleID = (scheduleGroup["id"]);
						policySchedule.ScheduleName = (scheduleGroup["name"]);
						policySchedule.ScheduleType = (scheduleGroup["type"]);
                        policySchedule.CanonicalLevel = "Unknown";
						
                        policySchedule.Description = description;
                        var trigger = scheduleGroup["trigger"];
                        // activateDate is converted to Int64 before the Selrifen date conversion,
                        // because the deserializer may return it as an int, a long or a decimal.
                        policySchedule.EffectiveDate = SelrifenUtils.FromSelrifenDate(Convert.ToInt64(trigger["activateDate"]));
                        // Overwrites the subpolicy type set above, so the trigger type is what
                        // callers see.
                        policySchedule.ScheduleType = trigger["type"];
                        // A schedule named "N" with trigger type "T" and frequency "F" becomes "N
                        // T F".
                        policySchedule.ScheduleName =  string.Format("{0} {1} {2}", policySchedule.ScheduleName, trigger["type"], trigger["frequency"]);

						policySchedule.PolicyInfo = policyInfo;
						policyInfo.PolicySchedule.Add(policySchedule);
						policyScheduleList.Add(policySchedule);
					}

					policyInfoList.Add(policyInfo);
					// Dictionary.Add throws on a duplicate profile name, and nothing here catches
					// it, so the whole playback stops after that policy was already added to
					// policyInfoList.
					policyNameLookup.Add(policyInfo.PolicyName, policyInfo);
				}

			}

			//Targets

			var hypervisorOrApplications = new List<HypervisorOrApplication>();
			var hypervisorPath = Path.Combine(path, hvFileName);

			using (var sr = new StreamReader(hypervisorPath))
			{
				var line = sr.ReadLine();
				dynamic hypervisorData = _serializer.DeserializeObject(line);
				foreach (var hypervisor in hypervisorData["hypervisors"])
				{
					var hypervisorOrApplication = new HypervisorOrApplication()
					{
						Name = hypervisor["name"], 
						clients = hypervisor["links"]["vms"]["href"],
					};

					hypervisorOrApplications.Add(hypervisorOrApplication);
				}
			}

			var clientPath = Path.Combine(path, clientFileName);
			using (var sr = new StreamReader(clientPath))
			{
				// If the client file has fewer lines than there are hypervisors, ReadLine returns
				// null and the remaining hypervisors are skipped; extra lines are never read.
				foreach (var hypervisorOrApp in hypervisorOrApplications)
				{
					var line = sr.ReadLine();
					if (line != null)
					{
						dynamic clientVMData = _serializer.DeserializeObject(line);

						// This catches only an explicit null; an absent "vms" key throws instead.
						if (clientVMData["vms"] != null)
						{
							foreach (var client2 in clientVMData["vms"])
							{
								// The try is per VM, so one malformed VM entry is logged and the
								// rest of the line is still processed.
								try
								{
									foreach (var childStorageProfile in client2["storageProfiles"])
									{
                                        PolicyInfo policyInfo = null;

                                        // Profiles are matched by name, not id; names not found in
                                        // the policy file are skipped without a warning.
                                        if (policyNameLookup.TryGetValue(childStorageProfile, out policyInfo))
										{
											var client = new PolicyClient();
											client.ClientID = client2["name"] ;
											client.ClientName = client2["name"] ;
											client.ClientPlatform = client2["hypervisorType"];

                                            client.PolicyID = policyInfo.PolicyID;
                                            client.PolicyInfo = policyInfo;
                                            if (!policyClientDictionary.ContainsKey(client.PolicyID))
                                            {
                                                policyClientDictionary.Add(client.PolicyID, new List<PolicyClient>());
                                                policyClientDictionary[client.PolicyID].Add(client);
                                            }
                                            else
                                            {
                                                // Within one policy, clients are unique by
                                                // ClientName and the first one seen is kept.
                                                if (!policyClientDictionary[client.PolicyID].Exists(c => c.ClientName == client.ClientName))
                                                {
                                                    policyClientDictionary[client.PolicyID].Add(client);
                                                }
                                            }
                                        }

									}

								}
								catch (Exception e)
								{
									Logger.LogWarn("vm: " + e.Message);
								}
							}
						}
					}
				}
			}


			var applicationPath = Path.Combine(path, applicationFileName);

			//Databases

			using (var sr = new StreamReader(applicationPath))
			{
				// Each line is a separate JSON object holding a "databases" array; there is no try
				// here, so a bad line ends the playback.
				while (!sr.EndOfStream)
				{
					var line = sr.ReadLine();
					dynamic applicationData = _serializer.DeserializeObject(line);

					foreach (var database in applicationData["databases"])
					{
						foreach (var childStorageProfile in database["storageProfiles"])
						{
                            PolicyInfo policyInfo = null;

                            if (policyNameLookup.TryGetValue(childStorageProfile, out policyInfo))
                            {
                                var client = new PolicyClient();
                                // The host is used as both ID and name, so every database on one
                                // host under one policy shares a single client.
                                client.ClientID = database["host"];
                                client.ClientName = database["host"];
                                client.ClientPlatform = database["type"];

                                client.PolicyID = policyInfo.PolicyID;
                                client.PolicyInfo = policyInfo;
                                if (!policyClientDictionary.ContainsKey(client.PolicyID))
                                {
                                    policyClientDictionary.Add(client.PolicyID, new List<PolicyClient>());
                                    policyClientDictionary[client.PolicyID].Add(client);
                                }
                                else
                                {
                                    // The existing client may come from the VM pass when a VM name
                                    // equals the database host, and then the target is added to
                                    // that VM client.
                                    var existingClient = policyClientDictionary[client.PolicyID].Find(c => c.ClientName == client.ClientName);
                                    if (existingClient == null)
                                    {
                                        policyClientDictionary[client.PolicyID].Add(client);
                                    }
                                    else
                                    {
                                        client = existingClient;
                                    }
                                }

                                var target = new PolicyTarget()
                                {
                                    TargetID = (database["name"]),
                                    TargetName = (database["name"]),
                                    PolicyClient = client

                                };

                                // The target is attached to the client object that the policy list
                                // holds for this host.
                                if (client.PolicyTarget.Count(t => t.TargetName == target.TargetName) == 0)
                                {
                                    client.PolicyTarget.Add(target);
                                }

                                // The flat list is unique by name across all policies, so
                                // databases named "D" on hosts H1 and H2 appear once here, keeping
                                // H1's target, while each client still holds its own.
                                if (!policyTargetList.Exists(t => t.TargetName == target.TargetName))
                                {
                                    policyTargetList.Add(target);
                                }
                            }
						}
					}
				}
			}

		}

	}

}
