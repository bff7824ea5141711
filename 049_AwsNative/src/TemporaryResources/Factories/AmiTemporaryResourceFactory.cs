/*
 * Turns a dynamic event record into a TemporaryResource, or returns null when the event does not
 * qualify. Factory first checks that the first resource id and the tag list exist. It then
 * requires all three tag values and a Management category. Only AwsApiCall events pass, and for
 * those it copies the resource id, region, event name, time and source. Any exception during these
 * lookups is logged with the serialized event and also yields null.
 */
using AwsNative.TemporaryResources.Models;
using AwsNative.TemporaryResources.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace AwsNative.TemporaryResources.Factories
{
    class AmiTemporaryResourceFactory
    {
        /// <summary>
        /// Used here only to serialize the whole event into the log message when parsing fails.
        /// </summary>
        protected JavaScriptSerializer _serializer = new JavaScriptSerializer();
        public TemporaryResource Factory(dynamic ctEvent)
        {
            var tr = new TemporaryResource();

            try
            {
                // Only the first item of resourcesSet is read, and each key is checked before it
                // is indexed.
                if (!DynamicUtil.ContainsKey(ctEvent, "requestParameters")
                    || !DynamicUtil.ContainsKey(ctEvent["requestParameters"], "resourcesSet")
                    || !DynamicUtil.ContainsKey(ctEvent["requestParameters"]["resourcesSet"], "items")
                    || ctEvent["requestParameters"]["resourcesSet"]["items"][0] == null
                    || ctEvent["requestParameters"]["resourcesSet"]["items"][0]["resourceId"] == null)
                    return null;

                if (!DynamicUtil.ContainsKey(ctEvent["requestParameters"], "tagSet")
                    || !DynamicUtil.ContainsKey(ctEvent["requestParameters"]["tagSet"], "items")
                    || ctEvent["requestParameters"]["tagSet"]["items"] == null)
                    return null;

                var resourceName = ctEvent["requestParameters"]["resourcesSet"]["items"][0]["resourceId"];
                IEnumerable<dynamic> tags = ctEvent["requestParameters"]["tagSet"]["items"];

                bool isAwsDlm = DynamicUtil.CheckValue(tags, "BackupMethod", "AWS-Backup") && DynamicUtil.CheckValue(tags, "Plugins", "AWS") && DynamicUtil.CheckValue(tags, "Project", "Plugins");

                // True unless all three tags match and eventCategory is Management. For example,
                // matching tags with any other category still return null.
                var isAmiNotModded = (isAwsDlm && DynamicUtil.CompareString(ctEvent, "eventCategory", "Management")) ? false : true;
                if (isAmiNotModded)
                    return null;

                // Any other event type returns null, so tr is only returned after these fields are
                // filled.
                if (DynamicUtil.CompareString(ctEvent, "eventType", "AwsApiCall"))
                {
                    tr.ResourceName = resourceName;
                    tr.Region = ctEvent["awsRegion"];
                    tr.EventName = ctEvent["eventName"];
                    tr.EventTime = ctEvent["eventTime"];
                    tr.EventSource = ctEvent["eventSource"];
                }
                else return null;
            }
            catch (Exception ex)
            {
                Logger.LogInfo("AmiTemporaryResourceFactory - not possible to parser: " + ex.Message + ". Event: " + _serializer.Serialize(ctEvent));
                return null;
            }

            return tr;
        }
    }
}
