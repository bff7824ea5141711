/*
 * Holds a start and an end time value, both stored as long integers.
 */
namespace Cohesity
{
  public class GroupRunStats
  {
    public long StartTimeUsecs { get; set; }
    public long EndTimeUsecs { get; set; }
  }
}
