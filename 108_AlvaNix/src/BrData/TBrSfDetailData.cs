/*
 * Collects the rows of a detail report. Backup items are stored in the base array, job messages in
 * their own array and also on their backup item, and server names in a sorted set with duplicates
 * ignored. Grouping levels, level labels and names, the date range, the error mask and the server
 * messages are set separately. SetGroupBy and SetZeroBytesOk must run before AddBackupItem,
 * because that method reads their results. Each backup item must be added before AddJobMessage or
 * AddJobTarget refers to its id, or those methods throw TBrException.
 */
using AlvaNix.Common;
using System;

namespace AlvaNix.BrData
{
    public class TBrSfDetailData : TBrWritableArrayData, IBrSfDetailData
    {
        /// <summary>
        /// Stays -1 until SetServerId is called.
        /// </summary>
        int mv_nServerId = -1;
        /// <summary>
        /// Set by both SetGroupBy overloads. When it is true, AddBackupItem records each item's
        /// server name.
        /// </summary>
        bool mv_bNeedServerNames;
        bool mv_bPartialJobList;
        /// <summary>
        /// Holds the complement of the always-green filter; GetErrorFilterAlwaysGreen inverts it
        /// back.
        /// </summary>
        int mv_nErrorMaskAlwaysGreen;

        DateTime mv_dtFrom;
        DateTime mv_dtTo;

        TSfDetailLevel mv_nDetailLevel;
        int mv_nLevel1Group;
        int mv_nLevel2Group;
        int mv_nLevel3Group;

        string mv_strLevel1Name;
        string mv_strLevel2Name;
        string mv_strLevel3Name;

        string mv_strLevel1Label;
        string mv_strLevel2Label;
        string mv_strLevel3Label;
        string mv_strGroupBy;

        /// <summary>
        /// Sorted, with duplicates ignored, so CountServerNames and GetServerNameList see distinct
        /// names in sorted order.
        /// </summary>
        TStringList mv_stlServerNames;
        /// <summary>
        /// Level names in lower case with spaces removed, matched against item level names
        /// normalised the same way.
        /// </summary>
        TStringList mv_stlZeroBytesOk;

        IBrSfServerMessages mv_serverMessages;

        IBcArrayData mv_aJobMessageItems = new TBcArrayData();

        public TBrSfDetailData()
        {
            this.mv_stlServerNames = new TStringList { Sorted = true, Duplicates = DuplicatesSettings.Ignore };
            this.mv_stlZeroBytesOk = new TStringList();
        }

        IBcTimeZone _reportingTimeZone;

        /// <summary>
        /// Each owned object, including the reporting time zone passed to SetReportingTimeZone,
        /// goes through DisposeObject, and the field is replaced by the result.
        /// </summary>
        public void Destroy()
        {
            this.mv_aJobMessageItems = this.mv_aJobMessageItems.DisposeObject();
            this.mv_stlServerNames = this.mv_stlServerNames.DisposeObject();
            this.mv_stlZeroBytesOk = this.mv_stlZeroBytesOk.DisposeObject();
            this._reportingTimeZone = this._reportingTimeZone.DisposeObject();
        }

        /// <summary>
        /// An item is flagged for zero bytes when its byte count is zero or negative, is not -1 or
        /// -2, and its normalised level name is not in the zero-bytes-ok list. For example, level
        /// "Full Backup" with 0 bytes and an ok list of "fullbackup" is not flagged, while the same
        /// item with an empty list is flagged.
        /// </summary>
        public void AddBackupItem(TBrSfDetailItem item)
        {
            if (this.mv_bNeedServerNames)
                this.AddServerName(item.strServerName);

            item.bIndicateZeroBytes = item.nByteCount != -1d &&
                                      item.nByteCount != -2d &&
                                     (item.nByteCount <= 0 && -1 == this.mv_stlZeroBytesOk.IndexOf(item.strLevelName.ToLower().Replace(" ", "")));

            this.AddItem(item, false);
        }

        /// <summary>
        /// The message is appended to the job message list before its backup item is looked up by
        /// the backup id's decimal string. If no item is found, TBrException is thrown with the
        /// message already in that list.
        /// </summary>
        public void AddJobMessage(TBrSfBackupMessage jobMessage)
        {
            this.mv_aJobMessageItems.AddItem(jobMessage, false);

            var item = (TBrSfDetailItem)this.FindItem(jobMessage.nBackupId.ToString());
            if (item == null)
                throw new TBrException("No backup job found for adding message.");
            item.AddJobMessage(jobMessage);
        }
        /// <summary>
        /// Uses the same lookup by the decimal string of the backup id and throws TBrException when
        /// no item matches.
        /// </summary>
        public void AddJobTarget(long nBackupId, string strTargetName)
        {
            var item = (TBrSfDetailItem)this.FindItem(nBackupId.ToString());
            if (item == null)
                throw new TBrException("No backup job found for adding target name.");
            item.AddJobTarget(strTargetName);
        }

        public int CountBackupItems()
        {
            return CountItems();
        }

        public void SetReportingTimeZone(IBcTimeZone timezone)
        {
            this._reportingTimeZone = timezone;
        }

