/*
 * Holds one ignored-client range for editing. The start and end each keep their date and time as
 * separate strings, alongside ignore flags, a comment, the entering user and an edit state.
 */
using System.Web;
using TormeVan.PelroRix;

namespace TormeVan.DTO
{
  public class IgnoredClientRangeDTO
  {
    public int Id { get; set; }
    public int? ClientId { get; set; }
    public string ClientName { get; set; }
    public string StartDate { get; set; }
    public string StartDateTime { get; set; }
    public string EndDate { get; set; }
    public string EndDateTime { get; set; }
    public bool IgnoreForever { get; set; }
    public bool OnlyIgnoreAlerting { get; set; }
    public string Comment { get; set; }
    public string EnteredByUsername { get; set; }
    public EEditState EditState { get; set; }
  }
}
