/*
 * Appends styles to a given StringBuilder and checks status-to-icon name mappings.
 */
using System.Text;

namespace Selrifen.Reporting.Renderers
{
    internal interface ICssAppender
    {
        bool HasIconNameMapping(string status);
        string MissingStatus { get; }
        string PageLogo { get; }
        StringBuilder AppendCss(StringBuilder sb);
    }
}
