using System;
using Selrifen.ManagedAPI;
using DbLinq;
using DbLinq.Data.Linq;

namespace SpectrumProtectPlus
{
	internal partial class BackupDataCollector
	{
		/// Get logField, returning the string version.  
		///   Note: to avoid runtime error control we use an rather an ugly dynamic.
		///    Conversion = return = (string)log[fieldName];
		///   If that fails, the field is treated as an array:
		///    return = (string)log[fieldName][index];
		///    (if fieldname does not exists,  or is not compatible with string,
		///    we get an empty string returned)
		private string GetLogField(dynamic log, string fieldName,int index=0)
		{
			string result = string.Empty;
			// This uses the runtime dynamic binding to get a field, 
			//    then convert it to a string
            
			// Note for time's sake, this needs to run as fast as possible
			try
			{
				result = log[fieldName];
			}
			catch (Exception)
			{
				try
				{
					// Only reached when the whole field cannot be read as a string; the value is
					// then indexed as an array.
					result = log[fieldName][index];
				}
				catch (Exception )
				{
					// these cannot have the debugger stop
				}
				// do nothing - we return blank;
			}
			return result;				
		}
		private string GetLevelName(string messageName)
		{				
			if (messageName == "INCREMENTAL_BACKUP_VM") 
				return "incremental";			
			
			return defaultLevelName;
		}

		private BackupJob CloneBackupJob(BackupJob bJob, string clientName, string messageName, long? startDate)
		{
			BackupJob newBJob = new BackupJob();
			// need to set new key - not to be confused with the client name
			//   is in the msg - the destination client - for example if the backup
			//  failed to run, the source client may be used instead.
			newBJob.Key = bJob.Key + "_" + clientName;
			newBJob.LevelName = GetLevelName(messageName);
			// Both level values come from BackupLevelNameMap using the name picked above, so that
			// map must hold "incremental" and defaultLevelName; a missing key throws
			// KeyNotFoundException.
			newBJob.LevelCode = BackupLevelNameMap[newBJob.LevelName].LevelCode;
			newBJob.CanonicalLevel = BackupLevelNameMap[newBJob.LevelName].CanonicalName;

			newBJob.Description = bJob.Description;
			newBJob.ClientName = clientName;
			newBJob.TargetName = bJob.TargetName;
			newBJob.StartDate = startDate;
			newBJob.ExpirationDate = bJob.ExpirationDate;
			newBJob.GroupDate = bJob.GroupDate;
			newBJob.GroupDuration = bJob.GroupDuration;
			newBJob.GroupName = bJob.GroupName;
			newBJob.GroupSession = bJob.GroupSession;
			newBJob.PolicyName = bJob.PolicyName;
			newBJob.ScheduleName = bJob.ScheduleName;
			newBJob.ProprietaryType = bJob.ProprietaryType;
			newBJob.CanonicalType = bJob.CanonicalType;
            return newBJob;
		}
		private BackupEvent CreateBackupEvent(dynamic log)
		{
			string msg = log["message"];
			BackupEvent be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
			// Convert.ToInt64 throws if logTime is missing or not numeric, so the event is not
			// created.
			be.EventDate = Convert.ToInt64(log["logTime"]);			
			be.MessageText = msg;
			string msgId = this.GetLogField(log, "messageId"); 
			if (!string.IsNullOrWhiteSpace(msgId))
			{
				be.ProprietaryErrorCode = msgId;
			}
			// The type comparison ignores case, so "error" and "Error" also match.
			if (string.Compare(log["type"], "ERROR", true) == 0)
			{
				// An ERROR record whose messageId is blank or absent from errorMappings still
				// counts as one error, marked Unrecognized.
				if (be.ProprietaryErrorCode == null || !errorMappings.ContainsKey(be.ProprietaryErrorCode))
				{
					// mark unknown errors
					be.ErrorCount = 1;
					// GetHashCode on an enum value returns its underlying integer, so ErrorSet
					// stores the numeric code of the enum member.
					be.ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR.GetHashCode(); 
				}
				else if (errorMappings[be.ProprietaryErrorCode] != ErrorSet.BACKUP_UNKNOWN_ERROR) 
				{
					be.ErrorCount = 1;
					be.ErrorSet = errorMappings[be.ProprietaryErrorCode].GetHashCode();
				}
			}
			return be;
		}			
	}
}
