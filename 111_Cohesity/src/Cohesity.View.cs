/*
 * A view's name plus the id and name of its view box.
 */
namespace Cohesity
{
    public class View
    {
        public string Name { get;set; }
        public long ViewBoxId { get; set;}
        public string ViewBoxName { get; set; }
    }
}
