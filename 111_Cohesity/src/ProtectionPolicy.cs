/*
 * Plain data holder for a policy's id, name, description and day count.
 */
namespace Cohesity
{
  public class ProtectionPolicy
  {
    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int DaysToKeep { get; set; }
  }
}
