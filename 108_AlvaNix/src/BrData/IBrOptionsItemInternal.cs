/*
 * Adds a settable item index to the option builder interface; being internal, only this assembly
 * sees it.
 */
namespace AlvaNix.BrData
{
internal interface IBrOptionsItemInternal : IBrOptionsItemNew
{
int ItemIndex { get; set; }
}
}
