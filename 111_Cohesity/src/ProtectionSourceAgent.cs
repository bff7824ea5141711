/*
 * Plain data holder for an agent's id, name, version and host type.
 */
namespace Cohesity
{
  public class ProtectionSourceAgent
  {
    public long Id { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public string HostType { get; set; }
  }
}
