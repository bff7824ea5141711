namespace Common
{
    /// <summary>
    ///     <para>Defines a single comparison of a report data row.</para>
    /// </summary>
    public class GridFilterRule
    {
        public string field { get; set; }
        public string op { get; set; }
        public string data { get; set; }
    }
}
