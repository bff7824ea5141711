using System;

namespace AlvaNix.BrDbo
{
	/// <summary>
	/// The query of the backup clients report is not in this library: the report is not supported.
	/// </summary>
	public partial class TBrBackupClientsDbo
	{
		public override bool WaitUpdate()
		{
			throw new NotSupportedException("The backup clients report is not supported.");
		}
	}
}
