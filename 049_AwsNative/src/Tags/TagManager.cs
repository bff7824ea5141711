/*
 * Collects tags for RDS resources and S3 buckets and records each one as a ClientTag in the shared
 * BackupDataCollector._tags dictionary. Each Collect method calls the service and, on an OK
 * response, hands the tag list to GetTags. GetTags reads each tag's key and value by reflection
 * and passes them to CreateTag. Failures are logged as warnings and swallowed, so one resource's
 * error does not reach the caller.
 */
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.S3;
using Amazon.S3.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Script.Serialization;
using Tag = Amazon.RDS.Model.Tag;

namespace AwsNative.Tags
{
    internal class TagManager
    {
        protected JavaScriptSerializer _serializer = new JavaScriptSerializer();
        /// <summary>
        /// Template for the dictionary key: the lower-cased client name, the tag key and the
        /// resource origin, joined by '@'.
        /// </summary>
        const string dictionaryKey = "{0}@{1}@{2}";
        private const string awsTagsSection = "aws:";
        protected Amazon.Runtime.AWSCredentials AwsCredentials { get; set; }

        public TagManager(Amazon.Runtime.AWSCredentials credentials, TagResourceOrigin resourceOrigin)
        {
            _serializer.MaxJsonLength = Int32.MaxValue;
            AwsCredentials = credentials;
        }

        public TagManager()
        {
            _serializer.MaxJsonLength = Int32.MaxValue;
        }

        public void CollectRDSTags(AmazonRDSClient client, string resource, string clientName, TagResourceOrigin resourceOrigin)
		{
            try
            {
                var tagsForResourceReq = new ListTagsForResourceRequest()
                {
                    ResourceName = resource
                };

                ListTagsForResourceResponse response = AWSCaptureUtility
                        .GetWithCaptureJsonAutoTag(() => client.ListTagsForResource(tagsForResourceReq));


                // Tags are recorded only when the response reports HTTP 200; any other status
                // records nothing and logs nothing.
                if (response != null && response.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {           
                    GetTags(response.TagList, clientName, resourceOrigin);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"TagManager - not possible to collect RDS tags. ClientName: {clientName}, Message: {ex.Message}");
            }
        }

        private static void CreateTag(string clientName, string key, string value, TagResourceOrigin resourceOrigin)
        {
            var lowerClientName = clientName.ToLowerInvariant();
            // For clientName 'Prod' and key 'Env' the key is 'prod@Env@' followed by the origin's
            // enum name. The client name is folded to lower case, but the tag key keeps its case.
            var dicKey = string.Format(dictionaryKey, lowerClientName, key, resourceOrigin);

            // The first value stored for a key wins; a later tag with the same client, key and
            // origin is ignored rather than overwriting it.
            if (!BackupDataCollector._tags.ContainsKey(dicKey))
            {
                var tag = new ClientTag
                {
                    ClientName = lowerClientName,
                    TagKey = key,
                    TagValue = value,
                    ResourceType = (int)resourceOrigin
                };
                BackupDataCollector._tags.Add(dicKey, tag);
            }
        }

        public static void GetTags<T>(List<T> tagList, string clientName, TagResourceOrigin resourceOrigin)
        {
			foreach (var tagL in tagList)
			{
				// Case-insensitive reflection lets one generic method read the Key and Value of
				// both RDS and S3 tag types without a shared interface.
				var key = tagL.GetType().GetProperty("key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(tagL).ToString();
				var valueProp = tagL.GetType().GetProperty("value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				// A null tag value is stored as an empty string.
				var value = valueProp?.GetValue(tagL) != null ? valueProp?.GetValue(tagL).ToString() : string.Empty;
				CreateTag(clientName, key, value, resourceOrigin);
			}
		}

        public void CollectS3Tags(AmazonS3Client client, string resource, string clientName, TagResourceOrigin resourceOrigin)
        {
            try
            {
                var tagRequest = new GetBucketTaggingRequest()
                {
                    BucketName = resource
                };

                GetBucketTaggingResponse response = AWSCaptureUtility
                        .GetWithCaptureJsonAutoTag(() => client.GetBucketTagging(tagRequest));

                if (response != null && response.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    // S3 returns its tags as TagSet rather than TagList, and GetTags reads both
                    // through the same reflection lookup.
                    GetTags(response.TagSet, clientName, resourceOrigin);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("TagManager - not possible to collect S3 tags. ClientName: " + clientName + ", Message: " + ex.Message);
			}
        }

    }
}
