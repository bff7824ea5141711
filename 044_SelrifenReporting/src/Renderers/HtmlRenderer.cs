using Selrifen.Reporting.Renderers.Icons;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// The HTML renderer of the legacy look. It writes the page as NewHtmlRenderer does; RenderFactory
    /// gives it the legacy style sheet, and the e-mail and AltaVex variants derive from it.
    /// </summary>
    internal class HtmlRenderer : NewHtmlRenderer
    {
        internal HtmlRenderer(ICssAppender cssAppender, IJsAppender jsAppender, IReportIconRepository<string> iconRepo, ICellFormatterFactory<string> formatterFactory)
            : base(cssAppender, jsAppender, iconRepo, formatterFactory)
        {
        }
    }
}
