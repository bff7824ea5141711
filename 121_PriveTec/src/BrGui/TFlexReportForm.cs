/*
 * Flex report form with no behavior of its own beyond its base.
 */
namespace PriveTec.BrGui
{
    public class TFlexReportForm : TBrDateTimeTabularReportForm
    {

        public TFlexReportForm() 
            : base() 
        {
        }
    }
}
