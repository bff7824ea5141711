/*
 * Groups the parameters of a tooltip data request. These are the window, master, detail and cache
 * GUIDs, instance IDs, the selection, master sort and filter settings, grouping, the parent row's
 * values and paging.
 */
using System;
using TormeVan.Base;
using TormeVan.CommonUI;
using Common;
using System.Collections.Generic;

namespace TormeVan.DTO
{
  public class GetTooltipDataRequest
  {
    public Guid WindowGuid { get; set; }
    public Guid MasterGuid { get; set; }
    public Guid CacheGuid { get; set; }
    public Guid DetailGuid { get; set; }

    public string MasterInstanceId { get; set; }
    public string DetailInstanceId { get; set; }

    public string Selection { get; set; }

    public string Mastersidx { get; set; }
    public string Mastersord { get; set; }

    public string DrilldownCol { get; set; }

    public GridFilterWebUi Masterfilters { get; set; }
    public GroupByParams Group { get; set; }

    public Dictionary<string,string> ParentRow { get; set; }

    /// <summary>
    /// Has no storage of its own and always returns DetailGuid.
    /// </summary>
    public Guid ReportGuid {
      get { return DetailGuid; }
    }

    public Guid TooltipCacheGuid { get; set; }

    public string InstanceId { get; set; }

    public int Page { get; set; }

    public int Rows { get; set; }
  }
}
