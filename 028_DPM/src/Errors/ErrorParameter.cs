/*
 * Carries context text for an error report; every property starts as an empty string, so readers
 * get empty text rather than null.
 */
namespace DPM.Errors
{
    public class ErrorParameter
    {
        public string ServerName { get; set; } = string.Empty;
        public string DatasourceType { get; } = string.Empty;
        public string DatasourceName { get; set; } = string.Empty;
        public string Library { get; set; } = string.Empty;
        public string LibraryType { get; set; } = string.Empty;

        public string MediaLabel { get; set; } = string.Empty;
    }
}
