/*
 * Group has no members, so every field of group JSON is dropped on deserialization.
 */
namespace PowerScaleOneFS.Dto
{
    public class Group
    {

    }
}
