/*
 * Converts SLA profiles between the service data contract and the database entities, and forwards
 * each operation to the data layer. A profile travels as one data contract that carries its rules,
 * but it is stored as one profile entity plus a separate list of rule entities. Writes therefore
 * map both halves before calling the profile DAL, and reads fetch the profile first and then its
 * rules by profile id before mapping back. All members are static and keep no state between calls.
 * Archiving, SLA calculation, pruning and the backup-day offset hour go straight to the data
 * layer, and pruning also writes an audit entry.
 */
using System;
using System.Collections.Generic;
using DAL;
using Entities;
using AppServer.DataContracts;
using Common.Enums;
using Common;

namespace BLL
{
    public class SLAProfileBLL
    {
        /// <summary>
        /// Copies every scalar setting of the contract onto a new entity one to one. The rules are
        /// not touched here; MapDataContractToRuleEntities maps them separately.
        /// </summary>
        private static SLAProfileEntity MapDataContractToEntity(AppServer.DataContracts.SLAProfile dataContract)
        {
            SLAProfileEntity entity = new SLAProfileEntity();
            entity.slaprofile_id = dataContract.slaprofile_id;
            entity.slaprofilename = dataContract.slaprofilename;
            entity.slaprofile_guid = dataContract.slaprofile_guid;
            entity.slaprofiledesc = dataContract.slaprofiledesc;
            entity.timezone_id = dataContract.timezone_id;
            entity.frequencyenabled = dataContract.frequencyenabled;
            entity.minoperationalretentiondays = dataContract.minoperationalretentiondays;
            entity.maxoperationalretentiondays = dataContract.maxoperationalretentiondays;
            entity.windowstarthour = dataContract.windowstarthour;
            entity.windowendhour = dataContract.windowendhour;
            entity.windowincludesweekends = dataContract.windowincludesweekends;
            entity.maxbytesperjob = dataContract.maxbytesperjob;
            entity.maxdayssincefull = dataContract.maxdayssincefull;
            entity.maxdayssincebackup = dataContract.maxdayssincebackup;
            entity.minarchiveretentiondays = dataContract.minarchiveretentiondays;
            entity.archivefrequency = dataContract.archivefrequency;
            entity.archivecycle = dataContract.archivecycle;
            entity.maxarchivespercycle = dataContract.maxarchivespercycle;
            entity.errormask = dataContract.errormask;
            entity.onlyconsiderlastattempt = dataContract.onlyconsiderlastattempt;
            entity.frequencyincludesweekends = dataContract.frequencyincludesweekends;
            entity.zerobytefullissuccess = dataContract.zerobytefullissuccess;
            entity.oneoccurrencewrt = dataContract.oneoccurrencewrt;
            entity.fulloneoccurrencewrt = dataContract.fulloneoccurrencewrt;
            entity.onceamonth = dataContract.onceamonth;
            entity.fullonceamonth = dataContract.fullonceamonth;
            return entity;
        }

        /// <summary>
        /// Builds one rule entity per contract rule, in the same order, and stores the calculation
        /// and attempt enums as their int values. Rules must not be null, because foreach over a
        /// null list throws.
        /// </summary>
        private static List<SlaProfileRuleEntity> MapDataContractToRuleEntities(AppServer.DataContracts.SLAProfile dataContract)
        {
            List<SlaProfileRuleEntity> entities = new List<SlaProfileRuleEntity>();
            foreach (var r in dataContract.Rules)
            {
                SlaProfileRuleEntity entity = new SlaProfileRuleEntity();
                entity.Id = r.Id;
                entity.CalcType = (int)r.CalcType;
                entity.WeekStartDay = r.WeekStartDay;
                entity.DaysMask = r.DaysMask;
                entity.LevelsMask = r.LevelsMask;
                entity.AttemptType = (int)r.AttemptType;
                entities.Add(entity);
            }
            return entities;
        }

        /// <summary>
        /// Rebuilds a contract from a profile entity and its separately loaded rules. The stored
        /// ints are cast back to SlaCalcType and SlaAttemptType, and an int with no matching enum
        /// member still casts without error.
        /// </summary>
        private static AppServer.DataContracts.SLAProfile MapEntityToDataContract(SLAProfileEntity entity, List<SlaProfileRuleEntity> ruleEntities)
        {
            List<SlaProfileRule> rules = new List<SlaProfileRule>();
            foreach (var re in ruleEntities)
            {
                rules.Add(new SlaProfileRule(re.Id, (SlaCalcType)re.CalcType, re.WeekStartDay, re.DaysMask, re.LevelsMask, (SlaAttemptType)re.AttemptType));
            }
            // The arguments are positional, so their order must match the SLAProfile constructor's
            // parameter order exactly. Swapping two arguments of the same type would still compile
            // and would put values into the wrong settings.
            return new AppServer.DataContracts.SLAProfile(
                entity.slaprofile_id,
                entity.slaprofilename,
                entity.slaprofile_guid,
                entity.slaprofiledesc,
                entity.timezone_id,
                entity.frequencyenabled,
                entity.minoperationalretentiondays,
                entity.maxoperationalretentiondays,
                entity.windowstarthour,
                entity.windowendhour,
                entity.windowincludesweekends,
                entity.maxbytesperjob,
                entity.maxdayssincefull,
                entity.maxdayssincebackup,
                entity.minarchiveretentiondays,
                entity.archivefrequency,
                entity.archivecycle,
                entity.maxarchivespercycle,
                entity.errormask,
                entity.onlyconsiderlastattempt,
                entity.frequencyincludesweekends,
                entity.zerobytefullissuccess,
                entity.oneoccurrencewrt,
                entity.fulloneoccurrencewrt,
                entity.onceamonth,
                entity.fullonceamonth,
                rules
            );
        }

