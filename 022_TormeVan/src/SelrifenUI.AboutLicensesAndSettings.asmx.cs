/*
 * Web service methods behind the administration pages: batch import of RDCS entries, the About
 * dialog, product-key management, sign-out, SQL Server connection settings, email settings and
 * test mail, report defaults, and application log and collector settings. Most methods are thin
 * layers over ClientExecutorHolder.Holder.Client, which reads and writes the stored values; the
 * email settings go through ConfigUtils instead. Passwords and client secrets are never sent back
 * to the page. Reads put the fixed mask "**********" in their place, and saves treat that mask
 * coming back as "unchanged" and keep the stored value. Changes to product keys refresh the cached
 * UI licensing through ModuleLicenseUtil after they are written, and key deletions and successful
 * additions are recorded in the audit log.
 */
using System;
using Resources;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Web.Services;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Configuration;
using System.IO;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.Security;
using Selrifen.Licensing;
using TormeVan.CommonUI;
using TormeVan.DTO;
using log4net;
using TormeVan.PelroRix;
using Color = System.Drawing.Color;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState
    {
        /// <summary>
        /// Static, and reads only the first uploaded file: its whole stream is read as text and
        /// handed to the client's BatchAddRDCS. The result array is rendered as two HTML
        /// paragraphs, element 0 in red and element 1 in green, so the client must return at least
        /// two entries for the indexing to succeed.
        /// </summary>
        [WebMethod]
        public static string BatchAddRDCS(HttpFileCollection files)
        {
            var file = files[0];
            var reader = new StreamReader(file.InputStream);
            var rawImportFileData = reader.ReadToEnd();
            var result = ClientExecutorHolder.Holder.Client.BatchAddRDCS(rawImportFileData);
            return string.Format("<p style=\"color:#FF0000;word-break:break-all;\">{0}</p><p style=\"color:#006400;;word-break:break-all\">{1}</p>", result[0], result[1]);
        }
        /// <summary>
        /// Passes the product name and optional id straight through; the CSV text is built entirely
        /// by the client.
        /// </summary>
        [WebMethod]
        public static string BuildCSVTemplateForBulkAddServers(string backupProductName, int? dusId)
        {
            return ClientExecutorHolder.Holder.Client.BuildCSVTemplateForBulkAddServers(backupProductName, dusId);
        }

        #region About Page functions

        /// <summary>
        /// Gathers three version strings and a licence expiry note for the About dialog. The
        /// application and database versions come from the client, and the web UI version comes
        /// from the file version of the executing assembly.
        /// </summary>
        [WebMethod]
        public AboutSelrifenDialogData GetAboutSelrifenDialogData()
        {
            var (applicationVersion, databaseVersion) = ClientExecutorHolder.Holder.Client.GetVersionsEx();

            var webUIVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

            var licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();

            // Stays empty when no key parses or none has a recognised SKU. Only the first key with
            // a recognised SKU counts, because the loop breaks as soon as one message is set. With
            // keys A (unrecognised), then B (SUBS), then C (PERP), the message is B's expiration
            // date.
            var licenseExpirationMessage = "";
            foreach (var license in licenses)
            {
                // Keys that FromString cannot parse come back null and are skipped.
                var parsedLicense = LicenseKey.FromString(license.ProductKey);
                if (parsedLicense != null)
                {
                    // These two SKUs report the maintenance date; the three in the else branch
                    // report the expiration date instead.
                    if (parsedLicense.Sku == "PVPCXU" || parsedLicense.Sku == "PERP")
                    {
                        licenseExpirationMessage = "(Maintenance " + parsedLicense.MaintenanceDate + ")";
                        break;
                    }
                    else if (parsedLicense.Sku == "SVPCXU" || 
                        parsedLicense.Sku == "SUBS" || parsedLicense.Sku == "EVAL")
                    {
                        licenseExpirationMessage = "(Expires " + parsedLicense.ExpirationDate + ")";
                        break;
                    }
                }
            }

            var result = new AboutSelrifenDialogData
            {
                ApplicationVersion = applicationVersion,
                DatabaseVersion = databaseVersion,
                WebUIVersion = webUIVersion,
                IsLicensed = IsLicensed(),
                LicenseExpirationMessage = licenseExpirationMessage
            };

            return result;
        }
        #endregion

        #region Manage Products Page functions

        /// <summary>
        /// Replaces all current product keys with the slash-separated keys in key. The order is:
        /// reject a key made only of free SKUs, delete every existing key, and add each new part.
        /// It then restores the old keys if none of the new ones was accepted, and reloads the
        /// cached licensing. Only if every add returned OK does it resume schedules and write one
        /// audit entry for the additions. Problems are reported through ErrorMessage and
        /// WarningMessage in the result rather than thrown.
        /// </summary>
        [WebMethod]
        public AddProductKeyResult AddProductKey(string key)
        {
            var result = new AddProductKeyResult();

            var allResponse = new List<EDBResult>();
            // Keys containing ':' skip this check and are also not trimmed or upper-cased, so they
            // are later split and added exactly as given. For example, if key is "a/b" and both
            // "A" and "B" are in FREE_SKUS, the method returns the invalid-key error before
            // anything is deleted.
            if (!string.IsNullOrEmpty(key) && key.IndexOf(':') == -1)
            {
                key = key.Trim().ToUpperInvariant();

                var skuCheck = key.Split(new char[] { '/' }).All(sku => LicenseModules.FREE_SKUS.Contains(sku));
                if (skuCheck)
                {
                    result.ErrorMessage = Texts.GeneralSettings_InvalidKey;
                    return result;
                }
            }

            // The connection string is parsed once so each new key can be compared against the
            // configured server host, instance and database name.
            var connectionString = ClientExecutorHolder.Holder.Client.GetSQLServerSettings();
            SqlConnectionStringBuilder conStrBuilder = new SqlConnectionStringBuilder(connectionString);

            // Create audit log entry for add key(s)
            var AuditChanges = new List<AuditLogChange>();

            // Delete previous products
            var currentLicenses = ClientExecutorHolder.Holder.Client.GetProductLicenses().Select(l => l.ProductKey).ToArray();
            // Existing keys were captured just above so they can be re-added below. Each is
            // deleted and audited individually, with the key as both new and old value. Deletion
            // happens before any new key is validated, so a wholly invalid input still removes the
            // old keys until the restore step puts them back.
            foreach (var licenseKey in currentLicenses)
            {
                ClientExecutorHolder.Holder.Client.DeleteProductKey(licenseKey);
                ClientExecutorHolder.Holder.Client.AddAuditLogEntry(EAuditLogActionType.Delete, EAuditLogEntityType.ProductKey, null, new List<AuditLogChange>()
                {
                    new AuditLogChange()
                    {
                        DbColumnName = "dbo.zproductlicenses.productlicense",
                        FriendlyName = "Product Key",
                        Value = licenseKey,
                        OldValue = licenseKey
                    }
                });
            }

            // A part that fails IsValidKey is not sent to the client and adds nothing to
            // allResponse. It only sets the invalid-key error, and later parts are still
            // processed.
            foreach (var licenseKey in key.Split(new char[] { '/' }))
            {
                if (LicenseHelper.IsValidKey(licenseKey))
                {
                    var parsedLicense = LicenseKey.FromString(licenseKey);
                    // The three checks run in sequence and each overwrites WarningMessage, so when
                    // several fail only the last is kept. A key wrong in both host name and DB
                    // name reports the DB name warning. A mismatch only warns; the key is still
                    // added.
                    if (!LicenseHelper.IsValidHostName(conStrBuilder, parsedLicense))
                    {
                        result.WarningMessage = "Warning: key added has incorrect DB host name.";
                    }
                    if (!LicenseHelper.IsValidInstance(conStrBuilder, parsedLicense))
                    {
                        result.WarningMessage = "Warning: key added has incorrect DB instance.";
                    }
                    if (!LicenseHelper.IsValidDBName(conStrBuilder, parsedLicense))
                    {
                        result.WarningMessage = "Warning: key added has incorrect DB name.";
                    }

                    var response = ClientExecutorHolder.Holder.Client.AddProductKey(licenseKey);
                    // NameCollision sets an error, but the response is still recorded, so it
                    // counts as a non-OK result in the checks after the loop; a later invalid part
                    // would overwrite this error text.
                    if (response == EDBResult.NameCollision)
                    {
                        result.ErrorMessage = Texts.GeneralSettings_ProductKeyExist;
                    }
                    allResponse.Add(response);

                    // Add audit entry for successful Key add
                    if (response == EDBResult.OK)
                    {
                        // Only keys the client accepted with OK are collected. The audit entry
                        // itself is written after the loop, and only when every response was OK.
                        AuditChanges.Add(new AuditLogChange()
                        {
                            DbColumnName = "dbo.zproductlicenses.productlicense",
                            FriendlyName = "Product Key",
                            Value = licenseKey,
                            OldValue = null
                        });
                    }
                }
                else
                {
                    result.ErrorMessage = Texts.GeneralSettings_InvalidKey;
                }
            }

            // Readd old license keys if failure
            if (!allResponse.Any(x => x == EDBResult.OK))
            {
                // Runs when no add returned OK, including when no part passed IsValidKey. The old
                // keys are added back without checking the responses and without audit entries, so
                // the audit log still shows their deletion. With a partial success, such as one OK
                // and one NameCollision, nothing is restored and the old keys stay deleted.
                foreach (var licenseKey in currentLicenses)
                {
                    ClientExecutorHolder.Holder.Client.AddProductKey(licenseKey);
                }
            }

            // The cache is reloaded whether or not the new keys were accepted, so the UI reflects
            // whatever keys are now stored.
            ModuleLicenseUtil.LoadAndCacheUserUIConfiguration(true);

            // All returns true for an empty list, so this branch also runs when no part passed
            // IsValidKey, and AuditChanges is then empty. Any NameCollision or other non-OK
            // response skips both schedule resumption and the audit entry.
            if (allResponse.All(x => x == EDBResult.OK))
            {
                // Only start schedules if the cached licenses are not expired.
                if (!ModuleLicenseUtil.CachedLicensesAreExpired)
                {
                    // The expiry check reads the state cached by the reload above, which is why
                    // the reload has to come first.
                    ModuleLicenseUtil.ResumeAllSchedules();
                }

                // Add "Product Key" to audit information here.
                ClientExecutorHolder.Holder.Client.AddAuditLogEntry(EAuditLogActionType.Add, EAuditLogEntityType.ProductKey, null, AuditChanges);
            }

            return result;
        }

        /// <summary>
        /// Only an Administrator gets data; any other role receives an empty LicenseData with no
        /// rows and no status message.
        /// </summary>
        [WebMethod]
        public LicenseData GetLicenseData()
        {
            if (GetCachedMostPrivilegedRole() != ERole.Administrator)
            {
                return new LicenseData();
            }

            var licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses().Select(l => l.ProductKey).ToArray();
            var licenseGridRows = new List<LicenseGridRow>();

            // LoadLicenses pairs each key with its status; the key list is passed both as an array
            // and as an ArrayList. Keys that LicenseKey.FromString cannot parse are left out of
            // the grid, but the status message below is built from the full list.
            foreach (var (key, state) in LicenseHelper.LoadLicenses(licenses, new System.Collections.ArrayList(licenses)))
            {
                var license = LicenseKey.FromString(key);
                if (license != null)
                {
                    // A Units value of 0 is shown as "N/A". The Expiration column falls back to
                    // the maintenance date when the key has no expiration date.
                    var row = new LicenseGridRow
                    {
                        IsMarkedForDeleting = false,
                        Key = key,
                        Status = state,
                        Units = license.Units == 0 ? "N/A" : license.Units.ToString(),
                        Expiration = (license.ExpirationDate ?? license.MaintenanceDate),
                        LicenseData = LicenseHelper.GetLicenseInfoFromKey(license)
                    };

                    // For a key that is not applied, both columns are blanked, overriding the
                    // "N/A" or date set above.
                    if (license.IsNotApplied())
                    {
                        row.Expiration = row.Units = string.Empty;
                    }

                    licenseGridRows.Add(row);
                }
            }

            return new LicenseData
            {
                LicenseGridRows = licenseGridRows,
                LicenseStatusMessage = LicenseHelper.GetLicenseStatusMessage(licenses)
            };
        }

        /// <summary>
        /// Deletes and audits each key separately, then refreshes the licence cache once after the
        /// loop. Unlike AddProductKey, nothing is restored here; an exception from the client stops
        /// the loop with the earlier keys already removed.
        /// </summary>
        [WebMethod]
        public void DeleteLicenses(List<string> keys)
        {
            foreach (var key in keys)
            {
                ClientExecutorHolder.Holder.Client.DeleteProductKey(key);
                ClientExecutorHolder.Holder.Client.AddAuditLogEntry(EAuditLogActionType.Delete, EAuditLogEntityType.ProductKey, null, new List<AuditLogChange>()
                {
                    new AuditLogChange()
                    {
                        DbColumnName = "dbo.zproductlicenses.productlicense",
                        FriendlyName = "Product Key",
                        Value = key,
                        OldValue = key
                    }
                });
            }

            ModuleLicenseUtil.LoadAndCacheUserUIConfiguration(true);
        }

        #endregion

        #region Sign Out

        /// <summary>Limits how much of a username/login ID is echoed to the log.</summary>
        private static string MaskLogoutIdentity(string value)
        {
            // Keeps at most four characters visible, chosen by length after trimming. One or two
            // characters become all stars ("ab" gives "**"). Three or four keep only the first
            // ("abcd" gives "a***"). Longer values keep the first two and last two ("abcdefghi"
            // gives "ab*****hi"). Blank input returns "(unknown)".
            if (string.IsNullOrWhiteSpace(value))
            {
                return "(unknown)";
            }

            string t = value.Trim();
            if (t.Length <= 2)
            {
                return new string('*', t.Length);
            }

            if (t.Length <= 4)
            {
                return t.Substring(0, 1) + new string('*', t.Length - 1);
            }

            return t.Substring(0, 2) + new string('*', t.Length - 4) + t.Substring(t.Length - 2);
        }

        /// <summary>
        /// Signs the user out in steps: log who is leaving, close the client connection and clear
        /// cached reports, then clear the session, end the forms-authentication ticket and expire
        /// both cookies. Each session and cookie step has its own try/catch that only logs. One
        /// failing step therefore never blocks the later ones or surfaces an error to the browser.
        /// </summary>
        [WebMethod]
        public void Logout()
        {
            // The identity is read before the session is cleared. When the application's helper
            // has no name, the authenticated ASP.NET user name is used instead.
            string logoutIdentity = SelrifenIdentity.GetUserName();
            if (string.IsNullOrWhiteSpace(logoutIdentity) && (HttpContext.Current?.User?.Identity?.IsAuthenticated ?? false))
            {
                logoutIdentity = HttpContext.Current.User.Identity.Name;
            }

            // Only the masked form of the name reaches the log.
            global::Common.Log.Info("SelrifenUI.Logout WebMethod: sign-out for " + (string.IsNullOrWhiteSpace(logoutIdentity) ? "(unknown)" : MaskLogoutIdentity(logoutIdentity)));

            // These two calls run before and outside the try blocks, so an exception from either
            // ends Logout before the session and cookie steps.
            ClientExecutorHolder.Holder.CloseConnection();
            UserConfig.Current.Reports = null;

            // Remove session state before signing out, as it depends on FormsAuthentication data
            // Each cleanup step is isolated so a failure here does not block sign-out
            try
            {
                HttpContext.Current.Session.Clear();
                HttpContext.Current.Session.Abandon();
            }
            catch (Exception ex)
            {
                // Log and continue: Session cleanup is not required to complete Logout
                global::Common.Log.Error("Logout: Session.Clear/Abandon failed (continuing logout).", ex);
            }

            // After the FormsAuthentication SignOut method is called, the cookie is removed
            try
            {
                FormsAuthentication.SignOut();
                // After SignOut, a cookie with the same name and path is also added with an empty
                // value and an expiry one day in the past, so the browser drops its copy. Secure
                // follows whether the current request came over HTTPS.
                HttpCookie authCookie = new HttpCookie(FormsAuthentication.FormsCookieName, string.Empty)
                {
                    Expires = DateTime.UtcNow.AddDays(-1d),
                    Path = FormsAuthentication.FormsCookiePath,
                    Secure = WebRequestHttps.IsHttpsRequest(HttpContext.Current.Request)
                };
                HttpContext.Current.Response.Cookies.Add(authCookie);
            }
            catch (Exception ex)
            {
                // Log and continue: We still return success so the client redirects; we must not throw to the browser after a partial sign-out
                global::Common.Log.Error("Logout: FormsAuthentication sign-out or auth cookie expiry failed (continuing logout).", ex);
            }

            // Expire the ASP.NET_SessionId cookie at the browser
            try
            {
                // ASP.NET_SessionId is the default ASP.NET session cookie name. An empty value
                // dated in the past with path "/" makes the browser discard it.
                HttpCookie sessionCookie = new HttpCookie("ASP.NET_SessionId", string.Empty)
                {
                    Expires = DateTime.UtcNow.AddDays(-1d),
                    Path = "/",
                    Secure = WebRequestHttps.IsHttpsRequest(HttpContext.Current.Request)
                };
                HttpContext.Current.Response.Cookies.Add(sessionCookie);
            }
            catch (Exception ex)
            {
                // Log and continue
                global::Common.Log.Error("Logout: ASP.NET_SessionId cookie expiry failed (continuing logout).", ex);
            }

            // Remove session cookie
            try
            {
                // The null-conditional call skips this step when no ExpiredHelper is set.
                SessionHelper.ExpiredHelper?.ClearSessionCookie();
            }
            catch (Exception ex)
            {
                // Log and continue
                global::Common.Log.Error("Logout: ClearSessionCookie failed (continuing logout).", ex);
            }
        }
        #endregion

        #region SQL Server Settings Page
        /// <summary>
        /// Parses the stored connection string and returns its parts for the settings page. The
        /// real password is replaced by the mask, and the timeout and pool size are returned as
        /// strings.
        /// </summary>
        [WebMethod]
        public SqlServerSettings GetSqlServerSettings()
        {
            var connectionString = ClientExecutorHolder.Holder.Client.GetSQLServerSettings();

            SqlConnectionStringBuilder conStrBuilder = new SqlConnectionStringBuilder(connectionString);

            var result = new SqlServerSettings
            {
                Server = conStrBuilder.DataSource,
                DbName = conStrBuilder.InitialCatalog,
                WindowsAuth = conStrBuilder.IntegratedSecurity,
                UserName = conStrBuilder.UserID,
                Password = "**********",
                ConnectTimeout = conStrBuilder.ConnectTimeout.ToString(),
                MaxConnections = conStrBuilder.MaxPoolSize.ToString()
            };
            return result;
        }

        [WebMethod]
        public void SaveSqlServerSettings(SqlServerSettings settings)
        {
            var dbName = settings.DbName;
            var userName = settings.UserName;
            var password = settings.Password;
            // The page sends the mask back when the user left the password untouched. In that case
            // the stored password is read from the current connection string and saved again, so
            // the mask text is never saved as the password.
            if (password == "**********")
            {
                password = new SqlConnectionStringBuilder(ClientExecutorHolder.Holder.Client.GetSQLServerSettings()).Password;
            }

            // int.Parse throws on empty or non-numeric timeout or pool-size text, before anything
            // is saved.
            ClientExecutorHolder.Holder.Client.SaveSQLServerSettings(settings.Server, dbName, settings.WindowsAuth,
                userName, password, int.Parse(settings.ConnectTimeout), int.Parse(settings.MaxConnections));
        }

        #endregion

        #region Email Setting Page

        /// <summary>
        /// Reads each email value from configuration. A flag that is missing or is not
        /// "true"/"false" is reported as false, because TryParse leaves its out value false on
        /// failure.
        /// </summary>
        [WebMethod]
        public EmailGeneralSettings GetEmailGeneralSettings()
        {
            bool.TryParse(ConfigUtils.GetConfigParam("EmailSendAnon", false), out bool emailSendAnon);
            bool.TryParse(ConfigUtils.GetConfigParam("RequireSSL", false), out bool requireSSL);
            bool.TryParse(ConfigUtils.GetConfigParam("StartTLS", false), out bool useStartTLS);
            bool.TryParse(ConfigUtils.GetConfigParam("LinkToSavedReport", false), out bool linkToSavedReport);
            // A missing authentication type defaults to "1", the same default used when saving and
            // when sending a test message.
            var authenticationType = ConfigUtils.GetConfigParam("EmailAuthenticationType", false);
            if (string.IsNullOrEmpty(authenticationType))
            {
                authenticationType = "1";
            }

            // Port uses int.Parse, so a missing or non-numeric EmailPort makes this method throw.
            // Password and ClientSecret are always returned as the mask, never as the stored
            // values.
            var result = new EmailGeneralSettings
            {
                Server = ConfigUtils.GetConfigParam("EmailServer", false),
                Port = int.Parse(ConfigUtils.GetConfigParam("EmailPort", false)),
                SendAnon = emailSendAnon,
                AccountName = ConfigUtils.GetConfigParam("EmailAccountName", false),
                Password = "**********",
                SenderEmail = ConfigUtils.GetConfigParam("EmailFromEmail", false),
                SenderName = ConfigUtils.GetConfigParam("EmailFromName", false),
                RequireSSL = requireSSL,
                UseStartTLS = useStartTLS,
                UseReportUrl = linkToSavedReport,
                ReportUrl = ConfigUtils.GetConfigParam("EmailReportURL", false),
                TestEmailRecipient = ConfigUtils.GetConfigParam("TestEmailRecipient", false),
                Authentication = authenticationType,
                TenantId = ConfigUtils.GetConfigParam("EmailTenantId", false),
                ClientId = ConfigUtils.GetConfigParam("EmailClientId", false),
                ClientSecret = "**********"
            };
            return result;
        }

        /// <summary>
        /// Writes every field back. The third argument is true only for the two secret values, the
        /// same flag used when reading them for the test message.
        /// </summary>
        [WebMethod]
        public void SaveEmailGeneralSettings(EmailGeneralSettings settings)
        {
            ConfigUtils.UpdateConfigParam("EmailServer", settings.Server, false);
            ConfigUtils.UpdateConfigParam("EmailPort", settings.Port.ToString(), false);
            ConfigUtils.UpdateConfigParam("EmailSendAnon", settings.SendAnon.ToString(), false);
            ConfigUtils.UpdateConfigParam("EmailAccountName", settings.AccountName, false);
            // Skipped when the mask comes back, so an untouched password field keeps the stored
            // password; the client secret below follows the same rule.
            if (settings.Password != "**********")
            {
                ConfigUtils.UpdateConfigParam("EmailPassword", settings.Password, true);
            }

            ConfigUtils.UpdateConfigParam("EmailFromEmail", settings.SenderEmail, false);
            ConfigUtils.UpdateConfigParam("EmailFromName", settings.SenderName, false);

            ConfigUtils.UpdateConfigParam("RequireSSL", settings.RequireSSL.ToString(), false);
            ConfigUtils.UpdateConfigParam("StartTLS", settings.UseStartTLS.ToString(), false);
            ConfigUtils.UpdateConfigParam("LinkToSavedReport", settings.UseReportUrl.ToString(), false);
            ConfigUtils.UpdateConfigParam("EmailReportURL", settings.ReportUrl, false);
            ConfigUtils.UpdateConfigParam("TestEmailRecipient", settings.TestEmailRecipient, false);
            // Null values from the page are stored as the default "1" or as empty strings.
            ConfigUtils.UpdateConfigParam("EmailAuthenticationType", settings.Authentication ?? "1", false);
            ConfigUtils.UpdateConfigParam("EmailTenantId", settings.TenantId ?? string.Empty, false);
            ConfigUtils.UpdateConfigParam("EmailClientId", settings.ClientId ?? string.Empty, false);
            if (settings.ClientSecret != "**********")
            {
                ConfigUtils.UpdateConfigParam("EmailClientSecret", settings.ClientSecret, true);
            }
        }

        /// <summary>
        /// Sends a message using the values currently on the page rather than the saved ones.
        /// Secrets left blank or masked fall back to the stored values. Errors raised while sending
        /// return an anonymous object with Status "Failed" and the exception message instead of
        /// throwing.
        /// </summary>
        [WebMethod]
        public object SendTestEmailMessage(EmailGeneralSettings settings)
        {
            var password = settings.Password;
            if (string.IsNullOrWhiteSpace(password) || password == "**********")
            {
                password = ConfigUtils.GetConfigParam("EmailPassword", true);
            }
            var clientSecret = settings.ClientSecret;
            if (string.IsNullOrWhiteSpace(clientSecret) || clientSecret == "**********")
            {
                clientSecret = ConfigUtils.GetConfigParam("EmailClientSecret", true);
            }

            // Both secrets are encrypted with AESEncryption, using the key the client returns for
            // that name, with SHA-256 mode chosen by the feature switch. This happens outside the
            // try block, so an error here propagates to the caller rather than becoming a Failed
            // status.
            var useSHA256Encryption = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableSHA256Encryption");
            password = global::Common.Crypto.AESEncryption.Encrypt(password, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256Encryption);
            clientSecret = global::Common.Crypto.AESEncryption.Encrypt(clientSecret, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256Encryption);

            try
            {
                // A blank Authentication keeps 1, but text that does not parse becomes 0, since
                // int.TryParse sets its out value to 0 on failure; "abc" gives 0.
                int authenticationType = 1;
                if (!string.IsNullOrWhiteSpace(settings.Authentication))
                {
                    int.TryParse(settings.Authentication, out authenticationType);
                }

                // The message names the authenticated user of the current request as the sender.
                var message = $"Test email message sent from email server: {settings.Server} from Selrifen Administration UI by {HttpContext.Current.User.Identity.Name}.";
                ClientExecutorHolder.Holder.Client.MailTestEmailMessage(settings.Server, "Selrifen Test Email",
                    settings.Port.ToString(),
                    settings.AccountName, password, message, settings.SenderEmail, settings.SenderName,
                    settings.RequireSSL, settings.UseStartTLS, settings.SendAnon, settings.TestEmailRecipient,
                    authenticationType, settings.TenantId, settings.ClientId, clientSecret);
                return new
                {
                    Status = "Successful",
                    Message = "Successfully sent test email."
                };
            }
            catch (Exception ex)
            {
                return new
                {
                    Status = "Failed",
                    Message = ex.Message
                };
            }
        }
        #endregion

        #region General report setting

        /// <summary>
        /// Builds the report settings page: time zones, backup-day cutoff, inactive-item age, zone
        /// enforcement, date format, auto-load, custom SQL view and the new-look flag. Most of
        /// these fall back to a default when the stored value is empty.
        /// </summary>
        [WebMethod]
        public ReportGeneralSettings GetReportGeneralSettings()
        {
            var timeZonesData = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("TimeZone", string.Empty, string.Empty, null);
            // The entry with Id 0 is dropped from the time zone list.
            var timeZones = timeZonesData.Where(tz => tz.Id != 0).ToList();

            var timeZoneId = ConfigUtils.GetConfigParam("HtmlReportTimeZone", false);
            timeZoneId = string.IsNullOrEmpty(timeZoneId) ? Resources.SharedResources.DefaultTimeZone : timeZoneId;
            // int.Parse throws if the stored or default time zone is not a number.
            var selectedTimeZoneId = int.Parse(timeZoneId);

            // The position in this 24-entry list is what the page selects; it is mapped to and
            // from the stored offset hour below.
            var backupDays = new List<string> { "1 PM Yesterday", "2 PM Yesterday", "3 PM Yesterday", "4 PM Yesterday", "5 PM Yesterday", "6 PM Yesterday", "7 PM Yesterday", "8 PM Yesterday", "9 PM Yesterday", "10 PM Yesterday", "11 PM Yesterday", "Midnight Today", "1 AM Today", "2 AM Today", "3 AM Today", "4 AM Today", "5 AM Today", "6 AM Today", "7 AM Today", "8 AM Today", "9 AM Today", "10 AM Today", "11 AM Today", "Noon Today"};
            var backUpDayOffset = ClientExecutorHolder.Holder.Client.GetBackupDayOffsetHour();
            int backUpDayIndex;
            // Offsets 0 to 12 map to indexes 11 to 23, and offsets 13 to 23 map to indexes 0 to
            // 10. Offset 0 gives 11 ("Midnight Today"), 12 gives 23 ("Noon Today"), 13 gives 0 ("1
            // PM Yesterday") and 23 gives 10 ("11 PM Yesterday"). An offset outside 0 to 23 gives
            // an index outside the list.
            if (backUpDayOffset <= 12)
            {
                backUpDayIndex = 11 + backUpDayOffset;
            }
            else
            {
                backUpDayIndex = backUpDayOffset - 13;
            }

            // Defaults to 35 days when the value is missing or not an integer.
            if (!int.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("OmitInactiveItemAge", false), out int inactiveDays))
            {
                inactiveDays = 35;
            }

            var zoneEnforcementLevels = new List<string> { "Operators and Standard Users", "Standard Users Only", "No Users" };
            var zoneEnforcementLevel = ClientExecutorHolder.Holder.Client.GetConfigParam("ZoneEnforcement", false);
            zoneEnforcementLevel = string.IsNullOrEmpty(zoneEnforcementLevel) ? Resources.SharedResources.DefaultZoneEnforcementLevel : zoneEnforcementLevel;

            // Auto-zoning defaults to false. Auto-load and the new-look flag below default to true
            // when empty, and Convert.ToBoolean throws on text other than true or false.
            bool.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("TimeZoneAutoZoningEnabled", false), out bool timeZoneAutomaticZoningEnabled);
            var autoLoadReportEnabled = ClientExecutorHolder.Holder.Client.GetConfigParam("AutoLoadReportEnabled", false);
            var actualAutoLoadReportEnabled = string.IsNullOrEmpty(autoLoadReportEnabled) || Convert.ToBoolean(autoLoadReportEnabled);

            var dateFormats = new string[] { "MM/DD", "DD/MM" }.ToList();
            var dateFormat = ClientExecutorHolder.Holder.Client.GetConfigParam("DateFormat", false);
            // Upper-cased so a stored "MM/dd" or "dd/MM" matches an entry of dateFormats; an empty
            // value defaults to "MM/DD".
            dateFormat = !string.IsNullOrEmpty(dateFormat) ? dateFormat.ToUpper() : "MM/DD";

            var sqlViewForReporting = ClientExecutorHolder.Holder.Client.GetConfigParam("SqlViewForReporting", false);
            var viewRaw = ClientExecutorHolder.Holder.Client.GetConfigParam("UseNewLookInEmailAndExports", false);
            var accessNewLookInEmailAndExports = string.IsNullOrEmpty(viewRaw) || Convert.ToBoolean(viewRaw);
            var result = new ReportGeneralSettings
            {
                TimeZones = timeZones,
                TimeZoneId = selectedTimeZoneId,
                BackupDayNames = backupDays,
                BackupDayIndex = backUpDayIndex,
                InactiveDays = inactiveDays,
                ZoneEnforcementLevels = zoneEnforcementLevels,
                ZoneEnforcementLevel = zoneEnforcementLevel,
                DateFormats = dateFormats,
                DateFormat = dateFormat,
                TimeZoneAutoZoningEnabled = timeZoneAutomaticZoningEnabled,
                AutoLoadReportEnabled = actualAutoLoadReportEnabled,
                CustomView = sqlViewForReporting,
                UseNewLookInEmailAndExports = accessNewLookInEmailAndExports
            };
            return result;
        }

        /// <summary>
        /// Converts the page's values back to their stored forms. The backup-day and date-format
        /// conversions here are the inverses of those in GetReportGeneralSettings.
        /// </summary>
        [WebMethod]
        public void SaveReportGeneralSettings(ReportGeneralSettings settings)
        {
            ConfigUtils.UpdateConfigParam("HtmlReportTimeZone", settings.TimeZoneId.ToString(), false);
            int zeroBasedBackupDayIndex;
            // Indexes 0 to 10 become offsets 13 to 23, and indexes 11 to 23 become offsets 0 to
            // 12. Index 0 ("1 PM Yesterday") saves 13 and index 11 ("Midnight Today") saves 0, so
            // a read followed by a save keeps the same hour.
            if (settings.BackupDayIndex < 11)
            {
                zeroBasedBackupDayIndex = 13 + settings.BackupDayIndex;
            }
            else
            {
                zeroBasedBackupDayIndex = settings.BackupDayIndex - 11;
            }
            ClientExecutorHolder.Holder.Client.SetBackupDayOffsetHour(zeroBasedBackupDayIndex);

            ClientExecutorHolder.Holder.Client.UpdateConfigParam("OmitInactiveItemAge", settings.InactiveDays.ToString(), false);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ZoneEnforcement", settings.ZoneEnforcementLevel, false);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("TimeZoneAutoZoningEnabled", settings.TimeZoneAutoZoningEnabled.ToString(), false);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("AutoLoadReportEnabled", settings.AutoLoadReportEnabled.ToString(), false);

            var selectedDateFormat = settings.DateFormat;
            // Any value other than MM/DD, ignoring case, including null, is saved as "dd/MM".
            if (string.Equals(selectedDateFormat, "MM/DD", StringComparison.OrdinalIgnoreCase))
            {
                selectedDateFormat = "MM/dd";
            }
            else
            {
                selectedDateFormat = "dd/MM";
            }
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("DateFormat", selectedDateFormat, false);

            // A null or blank view is stored as "default". The view is first applied through the
            // client, then recorded under SqlViewForReporting, which the get method returns as
            // CustomView.
            var customView = settings.CustomView?.Trim();
            customView = string.IsNullOrEmpty(customView) ? "default" : customView;

            ClientExecutorHolder.Holder.Client.SetCustomViewForReporting(customView);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("SqlViewForReporting", customView, false);

            ClientExecutorHolder.Holder.Client.UpdateConfigParam("UseNewLookInEmailAndExports", settings.UseNewLookInEmailAndExports.ToString(), false);
        }
        #endregion

        #region Advanced application settings
        /// <summary>
        /// Loads logging, package and collector settings. The collector list gets a synthetic first
        /// entry with id -500, which is also the preselected id and stands for all collectors.
        /// </summary>
        [WebMethod]
        public AdvancedApplicationSettings GetAdvancedApplicationSettings()
        {
            var wcfEndpointUri = ClientExecutorHolder.Holder.Client.GetConfigParam("WcfEndpointUri", false);
            var appServerLogPath = ClientExecutorHolder.Holder.Client.GetAppServerLogPath();
            var appServerLogLevels = new List<string> { "OFF", "INFO", "DEBUG", "WARN", "ERROR" };
            var appServerLogLevel = ClientExecutorHolder.Holder.Client.GetAppServerLogLevel();
            var packagesPath = ClientExecutorHolder.Holder.Client.GetConfigParam("AutoDebugFilePath", false);
            // A missing or non-numeric retention defaults to 3 days.
            if (!int.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("BoSupLogCaptureRetentionDays", false), out int packagesRetention))
            {
                packagesRetention = 3;
            }
            var dataCollectorZParams = ClientExecutorHolder.Holder.Client.GetDataCollectorZParams().ToList<DataCollectorSettings>();

            // Add "All Data Collectors" option on top 
            var allCollectorOption = new DataCollectorSettings();
            allCollectorOption.CollectorName = "All Data Collectors";
            allCollectorOption.DataCollectorId = -500;
            dataCollectorZParams.Insert(0, allCollectorOption);

            var result = new AdvancedApplicationSettings
            {
                ServiceEndpoint = wcfEndpointUri,
                AppServerLogPath = appServerLogPath,
                AppServerLogLevels = appServerLogLevels,
                AppServerLogLevel = appServerLogLevel,
                PackagesPath = packagesPath,
                PackagesRetention = packagesRetention,
                DataCollectors = dataCollectorZParams,
                DataCollectorId = -500
            };
            return result;
        }

        /// <summary>
        /// Saves only the log path, log level, package path and retention. ServiceEndpoint and the
        /// collector selection are not written here; per-collector values go through
        /// SetConfigParam.
        /// </summary>
        [WebMethod]
        public void SaveAdvancedApplicationSettings(AdvancedApplicationSettings settings)
        {
            ClientExecutorHolder.Holder.Client.SetAppServerLogPath(settings.AppServerLogPath);
            ClientExecutorHolder.Holder.Client.SetAppServerLogLevel(settings.AppServerLogLevel);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("AutoDebugFilePath", settings.PackagesPath, false);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("BoSupLogCaptureRetentionDays", settings.PackagesRetention.ToString(), false);
        }

        [WebMethod]
        public object SetConfigParam(string paramName, string paramValue, int hostnodeId)
        {
            try
            {
                // -500 is the id GetAdvancedApplicationSettings gives the "All Data Collectors"
                // entry, so that choice updates the global parameter. Any other id updates the
                // value for that host only.
                if (hostnodeId != -500)
                {
                    ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(paramName, paramValue, false, hostnodeId);
                }
                else
                {
                    ClientExecutorHolder.Holder.Client.UpdateConfigParam(paramName, paramValue, false);
                }

                // Errors from the client are returned as a Failed status with the exception
                // message instead of being thrown.
                return new
                {
                    Status = "Successful",
                    Message = "Successfully set \"" + paramName + "\" to \"" + paramValue + "\""
                };
            }
            catch (Exception ex)
            {
                return new
                {
                    Status = "Failed",
                    Message = ex.Message
                };
            }
        }
        #endregion
    }
}
