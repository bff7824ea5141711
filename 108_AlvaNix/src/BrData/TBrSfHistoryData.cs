using System;
using System.Collections.Generic;
using AlvaNix;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

using log4net;

namespace AlvaNix.BrData
{
	public class TBrSfHistoryData : TBrWritableData, IBrSfHistoryData
	{
		private const string uc_strUnavailable = "Unavailable";
		private const string uc_strTargetReplacedFormat = "* {0}";
		private const string uc_strTargetNormalFormat = "  {0}";
		private const string uc_strServerHint = "{0} (last updated: {1})";
		private const string uc_strDayHintFmt = "{0}\r\n{1} job{2}\r\n{3} file{4}\r\n{5} bytes";
		private const string uc_strDayHintPlural = "s";
		private const string uc_strDayHintAddErrors = "\r\n\r\nErrors:\r\n{0}";
		private const string uc_strDayHintAddNoErrors = "\r\n\r\nNo unfiltered errors";

		private const int uc_nNoId = -1;
		private const string uc_strBackupLevelManual = "Manual";
		private const string uc_strNumberFormat = "#,##0";

		private const string uc_strLegendRed = "Failure";
		private const string uc_strLegendGreen = "Success";
		private const string uc_strLegendOrange = "Errors Undetermined";
		private const string uc_strLegendPartRed = "Partial Success";
		private const string uc_strLegendGray = "No Backup Attempt";

		private IBcDateRange mv_dateRange;
		private DateTime mv_LastBackupDate;
		private TBrSfGroupByArray mv_anGroupBy;
		private int mv_nServerLevel;
		private int mv_nClientLevel;
		private int mv_nTargetLevel;
		private UInt32 mv_nAlwaysRedMask;
		private UInt32 mv_nAlwaysGreenMask;

		private IBcArrayData mv_aItems;
		private IBcHashMap<string, IBrSfTreeItem> _serverHash;
		private IBcArrayData mv_aServerUpdates;
		private bool mv_bOnlyShowLastRetry;
		private bool mv_bOnlyShowBestRetry;
		private bool mv_bTweakManualBackups;
		private bool mv_bOnlyShowErrors;
		private bool mv_bIndicateOrangeStatus;
		private bool mv_bShowServerUpdateAge;
		private bool mv_bShowInactiveItems;
		private string mv_strTreatManualBackupAs;
		private Int32 mv_nFailuresOnlyDays;
		private bool mv_bHasSomeErrors;

		// When retries are to be collapsed, this is the state data which retains the last (or the best!) retry job passed by AddBackupJob().
		// It's the responsibility of the SfHistory object creator to pass records in date order (date range query must order by date, but MySQL makes no guarantee as to the order of records within a day).
		private Int32 mv_nPrevDayIndex;
		private Int32 mv_nPrevTargetId;
		private string mv_strPrevBackupLevel;
		private string mv_strPrevGroupBy1;
		private string mv_strPrevGroupBy2;
		private string mv_strPrevGroupBy3;

		// Override the configured error byte-set setting for a specific job type with a set defining which error bytes result in success.
		// This is the original and simplest design of the UI where there is only the simple error/no error flag.
		private TStringList mv_stlZeroBytesOk;

		// allow server errors to make friend until we have determined what they are.
		private bool mv_bConsiderServerErrors;

		public TBrSfHistoryData(IBcDateRange dateRange, TBrSfGroupByArray anGroupBy)
		{
			mv_dateRange = dateRange;
			mv_LastBackupDate = dateRange.GetFromDateTime();

			mv_anGroupBy = anGroupBy;

			mv_aItems = new TBcArrayData();
			_serverHash = new TBcHashMap<string, IBrSfTreeItem>();
			mv_aServerUpdates = new TBcArrayData();

			mv_stlZeroBytesOk = new TStringList();

			mv_bShowInactiveItems = true;
			mv_bHasSomeErrors = false;
			mv_bOnlyShowLastRetry = false;
			mv_bOnlyShowBestRetry = false;
			mv_bTweakManualBackups = false;
			mv_strTreatManualBackupAs = uc_strBackupLevelManual;
			mv_bIndicateOrangeStatus = false;
			mv_bShowServerUpdateAge = false;
			mv_nFailuresOnlyDays = 0;

			mv_nAlwaysRedMask = 0u;
			// Starts as all 24 low bits set, so any error bit is non-green until
			// SetAlwaysRedGreenMasks() stores the complement of the caller's green set here.
			mv_nAlwaysGreenMask = 0xFFFFFFu;

			// Convert the grouping code to a level for faster data processing.
			mv_nServerLevel = 0;
			mv_nClientLevel = 0;
			mv_nTargetLevel = 0;
			// Levels 1 and 2 are read directly. A level with no matching grouping keeps 0, which
			// never equals a real tree level of 1 to 3.
			foreach (int nGroupByLevel in new int[] { 1, 2 })
			{
				switch (mv_anGroupBy[nGroupByLevel].Grouping)
				{
					case TBrSfHistoryGrouping.ByServer:
						mv_nServerLevel = nGroupByLevel;
						break;
					case TBrSfHistoryGrouping.ByClient:
						mv_nClientLevel = nGroupByLevel;
						break;
					case TBrSfHistoryGrouping.ByTarget:
						mv_nTargetLevel = nGroupByLevel;
						break;
					default:
						break;
				}
			}

			// We only support advanced for level three. So look at that only if level two is not also advanced.
			if (mv_anGroupBy[4].Grouping == TBrSfHistoryGrouping.ByNone)
			{
				switch (mv_anGroupBy[3].Grouping)
				{
					case TBrSfHistoryGrouping.ByServer:
						mv_nServerLevel = 3;
						break;
					case TBrSfHistoryGrouping.ByClient:
						mv_nClientLevel = 3;
						break;
					case TBrSfHistoryGrouping.ByTarget:
						mv_nTargetLevel = 3;
						break;
					default:
						break;
				}
			}

			// Turn this on for those cases when server update errors should be
			// considered as part of overall status.
			// For example when grouping by server, it doesn't make sense to ignore
			// any update errors on the hosting server.
			mv_bConsiderServerErrors = false;
		}