        public void AddServerName(string strServerName)
        {
            this.mv_stlServerNames.Add(strServerName);
        }

        public void SetDateRange(DateTime dtFrom, DateTime dtTo)
        {
            this.mv_dtFrom = dtFrom;
            this.mv_dtTo = dtTo;
        }

        /// <summary>
        /// Complement again: passing 3 stores -4, and GetErrorFilterAlwaysGreen returns 3.
        /// </summary>
        public void SetAlwaysGreenMask(int nAlwaysGreen)
        {
            this.mv_nErrorMaskAlwaysGreen = ~nAlwaysGreen;
        }

        public void SetDetailLevel(TSfDetailLevel nLevel)
        {
            this.mv_nDetailLevel = nLevel;
        }

        /// <summary>
        /// All three levels are reset to -1 first. A string starting with '.' passes the whole
        /// string through ToInteger(0) into level 1. Otherwise the string is split on dots: "2.5.7"
        /// gives 2, 5 and 7, and "2.5" gives 2, 5 and -1. With four or more parts, level 3 stays -1
        /// while levels 1 and 2 are still filled.
        /// </summary>
        public void SetGroupBy(string strGroupBy)
        {
            this.mv_strGroupBy = strGroupBy;
            this.mv_nLevel1Group = -1;
            this.mv_nLevel2Group = -1;
            this.mv_nLevel3Group = -1;

            if (strGroupBy.IndexOf('.') == 0)
            {
                this.mv_nLevel1Group = strGroupBy.ToInteger(0);
            }
            else
            {
                var l = strGroupBy.Split('.');
                if (l.Length == 3)
                    this.mv_nLevel3Group = l[2].ToInteger(0);

                if (l.Length > 1)
                    this.mv_nLevel2Group = l[1].ToInteger(0);

                if (l.Length > 0)
                    this.mv_nLevel1Group = l[0].ToInteger(0);
            }
            // Server names are needed only when none of the three levels is 0 or 1. For example,
            // "2.5" leaves level 3 at -1 and gives true, while "0.5" gives false.
            this.mv_bNeedServerNames = this.mv_nLevel1Group != 0 && this.mv_nLevel1Group != 1 && this.mv_nLevel2Group != 0 && this.mv_nLevel2Group != 1 && this.mv_nLevel3Group != 0 && this.mv_nLevel3Group != 1;
        }

        /// <summary>
        /// Each part defaults to -1 through ToInteger(-1). The stored string drops trailing parts
        /// based on the highest level above -1. Levels 2, 5 and -1 give "2.5", but -1 in the middle
        /// is kept, so 2, -1 and 7 give "2.-1.7".
        /// </summary>
        public void SetGroupBy(string strLevel1Group, string strLevel2Group, string strLevel3Group)
        {
            this.mv_nLevel1Group = strLevel1Group.ToInteger(-1);
            this.mv_nLevel2Group = strLevel2Group.ToInteger(-1);
            this.mv_nLevel3Group = strLevel3Group.ToInteger(-1);

            if (this.mv_nLevel3Group > -1)
            {
                this.mv_strGroupBy = String.Format("{0}.{1}.{2}", this.mv_nLevel1Group, this.mv_nLevel2Group, this.mv_nLevel3Group);
            }
            else if (this.mv_nLevel2Group > -1)
            {
                this.mv_strGroupBy = String.Format("{0}.{1}", this.mv_nLevel1Group, this.mv_nLevel2Group);
            }
            else
            {
                this.mv_strGroupBy = String.Format("{0}", this.mv_nLevel1Group);
            }

            this.mv_bNeedServerNames = this.mv_nLevel1Group != 0 && this.mv_nLevel1Group != 1 && this.mv_nLevel2Group != 0 && this.mv_nLevel2Group != 1 && this.mv_nLevel3Group != 0 && this.mv_nLevel3Group != 1;
        }

        public void SetHavePartialJobList(bool bPartialJobList)
        {
            this.mv_bPartialJobList = bPartialJobList;
        }

