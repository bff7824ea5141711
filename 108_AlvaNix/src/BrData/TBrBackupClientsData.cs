/*
 * Writable backup client data that holds a column array: SetColumnArray stores a reference and
 * Columns returns it, null until it is set.
 */
using System;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    public class TBrBackupClientsData : TBrWritableData, IBrBackupClientsData
    {
        public TBrBackupClientsData() : base()
        {
            throw new NotImplementedException();
        } //TBrBackupClientsData

        #region Values

        private IBcArrayData mv_arrayColumns;

        #endregion

        public IBcArrayData Columns
        {
            get
            {
                return this.mv_arrayColumns;
            }
        } // Columns

        /// <summary>
        /// Stores the reference as given with no copy, so later changes to that array show through
        /// Columns.
        /// </summary>
        public void SetColumnArray(IBcArrayData arrayColumns)
        {
            this.mv_arrayColumns = arrayColumns;
        } //SetColumnArray
    } //TBrBackupClientsData
} //AlvaNix.BrData
