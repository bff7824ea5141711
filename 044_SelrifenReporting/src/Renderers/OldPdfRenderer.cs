/*
 * Writes a report as a PDF with iTextSharp, and the renderer is also the page-event handler for
 * its own writer. Initialize loads an optional logo, reads per-column image mappings from the
 * metadata XML, works out column alignments and opens an A4 landscape document on the output
 * stream. NewSection and each page start call OnStartPage, which writes a header table with the
 * logo, title and timestamp or page number, then the description and the column captions.
 * RenderRow adds one single-row table per record, with an optional group cell, and formats each
 * value through a Formatter delegate looked up by column name. CleanUp detaches the page event and
 * closes the document but leaves the stream open.
 */
using Selrifen.Reporting.Properties;
using Common;
using Entities;
using Entities.Reports;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Linq;
using static Selrifen.Reporting.Renderers.FormatterUtils;

namespace Selrifen.Reporting.Renderers
{
#pragma warning disable 0618
    [Obsolete("Not used any more")]
    class OldPdfRenderer : OldRenderer, IPdfPageEvent
    {
        /// <summary>
        /// The flag makes EnsureHighlightColumnResolved read the criteria once per renderer, and
        /// the other two fields hold what it found. The CSS class starts empty, so RenderRow
        /// applies no highlight until a criterion supplies one.
        /// </summary>
        private bool _highlightColumnResolved;
        private string _highlightColumn;
        private string _highlightCssClass = string.Empty;

        /// <summary>
        /// The document exists from construction, but Initialize attaches a writer and opens it
        /// only the first time.
        /// </summary>
        private Document pdf = new Document();
        /// <summary>
        /// Holds one iText alignment constant per header slot. Initialize fills it and GetHeaders
        /// reads it by caption index.
        /// </summary>
        private int[] align;
        /// <summary>
        /// Stays null until the first Initialize. Once set, later Initialize calls return before
        /// creating another writer, and CleanUp checks it to decide whether there is a document to
        /// close.
        /// </summary>
        private PdfWriter pdfWriter;
        
        /// <summary>
        /// Converts icon pixel sizes to PDF points: 72 points per inch divided by 300 pixels per
        /// inch gives 0.24.
        /// </summary>
        const float scale300dpi = 0.24f;
        /// <summary>
        /// Evaluates to 0.24 * 3 / 5 = 0.144, which equals 72 / 500.
        /// </summary>
        const float scale500dpi = (float)(scale300dpi * 3.0 / 5.0);

        /// <summary>
        /// Background for the column caption cells. Each read builds a new BaseColor, chosen by
        /// UseNewLookInEmailAndExports.
        /// </summary>
        public BaseColor HeaderColor
        {
            get
            {
                return additionalInfo.UseNewLookInEmailAndExports ? new BaseColor(0xE5, 0xE5, 0xE5) : new BaseColor(0xFD, 0xDB, 0x67);
            }
        }

        /// <summary>
        /// Each static icon property below follows the same pattern. The first read converts a
        /// resource bitmap through PdfImageConverter with white as the given colour, then fits it
        /// into its pixel size times scale300dpi minus 2 points. A 56x56 resource, for example,
        /// fits into 56 * 0.24 - 2 = 11.44 points square. The cached image is shared by all
        /// renderer instances. Initialize finds these properties by name through reflection, so
        /// renaming one changes which HTMLTag file names resolve to an icon.
        /// </summary>
        static iTextSharp.text.Image _redX;
        public static iTextSharp.text.Image RedX
        {
            get
            {
                if (_redX == null)
                {
                    _redX = PdfImageConverter.GetInstance(Resources.OldRedX, iTextSharp.text.BaseColor.White);
                    _redX.ScaleToFit(Resources.OldRedX.Width * scale300dpi - 2, Resources.OldRedX.Height * scale300dpi - 2);
                }
                return _redX;
            }
        }
        static iTextSharp.text.Image _grayCheck;
        public static iTextSharp.text.Image GrayCheck
        {
            get
            {
                if (_grayCheck == null)
                {
                    _grayCheck = PdfImageConverter.GetInstance(Resources.OldGreyCheck, iTextSharp.text.BaseColor.White);
                    _grayCheck.ScaleToFit(Resources.OldGreyCheck.Width * scale300dpi - 2, Resources.OldGreyCheck.Height * scale300dpi - 2);
                }
                return _grayCheck;
            }
        }
        static iTextSharp.text.Image _greenCheck;
        public static iTextSharp.text.Image GreenCheck
        {
            get
            {
                if (_greenCheck == null)
                {
                    _greenCheck = PdfImageConverter.GetInstance(Resources.OldGreenCheck, iTextSharp.text.BaseColor.White);
                    _greenCheck.ScaleToFit(Resources.OldGreenCheck.Width * scale300dpi - 2, Resources.OldGreenCheck.Height * scale300dpi - 2);
                }
                return _greenCheck;
            }
        }
        static iTextSharp.text.Image _helpCheck;
        /// <summary>
        /// The property is named Help while its field is _helpCheck. Reflection matches the
        /// property name, so an HTMLTag file named help resolves here.
        /// </summary>
        public static iTextSharp.text.Image Help
        {
            get
            {
                if (_helpCheck == null)
                {
                    _helpCheck = PdfImageConverter.GetInstance(Resources.help, iTextSharp.text.BaseColor.White);
                    _helpCheck.ScaleToFit(Resources.help.Width * scale300dpi - 2, Resources.help.Height * scale300dpi - 2);
                }
                return _helpCheck;
            }
        }
        static iTextSharp.text.Image _not_attempted_jobs;
        public static iTextSharp.text.Image Not_attempted_jobs
        {
            get
            {
                if (_not_attempted_jobs == null)
                {
                    _not_attempted_jobs = PdfImageConverter.GetInstance(Resources.not_attempted_jobs, iTextSharp.text.BaseColor.White);
                    _not_attempted_jobs.ScaleToFit(Resources.not_attempted_jobs.Width * scale300dpi - 2, Resources.not_attempted_jobs.Height * scale300dpi - 2);
                }
                return _not_attempted_jobs;
            }
        }
        static iTextSharp.text.Image _yellowDash;
        public static iTextSharp.text.Image YellowDash
        {
            get
            {
                if (_yellowDash == null)
                {
                    _yellowDash = PdfImageConverter.GetInstance(Resources.OldYellowDash, iTextSharp.text.BaseColor.White);
                    _yellowDash.ScaleToFit(Resources.OldYellowDash.Width * scale300dpi - 2, Resources.OldYellowDash.Height * scale300dpi - 2);
                }
                return _yellowDash;
            }
        }
        // grey square images
        static iTextSharp.text.Image _ipFailed;
        /// <summary>
        /// The ip_ names are lower case with underscores. Reflection ignores case when matching
        /// them against the file name taken from an HTMLTag.
        /// </summary>
        public static iTextSharp.text.Image ip_failed
        {
            get
            {
                if (_ipFailed == null)
                {
                    _ipFailed = PdfImageConverter.GetInstance(Resources.ip_failed_56x56, iTextSharp.text.BaseColor.White);
                    _ipFailed.ScaleToFit(Resources.ip_failed_56x56.Width * scale300dpi - 2, Resources.ip_failed_56x56.Height * scale300dpi - 2);
                }
                return _ipFailed;
            }
        }

