/*
 * Declares a hash map from report attributes to attribute items. Dirty flags can be checked or
 * cleared for one attribute or for the whole map, and values are read as a typed result or written
 * as object.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrCustomReportAttributeData : IBcHashMap<TBrCustomReportAttribute, TBrCustomReportAttributeItem>
{
    void ClearDirty();
    void ClearDirty(TBrCustomReportAttribute attribute);
    bool IsDirty();
    bool IsDirty(TBrCustomReportAttribute attribute);
    TResult GetAttributeValue<TResult>(TBrCustomReportAttribute attribute);
    void SetAttributeValue(TBrCustomReportAttribute attribute, object value);
}

/// <summary>
/// Each item holds one value as object, readable untyped or typed, with its own dirty flag.
/// </summary>
public interface IBrCustomReportAttributeItem
{
    bool IsDirty { get; }
    void ClearDirty();
    object GetAttributeValue();
    TResult GetAttributeValue<TResult>();
    void SetAttributeValue(object value);
    object Value { get; set; }
}
}
