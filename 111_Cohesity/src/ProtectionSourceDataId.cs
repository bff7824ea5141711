/*
 * Wraps the single string identifier used as ProtectionSourceData.Id.
 */
namespace Cohesity
{
  public class ProtectionSourceDataId
  {
    public string Uuid { get; set; }
  }
}
