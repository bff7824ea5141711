/*
 * Extends an option item with setters that fix its value kind. Each one returns the item, so the
 * calls can be chained.
 */
namespace AlvaNix.BrData
{
public interface IBrOptionsItemNew : IBrOptionsItem
{
IBrOptionsItemNew SetBooleanOnly();
IBrOptionsItemNew SetDateTimeOnly();
IBrOptionsItemNew SetEncrypted();
IBrOptionsItemNew SetIntegerOnly(int minVal, int maxVal);
IBrOptionsItemNew SetMenuOnly<TEnum>(params TEnum[] values);
IBrOptionsItemNew SetStringOnly();
IBrOptionsItemNew SetTagged(bool bTagged);
}
}
