/*
 * Holds a set of query criteria keyed by criteria code, with at most one item per code. Each item
 * sits both in a private dictionary for lookup and in the base array through AddItem, and
 * DeleteCriteria removes it from both. An item carries a plain value, a negation flag and an
 * optional map of values by integer qualifier. The Add and Replace methods both overwrite an
 * existing item in place or create a new one. The Append methods merge comma-separated lists into
 * the stored value, and ReadDatesIntoCriteria writes a report date range as two criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TBrScalarQueryCriteriaData : TBcWritableArrayData, IBrScalarQueryCriteriaData
    {
        /// <summary>
        /// Criteria set id given at construction; the parameterless constructor uses -1, and Copy
        /// passes the id on to the new instance.
        /// </summary>
        int mv_nCriteriaSetId;

        public TBrScalarQueryCriteriaData() : this(-1) { }

        /// <summary>
        /// Lookup from code to item; it decides whether Replace updates in place or creates a new
        /// item, and it backs every read method here.
        /// </summary>
        Dictionary<TBrQueryCriteriaCode, TBrScalarQueryCriteriaItem> _criteria = new Dictionary<TBrQueryCriteriaCode, TBrScalarQueryCriteriaItem>();

        public TBrScalarQueryCriteriaData(int nCriteriaSetId)
        {
            mv_nCriteriaSetId = nCriteriaSetId;
        }

        /// <summary>
        /// Delegates to ReplaceCriteria, so adding a code that is already present overwrites its
        /// value and negation rather than adding a second item.
        /// </summary>
        public void AddCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false)
        {
            ReplaceCriteria(nCriteriaCode, strValue, bNegated);
        }

        /// <summary>
        /// An existing item is changed in place, so it keeps its position in the base array and any
        /// qualified values it already holds. A missing code gets a new item, which is appended to
        /// the base array and registered in the lookup.
        /// </summary>
        public void ReplaceCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false)
        {
            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                existingCriteria.CriteriaValue = strValue;
                existingCriteria.Negated = bNegated;
            }
            else
            {
                var criteria = new TBrScalarQueryCriteriaItem(nCriteriaCode, strValue, bNegated);

                this.AddItem(criteria, true);

                _criteria.Add(nCriteriaCode, criteria);
            }
        }

        public void AddCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false)
        {
            ReplaceCriteria(nCriteriaCode, nQualifier, strValue, bNegated);
        }

        /// <summary>
        /// Writes only the given qualifier slot. An item first created through this overload keeps
        /// a null plain value, because the qualified item constructor never sets CriteriaValue.
        /// </summary>
        public void ReplaceCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false)
        {
            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                existingCriteria.SetCriteriaQualifiedValue(nQualifier, strValue);
                existingCriteria.Negated = bNegated;
            }
            else
            {
                var criteria = new TBrScalarQueryCriteriaItem(nCriteriaCode, nQualifier, strValue, bNegated);

                this.AddItem(criteria, true);

                _criteria.Add(nCriteriaCode, criteria);
            }
        }

        /// <summary>
        /// A missing code, or one whose plain value is null, empty or whitespace, is simply set
        /// with the given value and negation. Otherwise the value is merged by the helper with
        /// qualifier -1, which selects the plain value, and the item's negation stays as it was.
        /// </summary>
        public void AppendListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false)
        {
           
            if (!this.HasValue(nCriteriaCode) || string.IsNullOrWhiteSpace(this.GetValue(nCriteriaCode)))
            {
                this.AddCriteria(nCriteriaCode, strValue, bNegated);
                return;
            }

            this.AppendListCriteriaHelper(nCriteriaCode, -1, strValue, bNegated);

        }

        /// <summary>
        /// A negative qualifier makes HasValue return false, so this overload then falls through to
        /// AddCriteria and stores the value under that negative key.
        /// </summary>
        public void AppendListCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false)
        {

            // A missing or blank qualified value starts a fresh qualified list on the item.
            if (!this.HasValue(nCriteriaCode, nQualifier) || string.IsNullOrWhiteSpace(this.GetValue(nCriteriaCode, nQualifier)))
            {
                this.AddCriteria(nCriteriaCode, nQualifier, strValue, bNegated);
                return;
            }

            this.AppendListCriteriaHelper(nCriteriaCode, nQualifier, strValue, bNegated);

        }
        

        /// <summary>
        /// Splits both the stored list and the new value on commas, trims each entry and drops
        /// blank ones. New entries are appended only when they are not already present, using a
        /// case-sensitive comparison. For example, stored "a, b" plus "b,c, ,c" gives the list a,
        /// b, c. Duplicates already in the stored list are kept. An item for the code must exist,
        /// because FindItem returns null otherwise and the assignment throws
        /// NullReferenceException.
        /// </summary>
        public void AppendListCriteriaHelper(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated)
        {

            var existingVals = (nQualifier >= 0 ? this.GetValue(nCriteriaCode, nQualifier) : this.GetValue(nCriteriaCode)).Split(',').Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()).ToList();

            var newVal = strValue.Split(',').Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()).ToList();

            foreach (var v in newVal)
            {
                if (!existingVals.Contains(v))
                    existingVals.Add(v);
            }
            var existingCommaVals = existingVals.ToSerializedString(",");

            var criteria = this.FindItem(nCriteriaCode);
            // A qualifier of zero or more writes that qualifier's slot. Otherwise the plain value
            // is replaced.
            if (nQualifier >= 0)
            {
                criteria.SetCriteriaQualifiedValue(nQualifier, existingCommaVals);
            }
            else
            {
                criteria.CriteriaValue = existingCommaVals;
            }
        }

        /// <summary>
        /// Removes the item from the lookup and from the base array it was added to through
        /// AddItem.
        /// </summary>
        public void DeleteCriteria(TBrQueryCriteriaCode nCriteriaCode)
        {
            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
                mv_itemList.DeleteItem(existingCriteria);

            // Dictionary.Remove on a missing key does nothing, so deleting an unknown code is a
            // no-op.
            _criteria.Remove(nCriteriaCode);
        }

        /// <summary>
        /// Returns an empty string for an unknown code. A known item may still return null if it
        /// was created only with a qualified value.
        /// </summary>
        public string GetValue(TBrQueryCriteriaCode nCriteriaCode)
        {
            var criteriaValue = string.Empty;

            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                criteriaValue = existingCriteria.CriteriaValue;
            }

            return criteriaValue;
        }

        public string GetValue(TBrQueryCriteriaCode nCriteriaCode, string strFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns an empty string when either the code or the qualifier is absent.
        /// </summary>
        public string GetValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier)
        {
            var criteriaValue = string.Empty;

            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                criteriaValue = existingCriteria.GetQualifiedCriteriaValue(nQualifier);
            }
            return criteriaValue;
        }


        public string GetValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Tests only whether the code is present. A code stored with a blank or null value still
        /// counts, which is why the Append methods also test the value itself.
        /// </summary>
        public bool HasValue(TBrQueryCriteriaCode nCriteriaCode)
        {
            return this._criteria.ContainsKey(nCriteriaCode);
        }

        /// <summary>
        /// Returns false for a negative qualifier without looking up the code.
        /// </summary>
        public bool HasValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier)
        {
            var hasValue = false;
            TBrScalarQueryCriteriaItem existingCriteria;
            if (nQualifier >= 0 && _criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                hasValue = existingCriteria.HasQualifiedCriteriaValue(nQualifier);
            }
            return hasValue;
        }

        /// <summary>
        /// When the code is present, the value goes to callBackIfTrue, and a null callback there is
        /// skipped. When the code is absent, callBackIfFalse runs only if it was supplied.
        /// </summary>
        public void IfHasValue(TBrQueryCriteriaCode nCriteriaCode, Action<string> callBackIfTrue, Action callBackIfFalse = null)
        {
            if (this.HasValue(nCriteriaCode))
            {
                if (callBackIfTrue != null)
                    callBackIfTrue(this.GetValue(nCriteriaCode));
            }
            else if (callBackIfFalse != null)
                callBackIfFalse();
        }

        public void ClearCriteria()
        {
            throw new NotImplementedException();
        }

        public override void ClearDirty()
        {
            throw new NotImplementedException();
        }

        public int CountCriteria()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The copy is a new instance holding its own copies of the criteria items.
        /// </summary>
        public IBrScalarQueryCriteriaData Copy()
        {
            var newCopy = new TBrScalarQueryCriteriaData(mv_nCriteriaSetId);

            // The copy starts empty, so every source item is copied into it.
            newCopy.CopyCriteria(this);

            return newCopy;
        }

        /// <summary>
        /// Codes already present keep their current value: Add throws on a duplicate key and the
        /// catch skips it. Copied items go into the lookup and the base array.
        /// </summary>
        public void CopyCriteria(IBrScalarQueryCriteriaData qc)
        {
            if (qc != null)
            {
                foreach (var criteria in qc.GetCriterias())
                {
                    try
                    {
                        // A separate item is built so that changes to the copy do not alter the
                        // source's items.
                        var copiedItem = new TBrScalarQueryCriteriaItem(criteria);
                        this._criteria.Add(criteria.CriteriaCode, copiedItem);
                        this.AddItem(copiedItem, true);
                    }
                    catch
                    {
                        //If item already exists in collection, leave it be and continue on
                    }
                }
            }
        }

        public void DeleteCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier)
        {
            throw new NotImplementedException();
        }

        public void DetachListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null when the code has no item.
        /// </summary>
        public IBrScalarQueryCriteriaItem FindItem(TBrQueryCriteriaCode nCriteriaCode)
        {
            TBrScalarQueryCriteriaItem criteriaItem;
            _criteria.TryGetValue(nCriteriaCode, out criteriaItem);
            return criteriaItem;
        }

        public IBrScalarQueryCriteriaItem GetCriteria(int nIdx)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lazy iterator over the lookup's values, so the order is the dictionary's enumeration
        /// order rather than the base array's order.
        /// </summary>
        public IEnumerable<IBrScalarQueryCriteriaItem> GetCriterias()
        {
            foreach (var criteria in _criteria.Values)
            {
                yield return criteria;
            }
        }

        public IBrScalarQueryCriteriaItem GetDeletedCriteria(int nIdx)
        {
            throw new NotImplementedException();
        }

        public IBrScalarQueryCriteriaItem GetModifiedCriteria(int nIdx)
        {
            throw new NotImplementedException();
        }

        public IBrScalarQueryCriteriaItem GetNewCriteria(int nIdx)
        {
            throw new NotImplementedException();
        }

        public bool HasListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strItem)
        {
            throw new NotImplementedException();
        }

        public bool HasListCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strItem)
        {
            throw new NotImplementedException();
        }

        public int CriteriaSetID
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// An unknown code reports false.
        /// </summary>
        public bool IsNegated(TBrQueryCriteriaCode nCriteriaCode)
        {
            var isNegated = false;

            TBrScalarQueryCriteriaItem existingCriteria;

            if (_criteria.TryGetValue(nCriteriaCode, out existingCriteria))
            {
                isNegated = existingCriteria.Negated;
            }

            return isNegated;
        }

        /// <summary>
        /// A null time zone falls back to the global default. For a floating range, the length of
        /// the requested range is kept, but the range is moved so that it ends at the current time
        /// plus the configured boundary hour. For example, a range of 7 days with a boundary of 6
        /// ends 6 hours from now and starts 7 days before that. Other range types store the dates
        /// unchanged. Both ends are then written with AddCriteria, replacing any earlier values.
        /// </summary>
        public void ReadDatesIntoCriteria(DateTime fromDate, DateTime toDate, TDateRangeType dateRangeType, bool isLocalTime, IBcTimeZone timeZone)
        {
            timeZone = timeZone ?? BrGlobals.BrGlobalVariables.TimeZones.Default;

            if (dateRangeType == TDateRangeType.drFloating)
            {
                // Whole number of hours taken from the global options, which becomes the offset
                // added to the current time.
                var dateBoundaryHour = BrGlobals.BrGlobalVariables.GetOptionValue<int>(BrGlobals.TBrOptionCode.DateBoundaryHour);
                var dateBoundary = new TimeSpan(dateBoundaryHour, 0, 0);

                TimeSpan timeSpan;

                // Local-time requests and the backup server zone measure the span directly and
                // anchor the end at UtcNow plus the boundary.
                if (isLocalTime || timeZone == BrGlobals.BrGlobalVariables.TimeZones.BackupServer)
                {
                    timeSpan = toDate - fromDate;
                    toDate = DateTime.UtcNow + dateBoundary;
                }
                else
                {
                    // Both ends are converted into the site zone before subtracting, so the span
                    // is measured in site wall-clock time. TimeZoneInfo.ConvertTimeFromUtc throws
                    // ArgumentException for a DateTime whose Kind is Local.
                    var nSiteDate = (DateTime)TimeZoneInfo.ConvertTimeFromUtc(toDate, timeZone.TimeZoneInfo);
                    var nSiteDate2 = (DateTime)TimeZoneInfo.ConvertTimeFromUtc(fromDate, timeZone.TimeZoneInfo);

                    timeSpan = nSiteDate - nSiteDate2;
                    // The site's current wall-clock time plus the boundary is converted back to
                    // UTC to form the new end.
                    toDate = timeZone.ConvertTimeToUtc(timeZone.ConvertTimeFromUtc(DateTime.UtcNow) + dateBoundary);
                }
                fromDate = toDate - timeSpan;
            }

            // The "o" round-trip format keeps fractional seconds and the DateTime kind or offset
            // in the stored strings.
            AddCriteria(TBrQueryCriteriaCode.ReportFromDate, fromDate.ToString("o"));
            AddCriteria(TBrQueryCriteriaCode.ReportToDate, toDate.ToString("o"));
        }

        /// <summary>
        /// One criterion: its code, plain value, negation flag, and a map of qualified values that
        /// is created lazily. The code, cast to int, is passed to the base item constructor.
        /// </summary>
        class TBrScalarQueryCriteriaItem : TBcWritableItem, IBrScalarQueryCriteriaItem
        {
            /// <summary>
            /// Stays null until the first qualified value is set. The readers below treat null as
            /// "no qualified values".
            /// </summary>
            private System.Collections.Concurrent.ConcurrentDictionary<int, string> mv_qualifierHash;

            public TBrScalarQueryCriteriaItem(TBrQueryCriteriaCode criteriaCode, string value, bool negated) : base((int)criteriaCode)
            {
                this.CriteriaCode = criteriaCode;
                this.CriteriaValue = value;
                this.Negated = negated;
            }

            /// <summary>
            /// The plain CriteriaValue is left null here; only the qualifier slot is filled.
            /// </summary>
            public TBrScalarQueryCriteriaItem(TBrQueryCriteriaCode criteriaCode, int qualifier, string value, bool negated) : base((int)criteriaCode)
            {
                this.SetCriteriaQualifiedValue(qualifier, value);
                this.CriteriaCode = criteriaCode;
                this.Negated = negated;
            }

            /// <summary>
            /// Copies code, value and negation; qualified values are carried over when the source
            /// item is of this class.
            /// </summary>
            public TBrScalarQueryCriteriaItem(IBrScalarQueryCriteriaItem item) : base((int)item.CriteriaCode)
            {
                this.CriteriaCode = item.CriteriaCode;
                this.CriteriaValue = item.CriteriaValue;
                this.Negated = item.Negated;
                var source = item as TBrScalarQueryCriteriaItem;
                if (source != null && source.mv_qualifierHash != null)
                {
                    foreach (var pair in source.mv_qualifierHash)
                        this.SetCriteriaQualifiedValue(pair.Key, pair.Value);
                }
            }

          


            public void ClearQualifiedCriteria()
            {
                throw new NotImplementedException();
            }

            public int CountQualifiedCriteria()
            {
                throw new NotImplementedException();
            }


            public void DeleteQualifiedCriteria(int nQualifier)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Returns an empty string when there is no map or no entry for the qualifier.
            /// </summary>
            public string GetQualifiedCriteriaValue(int nQualifier)
            {
                var criteriaValue = string.Empty;

                string existingCriteria;

                if (mv_qualifierHash!=null && mv_qualifierHash.TryGetValue(nQualifier, out existingCriteria))
                {
                    criteriaValue = existingCriteria;
                }
                return criteriaValue;
            }

            public IJclStrStrMap GetQualifierHash()
            {
                throw new NotImplementedException();
            }

            public bool HasQualifiedCriteriaValue(int nQualifier)
            {
                var hasValue = false;

                if (mv_qualifierHash != null)
                {
                    hasValue = mv_qualifierHash.ContainsKey(nQualifier);
                }
                return hasValue;
            }

            /// <summary>
            /// Creates the map on first use. AddOrUpdate overwrites any value already stored for
            /// the qualifier.
            /// </summary>
            public void SetCriteriaQualifiedValue(int nQualifier, string strValue)
            {
                if (mv_qualifierHash == null)
                    mv_qualifierHash = new System.Collections.Concurrent.ConcurrentDictionary<int, string>();

                mv_qualifierHash.AddOrUpdate(nQualifier, strValue, (key, oldValue) => strValue);
            }

            public bool Negated { get; set; }

            /// <summary>
            /// The private setter means the code is fixed once a constructor has set it.
            /// </summary>
            public TBrQueryCriteriaCode CriteriaCode { get; private set; }

            public string CriteriaValue { get; set; }

        }
    }
}
