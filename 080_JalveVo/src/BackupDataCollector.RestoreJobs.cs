using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web.Script.Serialization;
using System.Net.Http;

using Selrifen.ManagedAPI;

namespace JalveVo
{
	#region BackupDataCollector
	partial class BackupDataCollector
	{
		/// <summary>
		/// Builds one restore job record from a dynamic restore row and stores it under the row's
		/// ComputerName, RestorePolicyName and RestorePolicyStartDate. The cName argument only prefixes GroupName.
		/// </summary>
		private void AddRestoreJob(string cName, dynamic rl)
        {
			// JobDuration and GroupDuration scale the row's duration by 1000, so 45 becomes 45000.
			// StartDate, GroupDate and the event date all parse the same start string to UTC.
			BackupJob r = new BackupJob()
			{
				Key = rl["ComputerName"] + "\\" + rl["RestorePolicyName"] + "\\" + rl["RestorePolicyStartDate"],
				LevelName = "restore",
				LevelCode = BackupLevelNameMap["restore"].LevelCode,
				CanonicalLevel = BackupLevelNameMap["restore"].CanonicalName,
				ClientName = rl["ComputerName"],
				StartDate = SelrifenUtils.ToSelrifenDate((DateTime.Parse(rl["RestorePolicyStartDate"])).ToUniversalTime()),
				JobDuration = (rl["RestorePolicyExecutionDuration"] * 1000),
				GroupDate = SelrifenUtils.ToSelrifenDate((DateTime.Parse(rl["RestorePolicyStartDate"])).ToUniversalTime()),
				GroupDuration = (rl["RestorePolicyExecutionDuration"] * 1000),
				GroupName = cName + "\\" + rl["RestorePolicyName"],
				GroupSession = rl["RestorePolicyCategory"],
				PolicyName = rl["RestorePolicyName"],
				ProprietaryType = "Disk",
				CanonicalType = "Disk",
				ByteCount = rl["TotalRestoredData"],
				BackupEvent =
				{
					new BackupEvent()
					{
						// Every record gets a single success event with zero errors; no field of
						// the row is checked for failure.
						EventDate = SelrifenUtils.ToSelrifenDate((DateTime.Parse(rl["RestorePolicyStartDate"])).ToUniversalTime()),
						MessageText = "Request completed successfully.",
						ErrorCount = 0,
						ErrorSet = 0,
					},
				},
			};

			// Only the first row per computer, policy and start date is kept; later rows with the
			// same combination are silently dropped.
			if (!_backupJobs.ContainsKey(r.Key))
			{
				_backupJobs.Add(r.Key, r);
			}
		}
    }
	#endregion BackupDataCollector
}
