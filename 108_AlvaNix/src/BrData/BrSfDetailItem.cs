/*
 * Holds one backup job's report data as a detail record and the messages logged for it, both
 * readable through interface getters. TBrSfDetailItem stores the job's dates, counts, names and
 * error bits, collects TBrSfBackupMessage objects through AddJobMessage, and collects target names
 * through AddJobTarget. Both classes classify an entry by comparing its error set with an error
 * mask. A record counts as an error when some masked bit is set, and as a filtered error when bits
 * are set but all fall outside the mask. OkToShow uses that split to decide whether a message
 * appears.
 */
using System;
using AlvaNix.Common;
using System.Collections.Generic;

namespace AlvaNix.BrData
{
    #region public class TBrSfDetailItem 
    /// <summary>
    /// Keyed by backup id, so a keyed collection holds at most one detail item per backup.
    /// </summary>
    public class TBrSfDetailItem : AlvaNix.Common.TInterfacedObject, AlvaNix.Common.IBcKeyedItem, IBrSfDetailItem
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
        private int _nErrorSet;
        /// <summary>
        /// Keeps only the low 24 bits of any value except -1, which is stored as is; for example
        /// 0x7F000012 is stored as 0x12.
        /// </summary>
        public int nErrorSet { get => _nErrorSet; set => _nErrorSet = (value == -1) ? value : value & 0x00FFFFFF; }
        public int nErrorMask { get; set; }
        public bool bIndicateZeroBytes { get; set; }
        /// <summary>
        /// An error set of -1 never counts as an error. Otherwise, with set 0x05 and mask 0x04, the
        /// shared bit makes this true.
        /// </summary>
        public bool bIsError { get { return (nErrorSet != -1) && ((nErrorSet & nErrorMask) != 0); } }
        /// <summary>
        /// With set 0x05 and mask 0x02 no bit is shared, so this is true. A set of 0 is never a
        /// filtered error, and -1 with a mask of 0 is one.
        /// </summary>
        public bool bIsFilteredError { get { return (nErrorSet != 0) && ((nErrorSet & nErrorMask) == 0); } }
        public string strDescription { get; set; }
        public Int64 nBackupId { get; set; }
        public DateTime dtExpireDate { get; set; }
        public int nJobDurationSec { get; set; }
        public int nGroupDurationSec { get; set; }
        public int nPropertySet { get; set; }
        public string strGroupSessionName { get; set; }
        public string strGroupName { get; set; }
        public int nTargetId { get; set; }
        public int nLevelId { get; set; }
        /// <summary>
        /// Stores TBrSfBackupMessage objects added by AddJobMessage; GetJobMessage casts them back
        /// to IBrSfBackupMessage.
        /// </summary>
        private Common.IBcArrayData mv_aMessageItems = new Common.TBcArrayData();
        /// <summary>
        /// Returned by GetTargetNames as the live list, not a copy, so callers that change it
        /// change this item.
        /// </summary>
        private List<string> mv_aTargetNames = new List<string>();

        public TBrSfDetailItem()
        {

        }

        /// <summary>
        /// Gives the backup id in decimal text, for example 1234 becomes "1234".
        /// </summary>
        public string GetKey()
        {
            return nBackupId.ToString();
        }

        /// <summary>
        /// Returns the text before the first tab, with whitespace trimmed. A null or empty name
        /// gives an empty string.
        /// </summary>
        public string FilterNameWithLCDP( string strName )
        {
            string sFilteredName = string.Empty;

            if( !String.IsNullOrEmpty( strName ) )
            {
                sFilteredName = strName.BeforeFirst( "\t" ).Trim();
            }

            return sFilteredName;
        }

        public int CountJobMessages()
        {
            return mv_aMessageItems.CountItems();
        }

        public List<string> GetTargetNames()
        {
            return mv_aTargetNames;
        }

        public double GetByteCount()
        {
            return nByteCount;
        }

        public string GetClientName()
        {
            return strClientName;
        }

        public string GetDescription()
        {
            return strDescription;
        }

        public int GetErrorCount()
        {
            return nErrorCount;
        }

        public int GetErrorSet()
        {
            return nErrorSet;
        }

        public DateTime GetExpireDate()
        {
            return dtExpireDate;
        }

        public int GetFileCount()
        {
            return nFileCount;
        }

        public DateTime GetGroupDateTime()
        {
            return dtGroupDate;
        }

