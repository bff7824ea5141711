/*
 * ZoneList holds a flat zone entry with an optional parent id and a nullable checked state, and
 * ZoneAssigned wraps a collection of them. BackupClientDTO pairs client ids with assigned and
 * unassigned zones, and BackupClientResponseDTO carries AppServer zone contracts.
 */
namespace TormeVan.DTO
{
    using System;
    using System.Collections.Generic;
    using System.Web;

  #region ZonePDTO

  public class ZoneList
  {
    public int Id { get; set; }
    public String Name { get; set; }
    public Int32? ParentId { get; set; }
    public Int32? checkedState { get; set; }
  }

  public class ZoneAssigned
  {
    public ICollection<ZoneList> Zones { get; set; }
  }
  #endregion

  #region BackupClientDTO

  public class BackupClientDTO
  {
      public Int32[] ClientIds { get; set; }
      public ZoneAssigned AssignedZones { get; set; }
      public ZoneAssigned UnassignedZones { get; set; }
  }

  #endregion

  #region BackupClientResponseDTO

  public class BackupClientResponseDTO {
    public ICollection<AppServer.DataContracts.Zone> Zones { get; set; }
  }

  #endregion

}
