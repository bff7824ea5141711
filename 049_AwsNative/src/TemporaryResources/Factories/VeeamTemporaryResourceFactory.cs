/*
 * Turns a dynamic event record into a TemporaryResource, or returns null when the record does not
 * qualify. Factory first requires requestParameters to hold tags and targetDBSnapshotIdentifier,
 * then applies a tag check and eventCategory and eventType comparisons, and only then copies
 * region, event name, time and source. Any exception along the way is logged with the serialized
 * event and also yields null.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Web.Script.Serialization;
using AwsNative.TemporaryResources.Models;
using AwsNative.TemporaryResources.Utils;
using Selrifen.ManagedAPI;

namespace AwsNative.TemporaryResources.Factories
{
    class VeeamTemporaryResourceFactory
    {
        /// <summary>
        /// Used only to serialize the event into the log message when parsing fails.
        /// </summary>
        protected JavaScriptSerializer _serializer = new JavaScriptSerializer();

        public TemporaryResource? Factory(dynamic ctEvent)
        {
            TemporaryResource temporaryResource = new TemporaryResource();

            try
            {
                switch (true)
                {
                    case var _ when !DynamicUtil.ContainsKey(ctEvent, "requestParameters"):
                    case var _ when !DynamicUtil.ContainsKey(ctEvent["requestParameters"], "tags"):
                    case var _ when !DynamicUtil.ContainsKey(ctEvent["requestParameters"], "targetDBSnapshotIdentifier"):
                        return null;
                    default:
                        break;
                }

                IEnumerable<dynamic> tags = ctEvent["requestParameters"]["tags"];
                var resourceName = ctEvent["requestParameters"]["targetDBSnapshotIdentifier"];

                //EXCLUDE TEMP RESOURCES FROM RESCAN
                var excludeFromRescan = !DynamicUtil.CheckValue(tags, "VeeamExcludeFromRescan", "");

                switch (true)
                {
                    // When excludeFromRescan is true, the first guard matches and null is returned
                    // whatever the category; otherwise the event must pass both comparisons.
                    case var _ when excludeFromRescan || !DynamicUtil.CompareString(ctEvent, "eventCategory", "Management"):
                    case var _ when excludeFromRescan || !DynamicUtil.CompareString(ctEvent, "eventType", "AwsApiCall"):
                        return null;
                    default:
                        break;
                }

                temporaryResource.ResourceName = resourceName;
                temporaryResource.Region = ctEvent["awsRegion"];
                temporaryResource.EventName = ctEvent["eventName"];
                temporaryResource.EventTime = ctEvent["eventTime"];
                temporaryResource.EventSource = ctEvent["eventSource"];

            }
            catch (Exception ex)
            {
                // Any failure while reading the event lands here, so the caller gets null rather
                // than a partly filled object.
                Logger.LogInfo("VeeamTemporaryResourceFactory - not possible to parser: " + ex.Message + ". Event: " + _serializer.Serialize(ctEvent));
                return null;
            }


            // Reached only when every guard passed and every field was assigned.
            return temporaryResource;
        }
    }
}
