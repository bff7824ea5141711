/*
 * Wraps Microsoft Graph calls for SharePoint sites, drives and drive items. Login gets an app-only
 * token with the client-credentials grant and keeps it in the token field. Every other request
 * reads that field for its Bearer header, so Login has to succeed before any of them. Listing
 * calls pass through GetAllPages, which follows @odata.nextLink until no link is left. Folder
 * paths are trimmed of edge slashes and wrapped as ":/path:" for path-based addressing. Files are
 * told apart from folders by whether an item carries a quickXorHash.
 */
using Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles;
using Selrifen.SharePointAPI.ApiObjects.SiteDriverList;
using Selrifen.SharePointAPI.ApiObjects.SiteList;
using Selrifen.SharePointAPI.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Selrifen.SharePointAPI
{
    public class SharePointAPI
    {
        private readonly string _apiGraphBaseUrl = "https://graph.microsoft.com/v1.0";
        /// <summary>
        /// Null until a Login whose token request returns a success status; every request method
        /// dereferences it, so calling one first throws NullReferenceException.
        /// </summary>
        private LoginResponse token;
        /// <summary>
        /// True once any token object was stored, even one whose access_token came back empty.
        /// </summary>
        public bool IsLogged() {
            return token != null;
        }

        /// <summary>
        /// Drops at most one slash per side: "//a" becomes "/a", and "/Shared/Docs/" becomes
        /// "Shared/Docs"; null and empty pass through.
        /// </summary>
        private string removeSlashInTheLeft(string path) {
            if (!String.IsNullOrEmpty(path) && path.StartsWith("/"))
                path = path.Substring(1);
            return path;
        }
        private string removeSlashOnTheRight(string path) {
            if (!String.IsNullOrEmpty(path) && path.EndsWith("/"))
                path = path.Substring(0, path.Length - 1);
            return path;
        }
        private string removeSlashOnLeftAndRight(string path) {
            return removeSlashInTheLeft(removeSlashOnTheRight(path));
        }
        /// <summary>
        /// Adds a slash only when the folder lacks one: ("docs", "x.txt") and ("docs/", "x.txt")
        /// both give "docs/x.txt"; an empty folder returns fileName unchanged.
        /// </summary>
        public string PathCombine(string folderPath, string fileName) {
            string file = fileName;
            if (!String.IsNullOrEmpty(folderPath)) {
                if (!folderPath.EndsWith("/")) {
                    folderPath += "/";
                }
                file = folderPath + fileName;
            }
            return file;
        }


        /// <summary>
        /// Posts to the tenant's token endpoint as multipart form data; any exception, including a
        /// non-success status, is caught and becomes a LoginResponse with success false and the
        /// message, leaving token as it was.
        /// </summary>
        public async Task<LoginResponse> Login(LoginRequest loginRequest) {
            LoginResponse response = new LoginResponse();
            try {
                var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, "https://login.microsoftonline.com/"+loginRequest.TentantId+"/oauth2/v2.0/token");
                var content = new MultipartFormDataContent();
                content.Add(new StringContent("client_credentials"), "grant_type");
                content.Add(new StringContent(loginRequest.ClientId), "client_id");
                content.Add(new StringContent(loginRequest.ClientSecret), "client_secret");
                content.Add(new StringContent("https://graph.microsoft.com/.default"), "scope");
                request.Content = content;
                var httpResponse = await client.SendAsync(request);
                httpResponse.EnsureSuccessStatusCode();
                token = JsonConvert.DeserializeObject<LoginResponse>(await httpResponse.Content.ReadAsStringAsync());
                // response and token are the same object, so the success flag is set on the stored
                // token too.
                response = token;
                response.success = !String.IsNullOrEmpty(response.access_token);
            } catch (Exception ex) {
                response = new LoginResponse();
                response.success = false;
                response.messageError = "The attempt to login at Sharepoint through the Microsoft Graph API failed:" + ex.Message;
            }
            return response;
        }

        public async Task<SiteListResponse> GetSiteList() {
            return await GetAllPages<SiteListResponse>(_apiGraphBaseUrl + "/sites/getAllSites", (all, page) => all.value.AddRange(page.value));
        }

        /// <summary>
        /// Reads url and every page its "@odata.nextLink" leads to; addPage joins each later page to the first.
        /// </summary>
        private async Task<T> GetAllPages<T>(string url, Action<T, T> addPage) where T : class {
            var client = new HttpClient();
            // Stays null until the first page arrives; an empty starting url makes the method
            // return null.
            T result = null;
            while (!String.IsNullOrEmpty(url)) {
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Add("Authorization", "Bearer " + token.access_token);
                var httpResponse = await client.SendAsync(request);
                httpResponse.EnsureSuccessStatusCode();
                var json = await httpResponse.Content.ReadAsStringAsync();
                var page = JsonConvert.DeserializeObject<T>(json);
                // The first page becomes the result and later pages are merged into it; the
                // lambdas passed here call AddRange on value, which needs both lists to be
                // non-null.
                if (result == null) result = page; else addPage(result, page);
                // A page without @odata.nextLink yields a null token, the cast gives null and the
                // loop ends.
                url = (string)JObject.Parse(json)["@odata.nextLink"];
            }
            return result;
        }

        /// <summary>
        /// A single GET with no nextLink handling, so only the drives in the first response page
        /// are returned.
        /// </summary>
        public async Task<SiteDriverListResponse> GetSiteDrivers(string siteId) {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, _apiGraphBaseUrl + "/sites/"+siteId+"/drives");
            request.Headers.Add("Authorization", "Bearer " + token.access_token);
            var httpResponse = await client.SendAsync(request);
            httpResponse.EnsureSuccessStatusCode();
            var siteDriverListResponse = JsonConvert.DeserializeObject<SiteDriverListResponse>(await httpResponse.Content.ReadAsStringAsync());
            return siteDriverListResponse;
        }

        /// <summary>
        /// Keeps items whose file hash is present; the loop runs backward so RemoveAt never shifts
        /// an index not yet visited.
        /// </summary>
        public async Task<SiteDriverFilesResponse> GetDriverFiles(string driverId, string folderPath) {
            var filesAndFolders = await GetDriverFilesAndFolders(driverId, folderPath);
            for (int i = filesAndFolders.value.Count - 1; i >= 0; i--)
                if (String.IsNullOrEmpty(filesAndFolders.value[i].file?.hashes?.quickXorHash))
                    filesAndFolders.value.RemoveAt(i);
            return filesAndFolders;
        }


        /// <summary>
        /// Inverse filter of GetDriverFiles: only items with no file or no quickXorHash remain,
        /// which is how folders are picked out here.
        /// </summary>
        public async Task<SiteDriverFilesResponse> GetDriverFolders(string driverId, string folderPath) {
            var filesAndFolders = await GetDriverFilesAndFolders(driverId, folderPath);
            for (int i = filesAndFolders.value.Count - 1; i >= 0; i--)
                if (!String.IsNullOrEmpty(filesAndFolders.value[i].file?.hashes?.quickXorHash))
                    filesAndFolders.value.RemoveAt(i);
            return filesAndFolders;
        }

        /// <summary>
        /// Wraps a non-empty path for Graph path addressing: "a/b" becomes ":/a/b:"; null or empty
        /// comes back unchanged, which addresses the drive root.
        /// </summary>
        private string fixFolderPath(string folderPath) {
            if (!String.IsNullOrEmpty(folderPath)) {
                folderPath = ":/" + folderPath + ":";
            }
            return folderPath;
        }
        public async Task<SiteDriverFilesResponse> GetDriverFilesAndFolders(string driverId, string folderPath) {
            // Example: "/Shared/Docs/" becomes ":/Shared/Docs:", giving
            // .../root:/Shared/Docs:/Children; an empty path gives .../root/Children.
            folderPath = fixFolderPath(removeSlashOnLeftAndRight(folderPath));
            return await GetAllPages<SiteDriverFilesResponse>(_apiGraphBaseUrl + "/Drives/" + driverId + "/root" + folderPath + "/Children", (all, page) => all.value.AddRange(page.value));
        }

        public async Task<ApiObjects.SiteDriverFiles.Value> GetDriverFolderInformation(string driverId, string folderPath) {
            // Same path form as GetDriverFilesAndFolders but without /Children, so it returns the
            // item itself; an empty path returns the root.
            folderPath = fixFolderPath(removeSlashOnLeftAndRight(folderPath));
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, _apiGraphBaseUrl + "/Drives/" + driverId + "/root" + folderPath);
            request.Headers.Add("Authorization", "Bearer " + token.access_token);
            var httpResponse = await client.SendAsync(request);
            httpResponse.EnsureSuccessStatusCode();
            var folder = JsonConvert.DeserializeObject<ApiObjects.SiteDriverFiles.Value>(await httpResponse.Content.ReadAsStringAsync());
            return folder;
        }


        /// <summary>
        /// Deletes by item id rather than by path; a non-success status throws HttpRequestException
        /// from EnsureSuccessStatusCode.
        /// </summary>
        public async Task RemoveItem(string driverId, string itemId) {
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Delete, _apiGraphBaseUrl + "/Drives/" + driverId + "/items/" + itemId);
            request.Headers.Add("Authorization", "Bearer " + token.access_token);
            var httpResponse = await client.SendAsync(request);
            httpResponse.EnsureSuccessStatusCode();
        }


        public async Task PutFile(string driverId, System.IO.Stream stream, string filePath) {
            // Only one leading slash is dropped before the path goes between "root:/" and
            // ":/Content"; "/a/b.txt" addresses root:/a/b.txt:/Content.
            if (filePath.StartsWith("/")) filePath = filePath.Substring(1);
            var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Put, _apiGraphBaseUrl + "/Drives/" + driverId + "/root:/" + filePath + ":/Content");
            request.Headers.Add("Authorization", "Bearer " + token.access_token);
            // StreamContent sends from the stream's current position, so a stream that was just
            // written to needs rewinding first.
            var content = new StreamContent(stream);
            request.Content = content;
            var httpResponse = await client.SendAsync(request);
            httpResponse.EnsureSuccessStatusCode();
        }
    }
}
