/*
 * Declares a column array of type IBcArrayData that can be set and read back.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrBackupClientsData
{
void SetColumnArray(IBcArrayData arrayColumns);
IBcArrayData Columns { get; }
}
}
