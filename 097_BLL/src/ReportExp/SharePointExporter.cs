/*
 * Uploads exported report files to a SharePoint drive folder through SharePointAPI, and checks or
 * tests SharePoint settings. ExportFileAsync signs in when needed, prunes old exported files from
 * the target folder, then puts the new file at the folder path plus the name. The settings
 * constructor sets the settings and API client shared by the export, login and prune methods. The
 * parameterless constructor leaves both null, so on such an instance only
 * IsConfigurationValidAsync and TestExportAsync work, since they take settings as a parameter and
 * make their own client.
 */
using Selrifen.SharePointAPI;
using BLL.Config.Settings.ExportProvider;
using Common;
using Entities;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Selrifen.SharePointAPI.DTO;

namespace BLL.ReportExp
{
    public class SharePointExporter : IExporter
    {
        readonly ExportProviderPathSettings _settings;
        /// <summary>
        /// Stays null after the parameterless constructor; LoginIfNotLoggedAsync checks this to
        /// detect that case.
        /// </summary>
        SharePointAPI _sharePointAPI;

        public SharePointExporter(ExportProviderPathSettings exportSettings)
        {
            _settings = exportSettings;
            _sharePointAPI = new SharePointAPI();
        }

        public SharePointExporter()
        {
        }


        /// <summary>
        /// Login is skipped while the client reports it is signed in, so one instance signs in on
        /// first use and not again for later calls.
        /// </summary>
        private async Task LoginIfNotLoggedAsync()
        {
            if (_sharePointAPI == null)
                throw new Exception("You need to pass the export settings in the constructor");
            
            if (!_sharePointAPI.IsLogged())
            {
                var loginResult = await _sharePointAPI.Login(new LoginRequest 
                {
                    TentantId = _settings.ExportSharePointTenantId,
                    ClientId = _settings.ExportSharePointClientId,
                    ClientSecret = _settings.ExportSharePointClientSecret
                });

                // A missing access token becomes an exception, so callers stop before any drive
                // call is made.
                if (String.IsNullOrEmpty(loginResult.access_token))
                {
                    throw new Exception("Login failed with the TenantId, ClientId and ClientSecret sent.");
                }
            }
        }

        public async Task<ResponseDefault> ExportFileAsync(Stream exporterStream, string fileName)
        {
            ResponseDefault response = new ResponseDefault();
            try
            {
                // Login comes first because PruneAsync and PutFile use the signed-in client.
                await LoginIfNotLoggedAsync();
                // Pruning runs before the upload; PruneAsync catches its own errors and returns
                // them, so a failed prune never stops the upload.
                await PruneAsync();
                // The target path is the settings folder plus the file name, for example folder
                // "Reports" and "a.pdf" give "Reports/a.pdf".
                await _sharePointAPI.PutFile(_settings.ExportSharePointDriverId, exporterStream, getFileFullPath(_settings.ExportSharePointFolderPath, fileName));
            }
            catch (Exception ex)
            {
                // Any failure, including a failed login, is logged and reported through the
                // response instead of being rethrown.
                Log.Error(ex);
                response.Success = false;
                response.Message = "Error when trying to export the file `" + fileName + "` to the Share Point " + 
                    "(DriverId: `" + _settings.ExportSharePointDriverId + "` FolderPath: `" + _settings.ExportSharePointFolderPath + "`)";
            }
            
            return response;
        }

        /// <summary>
        /// Adds a slash only when it is missing, so "Reports/" and "Reports" both give
        /// "Reports/a.pdf"; a null folder path throws.
        /// </summary>
        private string getFileFullPath(string folderPath, string fileName)
        {
            if (!folderPath.EndsWith("/"))
                folderPath += "/";

            folderPath += fileName;
            return folderPath;
        }

        /// <summary>
        /// Checks only that the given credentials yield an access token, with a new client separate
        /// from this instance's fields; the drive and folder are not checked.
        /// </summary>
        public async Task<ResponseDefault> IsConfigurationValidAsync(ExportProviderPathSettings settings)
        {
            var response = new ResponseDefault();

            SharePointAPI sharePointAPI = new SharePointAPI();
            LoginResponse loginResult = await sharePointAPI.Login(new LoginRequest
            {
                TentantId = settings.ExportSharePointTenantId,
                ClientId = settings.ExportSharePointClientId,
                ClientSecret = settings.ExportSharePointClientSecret
            });

            if (String.IsNullOrEmpty(loginResult.access_token))
            {
                response.Success = false;
                response.Message = "Login failed with the TenantId, ClientId and ClientSecret sent.";
                return response;
            }
            
            return response;
        }


