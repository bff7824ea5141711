/*
 * Disposable lookup returning a Formatter for each column name, plus a default iTextSharp font.
 */
using iTextSharp.text;

namespace Selrifen.Reporting.Renderers
{
    internal interface ICellFormatterFactory<out T> : System.IDisposable
    {
        Formatter<T> this[string colName] { get; }
        iTextSharp.text.Font DefaultFont { get; }
    }
}
