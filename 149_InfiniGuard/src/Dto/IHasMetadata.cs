/*
 * Lets code read or replace response metadata whatever the item type.
 */
namespace InfiniGuard.Dto
{
    public interface IHasMetadata
    {
        ApiMetadata Metadata { get; set; }
    }
}