        static iTextSharp.text.Image _ipFuture;
        public static iTextSharp.text.Image ip_future
        {
            get
            {
                if (_ipFuture == null)
                {
                    _ipFuture = PdfImageConverter.GetInstance(Resources.ip_future_56x56, iTextSharp.text.BaseColor.White);
                    _ipFuture.ScaleToFit(Resources.ip_future_56x56.Width * scale300dpi - 2, Resources.ip_future_56x56.Height * scale300dpi - 2);
                }
                return _ipFuture;
            }
        }

        static iTextSharp.text.Image _ipInProgress;
        public static iTextSharp.text.Image ip_inprogress
        {
            get
            {
                if (_ipInProgress == null)
                {
                    _ipInProgress = PdfImageConverter.GetInstance(Resources.ip_inprogress_56x56, iTextSharp.text.BaseColor.White);
                    _ipInProgress.ScaleToFit(Resources.ip_inprogress_56x56.Width * scale300dpi - 2, Resources.ip_inprogress_56x56.Height * scale300dpi - 2);
                }
                return _ipInProgress;
            }
        }

        static iTextSharp.text.Image _ipMissedWindow;
        public static iTextSharp.text.Image ip_missedwindow
        {
            get
            {
                if (_ipMissedWindow == null)
                {
                    _ipMissedWindow = PdfImageConverter.GetInstance(Resources.ip_missedwindow_56x56, iTextSharp.text.BaseColor.White);
                    _ipMissedWindow.ScaleToFit(Resources.ip_missedwindow_56x56.Width * scale300dpi - 2, Resources.ip_missedwindow_56x56.Height * scale300dpi - 2);
                }
                return _ipMissedWindow;
            }
        }

        static iTextSharp.text.Image _ipQueued;
        public static iTextSharp.text.Image ip_queued
        {
            get
            {
                if (_ipQueued == null)
                {
                    _ipQueued = PdfImageConverter.GetInstance(Resources.ip_queued_56x56, iTextSharp.text.BaseColor.White);
                    _ipQueued.ScaleToFit(Resources.ip_queued_56x56.Width * scale300dpi - 2, Resources.ip_queued_56x56.Height * scale300dpi - 2);
                }
                return _ipQueued;
            }
        }

        static iTextSharp.text.Image _ipRestarted;
        public static iTextSharp.text.Image ip_restarted
        {
            get
            {
                if (_ipRestarted == null)
                {
                    _ipRestarted = PdfImageConverter.GetInstance(Resources.ip_restarted_56x56, iTextSharp.text.BaseColor.White);
                    _ipRestarted.ScaleToFit(Resources.ip_restarted_56x56.Width * scale300dpi - 2, Resources.ip_restarted_56x56.Height * scale300dpi - 2);
                }
                return _ipRestarted;
            }
        }

        static iTextSharp.text.Image _ipSuccess;
        public static iTextSharp.text.Image ip_success
        {
            get
            {
                if (_ipSuccess == null)
                {
                    _ipSuccess = PdfImageConverter.GetInstance(Resources.ip_success_56x56, iTextSharp.text.BaseColor.White);
                    _ipSuccess.ScaleToFit(Resources.ip_success_56x56.Width * scale300dpi - 2, Resources.ip_success_56x56.Height * scale300dpi - 2);
                }
                return _ipSuccess;
            }
        }

        static iTextSharp.text.Image _ipSevered;
        public static iTextSharp.text.Image ip_severed
        {
            get
            {
                if (_ipSevered == null)
                {
                    _ipSevered = PdfImageConverter.GetInstance(Resources.ip_severed_56x56, iTextSharp.text.BaseColor.White);
                    _ipSevered.ScaleToFit(Resources.ip_severed_56x56.Width * scale300dpi - 2, Resources.ip_severed_56x56.Height * scale300dpi - 2);
                }
                return _ipSevered;
            }
        }