		/// <summary>
		/// This is tne entry point for a backup job's data.
		///
		/// The calling code should apply filtering logic (red, green masks, etc.)
		/// before calling this method.
		/// </summary>
		public void AddBackupJob(DateTime dateBackup,
			int nLevel1Id, string strLevel1Name,
			int nLevel2Id, string strLevel2Name,
			int nLevel3Id, string strLevel3Name,
			int nTargetId, string strServerName,
			DateTime dtServerUpdateDate, bool bLegacyTargetNameReplaced,
			long nBackupId, string strLevelName,
			double nByteCount, int nFileCount, int nErrorCount, int nErrorSet, int nPropertySet, bool bIsRealJob)
		{
			IBrSfLevel3Item backupItem = null;

			// Tracks the newest backup date seen so UpdateDateRange() can stretch the range up to
			// it.
			if (mv_LastBackupDate < dateBackup)
			{
				mv_LastBackupDate = dateBackup;
			}

			// With inactive items hidden, placeholder rows (bIsRealJob false) create no tree
			// nodes; real jobs always do.
			if (mv_bShowInactiveItems || bIsRealJob)
			{
				int nDayCount = CountDays();
				backupItem = GetLevel3Item(nLevel1Id, strLevel1Name, nLevel2Id, strLevel2Name,
												nLevel3Id, strLevel3Name, nDayCount, strServerName,
												dtServerUpdateDate, bLegacyTargetNameReplaced);
			}

			if (backupItem != null && bIsRealJob)
			{
				bool bCalculateOrange = mv_bIndicateOrangeStatus && ((nPropertySet & 16) != 0); // 16 == Verify found errors
				if (nErrorSet != -1)
				{
					// Only the low 24 bits take part in the mask tests; -1 is left as is because
					// it marks "no error set recorded" in the tests below.
					nErrorSet = nErrorSet & 0xFFFFFF;	// knock off the concurrent change bits until I know how and wher eto use them.
				}

				TBrBackupStatus bsStatus;
				// A zero or negative byte count is red unless it is a running-job code or the
				// job's level name is in the zero-bytes-ok list; only then do the error masks
				// decide.
				if (nByteCount <= 0)
				{
                    // Byte counts of -1.0 and -2.0 are special codes returned when the job is still running.
					if ((nByteCount == -1.0) || (nByteCount == -2.0) || ((mv_stlZeroBytesOk.Count > 0) && (-1 < mv_stlZeroBytesOk.IndexOf(strLevelName.ToLower().Replace(" ", "")))))
					{
						// When the total byte count is zero, it's a failed backup unless the
						// error mask declares some errors as green.
						if ((nErrorSet & (long)mv_nAlwaysRedMask) != 0)
						{
							bsStatus = TBrBackupStatus.BR_FAILED_BACKUP;
						}
						else if (((nErrorSet & (long)mv_nAlwaysGreenMask) == 0) && bCalculateOrange)
						{
							bsStatus = TBrBackupStatus.BR_ORANGE_BACKUP;
						}
						else if ((nErrorSet & (long)mv_nAlwaysGreenMask) == 0)
						{
							// All 0-byte errors are ignored.
							bsStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
						}
						else
						{
							// Not every 0-byte error is green.
							bsStatus = TBrBackupStatus.BR_FAILED_BACKUP;
						}
					}
					else
					{
						bsStatus = TBrBackupStatus.BR_FAILED_BACKUP;
					}
					
				}
				else
				{
					// Only -1 together with a zero error count counts as clean; an error count
					// above zero with no error set falls through to the mask tests, where -1 has
					// every bit set.
					if ((nErrorSet == -1) && (nErrorCount == 0))
					{
						// No errors or warnings.
						bsStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
					}
					else
					{
						// Red is tested before green and orange, so an always-red bit wins even
						// when other bits are green.
						if ((nErrorSet & (long)mv_nAlwaysRedMask) != 0)
						{
							// Some always-red errors found.
							bsStatus = TBrBackupStatus.BR_FAILED_BACKUP;
						}
						else if (((nErrorSet & (long)mv_nAlwaysGreenMask) == 0) && bCalculateOrange)
						{
							// Some errors found to be orange.
							bsStatus = TBrBackupStatus.BR_ORANGE_BACKUP;
						}
						else if ((nErrorSet & (long)mv_nAlwaysGreenMask) == 0)
						{
							// Some non-always-red errors found but user decides
							// whether they're green.
							bsStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
						}
						else
						{
							// Some non-always-red errors found and user decides they're red.
							bsStatus = TBrBackupStatus.BR_PARTIAL_BACKUP;
						}
					}
				}

				Int32 nDayIndex = GetDayIndex(dateBackup);

				// FindDayIndex() returns a negative value for a date outside the range; the job is
				// logged and dropped before any status, retry state or byte totals are recorded
				// for it.
				if (nDayIndex < 0)
				{
					// nDayIndex is out of bounds. This would happens if a user changes the time on the server.
					// In this case, we should drop the record rather than crash.
					Logger.LogInfo(String.Format("TBrSfHistoryData.AddBackupJob(): Day index {0} for {1} out of range.", nDayIndex, dateBackup.ToSelrifenString()));
					Logger.LogInfo(String.Format("TBrSfHistoryData.AddBackupJob(): Discarding job ID: {0} with out of range date: {1}",
															nBackupId, dateBackup.ToSelrifenString()));
					return;
				}

				// In "last retry" or "best retry" mode, AddBackupJob() is passed retry jobs in date order (the DB queries order by date).
				// This state data is passed to my anonymous delegate which decides whether this job should be saved.
				Func<int, int, string, string, string, string, bool> IsPrevDayIndexAndGroupBy =
					((Int32 nDayIndexIn, Int32 nTargetIdIn, string strLevelNameIn, string strGroupBy1In, string strGroupBy2In, string strGroupBy3In) =>
					{
						return (mv_nPrevDayIndex == nDayIndexIn) && (mv_nPrevTargetId == nTargetIdIn) && (mv_strPrevBackupLevel == strLevelNameIn) &&
									(mv_strPrevGroupBy1 == strGroupBy1In) && (mv_strPrevGroupBy2 == strGroupBy2In) && (mv_strPrevGroupBy3 == strGroupBy3In);
					});

				Action<int, int, string, string, string, string> SaveDayIndexAndGroupBy =
					((Int32 nDayIndexIn, Int32 nTargetIdIn, string strLevelNameIn, string strGroupBy1In, string strGroupBy2In, string strGroupBy3In) =>
					{
						mv_nPrevDayIndex = nDayIndexIn;
						mv_nPrevTargetId = nTargetIdIn;
						mv_strPrevBackupLevel = strLevelNameIn;
						mv_strPrevGroupBy1 = strGroupBy1In;
						mv_strPrevGroupBy2 = strGroupBy2In;
						mv_strPrevGroupBy3 = strGroupBy3In;

						return;
					});

				bool bSameDayIndexGroupBy;

				if (mv_bOnlyShowLastRetry)
				{
					if ((mv_bTweakManualBackups) && (strLevel1Name == uc_strBackupLevelManual))
					{
						// Force the backup level name used for the group by to
						// the expressed desired value.
						strLevelName = mv_strTreatManualBackupAs;
					}

					// The backup level argument is strLevelName, so the manual-backup rename
					// above takes part in this comparison. Any change
					// here must also change the SaveDayIndexAndGroupBy() call below to keep the
					// two keys alike.
					bSameDayIndexGroupBy = IsPrevDayIndexAndGroupBy(nDayIndex, nTargetId, strLevelName, strLevel1Name, strLevel2Name, strLevel3Name);
				}
				else
				{
					bSameDayIndexGroupBy = false;
				}

				// !bOnlyShowLastRetry is the only way when clicking on a job day column.
				// bOnlyShowLastRetry is the default and mean collapse multiple retries into a single row per job/group/target.
				// bOnlyShowBestRetry is an option to dig out the best result.
				if (bSameDayIndexGroupBy)
				{
					backupItem.AddBackupJob(nDayIndex, nBackupId);
				}
				else
				{
					// bsStatus is passed by ref, so the error flag below tests the status
					// SetBackupStatus() leaves in it, which in best-retry mode may differ from the
					// one computed above.
					backupItem.SetBackupStatus(nDayIndex, nBackupId, ref bsStatus, mv_bOnlyShowBestRetry);

					if (mv_bOnlyShowLastRetry)
					{
						// This is either the first retry or the first retry with a better status.
						// It supercedes the previous record.
						SaveDayIndexAndGroupBy(nDayIndex, nTargetId, strLevelName, strLevel1Name, strLevel2Name, strLevel3Name);
					}

					if (bsStatus.IsOneOf(TBrBackupStatus.BR_FAILED_BACKUP, TBrBackupStatus.BR_PARTIAL_BACKUP))
					{
						mv_bHasSomeErrors = true;
					}
				}

				// Some error categories are always considered green for the purpose of growing bytes or file count.
				// Mask those off here so those values don't grow if the byte count is 0.
				backupItem.AddBackupDetails(nDayIndex, nByteCount, (nErrorSet.ToMaskUInt() & mv_nAlwaysGreenMask).ToMaskInt(), nFileCount);
			}
		}

