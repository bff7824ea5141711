using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using System;

namespace DataProtector.RestPlugin.Factories
{
    // ClientItem
    //  => Specification
    //  => Client 
    //      => Software = SmDeviceObject = MediaAgent
    //      => DRStrategy
    //          => DrStrategyElements
    //              => CoreId
    //              => Status
    //                          
    // Enchance = "Global Options file (3)" + "Enchance by parsing properties (1)"*

    // HostItem = ClientItem + Host

    // TargetItem
    //  => Error
    //  => Protection

    internal class BackupJobFactory
    {
        /// <summary>
        /// Maps one target of a session to a job. The key is session id plus target index, so
        /// targets of the same session stay distinct.
        /// </summary>
        public BackupJob Factory(TargetItem targetItem, TimeZoneInfo timeZoneInfo)
        {
            Level level = targetItem.GetCanonicalLevel();

            var backupJob = new BackupJob
            {
                ByteCount = targetItem.DataWritten(),
                Comment = targetItem.Status(),
                CanonicalLevel = level?.CanonicalName ?? "Unknown",
                CanonicalType = "Unknown", // Doesn't matter because Selrifen changes it...
                ClientName = targetItem.ClientName(),
                Description = targetItem.SessionId(),
                ErrorCount = 0,
                ExpirationDate = 0,
                FileCount = 0,
            };

            var retVal = targetItem.SessionStarted(timeZoneInfo);
            // A missing start or end time becomes 0 and is not converted.
            long startTime = retVal.HasValue ? SelrifenUtils.ToSelrifenDate((DateTime)retVal) : 0;

            var retValTemp = targetItem.EndTime(timeZoneInfo);
            long endTime = retValTemp.HasValue ? SelrifenUtils.ToSelrifenDate((DateTime)retValTemp) : 0;

            // There are cases where started and completed date are wrongly set by the API, so we have to handle that by updating it to the minimal date.
            if (endTime < startTime && endTime != 0)
            {
                startTime = endTime;
            }

            backupJob.GroupDate = startTime;

            // Durations are set only when an end time exists. Otherwise they keep the BackupJob
            // defaults.
            if (targetItem.EndTime(timeZoneInfo) != null)
            {
                backupJob.GroupDuration = endTime - startTime;
                backupJob.JobDuration = endTime - startTime;
            }

            var groupName = BackupJobHelper.GetGroupName(targetItem.SessionType(), targetItem.SimplifiedSpecificationName());

            backupJob.GroupName = groupName;
            backupJob.GroupSession = targetItem.SessionId();

            backupJob.Key = backupJob.GroupSession + "_" + targetItem.Index;

            if (level != null)
            {
                backupJob.LevelCode = level.LevelCode;
                backupJob.LevelName = level.LevelName;
            } else
            {
                // A level that cannot be resolved falls back to the "other" entry, which must
                // exist in LevelDict.
                backupJob.LevelCode = BackupJobHelper.LevelDict["other"].LevelCode;
                backupJob.LevelName = BackupJobHelper.LevelDict["other"].LevelName;
            }

            backupJob.PolicyName = targetItem.PolicyName();
            backupJob.ProprietaryType = "Unknown";

            // doesn't exist the concept of queue state/time
            backupJob.QueuedDate = 0;

            // it's not applicable, because a job could have multiple policies associated
            var scheduleName = targetItem.SimplifiedSpecificationName();

            backupJob.ScheduleName = scheduleName;
            backupJob.StartDate = startTime;
            backupJob.TargetName = targetItem.TargetName();
            backupJob.VMInstanceUuid = ""; // not applicable to Data Prorector

            return backupJob;
        }
    }
}
