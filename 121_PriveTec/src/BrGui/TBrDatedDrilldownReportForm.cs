/*
 * Abstract drilldown report form that takes all report, criteria and export handling unchanged
 * from the base report form.
 */
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;

namespace PriveTec.BrGui
{
    public abstract class TBrDatedDrilldownReportForm : TBrBaseReportForm
    {

        protected TBrDatedDrilldownReportForm()
            : base()
        {
        }

    }
}
