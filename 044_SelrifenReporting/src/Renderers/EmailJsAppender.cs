/*
 * Adds no script to email reports; AppendJs returns the builder unchanged.
 */
using System.Text;

namespace Selrifen.Reporting.Renderers
{
    internal class EmailJsAppender : IJsAppender
    {
        public StringBuilder AppendJs(StringBuilder sb)
        {
            return sb;
        }
    }
}
