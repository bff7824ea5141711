using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
	public partial class TBrBackupClientsDbo : TBrSqlDbo
	{
    }
}
