/*
 * Concrete tabular report form that adds nothing to its dated tabular base.
 */
namespace PriveTec.BrGui
{
    public class TBrDateTimeTabularReportForm: TBrDatedTabularReport
    {
        public TBrDateTimeTabularReportForm()
            : base()
        { }

    }
}
