/*
 * Abstract drilldown form level that adds nothing to its dated base.
 */
namespace PriveTec.BrGui
{
    public abstract class TBrDateTimeDrilldownReportForm : TBrDatedDrilldownReportForm
    {

        protected TBrDateTimeDrilldownReportForm()
            : base()
        {
        }
               
    }
}