        /// <summary>
        /// Stays null until LoadLogo succeeds, and CleanUp clears it again.
        /// </summary>
        iTextSharp.text.Image _pageLogo = null;
        public iTextSharp.text.Image PageLogo
        {
            get
            {
                return _pageLogo;
            }
        }

        /// <summary>
        /// Turns the base64 text into bytes through FormatterUtils.ConvertImageToByteArray, and
        /// iText detects the image format from those bytes. An exception from either step is traced
        /// and swallowed.
        /// </summary>
        private void LoadLogo(string logoBase64)
        {
            if (_pageLogo != null)
                return;

            try
            {
                byte[] binary = FormatterUtils.ConvertImageToByteArray(logoBase64);

                _pageLogo = iTextSharp.text.Image.GetInstance(binary);

                Trace.TraceLog("Custom export image loaded.");
            }
            catch (Exception e)
            {
                Trace.TraceErrorLog("Unable to load custom image, bad file.", e);
            }
        }

        /// <summary>
        /// The outer key is a MappingColumn Name and the inner key is an ItemMapping DataLink
        /// value. Initialize fills it and the ImageMapping formatters read it. It is null before
        /// the first Initialize.
        /// </summary>
        public Dictionary<string, Dictionary<string, iTextSharp.text.Image>> ImageMappings
        {
            get;
            private set;
        }

        /// <summary>
        /// Null becomes empty and the match ignores case. Anything except right or center falls to
        /// left, including empty and unknown values, so "Center" gives ALIGN_CENTER and "middle"
        /// gives ALIGN_LEFT.
        /// </summary>
        private int ConvertAlign(string align)
        {
            align = align ?? "";
            switch (align.ToLowerInvariant())
            {
                case "right":
                    return Element.ALIGN_RIGHT;
                case "center":
                    return Element.ALIGN_CENTER;
                default:
                    return Element.ALIGN_LEFT;
            }
        }

        public override void Initialize(Stream output, SavedReport savedReport, XElement metadata, AdditionalInfoExportReport additionalInfo)
        {
            // The logo is loaded before base initialisation and is kept if it already exists. If
            // decoding fails, PageLogo stays null and OnStartPage leaves the logo cell empty.
            LoadLogo(additionalInfo.logoBase64);

            base.Initialize(output, savedReport, metadata, additionalInfo);

            #region ImageMappings
            // Rebuilt on every Initialize. If two MappingColumn elements share a Name, the later
            // one replaces the earlier dictionary.
            ImageMappings = new Dictionary<string, Dictionary<string, iTextSharp.text.Image>>();
            // The leading // in the XPath matches these elements at any depth under the metadata
            // root.
            foreach (XElement el in metadata.XPathSelectElements("//AdditionalSettings/ImageMapping/MappingColumn"))
            {
                string name = Utils.GetAttrValue(el, "Name");
                Dictionary<string, iTextSharp.text.Image> mapping = new Dictionary<string, iTextSharp.text.Image>();
                ImageMappings[name] = mapping;
                foreach (XElement ch in el.XPathSelectElements("ItemMapping"))
                {
                    // An item needs both a DataLink and a non-empty HTMLTag, otherwise it is
                    // skipped without error.
                    string dataLink = Utils.GetAttrValue(ch, "DataLink");
                    if (dataLink == null)
                        continue;
                    string urlLink = Utils.GetAttrValue(ch, "HTMLTag");

                    if (string.IsNullOrEmpty(urlLink))
                        continue;

                    // Keeps the text after the last slash and drops the extension, so
                    // "img/ip_success.png" gives "ip_success". With no slash, LastIndexOf returns
                    // -1 and Substring(0) keeps the whole string.
                    int lastSlash = urlLink.LastIndexOf('/');
                    string field = Path.GetFileNameWithoutExtension(urlLink.Substring(lastSlash + 1));

                    // Only public static properties are searched, with case ignored. Instance
                    // properties such as PageLogo are therefore never picked, and a name matching
                    // no icon is skipped.
                    PropertyInfo fieldInfo = GetType().GetProperty(field, BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Static);
                    if (fieldInfo == null)
                        continue;
                    // Reading the value runs the lazy getter, so the icon is built here if no
                    // earlier read built it. Every public static property declared in this class
                    // returns an Image, so the cast holds for them.
                    iTextSharp.text.Image image = (iTextSharp.text.Image)fieldInfo.GetValue(this, null);
                    if (image == null)
                        continue;

                    // If a DataLink appears twice in one column, the later image replaces the
                    // earlier one.
                    mapping[dataLink] = image;
                }
            }
            #endregion

            
            // aligns
            int count = -1;
            // The slot index starts at -1, so the first increment lands on 0. With grouping and a
            // common header, slot 0 takes the first group-by column's alignment and the data
            // columns follow from 1. For example, a group on Site plus visible columns A and B
            // gives align[0] from Site, align[1] from A and align[2] from B. GetHeaders pairs
            // align[i] with Captions[i], so this order has to follow the same order as the
            // captions.
            align = new int[Widths.Length];
            if (GroupByArr.Length > 0 && UseCommonHeader)
            {
                count = 0;
                string algn = "left";
                if (ColOptions.ContainsKey(GroupByArr[0]))
                {
                    Dictionary<string, string> opts = ColOptions[GroupByArr[0]];
                    if (opts.ContainsKey("align"))
                        algn = opts["align"] ?? algn;
                }
                align[count] = ConvertAlign(algn);
            }
            foreach (string col in ColOptions.Keys)
            {
                // A column counts if it is visible or exported while hidden. Grouped columns are
                // skipped because their values appear in the group cell.
                if (!VisibleCols.Contains(col) && !ExportHiddenCols.Contains(col))
                    continue;
                if (GroupBy.Contains(col))
                    continue;
                count++;
                string algn = "left";
                if (ColOptions.ContainsKey(col))
                {
                    Dictionary<string, string> opts = ColOptions[col];
                    if (opts.ContainsKey("align"))
                        algn = opts["align"] ?? algn;
                }
                align[count] = ConvertAlign(algn);
            }
            

            // pdf writer
            if (pdfWriter != null)
                return;
            // Everything above runs on every Initialize, but the writer and document setup below
            // happen once. A second call refreshes the mappings and alignments and keeps the
            // document that is already open.
            pdfWriter = PdfWriter.GetInstance(pdf, output);
            // With CloseStream false, closing the document finishes the PDF without closing the
            // caller's stream, so the caller still owns it.
            pdfWriter.CloseStream = false;
            // Registering the renderer as page event makes iText call OnStartPage on each new
            // page, which repeats the header and captions.
            pdfWriter.PageEvent = this;
            // A4 rotated to landscape. SetMargins gives 50-point left and right margins and keeps
            // the current top and bottom ones. Both are set before Open so the first page uses
            // them.
            pdf.SetPageSize(PageSize.A4.Rotate());
            pdf.SetMargins(50, 50, (float)(pdf.TopMargin), pdf.BottomMargin);
            pdf.Open();
            pdf.AddTitle(Title);
            pdf.AddSubject(Title);
        }