        public int GetGroupDurationSec()
        {
            return nGroupDurationSec;
        }

        public string GetGroupName()
        {
            return strGroupName;
        }

        public string GetGroupSessionName()
        {
            return strGroupSessionName;
        }

        public DateTime GetJobDateTime()
        {
            return dtJobDate;
        }

        public int GetJobDurationSec()
        {
            return nJobDurationSec;
        }

        public IBrSfBackupMessage GetJobMessage( int nMessageIndex )
        {
            // The index must lie between 0 and CountJobMessages() - 1.
            return (IBrSfBackupMessage)mv_aMessageItems.GetItems()[ nMessageIndex ];
        }

        public string GetLevelName()
        {
            return strLevelName;
        }

        public int GetProprietaryLevelCode()
        {
            return nProprietaryLevelCode;
        }

        public string GetProprietaryLevelName()
        {
            return strProprietaryLevelName;
        }

        public string GetServerDisplayName()
        {
            // Combines the server and product names, for example "Srv1 (Prod)"; a null part shows
            // as empty text.
            return string.Format( "{0} ({1})", strServerName, strProductName );
        }


        public string GetTargetDisplayName()
        {
            return this.FilterNameWithLCDP( strTargetName );
        }

        public bool IsError()
        {
            return bIsError;
        }

        public bool IsFilteredError()
        {
            return bIsFilteredError;
        }

        public bool IndicateZeroBytes()
        {
            return bIndicateZeroBytes;
        }

        public void AddJobMessage( TBrSfBackupMessage jobMessage )
        {
            mv_aMessageItems.AddItem( jobMessage, false );
        }

        public void AddJobTarget( string strTargetName )
        {
            mv_aTargetNames.Add( strTargetName );
        }
    }
    #endregion

    #region public class TBrSfBackupMessage
    /// <summary>
    /// Holds one message in a job's log, with its own error set and mask that are classified the
    /// same way as the detail item's.
    /// </summary>
    public class TBrSfBackupMessage : AlvaNix.Common.TInterfacedObject, IBrSfBackupMessage
    {
        public Int64 nBackupId { get; set; }
        public DateTime dtDateTime { get; set; }
        private int _nErrorSet;
        public int nErrorSet { get => _nErrorSet; set => _nErrorSet = (value == -1) ? value : value & 0x00FFFFFF; }
        public int nErrorMask { get; set; }
        public int nErrorCount { get; set; }
        public string strProprietaryErrorCode { get; set; }
        public string strMessageText { get; set; }
        public bool bIsError { get { return (nErrorSet != -1) && ((nErrorSet & nErrorMask) != 0); } }
        public bool bIsFilteredError { get { return (nErrorSet != 0) && ((nErrorSet & nErrorMask) == 0); } }

        public TBrSfBackupMessage()
        {

        }

        /// <summary>
        /// Assigns the backing field directly, so the error set is stored without the 24-bit
        /// masking that the property setter applies.
        /// </summary>
        public TBrSfBackupMessage( Int64 nBackupId, DateTime dtDateTime, int nErrorSet, int nErrorMask, int nErrorCount, string strProprietaryErrorCode, string strMessageText )
        {
            this.nBackupId = nBackupId;
            this.dtDateTime = dtDateTime;
            this._nErrorSet = nErrorSet;
            this.nErrorMask = nErrorMask;
            this.nErrorCount = nErrorCount;
            this.strProprietaryErrorCode = strProprietaryErrorCode;
            this.strMessageText = strMessageText;
        }

        public DateTime GetDateTime()
        {
            return dtDateTime;
        }

        public int GetErrorSet()
        {
            return nErrorSet;
        }

        public string GetMessageText()
        {
            return strMessageText;
        }

        public string GetProprietaryErrorCode()
        {
            return strProprietaryErrorCode;
        }

        public bool IsError()
        {
            return bIsError;
        }

        public bool IsFilteredError()
        {
            return bIsFilteredError;
        }

        public bool OkToShow( bool bShowIgnored, bool bShowInfo )
        {
            // Real errors are always shown. Filtered errors are shown only with bShowIgnored.
            // Entries that are neither, such as a set of 0, count as info and are shown only with
            // bShowInfo.
            return (this.bIsError || (this.bIsFilteredError && bShowIgnored) || (!this.bIsError && !this.bIsFilteredError && bShowInfo));
        }
    }
    #endregion
}
