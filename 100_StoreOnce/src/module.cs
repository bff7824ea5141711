/*
 * Defines plain data classes that Newtonsoft.Json fills from JSON: a summary of local disk byte
 * totals and the range of software versions, and copy jobs, each with an origin and a destination
 * target, gathered into a list with a count. Each property is bound to its JSON key by its
 * JsonProperty attribute, so renaming a C# property leaves the key unchanged, while editing an
 * attribute string changes which key is read. The classes hold no logic.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace StoreOnce
{
    /// <summary>
    /// Byte totals are long because disk sizes can pass the int range; version strings are kept as
    /// text, so no numeric ordering happens here.
    /// </summary>
    public class Summary
    {
        [JsonProperty("lowestSoftwareVersion")]
        public string LowestSoftwareVersion { get; set; }
        [JsonProperty("highestSoftwareVersion")]
        public string HighestSoftwareVersion { get; set; }
        [JsonProperty("overallLocalDiskBytes")]
        public long OverallLocalDiskBytes { get; set; }
        [JsonProperty("overallLocalUserBytes")]
        public long OverallLocalUserBytes { get; set; }
        [JsonProperty("overallLocalFreeBytes")]
        public long OverallLocalFreeBytes { get; set; }
        [JsonProperty("overallLocalCapacityBytes")]
        public long OverallLocalCapacityBytes { get; set; }
    }

    public class Target
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("storeName")]
        public string StoreName { get; set; }
        [JsonProperty("itemName")]
        public string ItemName { get; set; }
    }

    public class CopyJob
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("clientIpAddress")]
        public string ClientIpAddress { get; set; }
        [JsonProperty("jobStatus")]
        public int JobStatus { get; set; }
        [JsonProperty("applicationId")]
        public string ApplicationId { get; set; }
        [JsonProperty("jobStatusString")]
        public string JobStatusString { get; set; }
        [JsonProperty("dataCopiedBytes")]
        public long DataCopiedBytes { get; set; }
        [JsonProperty("percentageComplete")]
        public double PercentageComplete { get; set; }
        [JsonProperty("writtenDiskBytes")]
        public long WrittenDiskBytes { get; set; }
        [JsonProperty("writeDedupeRatio")]
        public double WriteDedupeRatio { get; set; }
        /// <summary>
        /// If a date key is absent from the JSON, the property keeps DateTime's default value,
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("queuedDate")]
        public DateTime QueuedDate { get; set; }
        [JsonProperty("startedDate")]
        public DateTime StartedDate { get; set; }
        [JsonProperty("endedDate")]
        public DateTime EndedDate { get; set; }
        [JsonProperty("jobDurationSeconds")]
        public int JobDurationSeconds { get; set; }
        [JsonProperty("origin")]
        public Target Origin { get; set; }
        [JsonProperty("destination")]
        public Target Destination { get; set; }
    }

    /// <summary>
    /// Both properties are filled independently from the JSON; nothing here checks that numMembers
    /// equals members.Count, and members stays null if its key is absent.
    /// </summary>
    public class CopyJobs
    {
        [JsonProperty("members")]
        public List<CopyJob> members { get; set; }
        [JsonProperty("numMembers")]
        public int numMembers { get; set; }
    }
}
