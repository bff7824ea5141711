// Stand-in for System.Web.DataVisualization's Chart control: holds areas, series, legends and titles
// and draws them with System.Drawing into a bitmap (SaveImage), or into an <img> tag with the picture
// inlined (Render). Pie, column, stacked column and line charts are drawn flat; 3D settings are kept
// but drawn as 2D.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : DataBoundControl
    {
        private static readonly Color[] BrightPastel =
        {
            ColorTranslator.FromHtml("#418CF0"), ColorTranslator.FromHtml("#FCB441"), ColorTranslator.FromHtml("#E0400A"),
            ColorTranslator.FromHtml("#056492"), ColorTranslator.FromHtml("#BFBFBF"), ColorTranslator.FromHtml("#1A3B69"),
            ColorTranslator.FromHtml("#FFE382"), ColorTranslator.FromHtml("#129CDD"), ColorTranslator.FromHtml("#CA6B4B"),
            ColorTranslator.FromHtml("#005CDB"), ColorTranslator.FromHtml("#F3D288"), ColorTranslator.FromHtml("#506381"),
            ColorTranslator.FromHtml("#F1B9A8"), ColorTranslator.FromHtml("#E0830A"), ColorTranslator.FromHtml("#7893BE")
        };

        public Chart()
        {
            Width = 300;
            Height = 300;
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; } = TextAntiAliasingQuality.High;
        public RenderType RenderType { get; set; } = RenderType.ImageTag;
        public ChartImageAlignmentStyle BackImageAlignment { get; set; }
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;
        public Color[] PaletteCustomColors { get; set; } = new Color[0];

        private Color[] PaletteColors
        {
            get { return Palette == ChartColorPalette.None && PaletteCustomColors != null && PaletteCustomColors.Length > 0 ? PaletteCustomColors : BrightPastel; }
        }

        /// <summary>
        /// Gives each series that has no colour of its own the next palette colour (each point, for a
        /// pie); colours already set are kept.
        /// </summary>
        public void ApplyPaletteColors()
        {
            var palette = PaletteColors;
            for (int i = 0; i < Series.Count; i++)
            {
                var s = Series[i];
                if (IsPie(s))
                {
                    for (int p = 0; p < s.Points.Count; p++)
                        if (s.Points[p].Color.IsEmpty) s.Points[p].Color = palette[p % palette.Length];
                }
                else if (s.Color.IsEmpty)
                {
                    s.Color = palette[i % palette.Length];
                }
            }
        }

        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (var bitmap = DrawBitmap())
                bitmap.Save(imageStream, ToImageFormat(format));
        }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (var file = File.Create(imageFileName))
                SaveImage(file, format);
        }

        /// <summary>Writes an img tag carrying the picture as a PNG data URI.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            string data;
            using (var ms = new MemoryStream())
            {
                SaveImage(ms, ChartImageFormat.Png);
                data = Convert.ToBase64String(ms.ToArray());
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, "data:image/png;base64," + data);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, PixelWidth.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Height, PixelHeight.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        private int PixelWidth { get { return Math.Max(1, Width.IsEmpty ? 300 : (int)Width.Value); } }
        private int PixelHeight { get { return Math.Max(1, Height.IsEmpty ? 300 : (int)Height.Value); } }

        private float BaseFontSize
        {
            get { return Font.Size.IsEmpty || Font.Size.Unit.Value <= 0 ? 8f : (float)Font.Size.Unit.Value; }
        }

        private static ImageFormat ToImageFormat(ChartImageFormat format)
        {
            switch (format)
            {
                case ChartImageFormat.Jpeg: return ImageFormat.Jpeg;
                case ChartImageFormat.Bmp: return ImageFormat.Bmp;
                case ChartImageFormat.Tiff: return ImageFormat.Tiff;
                case ChartImageFormat.Gif: return ImageFormat.Gif;
                default: return ImageFormat.Png;
            }
        }

        private static bool IsPie(Series s)
        {
            return s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut;
        }

        private static bool IsStacked(Series s)
        {
            return s.ChartType == SeriesChartType.StackedColumn || s.ChartType == SeriesChartType.StackedColumn100
                || s.ChartType == SeriesChartType.StackedBar || s.ChartType == SeriesChartType.StackedArea;
        }

        private static bool IsColumn(Series s)
        {
            return s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar
                || s.ChartType == SeriesChartType.RangeColumn || IsStacked(s);
        }

        private Font MakeFont(float size, FontStyle style = FontStyle.Regular)
        {
            return new Font(FontFamily.GenericSansSerif, Math.Max(1f, size), style, GraphicsUnit.Point);
        }

        private Bitmap DrawBitmap()
        {
            int width = PixelWidth, height = PixelHeight;
            var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Pixel;
                if ((AntiAliasing & AntiAliasingStyles.Graphics) != 0) g.SmoothingMode = SmoothingMode.AntiAlias;
                if ((AntiAliasing & AntiAliasingStyles.Text) != 0) g.TextRenderingHint = Drawing.Text.TextRenderingHint.AntiAlias;

                float pad = Math.Max(2f, Math.Min(width, height) * 0.02f);
                var rest = new RectangleF(pad, pad, width - 2 * pad, height - 2 * pad);

                foreach (var title in Titles)
                    rest = DrawTitle(g, title, rest);

                foreach (var legend in Legends.Where(l => l.Enabled))
                    rest = DrawLegend(g, legend, rest);

                DrawAreas(g, rest);
            }
            return bitmap;
        }

        private RectangleF DrawTitle(Graphics g, Title title, RectangleF rest)
        {
            var font = title.Font ?? MakeFont(BaseFontSize * 1.3f, FontStyle.Bold);
            var size = g.MeasureString(title.Text ?? "", font, (int)rest.Width);
            using (var brush = new SolidBrush(title.ForeColor.IsEmpty ? Color.Black : title.ForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
                g.DrawString(title.Text ?? "", font, brush, new RectangleF(rest.X, rest.Y, rest.Width, size.Height), format);
            return new RectangleF(rest.X, rest.Y + size.Height + 4, rest.Width, Math.Max(0, rest.Height - size.Height - 4));
        }

        private List<KeyValuePair<string, Color>> LegendEntries()
        {
            var entries = new List<KeyValuePair<string, Color>>();
            var palette = PaletteColors;
            for (int i = 0; i < Series.Count; i++)
            {
                var s = Series[i];
                if (IsPie(s))
                {
                    double total = s.Points.Where(p => !p.IsEmpty).Sum(p => Math.Abs(p.YValues[0]));
                    for (int p = 0; p < s.Points.Count; p++)
                    {
                        var point = s.Points[p];
                        var text = string.IsNullOrEmpty(s.LegendText) ? XLabel(point, null) : ExpandKeywords(s.LegendText, s, point, total);
                        entries.Add(new KeyValuePair<string, Color>(text, point.Color.IsEmpty ? palette[p % palette.Length] : point.Color));
                    }
                }
                else
                {
                    var text = string.IsNullOrEmpty(s.LegendText) ? s.Name : ExpandKeywords(s.LegendText, s, null, 0);
                    entries.Add(new KeyValuePair<string, Color>(text, SeriesColor(s, i)));
                }
            }
            return entries;
        }

        private static string ExpandKeywords(string text, Series s, DataPoint point, double total)
        {
            text = text.Replace("#SERIESNAME", s.Name).Replace("#SER", s.Name);
            if (point != null)
            {
                text = text.Replace("#VALX", XLabel(point, null))
                           .Replace("#VALY", point.YValues[0].ToString(CultureInfo.CurrentCulture))
                           .Replace("#VAL", point.YValues[0].ToString(CultureInfo.CurrentCulture))
                           .Replace("#PERCENT", total > 0 ? (point.YValues[0] / total).ToString("P0", CultureInfo.CurrentCulture) : "");
            }
            return text;
        }

        private Color SeriesColor(Series s, int index)
        {
            if (!s.Color.IsEmpty && s.Color.A > 0) return s.Color;
            if (!s.BorderColor.IsEmpty) return s.BorderColor;
            var palette = PaletteColors;
            return palette[index % palette.Length];
        }

        /// <summary>Legends are laid out in rows across the bottom (or top) of the chart.</summary>
        private RectangleF DrawLegend(Graphics g, Legend legend, RectangleF rest)
        {
            var entries = LegendEntries();
            if (entries.Count == 0) return rest;
            var font = legend.Font ?? MakeFont(BaseFontSize);
            float box = g.MeasureString("Xg", font).Height;
            var items = entries.Select(e => new { e.Key, e.Value, W = box * 1.5f + g.MeasureString(e.Key, font).Width + box }).ToList();

            var rows = new List<List<int>>();
            float x = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (rows.Count == 0 || (x + items[i].W > rest.Width && rows[rows.Count - 1].Count > 0))
                {
                    rows.Add(new List<int>());
                    x = 0;
                }
                rows[rows.Count - 1].Add(i);
                x += items[i].W;
            }

            float maxHeight = rest.Height * Math.Max(10f, Math.Min(100f, legend.MaximumAutoSize)) / 100f;
            int rowCount = Math.Max(1, Math.Min(rows.Count, (int)(maxHeight / (box + 2))));
            float legendHeight = rowCount * (box + 2);
            bool top = legend.Docking == Docking.Top;
            float y = top ? rest.Y : rest.Bottom - legendHeight;

            for (int r = 0; r < rowCount; r++)
            {
                float rowWidth = rows[r].Sum(i => items[i].W);
                float start = legend.Alignment == StringAlignment.Center ? rest.X + (rest.Width - rowWidth) / 2
                    : legend.Alignment == StringAlignment.Far ? rest.Right - rowWidth : rest.X;
                foreach (int i in rows[r])
                {
                    using (var brush = new SolidBrush(items[i].Value))
                        g.FillRectangle(brush, start, y + 2, box, box - 4);
                    g.DrawRectangle(Pens.Gray, start, y + 2, box, box - 4);
                    g.DrawString(items[i].Key, font, Brushes.Black, start + box * 1.5f, y);
                    start += items[i].W;
                }
                y += box + 2;
            }

            return top
                ? new RectangleF(rest.X, rest.Y + legendHeight + 4, rest.Width, Math.Max(0, rest.Height - legendHeight - 4))
                : new RectangleF(rest.X, rest.Y, rest.Width, Math.Max(0, rest.Height - legendHeight - 4));
        }

        private void DrawAreas(Graphics g, RectangleF rest)
        {
            if (ChartAreas.Count == 0) return;
            var autoAreas = ChartAreas.Where(a => a.Position.Auto).ToList();
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                var area = ChartAreas[i];
                RectangleF rect;
                if (area.Position.Auto)
                {
                    int k = autoAreas.IndexOf(area);
                    float h = rest.Height / autoAreas.Count;
                    rect = new RectangleF(rest.X, rest.Y + k * h, rest.Width, h);
                }
                else
                {
                    rect = new RectangleF(rest.X + rest.Width * area.Position.X / 100f, rest.Y + rest.Height * area.Position.Y / 100f,
                        rest.Width * area.Position.Width / 100f, rest.Height * area.Position.Height / 100f);
                }

                var series = Series.Where(s => s.ChartArea == area.Name || (string.IsNullOrEmpty(s.ChartArea) && i == 0)).ToList();
                var pie = series.FirstOrDefault(IsPie);
                if (pie != null) DrawPie(g, pie, rect);
                else DrawXY(g, area, series, rect);
            }
        }

        private void DrawPie(Graphics g, Series s, RectangleF rect)
        {
            var points = s.Points.Where(p => !p.IsEmpty && p.YValues[0] > 0).ToList();
            double total = points.Sum(p => p.YValues[0]);
            float d = Math.Min(rect.Width, rect.Height) * 0.9f;
            var pieRect = new RectangleF(rect.X + (rect.Width - d) / 2, rect.Y + (rect.Height - d) / 2, d, d);
            if (total <= 0 || d <= 0) return;

            var palette = PaletteColors;
            var font = s.Font ?? MakeFont(BaseFontSize);
            bool labels = s["PieLabelStyle"] != "Disabled";
            float angle = 0;
            for (int i = 0; i < points.Count; i++)
            {
                float sweep = (float)(points[i].YValues[0] / total * 360.0);
                var color = points[i].Color.IsEmpty ? palette[s.Points.IndexOf(points[i]) % palette.Length] : points[i].Color;
                using (var brush = new SolidBrush(color))
                    g.FillPie(brush, pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, angle, Math.Max(sweep, 0.01f));
                g.DrawPie(Pens.White, pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, angle, Math.Max(sweep, 0.01f));
                if (labels)
                {
                    double mid = (angle + sweep / 2) * Math.PI / 180;
                    var text = XLabel(points[i], null);
                    var size = g.MeasureString(text, font);
                    float cx = pieRect.X + d / 2 + (float)Math.Cos(mid) * d / 3 - size.Width / 2;
                    float cy = pieRect.Y + d / 2 + (float)Math.Sin(mid) * d / 3 - size.Height / 2;
                    g.DrawString(text, font, Brushes.Black, cx, cy);
                }
                angle += sweep;
            }
        }

        /// <summary>X values are drawn as categories in the order of their values (text in order of appearance).</summary>
        private void DrawXY(Graphics g, ChartArea area, List<Series> series, RectangleF rect)
        {
            var categories = new List<double>();
            var labels = new Dictionary<double, DataPoint>();
            foreach (var point in series.SelectMany(s => s.Points))
            {
                if (!labels.ContainsKey(point.XValue))
                {
                    labels[point.XValue] = point;
                    categories.Add(point.XValue);
                }
            }
            categories.Sort();
            var index = new Dictionary<double, int>();
            for (int i = 0; i < categories.Count; i++) index[categories[i]] = i;

            // Y range: stacked series add up per category, the others count on their own.
            double min = 0, max = 0;
            var stackedUp = new double[categories.Count];
            var stackedDown = new double[categories.Count];
            foreach (var s in series)
            {
                foreach (var p in s.Points.Where(p => !p.IsEmpty))
                {
                    double y = p.YValues[0];
                    if (IsStacked(s))
                    {
                        int c = index[p.XValue];
                        if (y >= 0) { stackedUp[c] += y; max = Math.Max(max, stackedUp[c]); }
                        else { stackedDown[c] += y; min = Math.Min(min, stackedDown[c]); }
                    }
                    else
                    {
                        max = Math.Max(max, y);
                        min = Math.Min(min, y);
                    }
                }
            }
            if (!double.IsNaN(area.AxisY.Maximum)) max = area.AxisY.Maximum;
            if (!double.IsNaN(area.AxisY.Minimum)) min = area.AxisY.Minimum;
            if (max <= min) max = min + 1;
            double step = area.AxisY.Interval > 0 ? area.AxisY.Interval : NiceStep((max - min) / 5);
            if (double.IsNaN(area.AxisY.Maximum)) max = Math.Ceiling(max / step) * step;

            var yFont = area.AxisY.LabelStyle.Font ?? MakeFont(BaseFontSize);
            var xFont = area.AxisX.LabelStyle.Font ?? MakeFont(BaseFontSize);
            var titleFont = area.AxisY.TitleFont ?? MakeFont(BaseFontSize);

            var yLabels = new List<KeyValuePair<double, string>>();
            for (double v = min; v <= max + step / 1000 && yLabels.Count < 200; v += step)
                yLabels.Add(new KeyValuePair<double, string>(v, FormatValue(v, area.AxisY.LabelStyle.Format)));
            float yLabelWidth = yLabels.Count == 0 ? 0 : yLabels.Max(l => g.MeasureString(l.Value, yFont).Width);
            float yTitleWidth = string.IsNullOrEmpty(area.AxisY.Title) ? 0 : g.MeasureString("Xg", titleFont).Height + 2;

            var xTexts = categories.Select(c => XLabel(labels[c], area.AxisX.LabelStyle.Format)).ToList();
            double radians = Math.Abs(area.AxisX.LabelStyle.Angle) * Math.PI / 180;
            float xTextHeight = g.MeasureString("Xg", xFont).Height;
            float xLabelHeight = xTexts.Count == 0 ? 0 : xTexts.Max(t =>
            {
                var size = g.MeasureString(t, xFont);
                return (float)(size.Width * Math.Sin(radians) + size.Height * Math.Cos(radians));
            });
            xLabelHeight = Math.Min(xLabelHeight, rect.Height * 0.4f);
            float xTitleHeight = string.IsNullOrEmpty(area.AxisX.Title) ? 0 : g.MeasureString("Xg", area.AxisX.TitleFont ?? titleFont).Height + 2;

            var plot = new RectangleF(rect.X + yTitleWidth + yLabelWidth + 6, rect.Y + xTextHeight / 2,
                0, 0);
            plot.Width = Math.Max(1, rect.Right - plot.X - 10);
            plot.Height = Math.Max(1, rect.Bottom - plot.Y - xLabelHeight - xTitleHeight - 6);

            Func<double, float> yPos = v => plot.Bottom - (float)((v - min) / (max - min)) * plot.Height;

            // grid and Y labels
            using (var gridPen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                foreach (var label in yLabels)
                {
                    float y = yPos(label.Key);
                    g.DrawLine(gridPen, plot.Left, y, plot.Right, y);
                    var size = g.MeasureString(label.Value, yFont);
                    g.DrawString(label.Value, yFont, Brushes.Black, plot.Left - size.Width - 4, y - size.Height / 2);
                }
            }
            if (yTitleWidth > 0)
            {
                var state = g.Save();
                g.TranslateTransform(rect.X, plot.Top + plot.Height / 2);
                g.RotateTransform(-90);
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                    g.DrawString(area.AxisY.Title, titleFont, Brushes.Black, 0, 0, format);
                g.Restore(state);
            }

            int n = Math.Max(1, categories.Count);
            float cw = plot.Width / n;

            // X labels, thinned out when they would overlap
            float labelSpan = radians > 0.01 ? xTextHeight * 1.2f : (xTexts.Count == 0 ? 1 : xTexts.Max(t => g.MeasureString(t, xFont).Width) + 4);
            int every = Math.Max(1, (int)Math.Ceiling(labelSpan / Math.Max(1f, cw)));
            for (int i = 0; i < xTexts.Count; i += every)
            {
                float cx = plot.Left + cw * (i + 0.5f);
                var size = g.MeasureString(xTexts[i], xFont);
                var state = g.Save();
                g.TranslateTransform(cx, plot.Bottom + 3);
                if (radians > 0.01)
                {
                    g.RotateTransform(area.AxisX.LabelStyle.Angle);
                    g.DrawString(xTexts[i], xFont, Brushes.Black, area.AxisX.LabelStyle.Angle < 0 ? -size.Width : 0, 0);
                }
                else
                {
                    g.DrawString(xTexts[i], xFont, Brushes.Black, -size.Width / 2, 0);
                }
                g.Restore(state);
            }
            if (xTitleHeight > 0)
            {
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                    g.DrawString(area.AxisX.Title, area.AxisX.TitleFont ?? titleFont, Brushes.Black,
                        new RectangleF(plot.Left, rect.Bottom - xTitleHeight, plot.Width, xTitleHeight), format);
            }

            // columns: stacked series share one slot, each plain column series has its own
            var columnSeries = series.Where(IsColumn).ToList();
            var slots = new List<object>();
            foreach (var s in columnSeries)
            {
                if (IsStacked(s)) { if (!slots.Contains("stack")) slots.Add("stack"); }
                else slots.Add(s);
            }
            float groupWidth = cw * 0.8f;
            float slotWidth = slots.Count == 0 ? 0 : groupWidth / slots.Count;
            var up = new double[n];
            var down = new double[n];
            foreach (var s in columnSeries)
            {
                int slot = IsStacked(s) ? slots.IndexOf("stack") : slots.IndexOf(s);
                var color = SeriesColor(s, Series.IndexOf(s));
                foreach (var p in s.Points.Where(p => !p.IsEmpty))
                {
                    int c = index[p.XValue];
                    double y = p.YValues[0];
                    double from = 0, to = y;
                    if (IsStacked(s))
                    {
                        if (y >= 0) { from = up[c]; up[c] += y; to = up[c]; }
                        else { from = down[c]; down[c] += y; to = down[c]; }
                    }
                    float x = plot.Left + cw * c + (cw - groupWidth) / 2 + slot * slotWidth;
                    float top = yPos(Math.Min(Math.Max(Math.Max(from, to), min), max));
                    float bottom = yPos(Math.Max(Math.Min(Math.Min(from, to), max), min));
                    var barColor = p.Color.IsEmpty ? color : p.Color;
                    if (barColor.A > 0)
                        using (var brush = new SolidBrush(barColor))
                            g.FillRectangle(brush, x, top, Math.Max(1, slotWidth), Math.Max(0, bottom - top));
                    if (s.IsValueShownAsLabel)
                    {
                        var text = FormatValue(y, s.LabelFormat);
                        var font = s.Font ?? MakeFont(BaseFontSize);
                        var size = g.MeasureString(text, font);
                        float lx = x + slotWidth / 2 - size.Width / 2, ly = top - size.Height - 1;
                        if (!s.LabelBackColor.IsEmpty)
                            using (var back = new SolidBrush(s.LabelBackColor))
                                g.FillRectangle(back, lx, ly, size.Width, size.Height);
                        g.DrawString(text, font, Brushes.Black, lx, ly);
                    }
                }
            }

            // lines and points
            foreach (var s in series.Where(s => !IsColumn(s)))
            {
                var color = SeriesColor(s, Series.IndexOf(s));
                var pts = s.Points.Where(p => !p.IsEmpty)
                    .Select(p => new { P = p, Pos = new PointF(plot.Left + cw * (index[p.XValue] + 0.5f), yPos(Math.Min(Math.Max(p.YValues[0], min), max))) })
                    .OrderBy(x => x.Pos.X).ToList();
                if (pts.Count > 1 && s.ChartType != SeriesChartType.Point && s.ChartType != SeriesChartType.FastPoint)
                {
                    using (var pen = new Pen(s.BorderColor.IsEmpty ? color : s.BorderColor, Math.Max(1, s.BorderWidth)) { LineJoin = LineJoin.Round })
                        g.DrawLines(pen, pts.Select(x => x.Pos).ToArray());
                }
                foreach (var x in pts)
                {
                    var style = x.P.MarkerStyle != MarkerStyle.None ? x.P.MarkerStyle : s.MarkerStyle;
                    if (style == MarkerStyle.None && !(pts.Count == 1 || s.ChartType == SeriesChartType.Point)) continue;
                    int size = x.P.MarkerStyle != MarkerStyle.None ? x.P.MarkerSize : Math.Max(5, s.MarkerSize);
                    var markerColor = !x.P.MarkerColor.IsEmpty ? x.P.MarkerColor : color;
                    using (var brush = new SolidBrush(markerColor))
                        g.FillEllipse(brush, x.Pos.X - size / 2f, x.Pos.Y - size / 2f, size, size);
                }
            }

            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, yPos(Math.Max(min, Math.Min(0, max))), plot.Right, yPos(Math.Max(min, Math.Min(0, max))));
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw)) return 1;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / magnitude;
            double nice = f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10;
            return nice * magnitude;
        }

        /// <summary>
        /// A format with braces names the .NET format inside them, e.g. "{F2} MB" gives "3.50 MB";
        /// one without braces is a plain .NET format string.
        /// </summary>
        internal static string FormatValue(object value, string format)
        {
            if (string.IsNullOrEmpty(format)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            try
            {
                if (format.Contains("{"))
                {
                    var composite = format.Contains("{0") ? format : format.Replace("{", "{0:");
                    return string.Format(CultureInfo.CurrentCulture, composite, value);
                }
                return value is IFormattable f ? f.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return value is double d ? d.ToString("0.##", CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        private static string XLabel(DataPoint point, string format)
        {
            if (!string.IsNullOrEmpty(point.AxisLabel)) return point.AxisLabel;
            if (point.XObject is DateTime dt) return FormatValue(dt, string.IsNullOrEmpty(format) ? "d" : format);
            return FormatValue(point.XValue, format);
        }
    }
}
