namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// Reads and writes the properties the schema gives as a date ("yyyy-MM-dd").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class DateFormatConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public DateFormatConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