        /// <summary>
        /// The base call updates widths and captions first. OnStartPage then writes the header and
        /// the new captions at the current position, without starting a page.
        /// </summary>
        public override void NewSection(string title, IEnumerable<float> widths, IEnumerable<string> captions)
        {

            base.NewSection(title, widths, captions);

            OnStartPage(pdfWriter, pdf);
        }

        /// <summary>
        /// Length is the formatted text length for an IColumnDescriptor, and no length means no
        /// scaling; for anything else it is the ToString length, with null counting as 0. Past the
        /// threshold cellWidth * comparisonFactor, the raw ratio is pulled toward 1 by minFactor.
        /// For example, width 100 with defaults gives a threshold of 20, and 40 characters give
        /// 0.5, then 0.5 + 0.5 * 0.5 = 0.75. With a non-negative width and minFactor 0.5, the
        /// result stays between 0.5 and 1.
        /// </summary>
        public static float GetFontScalingFactor(float cellWidth, object record, float comparisonFactor = 0.2F, float minFactor = 0.5F)
        {
            IColumnDescriptor descriptor = record as IColumnDescriptor;
            int? cnt = descriptor != null ? descriptor.GetFormattedValue()?.Length : (record ?? "").ToString().Length;
            float factor = 1F;
            if (cnt.HasValue && cnt.Value > (cellWidth * comparisonFactor))
            {
                factor = (cellWidth * comparisonFactor) / cnt.Value;
                factor = factor + (1.0F - factor) * minFactor;
            }
            return factor;
        }
        
