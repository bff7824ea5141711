/*
 * Models one grid column: a title, its cells and a traits object that decides how cells are
 * printed. Traits format a non-null cell through a supplied delegate with their time zone, or
 * return a fixed label for a null cell. A column can total its cells as doubles and format that
 * total through the same traits when the column is numeric. It can also give each cell a default
 * index and a sorted rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlvaNix.Common;

namespace AlvaNix.BrData
{
    /// <summary>
    /// Formatting traits of the cells shown in a grid column
    /// </summary>
    public class TFlexColumnTraits
    {
        #region Data dictionary

        private string mv_strNullLabel;
        private TCellFormatFunction mv_funFormat;
        private IBcTimeZone mv_timeZone;

        #endregion

        #region constructors

        /// <summary>
        /// Uses the backup server time zone from global variables, so those must be set up before
        /// this overload runs.
        /// </summary>
        public TFlexColumnTraits(string strNullLabel, bool bIsNumeric, bool bSuppressTotalRequest, TFlexColumnTraits.TCellFormatFunction funFormat)
            : this(strNullLabel, bIsNumeric, bSuppressTotalRequest, funFormat, BrGlobals.BrGlobalVariables.TimeZones.BackupServer)
        {
        }

        public TFlexColumnTraits(string strNullLabel, bool bIsNumeric, bool bSuppressTotalRequest, TFlexColumnTraits.TCellFormatFunction funFormat, IBcTimeZone timeZone)
        {
            this.mv_strNullLabel = strNullLabel;
            IsNumeric = bIsNumeric;
            SuppressTotalRequest = bSuppressTotalRequest;
            this.mv_funFormat = funFormat;
            this.mv_timeZone = timeZone;
        }

        #endregion

        #region methods

        /// <summary>
        /// Null cells never reach the delegate; for example, an empty-string cell prints the null
        /// label, which may itself be null.
        /// </summary>
        public string FormatCell(TFlexCell cell)
        {
            if (cell.IsNull == false)
            {
                return this.mv_funFormat(cell, this.mv_timeZone);
            }
            else
            {
                return this.mv_strNullLabel;
            }
        }

        public bool IsNumeric { get; private set; }

        public bool SuppressTotalRequest { get; private set; }

        #endregion

        #region custom types

        /// <summary>
        /// Receives only non-null cells plus the column's time zone, and returns the display text.
        /// </summary>
        public delegate string TCellFormatFunction(TFlexCell cell, IBcTimeZone timeZone);

        #endregion
    }


    /// <summary>
    /// A column contains the column label and the cells in that column
    /// </summary>
    public class TFlexColumn : IDisposable
    {
        #region data dictionary

        private string mv_strColumnTitle;
        private TFlexColumnTraits mv_traits;
        private List<TFlexCell> mv_olCells;

        #endregion

        public TFlexColumn(string strColumnTitle, TFlexColumnTraits traits)
        {
            mv_strColumnTitle = strColumnTitle;
            mv_traits = traits;
            mv_olCells = new List<TFlexCell>();
        }

        #region IDisposable

        /// <summary>
        /// Stores the results of DisposeObject back into the fields.
        /// </summary>
        public void Dispose()
        {
            mv_traits = mv_traits.DisposeObject();
            mv_olCells = mv_olCells.DisposeObject();
        }

        #endregion

        #region methods

        public void AddCell(TFlexCell cell)
        {
            mv_olCells.Add(cell);
        }

        public double ComputeTotal()
        {
            double total = 0.0;
            // Cells that are null or cannot convert to double count as 0, so a column of plain
            // text sums to 0.0.
            foreach (TFlexCell cell in GetCells())
            {
                total += cell.GetValue<double>(0.0);
            }
            return total;
        }

        public string ComputeAndFormatTotal()
        {
            string totalText = string.Empty;
            // Non-numeric columns return an empty string and are never totalled.
            if (GetIsNumeric() == true)
            {
                double total = ComputeTotal();
                // Wrapping the sum in a double cell lets the column's own format delegate print it
                // like any other cell, so that delegate must accept a double cell.
                TFlexValueCell<double> totalCell = new TFlexValueCell<double>(total);
                totalText = FormatCell(totalCell);
            }
            return totalText;
        }

        public int CountCells()
        {
            return mv_olCells.Count;
        }

        public string FormatCell(TFlexCell cell)
        {
            return mv_traits.FormatCell(cell);
        }

        public bool GetIsNumeric()
        {
            return mv_traits.IsNumeric;
        }

        /// <summary>
        /// DefaultSortIndex is set before sorting because CompareTo breaks ties with it, which
        /// keeps equal cells in their original order.
        /// </summary>
        public void EstablishSortOrders()
        {
            // short order: primary sort order, and secondarily by the cells' own sorting rules
            List<TFlexCell> uniqueCells = this.GetCells().ToList();
            for (int cellNdx = 0; cellNdx < uniqueCells.Count; cellNdx++)
            {
                uniqueCells[cellNdx].DefaultSortIndex = cellNdx;
            }
            // Example: cells b, a, b get default indexes 0, 1, 2 and primary indexes 1, 0, 2. Only
            // the copied list is reordered; the cells' own order in the column stays unchanged.
            uniqueCells.Sort();
            for (int cellNdx = 0; cellNdx < uniqueCells.Count; cellNdx++)
            {
                uniqueCells[cellNdx].PrimarySortIndex = cellNdx;
            }
        }

        public bool GetSuppressTotalRequest()
        {
            return mv_traits.SuppressTotalRequest;
        }

        public TFlexCell GetCell(int nIndex)
        {
            return mv_olCells[nIndex];
        }

        public IReadOnlyList<TFlexCell> GetCells()
        {
            return mv_olCells;
        }

        /// <summary>
        /// Returns the same list as GetCells, exposed as a property.
        /// </summary>
        public IReadOnlyList<TFlexCell> Cells { get { return this.mv_olCells; } }

        public string Title { get { return this.mv_strColumnTitle; } }

        #endregion
    }
}
