/*
 * Covariant delegate producing T1 from a cell value, its row, renderer and column name.
 */
using System.Collections.Generic;

namespace Selrifen.Reporting.Renderers
{
    internal delegate T1 Formatter<out T1>(object value, Dictionary<string, object> row, IRenderer renderer, string colName);
}
