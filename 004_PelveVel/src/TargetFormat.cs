/*
 * Two target formats without StringValue text; V2Indexing_Default is 0, the default value.
 */
namespace PelveVel {
  public enum TargetFormat {
    V2Indexing_Default = 0,
    Legacy = 1
  }
}
