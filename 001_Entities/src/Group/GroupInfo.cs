/*
 * Holds a group's name and description, with no logic of its own.
 */
namespace Entities.Group
{
    public class GroupInfo
    {
        public string Name { get; set; }

        public string Description
        {
            get;
            set;
        }
    }
}
