/*
 * Empty ProtectionSourceData subtype, held as a separately typed ProtectionSourceObject property.
 */
namespace Cohesity
{
  public class AcropolisProtectionSource : ProtectionSourceData
  {

  }
}
