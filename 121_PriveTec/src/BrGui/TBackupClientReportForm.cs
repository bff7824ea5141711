/*
 * Builds the report form for backup clients and exports it as HTML through a backup clients model.
 * The constructor builds the model around the form and then the column list. The list holds one
 * column per value of the report column enum, with a fixed default set made visible, and then one
 * extra column per one-to-many zone type. ExportToHtml loads data into the model if it has none
 * and hands the columns to that data before export.
 */
using System;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrModels;
using AlvaNix.BrDbo;

namespace PriveTec.BrGui
{
    public class TBackupClientReportForm : TBrBaseReportForm, IBrExportableReport
    {
        /// <summary>
        /// Created in the constructor with this form as its owner. It is the source of the backup
        /// client data that ExportToHtml and ExportToStrings read.
        /// </summary>
        private TBrBackupClientsModel fv_moBackupClientsModel;
        /// <summary>
        /// Filled once by FormCreate. It is later passed to the model data through SetColumnArray,
        /// so the column order set here is the order the data receives.
        /// </summary>
        private IBcArrayData mv_arrayColumns = null;
        /// <summary>
        /// These eight enum values are the only standard columns that start visible. Every other
        /// enum value still gets a column, but it stays hidden.
        /// </summary>
        private static readonly EnumSet<TBrBackupClientReportColumn> uc_defaultColumns = new EnumSet<TBrBackupClientReportColumn>(TBrBackupClientReportColumn.ClientID,
            TBrBackupClientReportColumn.ClientName,
            TBrBackupClientReportColumn.Status,
            TBrBackupClientReportColumn.BackupID,
            TBrBackupClientReportColumn.TapeID,
            TBrBackupClientReportColumn.VolumeLabel,
            TBrBackupClientReportColumn.TapeCheckOut,
            TBrBackupClientReportColumn.TapeLocation);

        public TBackupClientReportForm()
        {
            // The model must exist before FormCreate runs, because export methods reach the data
            // through it.
            fv_moBackupClientsModel = new TBrBackupClientsModel(this);
            FormCreate();
        }

        protected void FormCreate()
        {
            // A new array replaces any earlier one, so calling FormCreate again rebuilds the
            // columns rather than appending to them.
            mv_arrayColumns = new TBcArrayData();
            // Standard fields always displayed
            foreach (TBrBackupClientReportColumn eRptColumn in Enum.GetValues(typeof(TBrBackupClientReportColumn)))
            {
                // Every enum value gets a column, in the order Enum.GetValues returns, which is
                // the order of the enum's underlying values.
                TBrBCColumnItem moColumn = new TBrBCColumnItem(eRptColumn);
                if (uc_defaultColumns.Contains(eRptColumn))
                    moColumn.IsVisible = true;
                // Columns are added in a fixed order: all standard columns first, then the zone
                // columns.
                mv_arrayColumns.AddItem(moColumn, false);
            }

            // Custom one-to-many zones fields
            Int32 nNum = 0;
            // Only zone types that report one-to-many become columns. Other zone types are skipped
            // without using up a number.
            foreach (IBrZoneTypeItem moZoneType in BrGlobalVariables.GetZoneTypeData().GetZoneTypes())
            {
                if (moZoneType.IsOneToMany())
                {
                    // Numbers count up from 11 over the zone types that pass the filter. With two
                    // such zone types, the first gets 11 and the second gets 12.
                    TBrBCColumnItem moColumn = new TBrBCColumnItem(moZoneType.GetName(), 11 + nNum);
                    mv_arrayColumns.AddItem(moColumn, false);
                    nNum++;
                }
            }
        }

        public TExportTypeSet GetSupportedExportTypes()
        {
            return new TExportTypeSet(TExportType.etText);
        }

        public IStringList ExportToCsv()
        {
            throw new NotImplementedException(); // method or operation is not implemented;
        }

        public IStringList ExportToHtml(bool isFileExport)
        {
            // The limits are turned on for on-screen or database output and turned off when
            // exporting to a file.
            fv_moBackupClientsModel.SetControlLimits(!isFileExport);

            // If nothing has been loaded yet, HTML output is switched off and WaitUpdate blocks
            // until the model has its data. Only then can ExportToStrings read that data.
            if (fv_moBackupClientsModel.GetBackupClientsData() == null)
            {
                fv_moBackupClientsModel.SetHtmlOutput(false);
                fv_moBackupClientsModel.WaitUpdate();
            }

            TBrFlexHtmlDbo flexHtmlExporter = new TBrFlexHtmlDbo();
            // The name and criteria description come from mv_customReport, which the base form
            // holds. The report must therefore be set on the form before export.
            flexHtmlExporter.SetReportName(mv_customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.Name));
            flexHtmlExporter.SetCriteriaDescription(mv_customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.CriteriaDescription));
            return ExportToStrings(flexHtmlExporter, isFileExport);
        }

        public TGifImage ExportToGif()
        {
            throw new NotImplementedException(); // method or operation is not implemented;
        }

        public override void ExportReport(string strReportPath, string strReportName)
        {
            throw new NotImplementedException(); // method or operation is not implemented;
        }

        private IStringList ExportToStrings(IFlexExport exporter, bool isFileExport)
        {
            IStringList result = new TStringList();

            // The form's column list is attached to the data before any rows are written, so
            // hidden and zone columns are already applied.
            fv_moBackupClientsModel.GetBackupClientsData().SetColumnArray(mv_arrayColumns);

            throw new NotImplementedException();
        }

        public override TBrStoppableModel GetModel()
        {
            throw new NotImplementedException();  // method or operation is not implemented;
        }

        protected override void ClearOldReport()
        {
            throw new NotImplementedException();  // method or operation is not implemented;
        }

        protected override void RefreshReport()
        {
            throw new NotImplementedException();  // method or operation is not implemented;
        }
    }
}
