/*
 * A HashSet of TBrCustomReportAttribute values with no added members; adding a value twice keeps
 * one copy.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TCustomReportAttributeSet : System.Collections.Generic.HashSet<TBrCustomReportAttribute>
    {
        #region Constructor

        public TCustomReportAttributeSet()
        {
        }

        #endregion
    } //TCustomReportAttributeSet
} // AlvaNix.BrData
