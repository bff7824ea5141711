/*
 * Rebuilds backup jobs from a directory of captured JSON files instead of live data. The customer
 * file is read first, then three files per customer: advanced server policies, enhanced server
 * policies and backup history. Each policy file is turned into a map from server name to policy
 * name to raw node, and these maps go with every history entry to AddBackupJob and then to
 * AddFailedJobs. The jobs build up in the shared _backupJobs field, which is what is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

using Selrifen.ManagedAPI;


namespace JalveVo
{
    partial class BackupDataCollector 
    {
       
        /// <summary>
        /// The path is the folder that holds the capture files, and each file name is made by
        /// joining a customer Id to a fixed suffix.
        /// </summary>
        public Dictionary<string, BackupJob> PlaybackCapture(string path)
        {
            string customerFilePath = Path.Combine(path, customerFileName);
            List<Customer> customers = new List<Customer>();

            using (StreamReader sr = new StreamReader(customerFilePath))
            {
                // Only the first line is read, so the whole customer list must be serialized on a
                // single line.
                string lineFromFile = sr.ReadLine();
                dynamic customerList = _serializer.DeserializeObject(lineFromFile);
                CollectCustomers(customerList, ref customers);
            }

            foreach (var customer in customers)
            {
                Dictionary<string, Dictionary<string, Object>> advancedPolicyMap = new Dictionary<string, Dictionary<string, Object>>();

                
                // For customer Id "42" this opens "42" followed by advancedserverFileName inside
                // path.
                using (var sr = new StreamReader(Path.Combine(path, customer.Id + advancedserverFileName)))
                {
                    String line = sr.ReadLine();
                    dynamic advancedserverinfoList = _serializer.DeserializeObject(line);
                    foreach (var node in advancedserverinfoList)
                    {
                        if (!advancedPolicyMap.ContainsKey(node["ServerName"]))
                        {
                            advancedPolicyMap[node["ServerName"]] = new Dictionary<string, object>();
                        }
                        // If a server and policy pair appears twice, the later node replaces the
                        // earlier one.
                        advancedPolicyMap[node["ServerName"]][node["BackupPolicyName"]] = node;
                        
                    }
                }

                Dictionary<string, Dictionary<string, Object>> enhancedPolicyMap = new Dictionary<string, Dictionary<string, Object>>();

                using (var enSr = new StreamReader(Path.Combine(path, customer.Id + enhancedserverFileName)))
                {
                    String enline = enSr.ReadLine();
                    dynamic enhancedserverinfoList = _serializer.DeserializeObject(enline);

                    foreach (var node in enhancedserverinfoList)
                    {
                        if (!enhancedPolicyMap.ContainsKey(node["ServerName"]))
                        {
                            enhancedPolicyMap[node["ServerName"]] = new Dictionary<string, object>();
                        }
                        enhancedPolicyMap[node["ServerName"]][node["BackupPolicyName"]] = node;
                    }
                }

                using (var backuphistorySr = new StreamReader(Path.Combine(path, customer.Id + backuphistoryFileName)))
                {
                    String backuphistoryline = backuphistorySr.ReadLine();
                    dynamic backuphistoryinfoList = _serializer.DeserializeObject(backuphistoryline);


                    foreach (var node in backuphistoryinfoList)
                    {                 
                        AddBackupJob(customer.Name, node, advancedPolicyMap, enhancedPolicyMap, false);
                    }
                }

                // This runs only after all of this customer's history entries are added, and it
                // uses the same two maps.
                AddFailedJobs(customer.Name, advancedPolicyMap, enhancedPolicyMap);
            }


            // The shared field itself is returned, not a copy built for this call.
            return _backupJobs;
        }
    }
}
