/*
 * PDF renderer over RendererBase of PdfPCell, passing a new PdfFormatterFactory to its base.
 */
using Selrifen.Reporting.Renderers.Icons;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Selrifen.Reporting.Renderers
{
    internal partial class PdfRenderer : RendererBase<PdfPCell>, IPdfPageEvent
    {
		public PdfRenderer(IReportIconRepository<Image> formatterFactory) : base(new PdfFormatterFactory()) { }
    }
}
