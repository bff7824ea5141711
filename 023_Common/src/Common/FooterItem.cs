/*
 * Carries one grid column's footer settings, all as plain string properties.
 */
namespace Common
{
	public class FooterItem
	{
		public string colName { get; set; }
		public string footerOp { get; set; }
		public string footerFormat { get; set; }
		public string footerPrecision { get; set; }
		public string footerGroupId { get; set; }
	}
}
