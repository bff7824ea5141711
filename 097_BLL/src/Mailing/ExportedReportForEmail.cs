/*
 * Holds one exported file's type, name and stream, plus its row count, stored or computed by a
 * delegate.
 */
using System.IO;

namespace BLL.Mailing
{
    public class ExportedReportForEmail
    {
        public string FileType { get; set; }
        public string FileName { get; set; }
        public Stream FileStream { get; set; }
        
        public System.Func<int> GetTotalRows;
        public int TotalRows { get; set; }
    }
}
