/*
 * Data holder with a single tenantId string.
 */
namespace Cohesity
{
  public class Tenant
  {
    public string tenantId{ get; set; }
  }
}
