/*
 * Page that replaces three branding image files with uploaded ones: the product logo, the report
 * export logo and a custom failure icon. The submit button runs the three upload methods in turn.
 * Each method acts only when its input holds a non-empty posted file; it renames any existing file
 * to a timestamped .bak and then saves the upload under a fixed name. Errors are logged and
 * swallowed per file, so one failure does not stop the others. Under the Basics licence the page
 * disables the form and shows notice labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;

namespace TormeVan.Controls.Wizards.AdminGlobal
{
    public partial class UploadLogoFiles : System.Web.UI.Page
    {
        protected HtmlForm UploadLogoForm;
        protected HtmlTableCell BasicsLabel1;
        protected HtmlTableCell BasicsLabel2;
        protected HtmlInputFile fileReportExportLogo;
        protected HtmlInputFile fileProductLogo;
        protected HtmlInputFile customFailureIcon;
        protected HtmlInputSubmit btnUploadFile;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Only PNG and BMP files are supported
            this.fileProductLogo.Accept = "image/png";
            this.fileReportExportLogo.Accept = "image/bmp";

            // Dynamically attached handlers are not kept between requests, so the click handler is
            // attached on every load, before postback events are raised.
            this.btnUploadFile.ServerClick += new EventHandler(btnUploadFile_ServerClick);
            // Checks a cached licence flag to decide whether uploading is offered.
            if (SharedCommon.Constants.LicenseType.CachedIsBasics) { disableAll(); }
        }

        private void btnUploadFile_ServerClick(object sender, EventArgs e)
        {
            UploadProductLogo();
            UploadReportExportLogo();
            UploadCustomFailureIcon();
        }

        //set the proper paths and names for the product logo
        private void UploadProductLogo()
        {
            // A null or zero-length posted file means the input was left empty, so nothing is
            // renamed or saved.
            if (fileProductLogo.PostedFile != null && fileProductLogo.PostedFile.ContentLength > 0)
            {
                // The file always lands at the same name in ~/images, replacing the current logo.
                string uploadedLogoFilePath = Server.MapPath("~/images") + "\\white-logo.png";
                try
                {
                    if (File.Exists(uploadedLogoFilePath))
                    {
                        // The old file is moved aside first so SaveAs does not overwrite it. If
                        // the move throws, the catch logs it and the upload is not saved.
                        File.Move(uploadedLogoFilePath, uploadedLogoFilePath + "." + GenerateBakFileUniqueIdentifier() + ".bak");
                    }
                    fileProductLogo.PostedFile.SaveAs(uploadedLogoFilePath);
                    global::Common.Log.Info("New product logo file has been uploaded.");
                }
                catch (Exception ex)
                {
                    global::Common.Log.Error(String.Format("Error uploading new product logo file: {0}, exception: {1}", uploadedLogoFilePath, ex.Message));
                }
            }
        }

        //set the proper paths and names for the report export logo
        private void UploadReportExportLogo()
        {
            if (fileReportExportLogo.PostedFile != null && fileReportExportLogo.PostedFile.ContentLength > 0)
            {
                // The folder is found by going up one level with ".." from the directory that
                // GetDirectoryName returns for the application root, not inside ~/images.
                string logosFolder = Path.GetDirectoryName(Server.MapPath("~/")) + "\\..\\Logos\\ExportLogo";
                try
                {
                    if (!Directory.Exists(logosFolder))
                    {
                        // Created on the first upload if it does not exist yet.
                        Directory.CreateDirectory(logosFolder);
                    }

                    // PDF exporter only supports a png/jpg/bmp file named pdflogo
                    string logoFilePath = logosFolder + "\\pdflogo.bmp";
                    if (File.Exists(logoFilePath))
                    {
                        File.Move(logoFilePath, logoFilePath + "." + GenerateBakFileUniqueIdentifier() + ".bak");
                    }

                    fileReportExportLogo.PostedFile.SaveAs(logoFilePath);
                    global::Common.Log.Info("New report export logo file has been uploaded.");
                }
                catch (Exception ex)
                {
                    global::Common.Log.Error("Error uploading new report export logo file : " + ex.Message);
                }
            }
        }
        
        //set the proper paths and names for the custom failure icon
        private void UploadCustomFailureIcon()
        {
            if (customFailureIcon.PostedFile != null && customFailureIcon.PostedFile.ContentLength > 0)
            {
                // Same rename-then-save sequence as the product logo, with its own fixed file name
                // in ~/images.
                string uploadedLogoFilePath = Server.MapPath("~/images") + "\\custom_failure_icon.png";
                try
                {
                    if (File.Exists(uploadedLogoFilePath))
                    {
                        File.Move(uploadedLogoFilePath, uploadedLogoFilePath + "." + GenerateBakFileUniqueIdentifier() + ".bak");
                    }

                    customFailureIcon.PostedFile.SaveAs(uploadedLogoFilePath);
                    global::Common.Log.Info("New custom failure icon file has been uploaded.");
                }
                catch (Exception ex)
                {
                    global::Common.Log.Error(String.Format("Error uploading new custom failure icon file: {0}, exception: {1}", uploadedLogoFilePath, ex.Message));
                }
            }
        }

        /// <summary>
        /// Builds a UTC stamp in month_day_year_hour_minute_second order without zero padding. Two
        /// uploads to the same target within one second get the same .bak name. File.Move then
        /// throws, the catch logs it, and the new file is not saved.
        /// </summary>
        private String GenerateBakFileUniqueIdentifier()
        {
            DateTime utcNow = DateTime.UtcNow;
            return String.Format("{0}_{1}_{2}_{3}_{4}_{5}", utcNow.Month, utcNow.Day, utcNow.Year, utcNow.Hour, utcNow.Minute, utcNow.Second);
        }

        private void disableAll()
        {
            // Disables the form, the two logo inputs and the button; the form is styled gray while
            // the notice labels are shown in black.
            this.UploadLogoForm.Disabled = true;
            this.UploadLogoForm.Attributes.Add("style", "color:gray;");
            this.fileReportExportLogo.Disabled = true;
            this.fileProductLogo.Disabled = true;
            this.btnUploadFile.Disabled = true;
            this.BasicsLabel1.Visible = true;
            this.BasicsLabel2.Visible = true;

            this.BasicsLabel1.Attributes.Add("style", "color:black;");
            this.BasicsLabel2.Attributes.Add("style", "color:black;");
        }
    }
}
