/*
 * Keeps an access/refresh token pair in one of two stores: a JSON file or a value under a 64-bit
 * HKLM registry key. AuthTokenFactory picks the store from saveToRegistry, builds it with the
 * caller's tokens and calls LoadToken before returning it. LoadToken asks the store's GetToken for
 * the stored pair and then overwrites the protected fields with it. When nothing is stored yet,
 * both stores save the constructor tokens and return them. The file store AES-encrypts both tokens
 * on write and decrypts them on read. The registry store writes the serialized JSON as it is.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;
using Newtonsoft.Json;
using PelveVel.RestApi.Api.ResponseModels;
using System.IO;
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common
{
    public abstract class AuthToken
    {
        /// <summary>
        /// Until LoadToken runs these hold the constructor values. GetToken also uses them to seed
        /// a new store or as the file store's fallback result.
        /// </summary>
        protected string _accessToken;
        protected string _refreshToken;
        /// <summary>
        /// Set by GetToken and serialized by SaveToken, so it must be non-null before SaveToken is
        /// called directly.
        /// </summary>
        public AuthTokenRsp Token { get; set; }
        public AuthToken(string accessToken, string refreshToken)
        {
            _accessToken = accessToken;
            _refreshToken = refreshToken;
        }
        /// <summary>
        /// Returns the stored pair, or seeds the store from the constructor fields when nothing is
        /// stored yet.
        /// </summary>
        public abstract AuthTokenRsp GetToken();
        public abstract void SaveToken();
        public abstract void DeleteToken();
        /// <summary>
        /// Throws when GetToken returns null. Otherwise the fields are replaced by the loaded
        /// values, which may differ from the constructor arguments.
        /// </summary>
        public void LoadToken()
        {
            Token = GetToken();
            if (Token == null)
            {
                Logger.LogDomError("Authentication token is Null.");
                throw new Exception("Authentication token is Null.");
            }
            _accessToken = Token?.AccessToken;
            _refreshToken = Token?.RefreshToken;
        }

    }

    public static class AuthTokenFactory
    {
        /// <summary>
        /// LoadToken runs here, so any exception from the chosen store (registry failures, a null
        /// token) reaches the caller of Create. No half-loaded object is returned.
        /// </summary>
        public static AuthToken Create(string workingDirectory, string serverName, string accessToken, string refreshToken, bool saveToRegistry = false)
        {

            AuthToken tokenObj;
            if (saveToRegistry)
            {
                tokenObj = new AuthTokenRegistry(accessToken, refreshToken, serverName);
            }
            else
            {
                tokenObj = new AuthTokenFile(accessToken, refreshToken, workingDirectory);
            }
            tokenObj.LoadToken();
            return tokenObj;
        }
    }
    public class AuthTokenFile : AuthToken
    {
        protected readonly string _tokenFileName;
        public AuthTokenFile(string accessToken, string refreshToken, string workingDirectory) : base(accessToken, refreshToken)
        {
            _tokenFileName = GetTokenFileName(workingDirectory);
        }
        /// <summary>
        /// Example: "C:\work\inprogressjobs" becomes "C:\work\backup\AccessToken.json". A path
        /// containing "testconn", such as "D:\jobs\testconn\x", first becomes "D:\jobs\x\backup".
        /// Only the first listed folder name found is replaced, but Replace swaps every occurrence
        /// of it. All matching is case-sensitive.
        /// </summary>
        private static string GetTokenFileName(string workingDirectory)
        {
            var tem = workingDirectory;
            if (tem.Contains("testconn"))
            {
                tem = tem.Replace("testconn\\", "") + @"\backup";
            }
            var folders = new string[] { "inprogressjobs", "mediainventory", "policy" };
            foreach (var folder in folders)
            {
                if (tem.Contains(folder))
                {
                    tem = tem.Replace(folder, "backup");
                    break;
                }
            }
            return Path.Combine(tem, "AccessToken.json");
        }
        public override void SaveToken()
        {
            //Copy the token and set the AccessToken to encrypted string
            string copyAccessToken = Token.AccessToken;
            // Plain values are kept so they can be put back after writing. The in-memory Token
            // then stays decryptable while the file holds only ciphertext.
            string copyRefreshToken = Token.RefreshToken;
            // GetToken decrypts with the same GetEncryptionKey call, so both sides must keep using
            // the same argument.
            Token.AccessToken = AESEncryption.Encrypt(Token.AccessToken, InteropUtils.GetEncryptionKey("unknown"));
            Token.RefreshToken = AESEncryption.Encrypt(Token.RefreshToken, InteropUtils.GetEncryptionKey("unknown"));

            var jsonToken = JsonConvert.SerializeObject(Token);
            System.IO.File.WriteAllText(_tokenFileName, jsonToken);

            //Set copy values to AccessToken and RefereshToken
            Token.AccessToken = copyAccessToken;
            Token.RefreshToken = copyRefreshToken;
        }
        /// <summary>
        /// There are three outcomes. If the file exists and is non-empty, it is decrypted and
        /// returned. If the file is missing, the store is seeded and saved. If the file is empty or
        /// anything throws, a warning is logged and a new pair built from the fields is returned
        /// without being saved.
        /// </summary>
        public override AuthTokenRsp GetToken()
        {
            try
            {
                if (System.IO.File.Exists(_tokenFileName))
                {
                    var content = System.IO.File.ReadAllText(_tokenFileName);
                    if (!string.IsNullOrEmpty(content))
                    {

                        // If the content deserializes to null, the next line throws, and the catch
                        // below turns that into the fallback pair.
                        Token = JsonConvert.DeserializeObject<AuthTokenRsp>(content);
                        Token.AccessToken = AESEncryption.Decrypt(Token.AccessToken, InteropUtils.GetEncryptionKey("unknown"));
                        Token.RefreshToken = AESEncryption.Decrypt(Token.RefreshToken, InteropUtils.GetEncryptionKey("unknown"));
                        return Token;
                    }
                }
                else
                {
                    Token = new AuthTokenRsp() { AccessToken = _accessToken, RefreshToken = _refreshToken };
                    SaveToken();
                    return Token;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"Error getting token: {ex.Message} / {ex.StackTrace}");
            }
            return new AuthTokenRsp() { AccessToken = _accessToken, RefreshToken = _refreshToken };
        }

        /// <summary>
        /// Removes only the file. The in-memory Token and fields keep their values.
        /// </summary>
        public override void DeleteToken()
        {
            Logger.LogInfo($"Deleting Pelvevel Metallic token from file system");
            if (File.Exists(_tokenFileName))
            {
                File.Delete(_tokenFileName);
            }
        }
    }
    public class AuthTokenRegistry : AuthToken
    {
        protected readonly string _tokenKeyName;
        public AuthTokenRegistry(string accessToken, string refreshToken, string serverName) : base(accessToken, refreshToken)
        {
            // Each server name gets its own key. The Wow6432Node path is opened through the 64-bit
            // view.
            _tokenKeyName = $@"SOFTWARE\Wow6432Node\DalneNo_PelveVel\{serverName}";
        }

        /// <summary>
        /// Unlike the file store, errors here are logged and rethrown, and the tokens are stored
        /// without encryption.
        /// </summary>
        public override AuthTokenRsp GetToken()
        {
            try
            {
                using (RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    if (localMachineKey != null)
                    {
                        using (var key = localMachineKey.OpenSubKey(_tokenKeyName, RegistryRights.FullControl))
                        {
                            if (key != null)
                            {
                                var jsonToken = key.GetValue("Token");
                                if (jsonToken != null)
                                {
                                    Token = JsonConvert.DeserializeObject<AuthTokenRsp>(jsonToken as string);
                                    return Token;
                                }
                                // An existing key without a Token value is treated as an error,
                                // not seeded.
                                var msg = $"Token Key is empty for the registry Path { _tokenKeyName}";
                                Logger.LogDomError(msg);
                                throw new Exception(msg);
                            }
                            else
                            {
                                // A missing key is seeded. SaveToken creates the key and writes
                                // the constructor pair.
                                Token = new AuthTokenRsp() { AccessToken = _accessToken, RefreshToken = _refreshToken };
                                SaveToken();
                                return Token;
                            }

                        }
                    }
                    // Reached only when the base key could not be opened.
                    throw new Exception($"It was not possible to access the registry for { RegistryHive.LocalMachine }");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Error getting token from registry:", ex);
                throw;
            }
        }

        public override void SaveToken()
        {
            var jsonToken = JsonConvert.SerializeObject(Token);
            using (RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // Opens the key writable. If it is absent, CreateSubKey below creates it along
                // with any missing parent keys.
                using (var key = localMachineKey.OpenSubKey(_tokenKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
                {
                    if (key != null)
                    {
                        key.SetValue("Token", jsonToken);
                    }
                    else
                    {
                        var tem = localMachineKey.CreateSubKey(_tokenKeyName);
                        tem.SetValue("Token", jsonToken, RegistryValueKind.String);
                        tem.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the whole key subtree, and only when the key can be opened writable. Failures
        /// are logged and rethrown.
        /// </summary>
        public override void DeleteToken()
        {
            Logger.LogInfo($"Deleting Pelvevel Metallic token from registry");
            using (RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                if (localMachineKey != null)
                {
                    try
                    {
                        using (RegistryKey key = localMachineKey.OpenSubKey(_tokenKeyName, true))
                        {
                            if (key != null)
                            {
                                localMachineKey.DeleteSubKeyTree(_tokenKeyName);
                            }
                        }
                    }
                    catch (Exception deleteException)
                    {
                        Logger.LogError("Error deleting key from registry", deleteException);
                        throw;
                    }
                }
            }
        }
    }
}
