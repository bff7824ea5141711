/*
 * One node of a source tree: the source itself plus child and application node lists, each of this
 * same type.
 */
using System.Collections.Generic;

namespace Cohesity
{
  public class ProtectionSourceObjectNode
  {
    public ProtectionSourceObject protectionSource { get; set; }
    public List<ProtectionSourceObjectNode> Nodes { get; set; }
    public List<ProtectionSourceObjectNode> ApplicationNodes { get; set; }
  }
}
