/*
 * Holds a start and end both as DateTime and as long; nothing here keeps the two forms in
 * agreement.
 */
using System;

namespace Cohesity
{
  public class JobRequestParams
  {
    public DateTime StartDatetime { get; set; }
    public DateTime EndDateTime { get; set; }
    public long StartTimeUsecs { get; set; }
    public long EndTimeUsecs { get; set; }
  }
}
