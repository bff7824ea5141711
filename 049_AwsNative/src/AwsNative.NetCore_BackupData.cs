/*
 * Extracts a description string from an event's requestParameters, preferring "description" over
 * "snapshotDescription" and yielding null when neither is usable.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.Runtime.CredentialManagement;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// ctEvent is read through a string indexer, so it must behave like a parsed JSON object
        /// whose nested objects are Dictionary&lt;string, object&gt;.
        /// </summary>
        private string GetDescriptionOfEvent(dynamic ctEvent)
        {
            string description = null;
            try
            {
                if ((ctEvent["requestParameters"]) != null)
                {
                    if ((ctEvent["requestParameters"] as Dictionary<string, object>).ContainsKey("description"))
                    {
                        description = ctEvent["requestParameters"]["description"];
                    }
                    // The fallback runs only when the first key was absent or held null.
                    if (description == null && (ctEvent["requestParameters"] as Dictionary<string, object>).ContainsKey("snapshotDescription"))
                    {
                        description = ctEvent["requestParameters"]["snapshotDescription"];
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, such as requestParameters not being a Dictionary<string,
                // object> or a matched value that isn't a string, is logged, and the method then
                // returns null.
                Logger.LogWarn("Error during get description. Error: {0}. Stack: {1}", ex.Message, ex.StackTrace);
            }
            return description;
        }
    }
}
