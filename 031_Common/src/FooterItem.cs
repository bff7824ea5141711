namespace Common
{
    /// <summary>
    ///   <para>Instructs the stats grid on which aggregate functions to perform on each grid column.</para>
    /// </summary>
    public class FooterItem
    {
        public string colName { get; set; }

        public string footerOp { get; set; }

        public string footerFormat { get; set; }

        public string footerPrecision { get; set; }

        public string footerGroupId { get; set; }
    }

    /// <summary>
    ///   <para>Stores a single column's parameters for performing an aggregate function on that column's values.</para>
    /// </summary>
    public class ColumnProperties
    {
        public bool IsAggregatedField { get; set; }

        public string AggregateFunctionName { get; set; }
    }
}
