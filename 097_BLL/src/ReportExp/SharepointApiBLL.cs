/*
 * Synchronous helpers for browsing and checking SharePoint with credentials from a LoginDTO. Each
 * public method creates its own SharePointAPI client, signs in again and blocks on the async calls
 * with GetAwaiter().GetResult(); no client or token is kept between calls. Results are mapped into
 * the small DTOs, so a caller can go from a login check to sites, then a site's drives, then a
 * drive's folders, and finally confirm a folder by writing a test file into it and fetching its
 * web link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selrifen.SharePointAPI;
using Selrifen.SharePointAPI.DTO;
using Entities;

namespace BLL.ReportExp
{
    public class SharepointApiBLL
    {
        /// <summary>
        /// Success depends only on whether an access token came back; no message is set.
        /// </summary>
        public static ResponseDefault ValidateLogin(API.DTO.LoginDTO dto)
        {
            SharePointAPI sharePointAPI = new SharePointAPI();
            
            LoginResponse loginResult = sharePointAPI.Login(new LoginRequest
            {
                TentantId = dto.tenantId,
                ClientId = dto.clientId,
                ClientSecret = dto.clientSecret
            }).GetAwaiter().GetResult();

            return new ResponseDefault()
            {
                Success = !String.IsNullOrEmpty(loginResult.access_token)
            };
        }

        public static List<API.DTO.SiteDTO> GetSites(API.DTO.LoginDTO dto)
        {
            SharePointAPI sharePointAPI = new SharePointAPI();
            // The login result is not inspected here or in the methods below; the following list
            // call runs whatever it returned.
            LoginResponse loginResult = sharePointAPI.Login(new LoginRequest
            {
                TentantId = dto.tenantId,
                ClientId = dto.clientId,
                ClientSecret = dto.clientSecret
            }).GetAwaiter().GetResult();
            
            // Only the value collection of the site list response is read.
            var sharepointSites = sharePointAPI.GetSiteList().GetAwaiter().GetResult();
            List<API.DTO.SiteDTO> listSites = new List<API.DTO.SiteDTO>();
            foreach (Selrifen.SharePointAPI.ApiObjects.SiteList.Value site in sharepointSites.value)
            {
                // Personal sites and sites with no display name are left out; for example a site
                // whose displayName is "" is skipped.
                if (!site.isPersonalSite && !String.IsNullOrEmpty(site.displayName))
                {
                    listSites.Add(new API.DTO.SiteDTO()
                    {
                        id = site.id,
                        name = site.displayName,
                        weburl = site.webUrl
                    });
                }
            }

            // Sorted by display name after filtering, using the default culture-sensitive string
            // comparison.
            listSites = listSites.OrderBy(x => x.name).ToList();
            return listSites;
        }


        public static List<API.DTO.DriverDTO> GetDrivers(API.DTO.LoginDTO dto, string siteId)
        {
            SharePointAPI sharePointAPI = new SharePointAPI();
            LoginResponse loginResult = sharePointAPI.Login(new LoginRequest
            {
                TentantId = dto.tenantId,
                ClientId = dto.clientId,
                ClientSecret = dto.clientSecret
            }).GetAwaiter().GetResult();
            
            var SiteDriversResponse = sharePointAPI.GetSiteDrivers(siteId).GetAwaiter().GetResult();
            List<API.DTO.DriverDTO> listDrivers = new List<API.DTO.DriverDTO>();
            // Every drive is listed in the order the API returns it, with no filtering or sorting.
            foreach (Selrifen.SharePointAPI.ApiObjects.SiteDriverList.Value driver in SiteDriversResponse.value)
            {
                listDrivers.Add(new API.DTO.DriverDTO()
                {
                    id = driver.id,
                    name = driver.name,
                    weburl = driver.webUrl
                });
            }
            return listDrivers;
        }

        public static List<API.DTO.ItemDTO> GetDriverFolders(API.DTO.LoginDTO dto, string driverId, string folderPath)
        {
            SharePointAPI sharePointAPI = new SharePointAPI();
            LoginResponse loginResult = sharePointAPI.Login(new LoginRequest
            {
                TentantId = dto.tenantId,
                ClientId = dto.clientId,
                ClientSecret = dto.clientSecret
            }).GetAwaiter().GetResult();
            
            // Whatever GetDriverFolders returns for the path is mapped one to one into ItemDTO,
            // unsorted.
            var driverFilesResponse = sharePointAPI.GetDriverFolders(driverId, folderPath).GetAwaiter().GetResult();
            List<API.DTO.ItemDTO> listItems = new List<API.DTO.ItemDTO>();
            foreach (Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles.Value driverFile in driverFilesResponse.value)
            {
                listItems.Add(new API.DTO.ItemDTO()
                {
                    id = driverFile.id,
                    name = driverFile.name,
                    weburl = driverFile.webUrl
                });
            }

            return listItems;
        }

        /// <summary>
        /// Try to generate a temporary file inside the informed folderPath. If it sucess,
        /// we return the folderLink for this folderPath 
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static API.DTO.FolderLinkResponse GetFolderLink(API.DTO.LoginDTO dto, string driverId, string folderPath)
        {
            API.DTO.FolderLinkResponse response = new API.DTO.FolderLinkResponse();
            
            SharePointAPI sharePointAPI = new SharePointAPI();

            // Get the full path with the filename
            string fileFullPath = "";

            // logins
            LoginResponse loginResult = 
                sharePointAPI.Login(new LoginRequest { TentantId = dto.tenantId, ClientId = dto.clientId, ClientSecret = dto.clientSecret }).GetAwaiter().GetResult();
            
            // try to create a temp file inside the folder
            try
            {
                // The fixed test file name is joined to the folder path, and writing that file is
                // the check that must pass before the link is requested.
                fileFullPath = sharePointAPI.PathCombine(folderPath, "__SelrifenTestFile.txt");
                TryToCreateTemporaryFile(sharePointAPI, driverId, fileFullPath);
            }
            catch (Exception ex)
            {
                // fileFullPath is set before the upload, so the message shows the path that was
                // tried; if PathCombine itself throws, the path in the message is still empty.
                response.Success = false;
                response.Message = "The attempt to create the temporary file " + fileFullPath + " failed: " + ex.Message;
                return response;
            }

            // if the logic above worked, we know that this folderPath is valid so we request the folder webURL
            try
            {
                var folderInfo = sharePointAPI.GetDriverFolderInformation(driverId, folderPath).GetAwaiter().GetResult();
                // A null folder info leaves Success and folderLink as they were, with no message.
                if (folderInfo != null)
                {
                    response.Success = true;
                    response.folderLink = folderInfo.webUrl;
                }    
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = "The attempt to extract information about the folder " + folderPath + " failed: " + ex.Message;
                return response;
            }

            return response;
        }

        private static void TryToCreateTemporaryFile(SharePointAPI sharePointAPI, string driverId, string fileFullPath)
        {
            Stream fileStream = CreateTemporaryFile();
            // Wait() blocks until the upload ends and throws an AggregateException wrapping any
            // failure, which GetFolderLink catches.
            sharePointAPI.PutFile(driverId, fileStream, fileFullPath).Wait();
        }

        /// <summary>
        /// The content is one line with the local time the file was made, as UTF-8 bytes in a
        /// memory stream that starts at position zero.
        /// </summary>
        private static Stream CreateTemporaryFile()
        {
            string fileContent = "File created by Selrifen Enterprise at " + DateTime.Now.ToString();
            var fileInBytes = System.Text.Encoding.UTF8.GetBytes(fileContent);
            MemoryStream fileStream = new MemoryStream(fileInBytes);
            return fileStream;
        }
    }
}
