/*
 * Identifies an available report by GUID, name and title.
 */
using System;
using System.Web;

namespace TormeVan.DTO
{
  public class AvailableReportsDTO
  {
    public String ReportGuid { get; set; }

    public String Name { get; set; }

    public String Title { get; set; }
  }
}
