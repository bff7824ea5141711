/*
 * Declares the backup level codes for the collector and a constructor that builds a volume record
 * from its instance, tag name and availability zone.
 */
using System.Collections.Concurrent;
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.CostExplorer;
using Amazon.CostExplorer.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using AwsNative.Factories;
using Selrifen.ManagedAPI;

namespace AwsNative
{
	partial class BackupDataCollector
	{
		/// <summary>
		/// The members have explicit values from 0 to 6, so an integer cast to BackupLevel maps
		/// onto these names; LevelRestore comes after LevelUnknown, at 6.
		/// </summary>
		public enum BackupLevel
		{
			LevelFull = 0x0,
			LevelCopy = 0x1,
			LevelIncremental = 0x2,
			LevelReplication = 0x3,
			LevelDifferential = 0x4,
			LevelUnknown = 0x5,
			LevelRestore = 0x6,
		}
		public partial struct VolumeData
		{
			/// <summary>
			/// Stores each argument exactly as given, including null.
			/// </summary>
			public VolumeData(string InstanceId, string TagName, string AvailabilityZone)
			{
				instanceId = InstanceId;
				tagName = TagName;
				availabilityZone = AvailabilityZone;
			}
		}
	}
}