        /// <summary>
        /// Stores the profile and its rules in a single DAL call.
        /// </summary>
        public static void Add(AppServer.DataContracts.SLAProfile slaProfile)
        {
            SLAProfileEntity entity = MapDataContractToEntity(slaProfile);
            List<SlaProfileRuleEntity> ruleEntities = MapDataContractToRuleEntities(slaProfile);
            SLAProfileDAL.Instance.Add(entity, ruleEntities);
            // This must come after the DAL call, because it copies back the id that the data layer
            // leaves on the entity, so the caller's contract carries the stored profile's id.
            slaProfile.slaprofile_id = entity.slaprofile_id;
        }

        /// <summary>
        /// Returns null when no profile has this id; otherwise it loads the rules with the same id
        /// and attaches them.
        /// </summary>
        public static AppServer.DataContracts.SLAProfile GetSLAProfileById(int id)
        {
            SLAProfileEntity entity = SLAProfileDAL.Instance.GetSLAProfileById(id);
            if (entity == null) return null;
            List<SlaProfileRuleEntity> ruleEntities = SlaProfileRuleDAL.Instance.GetSlaProfileRules(id);
            return MapEntityToDataContract(entity, ruleEntities);
        }

        public static AppServer.DataContracts.SLAProfile GetSLAProfileByName(string strName)
        {
            SLAProfileEntity entity = SLAProfileDAL.Instance.GetSLAProfileByName(strName);
            if (entity == null) return null;
            // Rules are looked up by the id of the profile that was found, since the caller
            // supplied only the name.
            List<SlaProfileRuleEntity> ruleEntities = SlaProfileRuleDAL.Instance.GetSlaProfileRules(entity.slaprofile_id);
            return MapEntityToDataContract(entity, ruleEntities);
        }

        /// <summary>
        /// Uses only the names from the listed entities: each profile is reloaded by name, and that
        /// reloaded record and its rules are what get mapped. A name that no longer resolves is
        /// skipped, so the result can be shorter than the list, and each profile costs two more
        /// queries.
        /// </summary>
        public static List<AppServer.DataContracts.SLAProfile> GetAllSLAProfiles()
        {
            List<SLAProfileEntity> entities = SLAProfileDAL.Instance.GetAllSLAProfiles();
            List<AppServer.DataContracts.SLAProfile> dataContracts = new List<AppServer.DataContracts.SLAProfile>();
            foreach (SLAProfileEntity entity in entities)
            {
                SLAProfileEntity fullEntity = SLAProfileDAL.Instance.GetSLAProfileByName(entity.slaprofilename);
                if (fullEntity != null)
                {
                    List<SlaProfileRuleEntity> ruleEntities = SlaProfileRuleDAL.Instance.GetSlaProfileRules(fullEntity.slaprofile_id);
                    dataContracts.Add(MapEntityToDataContract(fullEntity, ruleEntities));
                }
            }
            return dataContracts;
        }

        /// <summary>
        /// The filter goes to the data layer unchanged, and each returned profile is mapped as
        /// listed, with one rule query per profile.
        /// </summary>
        public static List<AppServer.DataContracts.SLAProfile> GetNonArchivedSLAProfiles(string filter)
        {
            List<AppServer.DataContracts.SLAProfile> profiles = new List<AppServer.DataContracts.SLAProfile>();
            List<SLAProfileEntity> entities = SLAProfileDAL.Instance.GetNonArchivedSLAProfiles(filter);
            foreach (SLAProfileEntity entity in entities)
            {
                List<SlaProfileRuleEntity> ruleEntities = SlaProfileRuleDAL.Instance.GetSlaProfileRules(entity.slaprofile_id);
                AppServer.DataContracts.SLAProfile profile = MapEntityToDataContract(entity, ruleEntities);
                profiles.Add(profile);
            }
            return profiles;
        }

        /// <summary>
        /// Maps the same way as Add and hands the profile and its rules to the DAL together; no id
        /// is written back.
        /// </summary>
        public static void Update(AppServer.DataContracts.SLAProfile slaProfile)
        {
            SLAProfileEntity entity = MapDataContractToEntity(slaProfile);
            List<SlaProfileRuleEntity> ruleEntities = MapDataContractToRuleEntities(slaProfile);
            SLAProfileDAL.Instance.Update(entity, ruleEntities);
        }

        public static void Archive(int id)
        {
            SLAProfileDAL.Instance.Archive(id);
        }

        public static void RunSLACalculation()
        {
            SLAProfileDAL.Instance.RunSLACalculation();
        }

        /// <summary>
        /// Prunes first and audits afterwards, so an exception from the prune leaves no audit
        /// entry. The entry is a create action with entity id 0 and one change that holds the
        /// formatted prune date and no old value.
        /// </summary>
        public static void PruneSlaDetails(DateTime pruneDate, string userSid)
        {
            SLAProfileDAL.Instance.PruneSlaDetails(pruneDate);
            AuditLogBLL.AddAuditLogEntry(
                userSid,
                EAuditLogActionType.Create,
                EAuditLogEntityType.TargetRenamingRule,
                0,
                new List<AuditLogChange>
                {
                    new AuditLogChange("dbo.sladeleterequests.delete_from_day", "Prune After Date", Utils.GetAuditDateValue(pruneDate), null)
                });
        }

        public static int GetBackupDayOffsetHour()
        {
            return SLAProfileDAL.Instance.GetBackupDayOffsetHour();
        }

        /// <summary>
        /// The value is handed to the data layer without any range check here.
        /// </summary>
        public static void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
        {
            SLAProfileDAL.Instance.SetBackupDayOffsetHour(nBackupDayOffsetHour);
        }
    }
}
