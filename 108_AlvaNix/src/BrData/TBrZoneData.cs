/*
 * Zone list under a zone type or a parent zone. It reports the room left for a zone name as 255
 * minus the parent name length.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public class TBrZoneData : TBrTreeMgmtData, IBrZoneData, IBeZoneNameValidator
{
private const int ZoneFqNameMaxLength = 255;

private int mv_nZoneTypeId;
private string mv_strFQZoneParentName;
private string mv_strZoneParentId;

public TBrZoneData(TBrWritableDataEvent writableChangeEvent, int nZoneTypeId, string strZoneParentId, string strFQZoneParentName) :
base(writableChangeEvent)
{
mv_nZoneTypeId = nZoneTypeId;
mv_strZoneParentId = strZoneParentId;
mv_strFQZoneParentName = strFQZoneParentName;
}

/// <summary>
/// Root zones use the string "NULL" as the parent id and the type name as the parent name.
/// </summary>
public TBrZoneData(TBrWritableDataEvent writableChangeEvent, int nZoneTypeId, string strZoneTypeName)
: this(writableChangeEvent, nZoneTypeId, "NULL", strZoneTypeName)
{}

public int GetNameMaxLength()
{
// Example: parent name "Sites\" has 6 characters, so the result is 249.
return ZoneFqNameMaxLength - mv_strFQZoneParentName.Length;
}
}
}
