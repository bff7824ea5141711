/*
 * Builds a three-level tree of backup history, where each node keeps per-day totals over the same
 * day range. Details and backup ids are added at a level-3 leaf. AddBackupDetails passes each
 * day's bytes, files and error bits up through the level-2 parent to the level-1 parent, so each
 * parent holds the sum of its children. SetBackupStatus merges statuses when one day gets several
 * jobs, and it marks errors up the chain. Parents answer job counts, id lists and
 * consecutive-failure checks by asking their children. TBrSfGroup and TBrSfGroupByArray describe
 * the chosen grouping for each tree level, and TBrSfServerUpdateItem records a server's last
 * success date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    /// <summary>
    /// Base node holding arrays indexed by day. Subclasses decide how details spread upward and how
    /// jobs are counted.
    /// </summary>
    public abstract class TBrSfTreeItem : AlvaNix.Common.TInterfacedObject, AlvaNix.Common.IBcKeyedItem, IBrSfTreeItem
    {
        protected int mv_nItemId;
        protected string mv_strName, mv_strHint;
        protected string mv_strKey;
        protected Boolean mv_bTargetNameReplaced;
        protected Boolean mv_bHasSomeErrors;

        // these are the backup id's from wbr_backup
        protected long[][] mv_aBackupIds;

        // these contain the remaining accumulated info for each day- the total count of jobs, the total bytes and the combined error set
        protected int[] mv_aBackupCount;
        protected double[] mv_aByteCount;
        protected int[] mv_aFileCount;
        protected int[] mv_aErrorSet;
        protected TBrBackupStatus[] mv_aStatus;
        protected TBrBackupStatus[] mv_aServerStatus;   // this is only needed to remember the last server status to display this up in the tree

        /// <summary>
        /// Each array gets nDayCount + 1 slots, so valid day indexes run from 0 to nDayCount. For
        /// example, nDayCount 30 gives indexes 0..30.
        /// </summary>
        public TBrSfTreeItem( int nItemId, string strName, int nDayCount )
        {
            mv_nItemId = nItemId;
            mv_strHint = strName;
            mv_strName = strName;
            mv_strKey = strName;
            mv_bTargetNameReplaced = false;
            mv_bHasSomeErrors = false;

            // there are always more days set up in an array than days within the historic range
            mv_aBackupCount = new int[nDayCount + 1];
            mv_aBackupIds = new long[nDayCount + 1][];
            mv_aStatus = new TBrBackupStatus[nDayCount + 1];
            mv_aByteCount = new double[nDayCount + 1];
            mv_aFileCount = new int[nDayCount + 1];
            mv_aErrorSet = new int[nDayCount + 1];
            mv_aServerStatus = new TBrBackupStatus[nDayCount + 1];

            // Every day starts with zero totals and BR_NO_BACKUP. That lets SetBackupStatus treat
            // a day's first job as having no earlier status.
            for( int nDayIndex = 0; nDayIndex <= nDayCount; nDayIndex++ )
            {
                mv_aBackupCount[nDayIndex] = 0;
                mv_aStatus[nDayIndex] = TBrBackupStatus.BR_NO_BACKUP;
                mv_aByteCount[nDayIndex] = 0.0;
                mv_aFileCount[nDayIndex] = 0;
                mv_aErrorSet[nDayIndex] = 0;
                mv_aServerStatus[nDayIndex] = TBrBackupStatus.BR_NO_BACKUP;
            }
        }

        public abstract void AddBackupDetails( int nDayIndex, double nByteCount, int nErrorSet, int nFileCount );

        public string GetKey()
        {
            return mv_strKey;
        }

        /// <summary>
        /// Adds bytes and files to the day's running totals and ORs the error bits in, so a day's
        /// set is the union of all its jobs. For example, 0x01 then 0x04 gives 0x05. Indexes
        /// outside the arrays raise TBrException.
        /// </summary>
        public void AccumulateBackupDetails( int nDayIndex, double nByteCount, int nErrorSet, int nFileCount )
        {
            try
            {
                if( nDayIndex < 0 || nDayIndex >= mv_aByteCount.Length )
                {
                    throw new TBrException( string.Format( "Day index out of range (bytes): {0}", nDayIndex ) );
                }

                mv_aByteCount[nDayIndex] += nByteCount;

                if( nDayIndex < 0 || nDayIndex >= mv_aErrorSet.Length )
                {
                    throw new TBrException( string.Format( "Day index out of range (errorset): {0}", nDayIndex ) );
                }

                mv_aErrorSet[nDayIndex] |= nErrorSet;

                if( nDayIndex < 0 || nDayIndex >= mv_aFileCount.Length )
                {
                    throw new TBrException( string.Format( "Day index out of range (files): {0}", nDayIndex ) );
                }

                mv_aFileCount[nDayIndex] += nFileCount;
            }
            catch( Exception )
            {
                throw;
            }
        }

        public abstract int CountBackupJobs( int nDayIndex );

        public double GetByteCount( int nDayIndex )
        {
            if( nDayIndex < 0 || nDayIndex >= mv_aByteCount.Length )
            {
                throw new TBrException( string.Format( "Day index out of range (bytes): {0}", nDayIndex ) );
            }

            return mv_aByteCount[nDayIndex];
        }

        public int GetErrorSet( int nDayIndex )
        {
            if( nDayIndex < 0 || mv_aErrorSet.Length <= nDayIndex )
            {
                throw new TBrException( string.Format( "Day index out of range (errorset): {0}", nDayIndex ) );
            }

            return mv_aErrorSet[nDayIndex];
        }

        public int GetFileCount( int nDayIndex )
        {
            if( nDayIndex < 0 || nDayIndex >= mv_aFileCount.Length )
            {
                throw new TBrException( string.Format( "Day index out of range (files): {0}", nDayIndex ) );
            }

            return mv_aFileCount[nDayIndex];
        }

        public string GetHint()
        {
            return mv_strHint;
        }

        /// <summary>
        /// Returns the same hint as the parameterless overload, whatever day or status is given.
        /// </summary>
        public string GetHint( int nDayIndex, TBrBackupStatus backupStatus )
        {
            return mv_strHint;
        }

        /// <summary>
        /// The index is not range-checked here, so values outside 0..nDayCount throw the array's
        /// own exception.
        /// </summary>
        public void SetServerStatus( int nDayIndex, TBrBackupStatus backupStatus )
        {
            mv_aServerStatus[nDayIndex] = backupStatus;
        }

        public int GetId()
        {
            return mv_nItemId;
        }

        public string GetName()
        {
            return mv_strName;
        }

        /// <summary>
        /// Joins the valid ids for one day with commas, or with periods when bUsePeriod is set, for
        /// example "12,15". A day with no jobs, or a node with no ids, gives an empty string.
        /// </summary>
        public virtual string GetBackupIdList( int nDayIndex, bool bUsePeriod = false )
        {
            string strList = string.Empty;

            if( mv_aBackupCount[nDayIndex] > 0 )
            {
                // Take limits the output to the filled entries, because the array keeps up to five
                // spare slots.
                strList = mv_aBackupIds[nDayIndex].Take( mv_aBackupCount[nDayIndex] ).ToSerializedString( bUsePeriod ? "." : "," );
            }

            return strList.ToString();
        }

        /// <summary>
        /// Reads from mv_aStatus, the array that SetBackupStatus writes.
        /// </summary>
        public TBrBackupStatus GetServerStatus( int nDayIndex )
        {
            if( nDayIndex < 0 || nDayIndex >= mv_aStatus.Length )
            {
                throw new TBrException( string.Format( "Day index out of range (server status): {0}", nDayIndex ) );
            }

            return mv_aStatus[nDayIndex];
        }

        /// <summary>
        /// Works on the comma-separated form of GetBackupIdList, so for a level-1 or level-2 node
        /// it draws on the combined list of its children.
        /// </summary>
        public string GetSingleBackupId( int nDayIndex )
        {
            string strId = GetSingleIdFromList( GetBackupIdList( nDayIndex ) );

            return strId;
        }

        private string GetSingleIdFromList( string strIdList )
        {
            string strId = strIdList.BeforeFirst( "," , strIdList );

            return strId;
        }

        public Boolean GetTargetNameReplaced()
        {
            return mv_bTargetNameReplaced;
        }

        public Boolean HasSomeErrors()
        {
            return mv_bHasSomeErrors;
        }

        public void SetDisplayName( string strName )
        {
            mv_strName = strName;
        }

        public void SetHint( string strHint )
        {
            mv_strHint = strHint;
        }

        public void SetId( int nItemId )
        {
            mv_nItemId = nItemId;
        }

        public void SetTargetNameReplaced( Boolean bReplaced )
        {
            mv_bTargetNameReplaced = bReplaced;
        }

        public abstract Boolean HasConsecutiveErrorDays( int minFailedAttempts );
    }

    #region public class TBrSfLevel1Item 
    #region TBrSfLevel1Item
    public class TBrSfLevel1Item : TBrSfTreeItem, IBrSfLevel1Item
    {
        /// <summary>
        /// Children are added through AddItem, which also sets this node as their parent.
        /// </summary>
        Common.IBcArrayData mv_aItems;      // these will be TBrSfLevel2Items

        public TBrSfLevel1Item( int nItemId, string strName, int nDayCount ) : base( nItemId, strName, nDayCount )
        {
            mv_aItems = new Common.TBcArrayData();
        }

        /// <summary>
        /// Only accumulates, because level 1 is the top of the chain.
        /// </summary>
        public override void AddBackupDetails( int nDayIndex, double nByteCount, int nErrorSet, int nFileCount )
        {
            AccumulateBackupDetails( nDayIndex, nByteCount, nErrorSet, nFileCount );
        }

        /// <summary>
        /// Setting the parent is what lets later AddBackupDetails and SetHasAnError calls on the
        /// child reach this node.
        /// </summary>
        public void AddItem( IBrSfLevel2Item level2Item )
        {
            mv_aItems.AddItem( level2Item, false );
            level2Item.SetParentItem( this );
        }

        /// <summary>
        /// Level-1 and level-2 nodes keep no ids of their own, so the job count for a day is the
        /// sum over the leaves below.
        /// </summary>
        public override int CountBackupJobs( int nDayIndex )
        {
            int nJobCount = 0;

            foreach( TBrSfLevel2Item level2Item in mv_aItems.GetItems() )
            {
                nJobCount += level2Item.CountBackupJobs( nDayIndex );
            }

            return nJobCount;
        }

        public int CountItems()
        {
            return mv_aItems.CountItems();
        }

        /// <summary>
        /// Children are asked with the default comma separator. Periods are swapped in only once,
        /// after joining. Children with no jobs that day are skipped, so no empty segments appear.
        /// </summary>
        public override string GetBackupIdList( int nDayIndex, bool bUsePeriod = false )
        {
            string strList = string.Empty;
            string strSeparator = string.Empty;

            foreach( TBrSfLevel2Item level2Item in mv_aItems.GetItems() )
            {
                if( level2Item.CountBackupJobs( nDayIndex ) > 0 )
                {
                    strList = strList + strSeparator + level2Item.GetBackupIdList( nDayIndex );
                    strSeparator = ",";
                }
            }

            if( bUsePeriod )
            {
                strList = strList.Replace( ',', '.' );
            }

            return strList;
        }

        public void DeleteItem( IBrSfLevel2Item item )
        {
            mv_aItems.DeleteItem( (TInterfacedObject)item );
        }

        public IBrSfLevel2Item GetItem( string strLevel2Name )
        {
            // Looks a child up by its key, which for tree items is the name they were built with;
            // SetDisplayName does not change the key.
            return mv_aItems.FindItem( strLevel2Name ) as IBrSfLevel2Item;
        }

        public IEnumerable<IBrSfLevel2Item> GetItems()
        {
            foreach( var item in mv_aItems.GetItems() )
            {
                yield return item as IBrSfLevel2Item;
            }
        }

        /// <summary>
        /// Stops at the first child that reports a run of failures. With no children the result is
        /// false.
        /// </summary>
        public override Boolean HasConsecutiveErrorDays( int minFailedAttempts )
        {
            bool bResult = false;

            foreach( var item in GetItems() )
            {
                bResult = item.HasConsecutiveErrorDays( minFailedAttempts );

                if( bResult == true )
                { 
                    break;
                }
            }

            return bResult;
        }

        public void SetHasAnError()
        {
            mv_bHasSomeErrors = true;
        }
    }
    #endregion
    #endregion

    #region public class TBrSfLevel2Item
    public class TBrSfLevel2Item : TBrSfTreeItem, IBrSfLevel2Item
    {
        TBrSfLevel1Item mv_level1Item;
        Common.IBcArrayData mv_aItems = new Common.TBcArrayData();      // these will be TBrSfLevel3Item

        public TBrSfLevel2Item( int nItemId, string strName, int nDayCount ) : base( nItemId, strName, nDayCount )
        {
        }

        /// <summary>
        /// Adds to this node's totals and then forwards the same values to the level-1 parent,
        /// which must already be set through TBrSfLevel1Item.AddItem.
        /// </summary>
        public override void AddBackupDetails( int nDayIndex, double nByteCount, int nErrorSet, int nFileCount )
        {
            AccumulateBackupDetails( nDayIndex, nByteCount, nErrorSet, nFileCount );
            mv_level1Item.AddBackupDetails( nDayIndex, nByteCount, nErrorSet, nFileCount );
        }

        public void AddItem( IBrSfLevel3Item level3Item )
        {
            mv_aItems.AddItem( level3Item, false );
            level3Item.SetParentItem( this );
        }

        public override int CountBackupJobs( int nDayIndex )
        {
            int nJobCount = 0;

            foreach( TBrSfLevel3Item level3Item in mv_aItems.GetItems() )
            {
                nJobCount += level3Item.CountBackupJobs( nDayIndex );
            }

            return nJobCount;
        }

        public override string GetBackupIdList( int nDayIndex, bool bUsePeriod = false )
        {
            string strList = string.Empty;
            string strSeparator = string.Empty;

            foreach( TBrSfLevel3Item level3Item in mv_aItems.GetItems() )
            {
                if( level3Item.CountBackupJobs( nDayIndex ) > 0 )
                {
                    strList = strList + strSeparator + level3Item.GetBackupIdList( nDayIndex );
                    strSeparator = ",";
                }
            }

            if( bUsePeriod )
            {
                strList = strList.Replace( ',', '.' );
            }

            return strList;
        }

        public int CountItems()
        {
            return mv_aItems.CountItems();
        }

        public void DeleteItem( IBrSfLevel3Item item )
        {
            mv_aItems.DeleteItem( (TInterfacedObject)item );
        }

        public IBrSfLevel3Item GetItem( string strLevel3Name )
        {
            return mv_aItems.FindItem( strLevel3Name ) as IBrSfLevel3Item;
        }

        public IEnumerable<IBrSfLevel3Item> GetItems()
        {
            foreach( var item in mv_aItems.GetItems() )
            {
                yield return item as IBrSfLevel3Item;
            }
        }

        public override Boolean HasConsecutiveErrorDays( int minFailedAttempts )
        {
            bool bResult = false;

            foreach( var item in GetItems() )
            {
                bResult = item.HasConsecutiveErrorDays( minFailedAttempts );

                if( bResult == true )
                {
                    break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Marks this node and, if it has one, its level-1 parent, so an error at a leaf flags the
        /// whole path to the root.
        /// </summary>
        public void SetHasAnError()
        {
            mv_bHasSomeErrors = true;
            if( mv_level1Item != null ) mv_level1Item.SetHasAnError();
        }

        public void SetParentItem( TBrSfLevel1Item level1Item )
        {
            mv_level1Item = level1Item;
        }
    }
    #endregion

    #region public class TBrSfLevel3Item
    public class TBrSfLevel3Item : TBrSfTreeItem, IBrSfLevel3Item
    {
        TBrSfLevel2Item mv_level2Item;

        public TBrSfLevel3Item( int nItemId, string strName, int nDayCount ) : base( nItemId, strName, nDayCount )
        {
            
        }

        /// <summary>
        /// Each detail added at a leaf is counted once at every level, because level 2 forwards it
        /// on to level 1. The parent must already be set through TBrSfLevel2Item.AddItem.
        /// </summary>
        public override void AddBackupDetails( int nDayIndex, double nByteCount, int nErrorSet, int nFileCount )
        {
            AccumulateBackupDetails( nDayIndex, nByteCount, nErrorSet, nFileCount );
            mv_level2Item.AddBackupDetails( nDayIndex, nByteCount, nErrorSet, nFileCount );
        }

        /// <summary>
        /// Grows the day's id array to count + 5 when it is missing or full. The first call makes 5
        /// slots, the sixth call resizes to 10, and so on.
        /// </summary>
        public void AddBackupJob( int nDayIndex, Int64 nBackupId )
        {
            if( mv_aBackupIds[nDayIndex] == null )
            {
                mv_aBackupIds[nDayIndex] = new long[mv_aBackupCount[nDayIndex] + 5];
            }
            else if( mv_aBackupIds[nDayIndex].Length <= mv_aBackupCount[nDayIndex] )
            {
                Array.Resize( ref mv_aBackupIds[nDayIndex], mv_aBackupCount[nDayIndex] + 5 );
            }

            mv_aBackupIds[nDayIndex][mv_aBackupCount[nDayIndex]] = nBackupId;
            mv_aBackupCount[nDayIndex]++;
        }

        public override int CountBackupJobs( int nDayIndex )
        {
            return mv_aBackupCount[nDayIndex];
        }

        /// <summary>
        /// Walks the days from last to first. Days with no backup are skipped, failed and partial
        /// days are counted, and a successful day ends the count. Other statuses neither count nor
        /// stop it. For example, [SUCCESSFUL, FAILED, NO_BACKUP, PARTIAL] gives 2.
        /// </summary>
        private Int32 CountConsecutiveFailedAttempts( TBrBackupStatus[] statusArray )
        {
            int attempts = 0;

            foreach ( TBrBackupStatus status in statusArray.Reverse() )
            {
                if ( status == TBrBackupStatus.BR_NO_BACKUP )
                {
                    continue;
                }

                // Count job as a failed attempt if it failed or only partially went through.
                if ( status.IsOneOf( TBrBackupStatus.BR_FAILED_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) )
                {
                    attempts++;
                }
                // End counting if job was successful
                else if ( status == TBrBackupStatus.BR_SUCCESSFUL_BACKUP )
                {
                    break;
                }
            }

            return attempts;
        }

        public TBrBackupStatus GetBackupStatus( int nDayIndex )
        {
            if( nDayIndex < 0 || nDayIndex >= mv_aStatus.Length )
            {
                throw new TBrException( string.Format( "Day index out of range (backup status): {0}", nDayIndex ) );
            }

            return mv_aStatus[nDayIndex];
        }

        /// <summary>
        /// Only leaves check their own days; parents take their result from this method through
        /// their children.
        /// </summary>
        public override Boolean HasConsecutiveErrorDays( int minFailedAttempts )
        {
            return CountConsecutiveFailedAttempts( mv_aStatus ) >= minFailedAttempts;
        }

        /// <summary>
        /// Merges a new job's status with the status already recorded for that day. It writes the
        /// merged value back through the ref parameter and into mv_aStatus, then records the backup
        /// id.
        /// </summary>
        public void SetBackupStatus( int nDayIndex, Int64 nBackupId, 
                                        ref TBrBackupStatus backupStatus, bool bConsiderBest )
        {
            if( nDayIndex < 0 || nDayIndex >= mv_aStatus.Length )
            {
                throw new TBrException( string.Format( "Day index out of range (backup status): {0}", nDayIndex ) );
            }

            var oldStatus = mv_aStatus[nDayIndex];

            // The first job of a day keeps its status unchanged, because the slot still holds
            // BR_NO_BACKUP.
            if( oldStatus != TBrBackupStatus.BR_NO_BACKUP )
            {
                if( !bConsiderBest )
                { 
                    Boolean bNewStatusIsError, bPreviousStatusIsError, bOldStatusIsWarning;
                    bNewStatusIsError = bPreviousStatusIsError = bOldStatusIsWarning = false;

                    #region check for errors
                    // True when either status is failed or partial.
                    if( backupStatus.IsOneOf( TBrBackupStatus.BR_FAILED_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) ||
                        oldStatus.IsOneOf( TBrBackupStatus.BR_FAILED_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) )
                    {
                        bNewStatusIsError = true;
                    }
                    #endregion

                    #region check for success
                    // True when either status is successful or partial, despite the variable's
                    // name.
                    if( backupStatus.IsOneOf( TBrBackupStatus.BR_SUCCESSFUL_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) ||
                        oldStatus.IsOneOf( TBrBackupStatus.BR_SUCCESSFUL_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) )
                    {
                        bPreviousStatusIsError = true;
                    }
                    #endregion

                    #region check for warnings
                    if( (backupStatus == TBrBackupStatus.BR_ORANGE_BACKUP) ||
                        (oldStatus == TBrBackupStatus.BR_ORANGE_BACKUP) )
                    {
                        bOldStatusIsWarning = true;
                    }
                    #endregion

                    #region set status
                    // Failed plus successful gives PARTIAL, and failed plus failed gives FAILED.
                    // With no failure, any ORANGE wins, and otherwise a successful status stays
                    // SUCCESSFUL. For example, old FAILED and new SUCCESSFUL gives PARTIAL, and
                    // old ORANGE and new SUCCESSFUL gives ORANGE.
                    if( bNewStatusIsError )
                    {
                        if( bPreviousStatusIsError )
                        {
                            backupStatus = TBrBackupStatus.BR_PARTIAL_BACKUP;
                        }
                        else
                        {
                            backupStatus = TBrBackupStatus.BR_FAILED_BACKUP;
                        }
                    }
                    else
                    {
                        if( bOldStatusIsWarning )
                        {
                            backupStatus = TBrBackupStatus.BR_ORANGE_BACKUP;
                        }
                        else
                        {
                            if( bPreviousStatusIsError )
                            {
                                backupStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
                            }
                        }
                    }
                    #endregion
                }
                else 
                { 
                    // Keeps whichever of the two statuses has the higher enum value.
                    if ( backupStatus < oldStatus )
                    {
                        backupStatus = oldStatus;
                    }
			    }
            }

            mv_aStatus[nDayIndex] = backupStatus;

            // A merged failed or partial status flags this leaf and its ancestors through
            // SetHasAnError.
            if( backupStatus.IsOneOf( TBrBackupStatus.BR_FAILED_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP ) )
            {
                SetHasAnError();
            }

            // The id is recorded even when the merge changed the status, so every job on the day
            // appears in the id list.
            AddBackupJob( nDayIndex, nBackupId );
        }

        public void SetHasAnError()
        {
            mv_bHasSomeErrors = true;

            if( mv_level2Item != null )
            {
                mv_level2Item.SetHasAnError();
            }
        }

        public void SetParentItem( TBrSfLevel2Item level2Item )
        {
            mv_level2Item = level2Item;
        }
    }
    #endregion

    #region public class TBrSfGroup 

    /// <summary>
    /// Describes the grouping used at one tree level. A negative value stands for a zone type whose
    /// id is the absolute value.
    /// </summary>
    public class TBrSfGroup
	{
		#region Private Data

		private Int32 _level;
		private Int32 _value;
		private TBrSfHistoryGrouping _grouping;

		#endregion
	
		#region Constructors

		private TBrSfGroup( Int32 level, Int32 value )
		{
			_level = level;
			_value = value;
			// Negative values map to ByZone_obs. Other values convert to the enum, with ByNone as
			// the fallback. For example, -3 means zone type 3.
			_grouping = value < 0 ? TBrSfHistoryGrouping.ByZone_obs : Extensions.ToEnum<TBrSfHistoryGrouping>( value, TBrSfHistoryGrouping.ByNone );
		}

		private TBrSfGroup( Int32 level, TBrSfHistoryGrouping value )
		{
			_level = level;
			_value = (Int32)value;
			_grouping = value;
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// For ByZone_obs it returns the zone type's name, or "Zone Type 3?" when the lookup
		/// throws, and an empty string when Value is not negative. Other groupings return their
		/// attribute's description.
		/// </summary>
		public string GroupName()
		{
			string value = string.Empty;

			if( Grouping == TBrSfHistoryGrouping.ByZone_obs )
			{
				if( Value < 0 )
				{
					try
					{
						value = BrGlobals.BrGlobalVariables.GetZoneTypeData().FindZoneType( Math.Abs( Value ) ).GetName();
					}
					catch
					{
						value = "Zone Type " + Math.Abs( Value ) + "?";
					}
				}
			}
			else
			{ 
				var attribute = Grouping.GetGroupingAttribute();

				value = attribute.Description;
			}
 
			return value;
		}

		/// <summary>
		/// Fills the attribute's {0} with the absolute value. For example, ByZone_obs with value -3
		/// and field "uiZoneId{0}" gives "uiZoneId3"; a field without {0} is returned unchanged.
		/// </summary>
		public string GetFieldName()
		{
			var attribute = Grouping.GetGroupingAttribute();

            return string.Format( attribute.FieldName, Math.Abs( Value ) );
		}

		public string GetFieldIdName()
		{
			var attribute = Grouping.GetGroupingAttribute();

			return string.Format( attribute.FieldIdName, Math.Abs( Value ) );
		}

		/// <summary>
		/// For ByZone_obs it returns the zone type's name followed by a backslash and "Unassigned";
		/// otherwise it returns just "Unassigned".
		/// </summary>
		public string GetUnassignedText()
		{
			string value = "Unassigned";

			if( Grouping == TBrSfHistoryGrouping.ByZone_obs )
			{ 
				// Unlike GroupName, this has no fallback if the lookup fails.
				value = BrGlobals.BrGlobalVariables.GetZoneTypeData().FindZoneType( Math.Abs( Value ) ).GetName() + @"\" + "Unassigned";
			}

			return value;
		}

		#endregion	
	
		#region Public Properties

		public Int32 Level
		{
			get { return _level; }
		}

		public TBrSfHistoryGrouping Grouping
		{
			get { return _grouping; }
		}

		public Int32 Value
		{
			get { return _value; }
		}

		#endregion

		#region Public Static Methods

		public static TBrSfGroup Create( Int32 level, Int32 value )
		{ 
			return new TBrSfGroup( level, value );
		}

		public static TBrSfGroup Create( Int32 level, TBrSfHistoryGrouping value )
		{ 
			return new TBrSfGroup( level, value );
		}

		#endregion
	}
    #endregion

    #region public class TBrSfGroupByArray
    /// <summary>
    /// Holds up to five groupings, one per level, addressed from 1 through 5.
    /// </summary>
    public class TBrSfGroupByArray : IEnumerable<TBrSfGroup>
	{
		#region Private data

		/// <summary>
		/// Slots that were never set stay null and are still yielded by both enumerators.
		/// </summary>
		private TBrSfGroup[] _values = new TBrSfGroup[5];

		#endregion

		#region Public Properties

		public IEnumerator<TBrSfGroup> GetEnumerator()
		{
			return _values.ToList().GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _values.GetEnumerator();
		}

		/// <summary>
		/// Index 1 maps to _values[0] and index 5 to _values[4]. Index 0 or 6 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public TBrSfGroup this[int idx]
		{
			get { return _values[idx - 1]; }
			set{ _values[idx - 1] = value;}
		}

		public int UpperBound
		{
			// Equals the array length, 5, which is also the highest valid 1-based index.
			get { return _values.Length; }
		}

		public int LowerBound
		{
			get { return 1; }
		}

		#endregion
	}
    #endregion

    #region public class TBrSfServerUpdateItem
    /// <summary>
    /// Records a server's id, name and success date, keyed by the id's decimal text.
    /// </summary>
    public class TBrSfServerUpdateItem : AlvaNix.Common.TInterfacedObject, AlvaNix.Common.IBcKeyedItem, IBrSfServerUpdateItem
    {
        private int mv_nServerId;
        private string mv_strServerName;
        private DateTime mv_dtSuccessDate;

        public TBrSfServerUpdateItem( int nId, string strName, DateTime dtSuccessDate )
        {
            mv_nServerId = nId;
            mv_strServerName = strName;
            mv_dtSuccessDate = dtSuccessDate;
        }

        public int GetId()
        {
            return mv_nServerId;
        }

        public string GetKey()
        {
            return mv_nServerId.ToString();
        }

        public string GetName()
        {
            return mv_strServerName;
        }

        public DateTime GetSuccessDateTime()
        {
            return mv_dtSuccessDate;
        }
    }
    #endregion
}
