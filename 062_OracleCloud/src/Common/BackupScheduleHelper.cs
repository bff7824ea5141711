/*
 * Turns the volume backup policy behind a backup into a short readable schedule text. Each public
 * overload reduces its backup to the request time and type name and hands that to
 * GetScheduleString. GetScheduleString asks GetSchedule to narrow the policy's schedules to a
 * single match, then formats that match by period and time zone. Whenever no single schedule can
 * be chosen, the text is the not-available constant.
 */
using Oci.CoreService.Models;
using System.Collections.Generic;
using System.Linq;
using static Oci.CoreService.Models.VolumeBackupSchedule;

namespace OracleCloud.Common
{
    public static class BackupScheduleHelper
    {
        public static string GetScheduleString(this VolumeBackup volumeBackup, VolumeBackupPolicy policy)
        {
            var volumeBackupForGettingSchedule = new VolumeBackupForGettingSchedule(
                volumeBackup.TimeRequestReceived,
                volumeBackup.Type?.ToString());

            return GetScheduleString(volumeBackupForGettingSchedule, policy);
        }

        public static string GetScheduleString(this VolumeGroupBackup volumeBackup, VolumeBackupPolicy policy)
        {
            var volumeBackupForGettingSchedule = new VolumeBackupForGettingSchedule(
                volumeBackup.TimeRequestReceived,
                volumeBackup.Type?.ToString());

            return GetScheduleString(volumeBackupForGettingSchedule, policy);
        }

        public static string GetScheduleString(this BootVolumeBackup volumeBackup, VolumeBackupPolicy policy)
        {
            var volumeBackupForGettingSchedule = new VolumeBackupForGettingSchedule(
                volumeBackup.TimeRequestReceived,
                volumeBackup.Type?.ToString());

            return GetScheduleString(volumeBackupForGettingSchedule, policy);
        }

        /// <summary>
        /// Each filter below runs only while more than one candidate remains. A lone schedule is
        /// therefore accepted even if it doesn't match the backup, and a filter that removes every
        /// candidate makes the result null. A null policy counts as having no schedules.
        /// </summary>
        private static VolumeBackupSchedule GetSchedule(VolumeBackupForGettingSchedule volumeBackup, VolumeBackupPolicy policy)
        {
            // A backup with no type gives a null type name, which no schedule's type string
            // equals, so with several schedules such a backup ends with none.
            var schedules = policy?.Schedules ?? new List<VolumeBackupSchedule>();

            //In case there are more than one schedule, we'll search the one that best match our volume backup
            if (schedules.Count > 1)
            {
                //First by backup type
                schedules = schedules
                    .Where(x => x.BackupType.ToString() == volumeBackup?.BackupType)
                    .ToList();
            }

            // Non-yearly schedules pass untouched, and a yearly one stays only if its month and
            // hour equal those of the request time. The month enum is compared through
            // GetHashCode, which for an int-based enum is its numeric value.
            if (schedules.Count > 1)
            {
                //Then by yearly schedule, month and hour
                schedules = schedules
                    .Where(
                        x =>
                        x.Period != PeriodEnum.OneYear ||
                        (x.Month?.GetHashCode() == volumeBackup?.TimeRequestReceived?.Month &&
                        x.HourOfDay == volumeBackup?.TimeRequestReceived?.Hour))
                    .ToList();
            }

            // Day names are compared after upper-casing both sides. Example: take a daily and a
            // weekly schedule of the same type, both at hour 2, and a backup requested at hour 2
            // on a day other than the weekly one's. Only this filter drops the weekly schedule,
            // which leaves the daily one.
            if (schedules.Count > 1)
            {
                //Then by weekly schedule and hour
                schedules = schedules
                    .Where(
                        x =>
                        x.Period != PeriodEnum.OneWeek ||
                        (x.DayOfWeek?.ToString().ToUpper() == volumeBackup?.TimeRequestReceived?.DayOfWeek.ToString().ToUpper() &&
                        x.HourOfDay == volumeBackup?.TimeRequestReceived?.Hour))
                    .ToList();
            }

            if (schedules.Count > 1)
            {
                //Then by monthly schedule and hour
                schedules = schedules
                    .Where(
                        x =>
                        x.Period != PeriodEnum.OneMonth ||
                        (x.DayOfMonth == volumeBackup?.TimeRequestReceived?.Day &&
                        x.HourOfDay == volumeBackup?.TimeRequestReceived?.Hour))
                    .ToList();
            }

            // Unlike the period checks above, this hour match applies to every remaining schedule,
            // hourly ones included. With a null request time it keeps only schedules whose hour is
            // also null.
            if (schedules.Count > 1)
            {
                //Then by daily schedule and hour
                schedules = schedules
                    .Where(
                        x =>
                        x.HourOfDay == volumeBackup?.TimeRequestReceived?.Hour)
                    .ToList();
            }

            if (schedules.Count > 1)
            {
                //If still can't determine the schedule (e.g.: is Hourly and TimeRequestReceived is not specified (in case of static-backup-policy)), we'll ignore the schedule
                schedules = new List<VolumeBackupSchedule>();
            }

            return schedules.FirstOrDefault();
        }

        private static string GetScheduleString(VolumeBackupForGettingSchedule volumeBackup, VolumeBackupPolicy policy)
        {
            // Starts from the not-available text. That text comes back unchanged, with no
            // time-zone suffix, when no schedule is found or its period isn't one of the five
            // handled.
            string schedule = Constants.NotAvailable;

            var newScheduleDetails = GetSchedule(volumeBackup, policy);
            if (newScheduleDetails == null)
            {
                return schedule;
            }

            switch (newScheduleDetails.Period)
            {
                case PeriodEnum.OneHour:
                    {
                        schedule = "Hourly";
                        break;
                    }
                case PeriodEnum.OneDay:
                    {
                        // Hours are not zero-padded: hour 2 in UTC gives "Daily: 2:00, UTC".
                        schedule = $"Daily: {newScheduleDetails.HourOfDay}:00";
                        break;
                    }
                case PeriodEnum.OneWeek:
                    {
                        schedule = $"Weekly: {newScheduleDetails.DayOfWeek}, {newScheduleDetails.HourOfDay}:00";
                        break;
                    }
                case PeriodEnum.OneMonth:
                    {
                        schedule = $"Monthly: Day {newScheduleDetails.DayOfMonth}, {newScheduleDetails.HourOfDay}:00";
                        break;
                    }
                case PeriodEnum.OneYear:
                    {
                        schedule = $"Yearly: {newScheduleDetails.Month} {newScheduleDetails.DayOfMonth}, {newScheduleDetails.HourOfDay}:00";
                        break;
                    }
                default:
                    {
                        return schedule;
                    }
            }

            // Only UTC and regional data-centre time add a suffix; any other time-zone value
            // leaves the text as built above.
            switch (newScheduleDetails.TimeZone)
            {
                case TimeZoneEnum.Utc:
                    {
                        schedule += ", UTC";
                        break;
                    }
                case TimeZoneEnum.RegionalDataCenterTime:
                    {
                        schedule += ", Regional Time";
                        break;
                    }
            }

            return schedule;
        }

        /// <summary>
        /// Common shape for the three backup kinds, so the matching logic is written once.
        /// </summary>
        private class VolumeBackupForGettingSchedule
        {
            public VolumeBackupForGettingSchedule(System.DateTime? timeRequestReceived, string backupType)
            {
                TimeRequestReceived = timeRequestReceived;
                BackupType = backupType;
            }
            public System.DateTime? TimeRequestReceived { get; set; }
            public string BackupType { get; set; }
        }
    }
}