        public async Task<ResponseDefault> PruneAsync()
        {
            var response = new ResponseDefault();
            try
            {
                // Needed because PruneAsync can be called by itself; when ExportFileAsync calls
                // it, the client normally reports it is signed in and login is skipped.
                await LoginIfNotLoggedAsync();

                // Request the list of itens in the folder
                var siteDriverFilesResponse =
                    await _sharePointAPI.GetDriverFiles(_settings.ExportSharePointDriverId, _settings.ExportSharePointFolderPath);

                // Remove each item that is due for pruning
                foreach (var itemToCheck in siteDriverFilesResponse.value)
                    if (ShouldDeleteTheItem(itemToCheck))
                        await _sharePointAPI.RemoveItem(_settings.ExportSharePointDriverId, itemToCheck.id);
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = "Error while trying to prune the folder " + _settings.ExportSharePointFolderPath + ": " + ex.Message;
                Log.Error(response.Message, ex);
            }

            return response;
        }


        /// <summary>
        /// Deletes only when pruning is enabled, the days setting is non-zero, the item is older
        /// than that many days, and its name starts with "selrifen" in any case. For example, with
        /// 30 days, a file last modified 31 days ago named "Selrifen - x.pdf" is removed.
        /// </summary>
        private bool ShouldDeleteTheItem(Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles.Value value)
        {
            // A zero day count turns pruning off even when the flag is on, so it never means
            // "delete everything".
            if (!_settings.IsExportPruneEnabled || _settings.ExportPruneDays == 0)
                return false;
            
            DateTime now = DateTime.UtcNow;
            // The cutoff is the current UTC time minus whole days; with 30 days, anything modified
            // more than 30 days before now qualifies by age.
            DateTime limitDate = now.Subtract(new TimeSpan(_settings.ExportPruneDays, 0, 0, 0));

            // Converted to UTC so it compares like for like with the UTC cutoff.
            DateTime lastModifiedDate = value.lastModifiedDateTime.ToUniversalTime();
            bool shouldBeRemoved = lastModifiedDate < limitDate;

            // The name check limits pruning to this app's own exports, which get the "Selrifen - "
            // prefix, so other files in the folder are kept.
            if (shouldBeRemoved)
                shouldBeRemoved = (value.name ?? "").ToLower().StartsWith("selrifen");

            return shouldBeRemoved;
        }


        /// <summary>
        /// Uploads a small text file with the given settings and a new client, independent of this
        /// instance; the login result is not inspected, and success depends only on the calls
        /// completing without an exception.
        /// </summary>
        public async Task<ResponseDefault> TestExportAsync(ExportProviderPathSettings settings)
        {
            var response = new ResponseDefault();
            // test.txt lacks the export name prefix, so ShouldDeleteTheItem never prunes it.
            string fileName = "test.txt";
            DateTime now = DateTime.Now;
            string filePath = getFileFullPath(settings.ExportSharePointFolderPath, fileName);

            try
            {
                SharePointAPI sharePointAPI = new SharePointAPI();
                await sharePointAPI.Login(new LoginRequest
                {
                    TentantId = settings.ExportSharePointTenantId,
                    ClientId = settings.ExportSharePointClientId,
                    ClientSecret = settings.ExportSharePointClientSecret
                });

                // The text records the UTC form of the local time taken at the start of the
                // method.
                var testContent = Encoding.UTF8.GetBytes(string.Format("Test export was successful on {0}", now.ToUniversalTime()));
                await sharePointAPI.PutFile(settings.ExportSharePointDriverId, new MemoryStream(testContent), filePath);

                response.Success = true;
                response.Message = "A file `" + fileName + "` was successfully uploaded to Sharepoint.";
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = "Error while trying to export a `" + fileName + "`: " + ex.Message;
                Log.Error(response.Message, ex);
            }

            return response;
        }
    }
}
