using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobFactory
    {
        private const string FullLevel = "Full";

        /// <summary>
        /// Every VM job is reported at Full level with code 0; the machine argument does not change
        /// the result.
        /// </summary>
        private Level _getBackupLevel(VirtualMachineSummary machine)
        {
            return new Level()
            {
                LevelCode = 0,
                CanonicalName = FullLevel,
                LevelName = FullLevel,
            };
        }

        public BackupJob FactoryBackupJob(VirtualMachineSummary machine)
        {
            Level level = _getBackupLevel(machine);
            BackupJob backupJob;

            // The key pairs the VM Id with its protection date, so a machine with an unchanged
            // protection date yields the same key on every run.
            backupJob = new BackupJob
            {
                Key = machine.Id + "_" + SelrifenUtils.ToSelrifenDate(SelrifenUtils.ToDotNetDate(machine.ProtectionDate)),
                ByteCount = 0,                                                          //Number of bytes transferred.
                Description = $"Backup: {machine.Name} ({machine.Id})",                 //Job description - general comments returned by the software about this job;.
                Comment = $"Backup: {machine.Name} ({machine.Id})",                     //Job comment - user-set comments.
                VMInstanceUuid = machine.Id + machine.Name,
                GroupDate = machine.ProtectionDate.HasValue ? DateHelper.ToSelrifenDate(machine.ProtectionDate.Value) : null, //The date on which this job group was run.
                GroupName = machine.ConfiguredSlaDomainName,                            //Job group name. Jobs that are part of a multi-job node use this name to identify the node.
                GroupSession = "VM",                                                    //Job group session name or identifier.
                StartDate = machine.ProtectionDate.HasValue ? DateHelper.ToSelrifenDate(machine.ProtectionDate.Value) : null, //The date on which this job began.
                TargetName = machine.Name,                                              //Client machine/Virtual machine name backed up by this job.
                ClientName = machine.Name,                                              //Client name for which the backup job was run.
                                                                                        //Backup job details - will be specific for each API system - not the same as available from Netbackup API; 
                CanonicalType = BackupJob.CanonicalTypes.Backup.GetStringValue(),       //High level canonical type.
                ProprietaryType = "SLA",                                                //Backup product type.
                PolicyName = machine.EffectiveSlaDomainName,                            //Backup policy name.
                ScheduleName = machine.EffectiveSlaDomainName,                          //Backup schedule name.
                LevelCode = level.LevelCode,                                            //Product specific detail level code.
                LevelName = level.LevelName,                                            //Product specific detail level name.
                CanonicalLevel = level.CanonicalName,                                   //High level canonical level appropriate for this type.
                FileCount = machine.FolderPath?.Count ?? 1,  //Number of backup files written.
            };

            //Last backup event for this machine
            backupJob.BackupEvent.Add(new BackupEvent
            {
                MessageText = "Last machine snapshot - Protection Date",
                EventDate = DateHelper.ToSelrifenDate(machine.ProtectionDate),
                ErrorSet = 0,
                ErrorCount = 0,
                Ordinal = 1,
                BackupJob = backupJob,
                JobKey = backupJob.Key,
            });

            return backupJob;
        }

        /// <summary>
        /// Only machines with a ProtectionDate are mapped, so the date fields above are always set.
        /// A null bag returns null, and the mapping runs lazily each time the result is enumerated.
        /// </summary>
        public IEnumerable<BackupJob> Factory(ConcurrentBag<VirtualMachineSummary> machines) => machines?
            .Where(t => t.ProtectionDate.HasValue)?
            .Select(machine => FactoryBackupJob(machine));
    }
}
