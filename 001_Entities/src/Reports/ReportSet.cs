namespace Entities.Reports {
using Common;

	/// <summary>
	/// Row of a named report set, keyed by reportset_id; the FieldName attributes must match the
	/// column names.
	/// </summary>
	public class ReportSet
	{	
		[FieldName("reportset_id")]
		public int ID { get; set; }

		[FieldName("reportsetname")]
		public string Name { get; set; }

		[FieldName("reportsettag")]
		public string Tag { get; set; }

		[FieldName("reportsetdesc")]
		public string Description { get; set; }
	}
}
