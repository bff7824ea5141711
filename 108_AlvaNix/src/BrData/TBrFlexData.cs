using System;
using System.Collections.Generic;
using System.Linq;

using AlvaNix.Common;

namespace AlvaNix.BrData
{
	/// <summary>
	/// Input Flex grid contents.  Presently, input pushed from Rich Client and used only transiently.
	/// </summary>
    public class TBrFlexData : TBrWritableData, IBrFlexData
    {
        #region IDisposable

        /// <summary>
        /// Releases the column list; this object must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            this.mv_olColumns = this.mv_olColumns.DisposeObject();
        }

        #endregion

        #region properties
        // Shows title in export
        public bool DoShowTitle { get; set; }

        // Show only the date of cells containing any value type with date, and have
        // the ability to suppress the time in the emitten cell
        public bool EmitDateOnly { get; set; }

        // if true --> user must be shown that a supplemental row has been added as a total
        public bool WasAutoTotalRequested { get; set; }

        // if true --> user must be shown that rows have been removed from the output
        public bool WasTruncated { get; set; }

        // The date range defining the report
        public IBcDateRange ReportDateRange { get { return mv_drReportDateRange; } }
        #endregion

        #region methods

        #region data dictionary

        private IBcDateRange mv_drReportDateRange;
        private List<TFlexColumn> mv_olColumns = new List<TFlexColumn>();
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public TBrFlexData()
            : base()
        {
            this.DoShowTitle = false;
            this.EmitDateOnly = false;
            this.WasAutoTotalRequested = false;
            this.WasTruncated = false;
        }

        /// <summary>
        /// The date range can only be set here; the default constructor leaves it null.
        /// </summary>
        public TBrFlexData(IBcDateRange drReportDateRange) : this()
        {
            mv_drReportDateRange = drReportDateRange;
        }

        public void AddColumn(TFlexColumn column)
        {
            this.mv_olColumns.Add(column);
        }

        /// <summary>
        /// Count columns in flex data
        /// </summary>
        /// <returns></returns>
        public int CountColumns()
        {
            return this.mv_olColumns.Count;
        }

        /// <summary>
        /// Count rows in flex data
        /// </summary>
        /// <returns></returns>
        public int CountRows()
        {
            // Row count is taken from the first column, assuming all columns hold the same number
            // of cells; no columns means zero rows.
            int rowCount = 0;
            if (this.mv_olColumns.Count > 0)
            {
                rowCount = this.mv_olColumns[0].CountCells();
            }
            return rowCount;
        }

        /// <summary>
        /// Get a column by index
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public TFlexColumn GetColumn(int nIndex)
        {
            return this.mv_olColumns[nIndex];
        }

        public IReadOnlyList<TFlexColumn> GetColumns ()
        {
            return mv_olColumns;
        }

        /// <summary>
        /// Get the report's overall requested date range
        /// </summary>
        /// <returns></returns>
        public IBcDateRange GetReportDateRange ()
        {
            return mv_drReportDateRange;
        }

        /// <summary>
        /// Determine whether there are any rows in the flex data.
        /// </summary>
        /// <returns>true if no rows present</returns>
        public override bool IsEmpty()
        {
            // Data with columns but no cells also counts as empty.
            return CountRows() == 0;
        }

        #endregion
    }
}
