using AlvaNix.Common;

namespace AlvaNix.BrData
{
/// <summary>
/// One column of the backup clients report: a fixed column or a zone type column.
/// </summary>
public interface IBrBCColumnItem : IBcKeyedItem, IBcOrdinalItem
{
string GetColumnName();
int GetColumnNum();
TBrBackupClientReportColumn GetColumnType();
string GetSaveName();
bool IsZoneType { get; }
bool IsVisible { get; set; }
}
}
