/*
 * Plain data holder for a job's id, name, description, policy id and environment text.
 */
namespace Cohesity
{
  public class ProtectionJob
  {
    public long Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string PolicyId { get; set; }
    public string Environment { get; set; }
  }
}
