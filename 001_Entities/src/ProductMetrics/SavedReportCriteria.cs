/*
 * Holds saved report criteria: an id, a hash, the criteria XML in raw and clean forms, and the
 * saved report's name, each mapped by FieldName.
 */
namespace Entities.ProductMetrics {
using Common;

	public class SavedReportCriteria
	{
		[FieldName("criteria_id")]
		public int CriteriaId { get; set; }

        [FieldName("criteria_hash")]
		public string CriteriaHash { get; set; }

		[FieldName("criteria")]
		public string CriteriaXML { get; set; }

		[FieldName("clean_criteria")]
        public string CleanCriteriaXML { get; set; }

		[FieldName("savedreport_name")]
        public string SavedReportName { get; set; }
	}
}
