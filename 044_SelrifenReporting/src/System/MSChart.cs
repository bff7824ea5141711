/*
 * Holds the fixed 15-color palette that the chart builders use when no color map is given, and the
 * helper that keeps the last '~'-separated part of a column name.
 */
namespace System
{
    #region Referenced DLLs

    using System.Drawing;

    #endregion

    public partial class MSChart
    {
        /// <summary>
        /// Fifteen colors; palette-based charts and single-point line markers take them by index
        /// modulo the array length.
        /// </summary>
        public Color[] customPalette = new Color[]
        {
            ColorTranslator.FromHtml("#418CF0"),
            ColorTranslator.FromHtml("#FCB441"),
            ColorTranslator.FromHtml("#DF3A02"),
            ColorTranslator.FromHtml("#7B68EE"),
            ColorTranslator.FromHtml("#056492"),
            ColorTranslator.FromHtml("#1A3B69"),
            ColorTranslator.FromHtml("#FFE382"),
            ColorTranslator.FromHtml("#129CDD"),
            ColorTranslator.FromHtml("#808000"),
            ColorTranslator.FromHtml("#CA6B4B"),
            ColorTranslator.FromHtml("#005CDB"),
            ColorTranslator.FromHtml("#F3D288"),
            ColorTranslator.FromHtml("#DDA0DD"),
            ColorTranslator.FromHtml("#F1B9A8"),
            ColorTranslator.FromHtml("#E0830A")
        };

        /// <summary>
        /// Split name at '~' and returns last part
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public static string ParseStackName(string colName)
        {
            // Split always yields at least one part, so "a~b~c" gives "c" and a name without '~'
            // comes back whole.
            string[] parts = colName.Split(new char[] { '~' });
            return parts[parts.Length - 1];
        }
    }
}
