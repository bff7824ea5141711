/*
 * Builds the backup job dictionary in two stages: it first reads the customer list, then for each
 * customer makes four more requests. The advanced and enhanced server job records are indexed by
 * server name and then by backup policy name. Each backup-history record goes with both indexes to
 * AddBackupJob, then AddFailedJobs runs, and finally each restore-history record goes to
 * AddRestoreJob. Every request blocks with Wait and Result, and a response without a success
 * status is skipped with no log entry. The method returns the _backupJobs field and does not reset
 * it here.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Script.Serialization;

namespace JalveVo
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Collects data from the APIs in the following order ==> 
        /// 1. Customers 
        /// 2. Advanced server job data 
        /// 3. Enhanced server job data 
        /// 4. Backup history job data
        /// 5. Restore history job data
        /// </summary>
        public Dictionary<string,BackupJob> CollectBackupData()
        {
            List<Customer> collectCustomers = new List<Customer>();
            // Read customers data
            using (var response = _client.GetAsync(customersUri))
            {
                // The customer request sits outside the per-customer try, so a failure here
                // propagates out of CollectBackupData instead of being logged.
                response.Wait();

                // The body is read before the status check, so error responses are also read, then
                // discarded.
                using (var innerResponse = response.Result.Content.ReadAsStringAsync())
                {
                    innerResponse.Wait();
                    string responseText = innerResponse.Result;

                    // On a non-success status collectCustomers stays empty, so the loop below does
                    // nothing and _backupJobs is returned unchanged.
                    if (response.Result.IsSuccessStatusCode)
                    {
                        dynamic records = _serializer.DeserializeObject(responseText);
                        // The list is passed by ref and is filled by CollectCustomers.
                        CollectCustomers (records, ref collectCustomers);
                    }
                }
            }
            foreach (Customer customer in collectCustomers)
            {
                // One try covers all four requests for a customer, so the first exception abandons
                // that customer's remaining requests, while jobs already added for it stay in
                // _backupJobs.
                try
                {
                    {
                        // Two-level index from server name to backup policy name to the raw
                        // record. For example, records (S1, P1) and (S1, P2) give policyMap["S1"]
                        // with the keys P1 and P2.
                        var policyMap = new Dictionary<string, Dictionary<string, object>>();
                        // Read data from Advanced server job data API
                        using (var response = _client.GetAsync(advancedserverUri + customer.Id.ToString()))
                        {
                            response.Wait();

                            using (var innerResponse = response.Result.Content.ReadAsStringAsync())
                            {
                                innerResponse.Wait();
                                string responseText = innerResponse.Result;

                                if (response.Result.IsSuccessStatusCode)
                                {
                                    dynamic records = _serializer.DeserializeObject(responseText);
                                    foreach (var record in records)
                                    {
                                        if (!policyMap.ContainsKey(record["ServerName"]))
                                        {
                                            policyMap[record["ServerName"]] = new Dictionary<string, object>();
                                        }
                                        // A repeated server and policy pair overwrites the earlier
                                        // record, so the last one returned wins.
                                        policyMap[record["ServerName"]][record["BackupPolicyName"]] = record;
                                    }

                                }
                            }
                        }
                        // Same shape as policyMap but filled from the enhanced endpoint. Both maps
                        // are rebuilt for each customer, so no entries carry over between
                        // customers.
                        var enhancedPolicyMap = new Dictionary<string, Dictionary<string, object>>();
                        // Read data from enhanced server job data API
                        using (var response = _client.GetAsync(enhancedserverUri + customer.Id.ToString()))
                        {
                            response.Wait();

                            using (var innerResponse = response.Result.Content.ReadAsStringAsync())
                            {
                                innerResponse.Wait();
                                string responseText = innerResponse.Result;

                                if (response.Result.IsSuccessStatusCode)
                                {
                                    dynamic records = _serializer.DeserializeObject(responseText);
                                    // JavaScriptSerializer returns arrays as object[] and objects
                                    // as Dictionary<string, object>, which the dynamic indexing
                                    // relies on. A body that is not an array makes the foreach
                                    // throw, and the catch below handles it.
                                    foreach (var record in records)
                                    {
                                        if (!enhancedPolicyMap.ContainsKey(record["ServerName"]))
                                        {
                                            enhancedPolicyMap[record["ServerName"]] = new Dictionary<string, object>();
                                        }
                                        enhancedPolicyMap[record["ServerName"]][record["BackupPolicyName"]] = record;
                                    }
                                }
                            }
                        }
                        // Read data from backup history job data API
                        using (var response = _client.GetAsync(backuphistoryUri + customer.Id.ToString()))
                        {
                            response.Wait();

                            using (var innerResponse = response.Result.Content.ReadAsStringAsync())
                            {
                                innerResponse.Wait();
                                string responseText = innerResponse.Result;

                                if (response.Result.IsSuccessStatusCode)
                                {
                                    dynamic records = _serializer.DeserializeObject(responseText);
                                    foreach (var record in records)
                                    {
                                        // Both maps are fully built at this point, because the two
                                        // server job requests finish before any history record is
                                        // handled.
                                        AddBackupJob (customer.Name, record, policyMap, enhancedPolicyMap);
                                    }

                                }
                            }
                        }
                        // Runs only after every backup-history record has gone through
                        // AddBackupJob, and it gets the same two maps.
                        AddFailedJobs(customer.Name, policyMap, enhancedPolicyMap);
                        // Read data from restore history job data API
                        using (var response = _client.GetAsync(restoreUri + customer.Id.ToString()))
                        {
                            response.Wait();

                            using (var innerResponse = response.Result.Content.ReadAsStringAsync())
                            {
                                innerResponse.Wait();
                                string responseText = innerResponse.Result;

                                if (response.Result.IsSuccessStatusCode)
                                {
                                    dynamic records = _serializer.DeserializeObject(responseText);
                                    foreach (var record in records)
                                    {
                                        AddRestoreJob(customer.Name, record);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message is logged. Failures raised through Wait arrive wrapped in
                    // an AggregateException, whose message may not include the inner cause.
                    Logger.LogWarn("Customer " + customer.Name + ": " + ex.Message);
                }
            }
            // This is the shared field, so repeated calls return the same dictionary instance.
            return _backupJobs;
        }
    }
}
