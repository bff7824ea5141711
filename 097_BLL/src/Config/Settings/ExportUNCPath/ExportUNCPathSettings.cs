/*
 * Plain data for the UNC export share; when produced by Read, Password holds a mask string rather
 * than the stored password.
 */
namespace BLL.Config.Settings.ExportUNCPath
{
    public class ExportUNCPathSettings
    {
        public string ExportPath { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsExportPruneEnabled { get; set; }
        public int ExportPruneDays { get; set; } 
    }
}