        /// <summary>
        /// Levels outside 1 to 3 throw NotImplementedException.
        /// </summary>
        public void SetLevelName(int nLevel, string strLabel, string strName)
        {
            switch (nLevel)
            {
                case 1:
                    this.mv_strLevel1Label = strLabel;
                    this.mv_strLevel1Name = strName;
                    break;
                case 2:
                    this.mv_strLevel2Label = strLabel;
                    this.mv_strLevel2Name = strName;
                    break;
                case 3:
                    this.mv_strLevel3Label = strLabel;
                    this.mv_strLevel3Name = strName;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        public void SetServerId(int nServerId)
        {
            this.mv_nServerId = nServerId;
        }

        /// <summary>
        /// Normalised in the same way as the lookup in AddBackupItem, then parsed as comma text
        /// after the old entries are cleared.
        /// </summary>
        public void SetZeroBytesOk(string strZeroBytesOk)
        {
            this.mv_stlZeroBytesOk.Clear();
            this.mv_stlZeroBytesOk.CommaText = strZeroBytesOk.ToLower().Replace(" ", "");
        }

        public int CountJobMessages()
        {
            return this.mv_aJobMessageItems.CountItems();
        }
        /// <summary>
        /// Returns 0 when no server messages have been attached. With both flags left at their
        /// defaults, it returns the total count.
        /// </summary>
        public int CountServerMessages(bool bCountIgnored = true, bool bCountInfo = true)
        {
            var messageCount = 0;
            if (this.mv_serverMessages != null)
                messageCount = this.mv_serverMessages.CountMessages(bCountIgnored, bCountInfo);
            return messageCount;
        }

        public int CountServerNames()
        {
            return this.mv_stlServerNames.Count;
        }

        public IBrSfDetailItem GetBackupItem(int nJobIndex)
        {
            return (IBrSfDetailItem)(this.GetItems()[nJobIndex]);
        }

        public int GetErrorFilterAlwaysGreen()
        {
            return ~this.mv_nErrorMaskAlwaysGreen;
        }

        public int GetErrorMaskAlwaysGreen()
        {
            return this.mv_nErrorMaskAlwaysGreen;
        }

        public DateTime GetFromDate()
        {
            return this.mv_dtFrom;
        }

        public string GetGroupBy()
        {
            return this.mv_strGroupBy;
        }

        /// <summary>
        /// Returns -1 for a level outside 1 to 3, and also for a level that the group-by setting
        /// left unset.
        /// </summary>
        public int GetLevelGroup(int nLevel)
        {
            var nGroup = -1;

            switch (nLevel)
            {
                case 1:
                    nGroup = this.mv_nLevel1Group;
                    break;
                case 2:
                    nGroup = this.mv_nLevel2Group;
                    break;
                case 3:
                    nGroup = this.mv_nLevel3Group;
                    break;
                default:
                    nGroup = -1;
                    break;
            }
            return nGroup;
        }

        /// <summary>
        /// Returns an empty string for a level outside 1 to 3, and null for a valid level whose
        /// label was never set.
        /// </summary>
        public string GetLevelLabel(int nLevel)
        {
            var strLabel = "";

            switch (nLevel)
            {
                case 1:
                    strLabel = this.mv_strLevel1Label;
                    break;
                case 2:
                    strLabel = this.mv_strLevel2Label;
                    break;
                case 3:
                    strLabel = this.mv_strLevel3Label;
                    break;
            }

            return strLabel;
        }

        /// <summary>
        /// Returns an empty string for a level outside 1 to 3, and null for a valid level whose
        /// name was never set.
        /// </summary>
        public string GetLevelName(int nLevel)
        {
            var strName = "";
            switch (nLevel)
            {
                case 1:
                    strName = this.mv_strLevel1Name;
                    break;
                case 2:
                    strName = this.mv_strLevel2Name;
                    break;
                case 3:
                    strName = this.mv_strLevel3Name;
                    break;
            }
            return strName;
        }

        public int GetServerId()
        {
            return this.mv_nServerId;
        }

        public IBrSfBackupMessage GetServerMessage(int nMessageIndex)
        {
            IBrSfBackupMessage backupMessage = null;
            if (this.mv_serverMessages != null)
                backupMessage = this.mv_serverMessages.GetMessage(nMessageIndex);
            return backupMessage;
        }

        /// <summary>
        /// Returns an empty string when there are no names. Otherwise the commas in the comma text
        /// are widened to ", ".
        /// </summary>
        public string GetServerNameList()
        {
            var strNameList = "";
            if (this.mv_stlServerNames.Count > 0)
                strNameList = this.mv_stlServerNames.CommaText.Replace(",", ", ");
            return strNameList;
        }

        public bool HavePartialJobList()
        {
            return this.mv_bPartialJobList;
        }

        public bool HaveServerMessages()
        {
            return this.mv_serverMessages != null;
        }

        public void SetServerMessages(IBrSfServerMessages serverMessages)
        {
            this.mv_serverMessages = serverMessages;
        }

        /// <summary>
        /// Plain property bag for the values of one backup job; it carries no logic of its own.
        /// </summary>
        public class TBackupItem
        {
            public DateTime dtGroupDate { get; set; }
            public DateTime dtJobDate { get; set; }
            public double nByteCount { get; set; }
            public int nFileCount { get; set; }
            public int nErrorCount { get; set; }

            public string strServerName { get; set; }
            public string strClientName { get; set; }
            public string strAssetName { get; set; }
            public string strTargetName { get; set; }
            public string strProductName { get; set; }
            public int nProductId { get; set; }
            public string strProprietaryLevelName { get; set; }
            public int nProprietaryLevelCode { get; set; }
            public string strLevelName { get; set; }
            public int nErrorSet { get; set; }
            public int nErrorMask { get; set; }
            public string strDescription { get; set; }
            public long nBackupId { get; set; }
            public DateTime dtExpireDate { get; set; }
            public int nJobDurationSec { get; set; }
            public int nGroupDurationSec { get; set; }
            public int nPropertySet { get; set; }
            public string strGroupSessionName { get; set; }
            public string strGroupName { get; set; }
            public int nTargetId { get; set; }
            public int nLevelId { get; set; }
        }
    }
}
