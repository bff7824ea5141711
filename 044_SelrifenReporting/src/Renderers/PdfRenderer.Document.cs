using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Entities.Reports;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// The 2020 PDF renderer: a landscape A4 document with a page header (logo, title, timestamp
    /// and page number), one table of the report's columns whose header row repeats on every
    /// page, group headings, the footer totals and the report criteria, in the layout of
    /// OldPdfRenderer; cells come from PdfFormatterFactory.
    /// </summary>
    internal partial class PdfRenderer
    {
        /// <summary>Icon pixels to points at 300 dpi, as in OldPdfRenderer.</summary>
        private const float Scale300dpi = 0.24f;

        private readonly Document pdf = new Document();
        private PdfWriter pdfWriter;
        private PdfPTable table;
        private Image pageLogo;
        private string reportDescription;
        private List<string> columns;

        private BaseColor HeaderColor
        {
            get { return additionalInfo.UseNewLookInEmailAndExports ? new BaseColor(0xE5, 0xE5, 0xE5) : new BaseColor(0xFD, 0xDB, 0x67); }
        }

        protected override void InitializeInstance(Stream output, SavedReport savedReport, XElement metadata, AdditionalInfoExportReport additionalInfo)
        {
            try
            {
                pageLogo = FormatterUtils.ConvertBase64ToImage(additionalInfo.logoBase64);
            }
            catch (Exception e)
            {
                Trace.TraceErrorLog("Unable to load custom image, bad file.", e);
            }
            // Without a custom logo the built-in one is shown, at its 500 dpi size.
            if (pageLogo == null)
            {
                pageLogo = PdfImageConverter.GetInstance(Resources.PdfLogo, BaseColor.White);
                pageLogo.ScalePercent(14.4f);
            }

            reportDescription = savedReport.includeReportDescription ? savedReport.savedreport_description : null;

            // Group-by columns first in their grouping order, then the others, as in the text export.
            columns = ColumnDescriptors.Values.Where(c => c.IsGroupByColumn).OrderBy(c => c.GroupByIndex).Select(c => c.ColName)
                .Concat(ColumnOrderNames.Where(c => !ColumnDescriptors[c].IsGroupByColumn))
                .Where(c => !c.Equals("grouplevel", StringComparison.OrdinalIgnoreCase))
                .ToList();

            table = new PdfPTable(Math.Max(1, columns.Count)) { WidthPercentage = 100, HeaderRows = 1 };
            if (columns.Count > 0)
                table.SetWidths(columns.Select(c => (float)Math.Max(1, ColumnDescriptors[c].Width)).ToArray());
            foreach (var col in columns)
            {
                var phrase = new Phrase(ColumnDescriptors[col].ColumnLabel ?? col, RendererUtil.DefaultFont);
                phrase.Font.SetStyle(Font.BOLD);
                table.AddCell(new PdfPCell(phrase) { BackgroundColor = HeaderColor, HorizontalAlignment = ConvertAlign(ColumnDescriptors[col].Alignment) });
            }
            if (columns.Count == 0)
                table.AddCell(new PdfPCell(new Phrase("", RendererUtil.DefaultFont)));

            pdfWriter = PdfWriter.GetInstance(pdf, output);
            // The caller owns the output stream; closing the document leaves it open.
            pdfWriter.CloseStream = false;
            pdfWriter.PageEvent = this;
            pdf.SetPageSize(PageSize.A4.Rotate());
            pdf.SetMargins(50, 50, pdf.TopMargin, pdf.BottomMargin);
            pdf.Open();
            pdf.AddTitle(Title);
            pdf.AddSubject(Title);
        }

        private static int ConvertAlign(string align)
        {
            switch ((align ?? "").ToLowerInvariant())
            {
                case "right": return Element.ALIGN_RIGHT;
                case "center": return Element.ALIGN_CENTER;
                default: return Element.ALIGN_LEFT;
            }
        }

        private PdfPCell FormatCell(Dictionary<string, object> row, string col)
        {
            row.TryGetValue(col, out var value);
            var formatter = Formatters[col];
            PdfPCell cell;
            if (value is DateTime)
                cell = FormatterFactory["DateTimeValue"](value, row, this, col);
            else if (value is IColumnDescriptor descriptor)
                cell = formatter(descriptor.HasOp ? descriptor.GetFormattedValue() : string.Empty, row, this, col);
            else
                cell = formatter(value, row, this, col);

            cell.HorizontalAlignment = ConvertAlign(ColumnDescriptors[col].Alignment);
            cell.MinimumHeight = 56 * Scale300dpi + 2;
            cell.PaddingTop = 2;
            return cell;
        }

        protected override void RowRender(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            // A row above the deepest grouping level is a group heading: the group's value in bold
            // across the table, indented 15 points a level.
            if (GroupByArr.Length > 0 && groupLevel < GroupByArr.Length && !UseCommonHeader)
            {
                var groupCol = GroupByArr[groupLevel];
                var heading = FormatCell(row, groupCol);
                var caption = new Phrase((ColumnDescriptors.ContainsKey(groupCol) ? ColumnDescriptors[groupCol].ColumnLabel : groupCol) + ": ", RendererUtil.DefaultFont);
                caption.Font.SetStyle(Font.BOLD);
                if (heading.Phrase != null)
                {
                    heading.Phrase.Font.SetStyle(Font.BOLD);
                    heading.Phrase.Insert(0, caption);
                }
                heading.Colspan = Math.Max(1, columns.Count);
                heading.PaddingLeft = 15 * groupLevel + 5;
                heading.HorizontalAlignment = Element.ALIGN_LEFT;
                table.AddCell(heading);
                return;
            }

            bool shade = additionalInfo.UseNewLookInEmailAndExports && TableRowCount % 2 == 0;
            foreach (var col in columns)
            {
                var cell = FormatCell(row, col);
                if (shade) cell.BackgroundColor = new BaseColor(241, 242, 241);
                table.AddCell(cell);
            }
        }

        public override void RenderSummaryRow()
        {
            foreach (var col in columns)
            {
                var descriptor = ColumnDescriptors[col];
                descriptor.TableRowCount = TableRowCount;
                descriptor.Format = !string.IsNullOrEmpty(descriptor.Type) && descriptor.Type == "datetime" ? additionalInfo.formatterDatetimeValue : descriptor.Format;
                var text = descriptor.HasOp ? descriptor.GetFormattedValue() : string.Empty;
                var cell = descriptor.HasOp
                    ? Formatters[col](text, new Dictionary<string, object> { { col, text } }, this, col)
                    : new PdfPCell(new Phrase("", RendererUtil.DefaultFont));
                cell.BackgroundColor = HeaderColor;
                cell.HorizontalAlignment = ConvertAlign(descriptor.Alignment);
                table.AddCell(cell);
            }
        }

        private void AddTable()
        {
            if (table == null) return;
            pdf.Add(table);
            table = null;
        }

        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
            AddTable();
            if (additionalInfo.UseNewLookInEmailAndExports)
                pdf.Add(new Paragraph(additionalInfo.timestamp.Trim(), new Font(Font.HELVETICA, 6)));

            pdf.Add(new Paragraph("Report Criteria", new Font(Font.HELVETICA, 6, Font.BOLD)));
            pdf.Add(RendererUtil.CriteriaToMultiColumnText(dateString, criteria, additionalInfo.UseNewLookInEmailAndExports));
        }

        public override void CleanUp()
        {
            AddTable();
            pdf.Close();
            base.CleanUp();
        }

        #region IPdfPageEvent Members

        public void OnStartPage(PdfWriter writer, Document document)
        {
            float third = document.PageSize.Width / 3.0F;
            var header = new PdfPTable(new[] { third, third, third }) { WidthPercentage = 100 };

            if (pageLogo != null)
            {
                var logo = Image.GetInstance(pageLogo);
                logo.ScaleToFit(Math.Min(pageLogo.ScaledWidth, third * 0.95f), Math.Min(pageLogo.ScaledHeight, 40f));
                header.AddCell(new PdfPCell(logo) { Border = Rectangle.NO_BORDER, PaddingBottom = 5, HorizontalAlignment = Element.ALIGN_LEFT });
            }
            else
            {
                header.AddCell(new PdfPCell(new Phrase("")) { Border = Rectangle.NO_BORDER });
            }

            var title = new Phrase(Title, RendererUtil.DefaultFont);
            title.Font.Size += 5;
            header.AddCell(new PdfPCell(title) { Border = Rectangle.NO_BORDER, PaddingBottom = 5, HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_BOTTOM });

            // The old look shows the timestamp with the page number; the new look only the page
            // number, and nothing on page 1.
            string suffix = additionalInfo.UseNewLookInEmailAndExports ? "" : additionalInfo.timestamp;
            if (document.PageNumber > 1)
                suffix += (additionalInfo.UseNewLookInEmailAndExports ? "" : " - ") + "Page " + document.PageNumber;
            var stamp = new Phrase(suffix ?? "", RendererUtil.DefaultFont);
            stamp.Font.Size += 1;
            header.AddCell(new PdfPCell(stamp) { Border = Rectangle.NO_BORDER, PaddingBottom = 5, HorizontalAlignment = Element.ALIGN_RIGHT, VerticalAlignment = Element.ALIGN_BOTTOM });
            document.Add(header);

            if (!string.IsNullOrEmpty(reportDescription))
            {
                var description = new PdfPTable(1) { WidthPercentage = 100 };
                description.AddCell(new PdfPCell(new Phrase("Report Description: " + reportDescription, RendererUtil.DefaultFont)) { Border = Rectangle.NO_BORDER, PaddingBottom = 5 });
                document.Add(description);
            }
        }

        public void OnChapter(PdfWriter writer, Document document, float paragraphPosition, Paragraph title)
        {
        }

        public void OnChapterEnd(PdfWriter writer, Document document, float paragraphPosition)
        {
        }

        public void OnCloseDocument(PdfWriter writer, Document document)
        {
        }

        public void OnEndPage(PdfWriter writer, Document document)
        {
        }

        public void OnGenericTag(PdfWriter writer, Document document, Rectangle rect, string text)
        {
        }

        public void OnOpenDocument(PdfWriter writer, Document document)
        {
        }

        public void OnParagraph(PdfWriter writer, Document document, float paragraphPosition)
        {
        }

        public void OnParagraphEnd(PdfWriter writer, Document document, float paragraphPosition)
        {
        }

        public void OnSection(PdfWriter writer, Document document, float paragraphPosition, int depth, Paragraph title)
        {
        }

        public void OnSectionEnd(PdfWriter writer, Document document, float paragraphPosition)
        {
        }

        #endregion
    }
}
