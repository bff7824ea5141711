/*
 * Ties a report form class to the IBrReportRef interface. CreateInstance uses Activator, so TForm
 * needs a public parameterless constructor.
 */
using System;
using AlvaNix.Common;

namespace PriveTec.BrGui
{
    public class TBrReportRef<TForm> : IBrReportRef where TForm : TBrBaseReportForm
    {
        public Type ReportType()
        {
            return typeof(TForm);
        }

        public TBrBaseReportForm CreateInstance()
        {
            return (TBrBaseReportForm)Activator.CreateInstance<TForm>();
        }
    }
}
