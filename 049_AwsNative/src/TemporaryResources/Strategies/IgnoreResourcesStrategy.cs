/*
 * Scans one region's CloudTrail events and logs each resource that the two factories turn into a
 * temporary-resource record as one to ignore. Execute first streams CreateTags events through
 * AmazonEventStream into the AMI factory, then CopyDBSnapshot events into the Veeam factory. A
 * non-null factory result is serialized to JSON and logged, and nothing is returned or stored.
 */
using Amazon.Runtime;
using AwsNative.TemporaryResources.Factories;
using AwsNative.TemporaryResources.Streams;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Web.Script.Serialization;


namespace AwsNative.TemporaryResources.Strategies
{
	/// <summary>
	/// Identify all resources that were temporary for backup data collection and that could be ignored
	/// </summary>
	class IgnoreResourcesStrategy
	{
		private AmiTemporaryResourceFactory AmiTemporaryResourceFactory;
		private VeeamTemporaryResourceFactory VeeamTemporaryResourceFactory;
		protected AWSCredentials AwsCredentials { get; set; }
		protected System.Web.Script.Serialization.JavaScriptSerializer _serializer = new JavaScriptSerializer();

		public IgnoreResourcesStrategy(AWSCredentials credentials)
		{
			// Lifts the serializer's length cap so that large records do not make Serialize throw.
			_serializer.MaxJsonLength = Int32.MaxValue;
			AwsCredentials = credentials;
			AmiTemporaryResourceFactory = new AmiTemporaryResourceFactory();
			VeeamTemporaryResourceFactory = new VeeamTemporaryResourceFactory();
		}

		public void Execute(Amazon.RegionEndpoint aregion, DateTime startTime, DateTime endTime, Boolean isInProgress = false)
		{
			Logger.LogInfo("IgnoreResourcesStrategy...");

			try
			{
				AmazonEventStream aes = new AmazonEventStream(AwsCredentials);
				// Each aes.Execute call is a separate lazy enumeration, so CopyDBSnapshot events
				// are fetched only after every CreateTags page has been read.
				foreach(dynamic eventItem in aes.Execute(aregion, startTime, endTime, "CreateTags", isInProgress))
				{
					var tempResource = AmiTemporaryResourceFactory.Factory(eventItem);
					if (tempResource != null)
						Logger.LogInfo("AWS Plugin::AMI::Should ignore: " + _serializer.Serialize(tempResource));
				}
				foreach (dynamic eventItem in aes.Execute(aregion, startTime, endTime, "CopyDBSnapshot", isInProgress))
				{
					var tempResource = VeeamTemporaryResourceFactory.Factory(eventItem);
					if (tempResource != null)
						Logger.LogInfo("AWS Plugin::Veeam::Should ignore: " + _serializer.Serialize(tempResource));
				}

			}catch (Exception exc)
			{
				// Any failure, such as a CloudTrail call throwing mid-enumeration, ends both scans
				// here, and records already logged stay logged. The end message below is still
				// written.
				Logger.LogWarn("IgnoreResourcesStrategy - Error: " + exc.Message);
			}
			Logger.LogWarn("IgnoreResourcesStrategy - end!");

		}
	}
}
