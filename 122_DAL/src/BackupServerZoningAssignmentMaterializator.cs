/*
 * Turns one reader record into a BackupServerZoningAssignment, leaving all column mapping to
 * ReadObject.
 */
namespace DAL
{
	using Entities;

	public class BackupServerZoningAssignmentMaterializator : MaterializatorBase<BackupServerZoningAssignment>
	{
		protected override BackupServerZoningAssignment ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<BackupServerZoningAssignment>();
		}
	}
}
