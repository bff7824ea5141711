/*
 * Describes SLA profiles for data-contract serialization. An SLAProfile holds a profile's
 * identity, time zone, retention, window, size, frequency and error settings, plus a list of
 * SlaProfileRule entries. Each rule pairs an SlaCalcType with a week start day, two integer masks
 * and an SlaAttemptType. Neither class checks ranges or nulls in its constructors, so any
 * validation has to happen where these objects are built or read. The parameterless constructors
 * leave every property at its default, to be filled through the setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Numbered from 1, so the default value 0 matches no named member. A rule made with the
    /// parameterless constructor starts with that unnamed 0.
    /// </summary>
    public enum SlaAttemptType
    {
        /// <summary>
        /// Sla attempt type of any
        /// </summary>
        Any = 1,
        /// <summary>
        /// Sla attempt type of last
        /// </summary>
        Last = 2,
        /// <summary>
        /// Sla attempt type of all
        /// </summary>
        All = 3
    }

    /// <summary>
    /// Unlike SlaAttemptType this starts at 0, so an unset CalcType reads as Custom.
    /// </summary>
    public enum SlaCalcType
    {
        Custom = 0,
        PerActiveDay = 1,
        Daily = 2,
        Weekly = 3,
        Monthly = 4
    }

    /// <summary>
    /// SlaProfileRule DataContract.
    /// </summary>
    [DataContract]
    public class SlaProfileRule
    {
        /// <summary>
        /// Leaves Id null, CalcType as Custom, WeekStartDay and both masks at 0, and AttemptType at
        /// the unnamed value 0.
        /// </summary>
        public SlaProfileRule()
        {
        }

        /// <summary>
        /// Copies each argument straight to its property. Nothing checks that weekStartDay or the
        /// masks fall in any range, and a null id leaves Id null.
        /// </summary>
        public SlaProfileRule(int? id, SlaCalcType calcType, int weekStartDay, int daysMask, int levelsMask, SlaAttemptType attemptType)
        {
            Id = id;
            CalcType = calcType;
            WeekStartDay = weekStartDay;
            DaysMask = daysMask;
            LevelsMask = levelsMask;
            AttemptType = attemptType;
        }

        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public SlaCalcType CalcType { get; set; }

        [DataMember]
        public int WeekStartDay { get; set; }

        /// <summary>
        /// A plain int whose bit meanings are not defined in this contract; the value passes
        /// through unchanged, as does LevelsMask.
        /// </summary>
        [DataMember]
        public int DaysMask { get; set; }

        [DataMember]
        public int LevelsMask { get; set; }

        [DataMember]
        public SlaAttemptType AttemptType { get; set; }
    }

    /// <summary>
    /// SLAProfile DataContract
    /// </summary>
    [DataContract]
    public class SLAProfile
    {
        /// <summary>
        /// Leaves Rules null rather than an empty list, so code reading a profile built this way
        /// must check for null before iterating.
        /// </summary>
        public SLAProfile()
        {

        }

        /// <summary>
        /// Assigns each argument to the property of the same name. The rules list is stored by
        /// reference, not copied, so later changes to the caller's list show through Rules.
        /// </summary>
        public SLAProfile(int slaprofile_id, string slaprofilename, Guid slaprofile_guid, string slaprofiledesc,
            int timezone_id, bool frequencyenabled, int? minoperationalretentiondays, int? maxoperationalretentiondays,
            short? windowstarthour, short? windowendhour, byte? windowincludesweekends, double? maxbytesperjob,
            short? maxdayssincefull, short? maxdayssincebackup, int? minarchiveretentiondays, int? archivefrequency, int? archivecycle,
            short? maxarchivespercycle, int errormask, byte onlyconsiderlastattempt, byte? frequencyincludesweekends, 
            byte? zerobytefullissuccess, byte? oneoccurrencewrt, byte? fulloneoccurrencewrt, byte? onceamonth, byte? fullonceamonth,
            List<SlaProfileRule> rules)
        {
            this.slaprofile_id = slaprofile_id;
            this.slaprofilename = slaprofilename;
            this.slaprofile_guid = slaprofile_guid;
            this.slaprofiledesc = slaprofiledesc;
            this.timezone_id = timezone_id;
            this.frequencyenabled = frequencyenabled;
            this.minoperationalretentiondays = minoperationalretentiondays;
            this.maxoperationalretentiondays = maxoperationalretentiondays;
            this.windowstarthour = windowstarthour;
            this.windowendhour = windowendhour;
            this.windowincludesweekends = windowincludesweekends;
            this.maxbytesperjob = maxbytesperjob;
            this.maxdayssincefull = maxdayssincefull;
            this.maxdayssincebackup = maxdayssincebackup;
            this.minarchiveretentiondays = minarchiveretentiondays;
            this.archivefrequency = archivefrequency;
            this.archivecycle = archivecycle;
            this.maxarchivespercycle = maxarchivespercycle;
            this.errormask = errormask;
            this.onlyconsiderlastattempt = onlyconsiderlastattempt;
            this.frequencyincludesweekends = frequencyincludesweekends;
            this.zerobytefullissuccess = zerobytefullissuccess;
            this.oneoccurrencewrt = oneoccurrencewrt;
            this.fulloneoccurrencewrt = fulloneoccurrencewrt;
            this.onceamonth = onceamonth;
            this.fullonceamonth = fullonceamonth;
            this.Rules = rules;
        }

        [DataMember]
        public int slaprofile_id { get; set; }

        [DataMember]
        public string slaprofilename { get; set; }

        [DataMember]
        public Guid slaprofile_guid { get; set; }

        [DataMember]
        public string slaprofiledesc { get; set; }

        [DataMember]
        public int timezone_id { get; set; }

        [DataMember]
        public bool frequencyenabled { get; set; }

        [DataMember]
        public int? minoperationalretentiondays { get; set; }

        [DataMember]
        public int? maxoperationalretentiondays { get; set; }

        /// <summary>
        /// The window hours are separate nullable shorts. Nothing ties windowstarthour to
        /// windowendhour, so an end before the start is kept as given.
        /// </summary>
        [DataMember]
        public short? windowstarthour { get; set; }

        [DataMember]
        public short? windowendhour { get; set; }

        /// <summary>
        /// This and the other byte? settings are bytes rather than bool, so they can carry null or
        /// any value from 0 to 255, not just on and off.
        /// </summary>
        [DataMember]
        public byte? windowincludesweekends { get; set; }

        [DataMember]
        public double? maxbytesperjob { get; set; }

        [DataMember]
        public short? maxdayssincefull { get; set; }

        [DataMember]
        public short? maxdayssincebackup { get; set; }

        [DataMember]
        public int? minarchiveretentiondays { get; set; }

        [DataMember]
        public int? archivefrequency { get; set; }

        [DataMember]
        public int? archivecycle { get; set; }

        [DataMember]
        public short? maxarchivespercycle { get; set; }

        /// <summary>
        /// Unlike most settings here, errormask and onlyconsiderlastattempt are not nullable, so
        /// they always hold a value, 0 when never set.
        /// </summary>
        [DataMember]
        public int errormask { get; set; }

        [DataMember]
        public byte onlyconsiderlastattempt { get; set; }

        [DataMember]
        public byte? frequencyincludesweekends { get; set; }

        [DataMember]
        public byte? zerobytefullissuccess { get; set; }

        [DataMember]
        public byte? oneoccurrencewrt { get; set; }

        [DataMember]
        public byte? fulloneoccurrencewrt { get; set; }

        [DataMember]
        public byte? onceamonth { get; set; }

        [DataMember]
        public byte? fullonceamonth { get; set; }

        /// <summary>
        /// May be null or empty; the full constructor stores whatever list it is given.
        /// </summary>
        [DataMember]
        public List<SlaProfileRule> Rules { get; set; }
    }
}
