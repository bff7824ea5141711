/*
 * Tabular report form built on a tabular model. GetModel tags the model with the item's report
 * type on each call. The CSV and HTML exports turn the model's flex data into string lists,
 * loading that data first when none is present.
 */
using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;
using AlvaNix.BrData;
using AlvaNix.BrDbo;

namespace PriveTec.BrGui
{
    public class TBrTabularReportForm: TBrBaseReportForm, IBrExportableReport
    {
        private TBrTabularReportModel fv_moTabularReport;
        /// <summary>
        /// Created empty by FormCreate, which the constructor calls.
        /// </summary>
        private IBcHashMap<string, object> _numericColumnsHash;

        public TBrTabularReportForm() : base()
        {
            fv_moTabularReport = new TBrTabularReportModel(this);
            FormCreate();
        }

        protected void FormCreate()
        {
            _numericColumnsHash = new TBcHashMap<string, object>();
        }

        public override void ExportReport(string strReportPath, string strReportName)
        {
        }

        /// <summary>
        /// Sets the report code on every call, so a change to the reporttype attribute reaches the
        /// model the next time it is fetched.
        /// </summary>
        public override TBrStoppableModel GetModel()
        {
            fv_moTabularReport.SetReportCode(GetTemplateId());
            return fv_moTabularReport;
        }

        protected override void ClearOldReport()
        {
        }

        protected override void RefreshReport()
        {
        }

        public TExportTypeSet GetSupportedExportTypes()
        {
            return new TExportTypeSet(TExportType.csv, TExportType.html);
        }

        /// <summary>
        /// When no flex data exists yet, control limits are switched off and the call waits for the
        /// model's update, so the CSV carries the full result. CSV output is always produced as a
        /// file export.
        /// </summary>
        public IStringList ExportToCsv()
        {
            if(fv_moTabularReport.GetFlexData() == null)
            {
                fv_moTabularReport.SetControlLimits(false);
                fv_moTabularReport.WaitUpdate();
            }

            return ExportToStrings(new TBrFlexCsvDbo(), true);
        }

        public IStringList ExportToHtml(bool isFileExport)
        {
            // Limits are set before the wait, so a file export carries the full result and a
            // web export is capped.
            if (fv_moTabularReport.GetFlexData() == null)
            {
                fv_moTabularReport.SetControlLimits(!isFileExport);
                fv_moTabularReport.WaitUpdate();
            }

            var exporter = new TBrFlexHtmlDbo();
            exporter.SetReportName(mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportname));
            exporter.SetCriteriaDescription(mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.criteriadesc));
            return ExportToStrings(exporter, isFileExport);
        }

        public TGifImage ExportToGif()
        {
            throw new System.NotImplementedException(); // method or operation is not implemented;
        }

        /// <summary>
        /// Fills a new list from the model's current flex data; the exporter passed in decides the
        /// format.
        /// </summary>
        private IStringList ExportToStrings(IFlexExport exporter, bool isFileExport)
        {
            IStringList strings = new TStringList();

            exporter.ExportToStrings(fv_moTabularReport.GetFlexData(), strings, isFileExport);
            return strings;
        }
    }
}
