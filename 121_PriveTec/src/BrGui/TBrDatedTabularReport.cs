/*
 * Concrete tabular report form that adds nothing to the tabular report form.
 */
namespace PriveTec.BrGui
{
    public class TBrDatedTabularReport : TBrTabularReportForm
    {
        public TBrDatedTabularReport()
            : base()
        { }


    }
}