        /// <summary>
        /// Each record becomes its own one-row PdfPTable. When groupLevel is below the number of
        /// group-by columns, the row is a group row led by a bold cell for that group column,
        /// indented 15 points per level plus 5: level 2 gives 35 points.
        /// </summary>
        public override void RenderRow(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            base.RenderRow(groupLevel, row, isLastRecord);


            PdfPTable tbl = new PdfPTable(Widths) { WidthPercentage = 100 };

            BaseColor grayColor = new BaseColor(241, 242, 241);

            PdfPCell cGrp = null;
            bool hasGrp = false;

            // The cell counter indexes Widths. It starts at -1 in plain rows so the first data
            // column is 0, and at 0 in group rows because slot 0 belongs to the group cell, as in
            // Initialize. The visible counter includes the group cell.
            int cellCount = -1;
            int visCellCount = 0;
            if (GroupByArr.Length > 0 && groupLevel < GroupByArr.Length)
            {
                cellCount = 0;
                visCellCount = 1;
                string k = GroupByArr[groupLevel];
                // The group column's formatter is called directly with no Default fallback, so
                // that column needs a non-null entry in CellFormatters.
                Formatter fmt = (Formatter)CellFormatters[k];
                hasGrp = true;
                cGrp = fmt(row[k], row, this, k);
                cGrp.PaddingLeft = 15 * groupLevel + 5;
                cGrp.Phrase.Font.SetStyle("bold");
                // Row height follows the RedX icon's height scaled like the icons, plus 2 points,
                // so icon cells and text cells get the same minimum height.
                cGrp.MinimumHeight = RedX.Height * scale300dpi + 2;
                if (!UseCommonHeader)
                {
                    // Without a common caption row, the group cell names its column itself, as in
                    // "Site: value".
                    var cptn = new Phrase($"{k}: ", RendererUtil.DefaultFont);
                    cptn.Font.SetStyle("bold");
                    cGrp.Phrase.Insert(0, cptn);
                }
                cGrp.VerticalAlignment = Element.ALIGN_MIDDLE;
            }
            // Columns are laid out in the row dictionary's key order. The "grouplevel" key is
            // skipped, with case ignored.
            foreach (string k in row.Keys)
            {
                if (k.ToLower().Equals("grouplevel"))
                    continue;
                if (!VisibleCols.Contains(k) && !ExportHiddenCols.Contains(k))
                    continue;
                if (GroupBy.Contains(k))
                    continue;
                
                // The cell counter moves before the group visibility check, so the Widths index
                // stays in step even for columns a group row leaves out.
                cellCount++;

                // In a group row, only columns listed in GroupVisibleCols get cells. The others
                // are left for the colspan step after the loop.
                if (hasGrp && !GroupVisibleCols.Contains(k))
                    continue;
                visCellCount++;

                // Each cell waits until the next visible cell arrives before it is added. This
                // leaves the last one pending so it can take the row's remaining width after the
                // loop. The group cell enters the row through this same step.
                if (cGrp != null)
                {
                    // In the new look, every cell of a row whose TableRowCount is even is shaded,
                    // giving alternate row stripes.
                    if(additionalInfo.UseNewLookInEmailAndExports && this.TableRowCount % 2 == 0)
                        cGrp.BackgroundColor = grayColor;
                    tbl.AddCell(cGrp);
                    cGrp = null;
                }

                var val = row[k];
                Formatter fmt = (Formatter)CellFormatters[k];
                
                // Scaling uses this column's width and the raw value before formatting.
                float scaling = GetFontScalingFactor(Widths[cellCount], val); 
                // Null values use the column formatter or Default. DateTime values always use
                // DateTimeValue, whatever formatter the column has. Other values use the column
                // formatter, or Default when there is none.
                if (val == null)
                {
                    if (fmt != null)
                        cGrp = fmt(val, row, this, k);
                    else
                        cGrp = Formatters.Default(val, row, this, k);
                }
                else if (val is DateTime)
                {
                    cGrp = Formatters.DateTimeValue(val, row, this, k, additionalInfo.formatterShortDatetimeValue, additionalInfo.formatterDatetimeValue);
                }
                else if (fmt != null)
                {
                    IColumnDescriptor columnDescriptor = val as IColumnDescriptor;
                    if (columnDescriptor != null)
                    {
                        // The descriptor receives the renderer's row count minus one.
                        columnDescriptor.TableRowCount = this.TableRowCount - 1;
                        if (columnDescriptor.HasOp)
                        {
                            // Only descriptors with HasOp show a value. Datetime-typed ones switch
                            // to the export's datetime format first, and descriptors without HasOp
                            // format an empty string.
                            columnDescriptor.Format = !string.IsNullOrEmpty(columnDescriptor.Type) && columnDescriptor.Type == "datetime" ? additionalInfo.formatterDatetimeValue : columnDescriptor.Format;
                            string strVal = columnDescriptor.GetFormattedValue();
                            cGrp = fmt(strVal, row, this, k);
                        }
                        else
                        {
                            cGrp = fmt(string.Empty, row, this, k);
                        }

                    }
                    else
                    {
                        cGrp = fmt(val, row, this, k);
                    }
                }
                else
                    cGrp = Formatters.Default(val, row, this, k);

                // These settings apply to every data cell, and the scaling multiplies the font
                // size the formatter chose.
                cGrp.MinimumHeight = RedX.Height * scale300dpi + 2;
                cGrp.Phrase.Font.Size *= scaling;
                cGrp.PaddingTop = 2;

                // align
				if (ColOptions[k].ContainsKey("align"))
				{
					// Matches exact lower-case values only, unlike ConvertAlign. Any other value
					// keeps the formatter's alignment. ColOptions is indexed directly here, so it
					// must hold every rendered column name.
					switch (ColOptions[k]["align"])
					{
						case "left":
							cGrp.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
							break;
						case "center":
							cGrp.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
							break;
						case "right":
							cGrp.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
							break;
						default:
							break;
					}
				}

                // Runs after alignment and scaling. ApplyPdfHighlight rebuilds the phrase, so its
                // bold coloured font replaces the font set above.
                if (IsHighlightDisplayCol(k) && !string.IsNullOrEmpty(_highlightCssClass))
				{
                    ApplyPdfHighlight(cGrp, _highlightCssClass);
                }
			}
            // The last pending cell spans its own slot plus every slot the row left empty. For
            // example, with 5 widths and a group row holding the group cell and 2 visible columns,
            // the visible count is 3 and the span is 5 - 3 + 1 = 3. A plain row that fills every
            // width gets no span.
            if (cGrp != null)
            {
                if (visCellCount < Widths.Length && cGrp != null)
                    cGrp.Colspan = Widths.Length - visCellCount + 1;
                if (additionalInfo.UseNewLookInEmailAndExports && this.TableRowCount % 2 == 0)
                    cGrp.BackgroundColor = grayColor;
                tbl.AddCell(cGrp);
            }
            // Because each row is a separate table, a page started while adding it triggers
            // OnStartPage, so the header and captions come before the row.
            pdf.Add(tbl);
        }

        /// <summary>
        /// In the new look the timestamp appears here in 6-point Helvetica, because OnStartPage
        /// leaves it out in that mode. The criteria title and the multi-column criteria text
        /// follow.
        /// </summary>
        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
            if(additionalInfo.UseNewLookInEmailAndExports)
                pdf.Add(new Paragraph(additionalInfo.timestamp.Trim(), new Font(Font.HELVETICA, 6)));

            MultiColumnText mct = RendererUtil.CriteriaToMultiColumnText(dateString, criteria, additionalInfo.UseNewLookInEmailAndExports);
            Paragraph title = new Paragraph("Report Criteria", new Font(Font.HELVETICA, 6, Font.BOLD));

            pdf.Add(title);
            pdf.Add(mct);
        }

        #region IPdfPageEvent Members

        /// <summary>
        /// IPdfPageEvent requires all of these handlers. Only OnStartPage does any work, and the
        /// rest are left empty.
        /// </summary>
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

        public void OnGenericTag(PdfWriter writer, Document document, iTextSharp.text.Rectangle rect, string text)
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

