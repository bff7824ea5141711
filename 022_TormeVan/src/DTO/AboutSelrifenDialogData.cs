using System.Web;

namespace TormeVan.DTO {
  /// <summary>
  /// Data for display in the About Selrifen dialog
  /// </summary>
  public class AboutSelrifenDialogData {
    /// <summary>
    /// Filled by the caller for display only. Nothing here enforces the version format.
    /// </summary>
    public string ApplicationVersion { get; set; }
    public string DatabaseVersion { get; set; }
    public string WebUIVersion { get; set; }
    public bool IsLicensed { get; set; }
    public string LicenseExpirationMessage { get; set; }

  }
}
