using System.Text;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Web output: appends the embedded script that shows and hides a row's job details.
    /// </summary>
    internal class JsAppender : IJsAppender
    {
        public StringBuilder AppendJs(StringBuilder sb)
        {
            return sb.AppendLine(Resources.EmbeddedHtmlJavascript);
        }
    }
}