		public void AddServerUpdateDate(int nServerId, string strServerName, DateTime dtSuccessDate)
		{
			TBrSfServerUpdateItem sfItem;
			
			// Server IDs are the lookup key, so only the first date passed for a server is kept.
			sfItem = (TBrSfServerUpdateItem)mv_aServerUpdates.FindItem(nServerId.ToString());
			if (sfItem == null)
			{
				sfItem = new TBrSfServerUpdateItem(nServerId, strServerName, dtSuccessDate);
				mv_aServerUpdates.AddItem(sfItem, false);
			}
		}

		/// <summary>
		/// Finalize item name and hints, etc. at the creation time.
		/// These changes will not preserve if the item is later acquired from
		/// the data model.
		///
		/// This method is always called by reference so there's no chance of
		/// the item object being a copy. This method always modifies the
		/// caller's item object. There's no return value.
		/// </summary>
		public void AdjustItemForGroupBy(int nItemLevel, IBrSfTreeItem levelItem, string strServerName, DateTime dtServerUpdateDate, bool bTargetNameReplaced)
		{
			if (nItemLevel == mv_nServerLevel)
			{
				levelItem.SetDisplayName(strServerName);
				levelItem.SetHint(string.Format(uc_strServerHint, strServerName, dtServerUpdateDate.ToSelrifenString()));

				// A different server ID can have the same server name so watch for that.
				if (!_serverHash.Exists(strServerName))
				{
					_serverHash.Put(strServerName, levelItem);
				}
			}
			else if (nItemLevel == mv_nTargetLevel)
			{
				levelItem.SetDisplayName(FormatRenamedTarget(levelItem.GetName(), bTargetNameReplaced));
				levelItem.SetTargetNameReplaced(bTargetNameReplaced);
			}
		}

