/*
 * Bundles the settings for one job run: time window, credentials, execution and data-mining modes,
 * backup update and cache options.
 */
using System;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Api.Model
{
	public class JobRequestParams
	{
		public RubrikPlugin.MultithreadExecutionType MultithreadExecution { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public string RbsUserName { get; set; }
		public string RbsPassword { get; set; }
		/// <summary>
		/// DataMiningAlgorithm is readable anywhere but settable only inside this assembly;
		/// BackupUpdate and CacheMode are internal altogether.
		/// </summary>
		public RubrikPlugin.DataMiningAlgorithmType DataMiningAlgorithm { get; internal set; }
		internal BackupUpdateType BackupUpdate { get; set; }
		internal RubrikPlugin.CacheModeType CacheMode { get; set; }
		public string CacheDirectoryPath { get; set; }
	}
}
