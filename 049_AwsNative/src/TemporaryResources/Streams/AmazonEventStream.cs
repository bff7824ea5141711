/*
 * Lazily streams CloudTrail events of one event name in a region as deserialized JSON objects.
 * Execute walks the time range one day at a time, starting three days before startTime. For each
 * day it calls LookupEvents through AWSCaptureUtility and follows NextToken pages until none
 * remain. No request runs until the caller enumerates the result.
 */
using Amazon;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.Redshift;
using Amazon.Runtime;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace AwsNative.TemporaryResources.Streams
{
	class AmazonEventStream
	{
		const int MAX_DAYS_OF_ANALYSIS = 3;// anticipate 3 days of analysis to ensure no instances are started
		private TemporaryResources.Factories.AmiTemporaryResourceFactory AmiTemporaryResourceFactory;
		protected AWSCredentials AwsCredentials { get; set; }
		protected System.Web.Script.Serialization.JavaScriptSerializer _serializer = new JavaScriptSerializer();

		public AmazonEventStream(AWSCredentials credentials)
		{
			_serializer.MaxJsonLength = Int32.MaxValue;
			AwsCredentials = credentials;
			AmiTemporaryResourceFactory = new Factories.AmiTemporaryResourceFactory();
		}

		public IEnumerable<Object> Execute(RegionEndpoint aregion, DateTime startTime, DateTime endTime, String eventName, Boolean isInProgress = false)
		{
			Logger.LogInfo("AmazonEventStream::Execute for event " + eventName);
			// Without explicit credentials, the SDK client resolves credentials from its default
			// chain.
			AmazonCloudTrailClient client = (AwsCredentials != null) ? new Amazon.CloudTrail.AmazonCloudTrailClient(AwsCredentials, aregion) : new Amazon.CloudTrail.AmazonCloudTrailClient(aregion);

			DateTime it = startTime.Subtract(new TimeSpan(MAX_DAYS_OF_ANALYSIS, 0, 0, 0, 0));
			// Example: with startTime T and isInProgress false, windows run from T−72h in 24h
			// steps until one starts at or after endTime. The last window is not clipped, so it
			// can end up to a day past endTime. When in progress, endTime is ignored and scanning
			// stops at T+24h.
			DateTime limit = isInProgress ? startTime.AddDays(1) : endTime;

			while (it < limit)
			{
				// A fresh request per day keeps the previous day's NextToken from leaking into the
				// new window.
				LookupEventsRequest eventReq = new LookupEventsRequest();
				eventReq.MaxResults = 50;

				DateTime itEnd = it.AddDays(1);

				eventReq.StartTime = it;
				eventReq.EndTime = itEnd;
				eventReq.LookupAttributes = new List<LookupAttribute> { new LookupAttribute { AttributeKey = LookupAttributeKey.EventName, AttributeValue = eventName } };
				LookupEventsResponse eventResp = AWSCaptureUtility.GetWithCaptureJson(() => { return client.LookupEvents(eventReq); }, "CloudTrail.LookupEvents." + eventName, false, null, "Execute");
				do
				{
							foreach (var eventItem in eventResp.Events)
							{
								dynamic eventItemDeserialized = _serializer.DeserializeObject(eventItem.CloudTrailEvent);
								// Each yield pauses here, so further pages are requested only as
								// the consumer keeps iterating.
								yield return eventItemDeserialized;
							}
							// An empty token means this day's results are exhausted; the break
							// leaves only the paging loop.
							if (string.IsNullOrEmpty(eventResp.NextToken))
								break;
					// else not break
					eventReq.NextToken = eventResp.NextToken;
					eventResp = AWSCaptureUtility.GetWithCaptureJson(() => { return client.LookupEvents(eventReq); }, "CloudTrail.LookupEvents." + eventName, true, () => { return new LookupEventsResponse(); }, "Execute");
				} while (true);

				it = itEnd;

			}

		}
	}
}