		public int CountDays()
		{
			return mv_dateRange.GetDayCount();
		}

		public int CountJobsForLevel1Day(IBrSfLevel1Item level1Item, int nDayIndex)
		{
			return level1Item.CountBackupJobs(nDayIndex);
		}

		public int CountLevel1()
		{
			return mv_aItems.CountItems();
		}

		public int CountLevel2(IBrSfLevel1Item level1Item)
		{
			return level1Item.CountItems();
		}

		public int CountLevel3(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item)
		{
			return level2Item.CountItems();
		}

		public int CountLevel1Rows()
		{
			int nRows = 0;

			foreach (IBrSfLevel1Item level1Item in this.GetItems())
			{
				// The same filter is used in every row count and in DeleteRedundantNodes(): with a
				// day count of 0, any error keeps the row; with a positive count, only a run of
				// that many error days does.
				if (!this.mv_bOnlyShowErrors
					|| (mv_nFailuresOnlyDays == 0 && level1Item.HasSomeErrors())
					|| (mv_nFailuresOnlyDays > 0 && level1Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
				{
					++nRows;
				}
			}

			return nRows;
		}

		public int CountLevel2RowsByLevel1()
		{
			int nRows = 0;

			foreach (IBrSfLevel1Item level1Item in this.GetItems())
			{
				bool bFoundItem = false;

				foreach (IBrSfLevel2Item level2Item in level1Item.GetItems())
				{
					if (!this.mv_bOnlyShowErrors
						|| (mv_nFailuresOnlyDays == 0 && level2Item.HasSomeErrors())
						|| (mv_nFailuresOnlyDays > 0 && level2Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
					{
						++nRows;
						bFoundItem = true;
					}
				}

				// Add a second row for placing the Target Totals if needed.
				if (bFoundItem)
				{
					++nRows;
				}
			}

			return nRows;
		}

		public int CountLevel2and3RowsByLevel1()
		{
			int nRows = 0;

			foreach (IBrSfLevel1Item level1Item in this.GetItems())
			{
				nRows += this.CountLevel2and3RowsForLevel1(level1Item);
			}

			return nRows;
		}

		public int CountLevel2and3RowsForLevel1(IBrSfLevel1Item level1Item)
		{
			int nRows;

			// Start with 1 for the totals row for this level 1 item.
			nRows = 1;

			foreach (IBrSfLevel2Item level2Item in level1Item.GetItems())
			{
				bool bFoundItem = false;

				foreach (IBrSfLevel3Item level3Item in level2Item.GetItems())
				{
					if (!this.mv_bOnlyShowErrors
						|| (mv_nFailuresOnlyDays == 0 && level3Item.HasSomeErrors())
						|| (mv_nFailuresOnlyDays > 0 && level3Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
					{
						++nRows;
						bFoundItem = true;
					}
				}

				// Add a second row for placing the Target Totals if needed.
				if (bFoundItem)
				{
					++nRows;
				}
			}

			return nRows;
		}

		public int CountServerUpdateEntries()
		{
			return mv_aServerUpdates.CountItems();
		}

		public DateTime GetDateTime(int nDayIndex)
		{
			return mv_dateRange.FindIndexDateTime(nDayIndex);
		}

		public string GetServerUpdateName(int nItemIndex)
		{
			return ((IBrSfServerUpdateItem)mv_aServerUpdates.GetItems()[nItemIndex]).GetName();
		}

		public DateTime GetServerUpdateSuccessDate(int nItemIndex)
		{
			return ((IBrSfServerUpdateItem)mv_aServerUpdates.GetItems()[nItemIndex]).GetSuccessDateTime();
		}

		public DateTime GetUpdateSuccessDateForServer(int nServerId)
		{
			var sfItem = (IBrSfServerUpdateItem)mv_aServerUpdates.FindItem(nServerId.ToString());
			return sfItem == null ? DateTime.MinValue : sfItem.GetSuccessDateTime();
		}

		/// <summary>
		/// If the number of tree levels is reduced, the code will not automatically
		/// add back just the amounts required for the number of levels. We need to
		/// explicitly delete any extra levels of tree nodes explicitly. When the
		/// servers node changes, we don't have to worry because there's never more
		/// than three three.
		/// </summary>
		public void DeleteRedundantNodes()
		{
			// When the whole data set fails the filter, every level-1 item is removed in one call.
			if (!this.mv_bOnlyShowErrors
				|| (mv_nFailuresOnlyDays == 0 && this.HasSomeErrors())
				|| (mv_nFailuresOnlyDays > 0 && this.HasConsecutiveErrorDays()))
			{
				List<IBrSfLevel1Item> deleteLevel1List = new List<IBrSfLevel1Item>();

				foreach (IBrSfLevel1Item level1Item in this.GetItems())
				{
					if (!this.mv_bOnlyShowErrors
						|| (mv_nFailuresOnlyDays == 0 && level1Item.HasSomeErrors())
						|| (mv_nFailuresOnlyDays > 0 && level1Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
				{
						if (this.GetGroupBy(2).Grouping != TBrSfHistoryGrouping.ByNone)
						{
							List<IBrSfLevel2Item> deleteLevel2List = new List<IBrSfLevel2Item>();

							foreach (IBrSfLevel2Item level2Item in level1Item.GetItems())
							{
								if (!this.mv_bOnlyShowErrors
									|| (mv_nFailuresOnlyDays == 0 && level2Item.HasSomeErrors())
									|| (mv_nFailuresOnlyDays > 0 && level2Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
							{
									if (this.GetGroupBy(3).Grouping != TBrSfHistoryGrouping.ByNone)
									{
										List<IBrSfLevel3Item> deleteLevel3List = new List<IBrSfLevel3Item>();

										foreach (IBrSfLevel3Item level3Item in level2Item.GetItems())
										{
											// A level-3 item is deleted when it fails the same
											// filter used for the row counts; a day count of 0
											// keeps items that have any error.
											if (this.mv_bOnlyShowErrors)
											{
												if ((mv_nFailuresOnlyDays != 0) || (!level3Item.HasSomeErrors()))
												{
													if ((mv_nFailuresOnlyDays <= 0) || (!level3Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays)))
													{
														deleteLevel3List.Add(level3Item);
													}
												}
											}
										}

										// Deletions are collected first and applied after the
										// loop, so no collection changes while it is being
										// enumerated.
										foreach (IBrSfLevel3Item level3Item in deleteLevel3List)
										{
											level2Item.DeleteItem(level3Item);
										}
									}
								}
								else
								{
									deleteLevel2List.Add(level2Item);
								}
							}

							foreach (IBrSfLevel2Item level2Item in deleteLevel2List)
							{
								level1Item.DeleteItem(level2Item);
							}
						}
					}
					else
					{
						deleteLevel1List.Add(level1Item);
					}
				}

				foreach (IBrSfLevel1Item level1Item in deleteLevel1List)
				{
					mv_aItems.DeleteItem(level1Item);
				}
			}
			else
			{
				mv_aItems.DeleteItems();
			}
		}

		public UInt32 GetAlwaysGreenMask()
		{
			// Inverts again so callers get back the green set as it was passed in, not the stored
			// complement.
			return ~mv_nAlwaysGreenMask;
		}

		public UInt32 GetAlwaysRedMask()
		{
			return mv_nAlwaysRedMask;
		}

		public Date GetDate(int nDayIndex)
		{
			return mv_dateRange.FindIndexDate(nDayIndex);
		}

		public IBcDateRange GetDateRange()
		{
			return mv_dateRange;
		}

		protected int GetDayIndex(DateTime dateBackup)
		{
			return mv_dateRange.FindDayIndex(dateBackup);
		}

		public TBrSfGroup GetGroupBy(int nLevel)
		{
			TBrSfGroup eGroupBy = null;

			switch (nLevel)
			{
				case 1:
					eGroupBy = mv_anGroupBy[1];
					break;
				case 2:
					eGroupBy = mv_anGroupBy[2];
					break;
				case 3:
					// Level three reports advanced grouping whenever slot 4 is set, whatever
					// grouping slot 3 holds.
					if (mv_anGroupBy[4].Grouping != TBrSfHistoryGrouping.ByNone)
					{
						eGroupBy = TBrSfGroup.Create(3, TBrSfHistoryGrouping.ByAdvanced);
					}
					else
					{
						eGroupBy = mv_anGroupBy[3];
					}
					break;
				default:
					eGroupBy = TBrSfGroup.Create(nLevel, TBrSfHistoryGrouping.ByNone);
					break;
			}

			return eGroupBy;
		}

		public string GetGroupByName(int nLevel)
		{
			string strName = string.Empty;

			switch (nLevel)
			{
				case 0:
					strName = mv_anGroupBy[1].GroupName();
					if (mv_anGroupBy[2].Grouping != TBrSfHistoryGrouping.ByNone)
					{
						strName = strName + "/ " + mv_anGroupBy[2].GroupName();
						if (mv_anGroupBy[3].Grouping != TBrSfHistoryGrouping.ByNone)
						{
							if (mv_anGroupBy[4].Grouping != TBrSfHistoryGrouping.ByNone)
							{
								// Advanced 3rd level grouping's 2nd level attribute is in [4].
								strName = strName + "/ " + mv_anGroupBy[3].GroupName() + ": " + mv_anGroupBy[4].GroupName();
								if (mv_anGroupBy[5].Grouping != TBrSfHistoryGrouping.ByNone)
								{
									// Advanced 3rd level grouping's 3rd level attribute is in [5].
									strName = strName + ": " + mv_anGroupBy[5].GroupName();
								}
							}
							else
							{
								strName = strName + "/ " + mv_anGroupBy[3].GroupName();
							}
						}
					}
					break;
				case 1:
					strName = mv_anGroupBy[1].GroupName();
					break;
				case 2:
					strName = mv_anGroupBy[2].GroupName();
					break;
				case 3:
					if (mv_anGroupBy[4].Grouping != TBrSfHistoryGrouping.ByNone)
					{
						// 3rd level selected advanced grouping.
						strName = TBrSfHistoryGroupingExtensions.GetGroupingAttribute(TBrSfHistoryGrouping.ByAdvanced, TBrSfHistoryGrouping.ByServer).Description;
					}
					else
					{
						strName = mv_anGroupBy[3].GroupName();
					}
					break;
			}

			return strName;
		}

		public static string GroupByName(int nCode)
		{
			string strName = string.Empty;
			TBrSfHistoryGroupingAttribute attrGroup;

			attrGroup = nCode.ToEnum(TBrSfHistoryGrouping.UnknownOrZone).GetGroupingAttribute(TBrSfHistoryGrouping.ByServer);
			if (attrGroup == null)
			{
				if (nCode < 0)
				{
					try
					{
						// A negative code is taken as a zone type ID; if the lookup throws, the
						// fallback description is formatted with the absolute code.
						strName = BrGlobalVariables.GetZoneTypeData().FindZoneType(Math.Abs(nCode)).GetName();
					}
					catch (Exception)
					{
						strName = string.Format(TBrSfHistoryGrouping.ByZone_obs.GetGroupingAttribute(TBrSfHistoryGrouping.ByServer).Description, Math.Abs(nCode));
					}
				}
				else
				{
					strName = string.Format("Unknown grouping code {0}.", nCode);
				}
			}
			else
			{
				strName = attrGroup.Description;
			}

			return strName;
		}

		public string GetGroupByString(int nLevel)
		{
			string strName = string.Empty;

			// The three-part key is used only for a plain level three; advanced level three falls
			// back to the two-part key.
			if ((nLevel >= 3) && (mv_anGroupBy[3].Grouping != TBrSfHistoryGrouping.ByNone) && (mv_anGroupBy[4].Grouping == TBrSfHistoryGrouping.ByNone) && (mv_anGroupBy[5].Grouping == TBrSfHistoryGrouping.ByNone))
			{
				strName = string.Format("{0}.{1}.{2}", mv_anGroupBy[1].Value, mv_anGroupBy[2].Value, mv_anGroupBy[3].Value);
			}
			else if ((nLevel >= 2) && (mv_anGroupBy[2].Grouping != TBrSfHistoryGrouping.ByNone))
			{
				strName = string.Format("{0}.{1}", mv_anGroupBy[1].Value, mv_anGroupBy[2].Value);
			}
			else
			{
				strName = string.Format("{0}", mv_anGroupBy[1].Value);
			}

			return strName;
		}

		public IBrSfLevel1Item GetItem(string strLevel1Name)
		{
			return mv_aItems.FindItem(strLevel1Name) as IBrSfLevel1Item;
		}

		public IEnumerable<IBrSfLevel1Item> GetItems()
		{
			foreach (IUnknown  value in this.mv_aItems.GetItems())
			{
				var item = value as IBrSfLevel1Item;

				yield return item;
			}
		}

		public IBrSfLevel1Item GetLevel1Item(string strLevel1Name)
		{
			return mv_aItems.FindItem(strLevel1Name) as IBrSfLevel1Item;
		}

		public IBrSfLevel3Item GetLevel3Item(int nLevel1Id, string strLevel1Name,
												int nLevel2Id, string strLevel2Name,
												int nLevel3Id, string strLevel3Name, int nDayCount, string strServerName,
												DateTime dtServerUpdateDate, bool bTargetNameReplaced)
		{
			// Initialize to null to satisfy intellisense;
			IBrSfLevel1Item level1Item = null;
			IBrSfLevel2Item level2Item = null;
			IBrSfLevel3Item level3Item = null;

			// Each level is created on first use and then looked up by name, so jobs that share
			// names share nodes, even when their IDs differ.
			level1Item = this.GetLevel1Item(strLevel1Name);
			if (level1Item == null)
			{
				level1Item = new TBrSfLevel1Item(nLevel1Id, strLevel1Name, nDayCount);
				mv_aItems.AddItem(level1Item, false);
				this.AdjustItemForGroupBy(1, level1Item, strServerName, dtServerUpdateDate, bTargetNameReplaced);
			}

			level2Item = level1Item.GetItem(strLevel2Name);
			if (level2Item == null)
			{
				level2Item = new TBrSfLevel2Item(nLevel2Id, strLevel2Name, nDayCount);
				level1Item.AddItem(level2Item);
				this.AdjustItemForGroupBy(2, level2Item, strServerName, dtServerUpdateDate, bTargetNameReplaced);
			}

			level3Item = level2Item.GetItem(strLevel3Name);
			if (level3Item == null)
			{
				level3Item = new TBrSfLevel3Item(nLevel3Id, strLevel3Name, nDayCount);
				level2Item.AddItem(level3Item);
				this.AdjustItemForGroupBy(3, level3Item, strServerName, dtServerUpdateDate, bTargetNameReplaced);
			}

			return level3Item;
		}

		public int GetLevelForServer()
		{
			return mv_nServerLevel;
		}

		public int GetLevelForClient()
		{
			return mv_nClientLevel;
		}

		public int GetLevelForTarget()
		{
			return mv_nTargetLevel;
		}

		public bool HasSomeErrors()
		{
			return this.mv_bHasSomeErrors;
		}

		public bool HasConsecutiveErrorDays()
		{
			bool bFound = false;

			if (mv_nFailuresOnlyDays > 0)
			{
				foreach (IBrSfLevel1Item level1Item in this.GetItems())
				{
					if (level1Item.HasConsecutiveErrorDays(mv_nFailuresOnlyDays))
					{
						bFound = true;
						break;
					}
				}
			}

			return bFound;
		}

		public void SetAlwaysRedGreenMasks(UInt32 nAlwaysRedMask, UInt32 nAlwaysGreenMask, bool bIndicateOrangeStatus)
		{
			mv_nAlwaysRedMask = nAlwaysRedMask;
			// Stored inverted: a set bit means "not always green", so (nErrorSet & mask) == 0
			// reads as "every error bit present is green". For example, a green set of 0x000003 is
			// stored as 0xFFFFFFFC.
			mv_nAlwaysGreenMask = ~nAlwaysGreenMask;
			mv_bIndicateOrangeStatus = bIndicateOrangeStatus;
		}

		public void SetShowInactiveItems(bool showInactiveItems = false)
		{
			this.mv_bShowInactiveItems = showInactiveItems;
		}

		public void SetOnlyShowErrors(bool bOnlyShowErrors, int nFailuresOnlyDays)
		{
			this.mv_bOnlyShowErrors = bOnlyShowErrors;
			this.mv_nFailuresOnlyDays = nFailuresOnlyDays;
		}

		public void SetOnlyShowSomeRetry(bool bOnlyShowLastRetry, bool bOnlyShowBestRetry, string strTreatManualAs = "")
		{
			mv_bOnlyShowLastRetry = bOnlyShowLastRetry;
			mv_bOnlyShowBestRetry = bOnlyShowBestRetry;

			// An empty name means manual backups keep their own level; any other name turns the
			// rename on.
			if (strTreatManualAs == "")
			{
				mv_strTreatManualBackupAs = uc_strBackupLevelManual;
			}
			else
			{
				mv_strTreatManualBackupAs = strTreatManualAs;
			}
			mv_bTweakManualBackups = mv_strTreatManualBackupAs != uc_strBackupLevelManual;
		}

		public void SetShowServerUpdateAge(bool bShowServerUpdateAge)
		{
			mv_bShowServerUpdateAge = bShowServerUpdateAge;
		}

		public void SetZeroBytesOk(string strZeroBytesOk)
		{
			mv_stlZeroBytesOk.Clear();
			// Spaces are removed and the text lower-cased so that it matches the way
			// AddBackupJob() normalizes level names before looking them up.
			mv_stlZeroBytesOk.CommaText = strZeroBytesOk.ToLower().Replace(" ", "");
		}

		public void UpdateDateRange(DateTime expectedToDate)
		{
			// Ensure the date range covers through the latest backup as well as the selected range.
			mv_dateRange.SetDateRange(mv_dateRange.GetFromDateTime(), Min(mv_dateRange.GetToDateTime(),
														Max(expectedToDate, mv_LastBackupDate)), -1);
		}

		private static DateTime Min(DateTime value1, DateTime value2)
		{
			return (value1 < value2) ? value1 : value2;
		}

		private static DateTime Max(DateTime value1, DateTime value2)
		{
			return (value1 > value2) ? value1 : value2;
		}

		public bool GetIndicateOrangeStatus()
		{
			return mv_bIndicateOrangeStatus;
		}

		public TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, int nDayIndex)
		{
			bool bHasRed = false;
			bool bHasGreen = false;
			bool bHasOrange = false;
			TBrBackupStatus backupStatus = TBrBackupStatus.BR_NO_BACKUP;

			if ((mv_nServerLevel == 1) && (level1Item.GetServerStatus(nDayIndex) == TBrBackupStatus.BR_FAILED_BACKUP))
			{
				bHasRed = true;
			}

			// Level-2 children are skipped only when server errors are considered, the server
			// level is 1 and the server failed; in every other case they are scanned as well.
			if (!(mv_bConsiderServerErrors && bHasRed) || mv_nServerLevel != 1)
			{
				foreach (TBrSfLevel2Item level2Item in level1Item.GetItems())
				{
					switch (this.GetBackupStatus(level1Item, level2Item, nDayIndex))
					{
						case TBrBackupStatus.BR_FAILED_BACKUP:
							bHasRed = true;
							break;
						case TBrBackupStatus.BR_PARTIAL_BACKUP:
							bHasRed = true;
							bHasGreen = true;
							break;
						case TBrBackupStatus.BR_SUCCESSFUL_BACKUP:
							bHasGreen = true;
							break;
						case TBrBackupStatus.BR_ORANGE_BACKUP:
							bHasOrange = true;
							break;
					}
				}
			}

			// Red together with green gives partial, red alone gives failed; orange only shows
			// when no red is present, and no data at all gives no backup.
			if (bHasRed)
			{
				backupStatus = (bHasGreen) ? TBrBackupStatus.BR_PARTIAL_BACKUP : TBrBackupStatus.BR_FAILED_BACKUP;
			}
			else if (bHasOrange)
			{
				backupStatus = TBrBackupStatus.BR_ORANGE_BACKUP;
			}
			else if (bHasGreen)
			{
				backupStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
			}
			else
			{
				backupStatus = TBrBackupStatus.BR_NO_BACKUP;
			}

			return backupStatus;
		}

		public TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item, int nDayIndex)
		{
			bool bHasRed = false;
			bool bHasGreen = false;
			bool bHasOrange = false;
			TBrBackupStatus backupStatus = TBrBackupStatus.BR_NO_BACKUP;

			// At the server level a failed server update overrides every child status for that
			// day.
			if ((mv_nServerLevel == 2) && (level2Item.GetServerStatus(nDayIndex) == TBrBackupStatus.BR_FAILED_BACKUP))
			{
				backupStatus = TBrBackupStatus.BR_FAILED_BACKUP;
			}
			else
			{
				foreach (TBrSfLevel3Item level3Item in level2Item.GetItems())
				{
					switch (this.GetBackupStatus(level1Item, level2Item, level3Item, nDayIndex))
					{
						case TBrBackupStatus.BR_FAILED_BACKUP:
							bHasRed = true;
							break;
						case TBrBackupStatus.BR_PARTIAL_BACKUP:
							bHasRed = true;
							bHasGreen = true;
							break;
						case TBrBackupStatus.BR_SUCCESSFUL_BACKUP:
							bHasGreen = true;
							break;
						case TBrBackupStatus.BR_ORANGE_BACKUP:
							bHasOrange = true;
							break;
					}
				}

				if (bHasRed)
				{
					backupStatus = (bHasGreen) ? TBrBackupStatus.BR_PARTIAL_BACKUP : TBrBackupStatus.BR_FAILED_BACKUP;
				}
				else if (bHasOrange)
				{
					backupStatus = TBrBackupStatus.BR_ORANGE_BACKUP;
				}
				else if (bHasGreen)
				{
					backupStatus = TBrBackupStatus.BR_SUCCESSFUL_BACKUP;
				}
				else
				{
					backupStatus = TBrBackupStatus.BR_NO_BACKUP;
				}

				return backupStatus;
			}

			return backupStatus;
		}

		public TBrBackupStatus GetBackupStatus(IBrSfLevel1Item level1Item, IBrSfLevel2Item level2Item, IBrSfLevel3Item level3Item, int nDayIndex)
		{
			TBrBackupStatus backupStatus = TBrBackupStatus.BR_NO_BACKUP;

			if ((mv_nServerLevel == 3) && (level3Item.GetServerStatus(nDayIndex) == TBrBackupStatus.BR_FAILED_BACKUP))
			{
				backupStatus = TBrBackupStatus.BR_FAILED_BACKUP;
			}
			else
			{
				backupStatus = level3Item.GetBackupStatus(nDayIndex);
			}

			return backupStatus;
		}

		public static string FormatRenamedTarget(string strName, bool bRenamed)
		{
			string strNameFomatted = null;

			if (bRenamed)
			{
				// Replaced target names get a leading "* " and normal names two spaces, so the two
				// kinds line up in width.
				strNameFomatted = string.Format(TBrSfHistoryData.uc_strTargetReplacedFormat, strName.FormatTargetName());
			}
			else
			{
				strNameFomatted = string.Format(TBrSfHistoryData.uc_strTargetNormalFormat, strName.FormatTargetName());
			}

			return strNameFomatted;
		}
	}
}