        public void OnStartPage(PdfWriter writer, Document document)
        {
            // add a header
            float third = document.PageSize.Width / 3.0F;
            // The page width is split into thirds: rotated A4 is about 842 points wide, so one
            // third is about 280.7. The logo is drawn at 70%, and if that is wider than a third it
            // shrinks to 95% of a third with the same aspect ratio. For example, 500x100 becomes
            // 350x70 and then about 266.6x53.3.
            float logoScale = 0.70f;

            float logoWidth = PageLogo != null ? PageLogo.Width * logoScale : 0F;
            float logoHeight = PageLogo != null ? PageLogo.Height * logoScale : 0F;

            if (logoWidth > third)
            {
                logoHeight *= third * .95F / logoWidth;
                logoWidth = third * .95F;
            }

            if (PageLogo != null)
                PageLogo.ScaleToFit(logoWidth, logoHeight);

            // The three columns are the logo width, the rest of two thirds, and one third, so they
            // add up to the page width. Without a logo the first column has zero width.
            float descWidth = (2.0F * third) - (logoWidth);

            PdfPCell cell = PageLogo != null ? new PdfPCell(PageLogo) : new PdfPCell(new Phrase(string.Empty, RendererUtil.DefaultFont));
            cell.Border = Rectangle.NO_BORDER;
            cell.PaddingBottom = 5;
            cell.PaddingLeft = 0;
            cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;

            // In the old look the right cell shows the timestamp, with " - Page N" added from page
            // 2, as in "<timestamp> - Page 3". In the new look it is blank on page 1 and reads
            // "Page N" from page 2.
            string suffix = string.Empty;
            if (!additionalInfo.UseNewLookInEmailAndExports)
                suffix = additionalInfo.timestamp;
            if (document.PageNumber > 1)
            {
                if (!additionalInfo.UseNewLookInEmailAndExports)
                    suffix += " - ";
                suffix += "Page " + document.PageNumber.ToString();
            }

            var metaCell = new PdfPCell(new Phrase(Title, RendererUtil.DefaultFont));
            metaCell.Phrase.Font.Size += 5;
            metaCell.Border = Rectangle.NO_BORDER;
            metaCell.PaddingBottom = 5;
            // Left padding of a third minus the logo width pushes the title toward the middle of
            // the page. Without a logo the padding is a full third.
            metaCell.PaddingLeft = (third - logoWidth);
            metaCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            metaCell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
            PdfPCell secondCell = metaCell;

            var thirCellPhrase = new Phrase(suffix, RendererUtil.DefaultFont);
            thirCellPhrase.Font.Size += 1;
            var dtCell = new PdfPCell(thirCellPhrase);
            dtCell.Border = Rectangle.NO_BORDER;
            dtCell.PaddingBottom = 5;
            dtCell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            dtCell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;

            PdfPCell thirdCell = dtCell;


            PdfPTable tbl = new PdfPTable(new float[] { logoWidth, descWidth, third });
            tbl.AddCell(cell);
            tbl.AddCell(secondCell);
            tbl.AddCell(thirdCell);
            tbl.WidthPercentage = 100;

            document.Add(tbl);

            // A non-empty report description is repeated on every page, on its own full-width row
            // below the title.
            if (!string.IsNullOrEmpty(ReportDescription))
            {
                var rptDescPhrase = new Phrase("Report Description: " + ReportDescription, RendererUtil.DefaultFont);
                PdfPCell descCell = new PdfPCell(rptDescPhrase);
                descCell.Border = Rectangle.NO_BORDER;
                descCell.PaddingBottom = 5;
                descCell.PaddingLeft = 0;

                descCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                descCell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;

                tbl = new PdfPTable(new float[] { third + logoWidth });
                rptDescPhrase.Font.Size += 1;
                tbl.AddCell(descCell);
                tbl.WidthPercentage = 100;

                document.Add(tbl);
            }

            // column headers
            PdfPTable headers = GetHeaders();
            // Captions repeat under the header on each page. Before any captions exist, GetHeaders
            // returns null and no caption row is written.
            if (headers != null)
                document.Add(headers);
        }

        /// <summary>
        /// Builds one shaded caption cell per caption, aligned by align[i] and sized to Widths.
        /// This uses a smaller comparisonFactor than data cells, 0.1 instead of 0.2, in
        /// GetFontScalingFactor.
        /// </summary>
        private PdfPTable GetHeaders()
        {
            if (Captions == null)
                return null;
            PdfPTable tbl = new PdfPTable(Widths) { WidthPercentage = 100 };
            for (int i = 0; i < Captions.Length; i++)
            {
                var headerPhrase = new Phrase(Captions[i], RendererUtil.DefaultFont);
                headerPhrase.Font.Size *= GetFontScalingFactor(Widths == null ? 200.0F : Widths[i], Captions[i].Length, 0.1F, 0.5F);
                PdfPCell header = new PdfPCell(headerPhrase) { BackgroundColor = HeaderColor, HorizontalAlignment = align[i] };
                tbl.AddCell(header);
            }
            return tbl;
        }

