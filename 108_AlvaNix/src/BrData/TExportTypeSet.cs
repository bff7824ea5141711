/*
 * A set of TExportType values built on EnumSet, either empty or filled from the params
 * constructor's values.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TExportTypeSet : EnumSet<TExportType>
    {
        #region Constructor

        public TExportTypeSet() : base()
        {
        }

        public TExportTypeSet(params TExportType[] values) : base(values)
        {
        }

        #endregion
    } //TExportTypeSet
} // AlvaNix.BrData
