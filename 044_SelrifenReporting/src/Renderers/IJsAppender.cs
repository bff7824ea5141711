/*
 * Appends script content to a supplied StringBuilder, returning a StringBuilder.
 */
using System.Text;

namespace Selrifen.Reporting.Renderers
{
    internal interface IJsAppender
    {
        StringBuilder AppendJs(StringBuilder sb);
    }
}