        /// <summary>
        /// The flag is set before the try, so a failure is traced once and not retried. Each
        /// criterion contributes only its first value, converted to a string and trimmed. If a
        /// criterion is missing, its field keeps its earlier value.
        /// </summary>
        private void EnsureHighlightColumnResolved()
        {
            if (_highlightColumnResolved) return;
            _highlightColumnResolved = true;
            try
            {
                if (additionalInfo?.sr?.criteria != null &&
                    additionalInfo.sr.criteria.TryGetValue("HighlightColumn", out var qci))
                {
                    if (qci?.Values != null && qci.Values.Count > 0)
                        _highlightColumn = Convert.ToString(qci.Values[0])?.Trim();
                }

                if (additionalInfo?.sr?.criteria != null &&
                    additionalInfo.sr.criteria.TryGetValue("HighlightCssClass", out var cqci))
                {
                    if (cqci?.Values != null && cqci.Values.Count > 0)
                        _highlightCssClass = Convert.ToString(cqci.Values[0])?.Trim();
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarnLog($"Failed to resolve HighlightColumn criteria, {e}");
            }
        }

        /// <summary>
        /// Compares the row's column key with the configured column, ignoring case. With no
        /// configured column, nothing is highlighted.
        /// </summary>
        private bool IsHighlightDisplayCol(string displayName)
        {
            EnsureHighlightColumnResolved();
            if (string.IsNullOrEmpty(_highlightColumn)) return false;
            return displayName?.Equals(_highlightColumn, StringComparison.OrdinalIgnoreCase) == true;
        }

        /// <summary>
        /// Sets the background, then replaces the phrase with its plain text in a bold copy of the
        /// first font, coloured fg. Per-chunk styling inside the old phrase is lost, and a cell
        /// without a phrase gets only the background.
        /// </summary>
        private void ApplyPdfHighlight(PdfPCell cell, string cssClass)
        {
            var (bg, fg) = GetHighlightColors(cssClass);

            cell.BackgroundColor = bg;

            if(cell.Phrase != null)
            {
                var baseFont = cell.Phrase.Font ?? new Font(Font.HELVETICA, 10);
                var font = new Font(baseFont) { Color = fg };
                font.SetStyle(Font.BOLD);
                var text = cell.Phrase.Content;
                cell.Phrase = new Phrase(text, font);
            }
        }

        /// <summary>
        /// Only "over-threshold", with case ignored, gets the special colours. Anything else,
        /// including null, gets white on black, so a highlighted cell still turns bold.
        /// </summary>
        private static (BaseColor bg, BaseColor fg) GetHighlightColors(string cssClass)
        {
            if (cssClass?.ToLowerInvariant() == "over-threshold")
            {
                // match the CSS: bg #f8d7da, fg #ff0000
                return (new BaseColor(0xF8, 0xD7, 0xDA), BaseColor.Red);
            }

            // safe fallback
            return (BaseColor.White, BaseColor.Black);
        }


        #endregion

        #region Formatters

        /// <summary>
        /// The signature shared by the column formatters stored in CellFormatters. The renderer
        /// argument gives them access to state such as ImageMappings. DateTimeValue takes extra
        /// format arguments, so RenderRow calls it directly.
        /// </summary>
        internal delegate PdfPCell Formatter(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName);

        internal static class Formatters
        {
            /// <summary>
            /// Null becomes an empty cell, and the two comparison symbols are rewritten as the
            /// two-character forms "&gt;=" and "&lt;=".
            /// </summary>
            public static PdfPCell Default(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase((value ?? "").ToString().Replace("≥", ">=").Replace("≤", "<="), RendererUtil.DefaultFont));
            }

            /// <summary>
            /// Compares the value's ToString text, so an integer 2 and the string "2" give the same
            /// cell. Null, empty and any code not listed fall to "Never Processed".
            /// </summary>
            public static PdfPCell DataCollectionStatus(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                string val = (value ?? "").ToString();
                Phrase p;
                switch (val)
                {
                    case "-1":
                        p = new Phrase("All", RendererUtil.DefaultFont);
                        break;
                    case "0":
                        p = new Phrase("Successful", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Green;
                        break;
                    case "1":
                        p = new Phrase("In Progress", RendererUtil.DefaultFont);
                        break;
                    case "2":
                        p = new Phrase("Failed", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Red;
                        break;
                    case "3":
                        p = new Phrase("Pending", RendererUtil.DefaultFont);
                        break;
                    case "5":
                        p = new Phrase("Stopped", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Red;
                        break;
                    case "1000":
                        p = new Phrase("Successful", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Blue;
                        break;
                    case "1001":
                        p = new Phrase("Archive File Not Found", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Orange;
                        break;
                    default:
                        p = new Phrase("Never Processed", RendererUtil.DefaultFont);
                        break;

                }
                return new PdfPCell(p);
            }

            /// <summary>
            /// Gives exactly the same cell as DataCollectionStatus.
            /// </summary>
            public static PdfPCell DataCollectionStatusNoLink(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return DataCollectionStatus(value, row, r, colName);
            }

            public static PdfPCell ErrorText(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase((value ?? "").ToString(), RendererUtil.DefaultFont)
                {
                    Font =
                    {
                        Color = BaseColor.Red
                    }
                });
            }

            /// <summary>
            /// "1" and "2" get coloured labels. Everything else, including null, shows as "Info".
            /// </summary>
            public static PdfPCell Severity(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                var val = (value ?? "").ToString();
                Phrase p;
                switch (val)
                {
                    case "1":
                        p = new Phrase("Error", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Red;
                        break;
                    case "2":
                        p = new Phrase("Warning", RendererUtil.DefaultFont);
                        p.Font.Color = BaseColor.Orange;
                        break;
                    default:
                        p = new Phrase("Info", RendererUtil.DefaultFont);
                        break;
                }
                return new PdfPCell(p);
            }

            /// <summary>
            /// Lookup order is: the column's mapping, then the exact value, then "$default$", then
            /// text. For example, with mapping {"1": GreenCheck, "$default$": RedX}, the value 0
            /// misses "0" and shows RedX; without "$default$" it would show "no". Null, empty and
            /// unmapped columns fall back to Default.
            /// </summary>
            public static PdfPCell ImageMapping(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                if (!r.ImageMappings.ContainsKey(colName))
                    return Default(value, row, r, colName);
                Dictionary<string, iTextSharp.text.Image> mapping = r.ImageMappings[colName];
                string key = (value ?? "").ToString();
                if (string.IsNullOrEmpty(key))
                    return Default(value, row, r, colName);
                if (!mapping.ContainsKey(key))
                    key = "$default$";
                if (!mapping.ContainsKey(key))
                {
                    string txt = (value ?? "").ToString();
                    if (txt == "1") txt = "yes";
                    else if (txt == "0") txt = "no";
                    return Default(txt, row, r, colName);
                }
                return new PdfPCell(mapping[key]);
            }

            /// <summary>
            /// Follows the same lookup and fallbacks as ImageMapping.
            /// </summary>
            public static PdfPCell ImageMissedBackupMapping(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                if (!r.ImageMappings.ContainsKey(colName))
                    return Default(value, row, r, colName);
                Dictionary<string, iTextSharp.text.Image> mapping = r.ImageMappings[colName];
                string key = (value ?? "").ToString();
                if (string.IsNullOrEmpty(key))
                    return Default(value, row, r, colName);
                if (!mapping.ContainsKey(key))
                    key = "$default$";
                if (!mapping.ContainsKey(key))
                {
                    string txt = (value ?? "").ToString();
                    if (txt == "1") txt = "yes";
                    else if (txt == "0") txt = "no";
                    return Default(txt, row, r, colName);
                }
                return new PdfPCell(mapping[key]);
            }

            /// <summary>
            /// FormatterUtils.DPMRPStatus converts the value first, and the result is then looked
            /// up through ImageMapping.
            /// </summary>
            public static PdfPCell DPMRPStatus(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return ImageMapping(FormatterUtils.DPMRPStatus(value, row, r, colName), row, r, colName);
            }

            /// <summary>
            /// The ByteCount variants differ only in the placeholder text, in the bool flag passed
            /// to FormatterUtils.ByteCount, and in whether null becomes "" before the call.
            /// </summary>
            public static PdfPCell ByteCount(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value, row, r, colName, "Unavailable", true), RendererUtil.DefaultFont));
            }

            public static PdfPCell ByteCountNullBlank(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value, row, r, colName, string.Empty, true), RendererUtil.DefaultFont));
            }

