/*
 * Base for every typed source-detail class: shared fields plus a reflection helper that picks the
 * first set property from a list of names.
 */
namespace Cohesity
{
  public class ProtectionSourceData
  {
    public ProtectionSourceDataId Id { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }
    public string Version { get; set; }
    public string HostType { get; set; }
    public ProtectionSourceAgent[] Agents { get; set; }
    /// <summary>
    /// Names are tried in order and missing ones are skipped; the first non-null value ends the
    /// search, and if it is not ProtectionSourceData the cast yields null rather than trying later
    /// names.
    /// </summary>
    public static ProtectionSourceData Get(object obj, string[] propertyNames)
    {
      foreach(var propertyName in propertyNames)
      {
        var property = obj.GetType().GetProperty(propertyName);
        if (property != null)
        {
          var value = property.GetValue(obj);

          if (value != null)
          {
            return value as ProtectionSourceData;
          }
        }
      }

      return null;
    }
  }
}