            public static PdfPCell ByteCountUnlimited(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unlimited", true), RendererUtil.DefaultFont));
            }

            public static PdfPCell ByteCountUnavailable(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", true), RendererUtil.DefaultFont));
            }

            public static PdfPCell ByteCountNegativeUnavailable(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", false), RendererUtil.DefaultFont));
            }

            /// <summary>
            /// Passes "Unavailable" as the placeholder for FormatterUtils.MegaByteCount.
            /// </summary>
            public static PdfPCell MegaByteCount(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.MegaByteCount(value, row, r, colName, "Unavailable"), RendererUtil.DefaultFont));
            }

            /// <summary>
            /// Exactly "-1" becomes "unavailable" in lower case. Anything else, null included, is
            /// shown as its text.
            /// </summary>
            public static PdfPCell FileCount(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                string v = (value ?? "").ToString();
                if (v == "-1")
                    v = "unavailable";
                return new PdfPCell(new Phrase(v, RendererUtil.DefaultFont));
            }

            public static PdfPCell Minutes(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.Minutes(value, row, r, colName), RendererUtil.DefaultFont));
            }

            public static PdfPCell DurationNumber(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.DurationNumber(value, row, r, colName), RendererUtil.DefaultFont));
            }

            /// <summary>
            /// Null gives an empty cell, and any other value must be a DateTime because it is cast
            /// directly. Columns that IsBackupDayColumn accepts use the short format, all others
            /// the full one.
            /// </summary>
            public static PdfPCell DateTimeValue(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName, string formatterShortDatetimeValue, string formatterDatetimeValue)
            {
                string v = "";
                if (value != null)
                {
                    if (IsBackupDayColumn(colName))
                    {
                        v = ((DateTime)value).ToString(formatterShortDatetimeValue);
                    }
                    else
                    {
                        v = ((DateTime)value).ToString(formatterDatetimeValue);
                    }
                }
                return new PdfPCell(new Phrase(v, RendererUtil.DefaultFont));
            }

            /// <summary>
            /// The two UnavailableFormat wrappers differ only in the placeholder text they pass.
            /// </summary>
            public static PdfPCell PercentageUnlimitedFormat(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.UnavailableFormat(value, row, r, colName, "Unlimited"), RendererUtil.DefaultFont));
            }

            public static PdfPCell CountUnavailable(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.UnavailableFormat(value, row, r, colName, "Unavailable"), RendererUtil.DefaultFont));
            }

            public static PdfPCell RetentionCount(object value, Dictionary<string, object> row, OldPdfRenderer r, string colName)
            {
                return new PdfPCell(new Phrase(FormatterUtils.RetentionCount(value, row, r, colName), RendererUtil.DefaultFont));
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Goes through Dispose(true), so disposing and CleanUp release the same resources.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path runs CleanUp. Dispose(false) does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                CleanUp();
            }
        }

        /// <summary>
        /// Detaching the page event first means no page event reaches this renderer while the
        /// document closes. Closing finishes the PDF on the stream, and clearing the logo lets a
        /// later LoadLogo load one again.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            if (pdfWriter != null)
            {
                pdfWriter.PageEvent = null;
                if (pdf.IsOpen())
                {
                    pdf.Close();
                }
            }
            _pageLogo = null;
        }

        /// <summary>
        /// Calls Dispose(false), which skips CleanUp, so the document is only closed through
        /// Dispose or CleanUp.
        /// </summary>
        ~OldPdfRenderer()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion
    }
#pragma warning restore 0618
}
