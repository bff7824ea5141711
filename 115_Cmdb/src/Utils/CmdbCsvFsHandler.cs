/*
 * Reads client records from a CSV file whose path, separator and optional credentials come from a
 * CmdbServerProperties object, using the parsing and mapping inherited from CmdbFileBaseUtils.
 * TestConnection and CollectCmdbClients follow one pattern: validate the properties, then run the
 * work either directly or through an Impersonation wrapper when a user name is set. TestConnection
 * only checks that the file exists, while CollectCmdbClients opens it, parses the rows into DTOs
 * and maps them into clients keyed by record id. Any failure, including a validation failure, is
 * logged and rethrown as TestConnectionException or CollectBackupException with the product
 * description prefixed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selrifen.ManagedAPI;
using static Cmdb.Helpers.Constants;
using Selrifen.ManagedAPI.Extensions;
using Cmdb.Helpers;

namespace Cmdb.Utils
{
    public class CmdbCsvFsHandler : CmdbFileBaseUtils
    {
        public CmdbServerProperties Properties { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// The separator enum's description must be exactly one character, since char.Parse throws
        /// otherwise; a description of "," gives ','. InitZonesCollections must run here so that
        /// ClientZones is a non-null list before HandleClientZone adds to it during mapping.
        /// </summary>
        public CmdbCsvFsHandler(CmdbServerProperties properties, string productDescription)
        {
            Properties = properties;
            ProductDescription = productDescription;
            Separator = char.Parse((properties.Separator).GetDescription<FieldSeparator>());
            InitZonesCollections();
        }

        public void TestConnection()
        {
            Logger.LogDomInfo($"Testing connection {ProductDescription}... ");
            // The validation exception thrown below is caught by this same handler, so a bad
            // property surfaces as a TestConnectionException with a message like "<product>:
            // Failed to open connection. Server properties: You must provide the password." and is
            // logged twice.
            try
            {
                string errorProperties = "";
                if (ValidateServerProperties(ref errorProperties))
                {
                    if (!String.IsNullOrEmpty(Properties.UserName) || !String.IsNullOrEmpty(Properties.UserName))
                    {
                        // When credentials are given, the existence check is passed as a delegate
                        // to Impersonation together with the user name and password.
                        Impersonation imp = new Impersonation(Properties.UserName, Properties.Password, true, () =>
                        {
                            Exist();
                        });
                    }
                    else
                    {
                        Exist();
                    }


                }
                else
                {
                    var message = $"Server properties: {errorProperties}";
                    Logger.LogError(message);
                    throw new Exception(message);
                }
            }
            catch (Exception e)
            {
                var error = $"{ProductDescription}: Failed to open connection. {e.Message}";
                Logger.LogError(error);
                throw new TestConnectionException(error);
            }

        }
        /// <summary>
        /// Checks run in order and stop at the first failure, writing its text into error: a user
        /// name without a password, then a missing file path, then the extension. The extension
        /// test ignores case, so "clients.CSV" passes, while "clients.txt" or a path with no
        /// extension (GetExtension gives an empty string) fails.
        /// </summary>
        public bool ValidateServerProperties(ref string error)
        {
            if (!String.IsNullOrEmpty(Properties.UserName) && String.IsNullOrEmpty(Properties.Password))
            {
                error = $"You must provide the {nameof(Properties.Password).ToLower()}.";
                return false;
            }

            if (String.IsNullOrEmpty(Properties.FilePath))
            {
                error = $"You must provide the {"file path."}.";
                return false;
            }

            var extension = Path.GetExtension(Properties.FilePath);
            if (extension.ToLowerInvariant() != (".csv"))
            {
                error = $"A file with a CSV extension is expected: {Properties.FilePath}";
                return false;
            }
            return true;
        }

        public IDictionary<string, CmdbClient> CollectCmdbClients()
        {
            IDictionary<string, CmdbClient> clientsFromFile;
            Logger.LogDomInfo($"Extracting data from {ProductDescription}... ");
            try
            {
                string errorProperties = "";
                if (ValidateServerProperties(ref errorProperties))
                {
                    if (!String.IsNullOrEmpty(Properties.UserName) || !String.IsNullOrEmpty(Properties.UserName))
                    {
                        // Pre-assigned so the variable captured by the lambda is definitely
                        // assigned; the value returned is whatever the delegate stored in it.
                        clientsFromFile = null;
                        Impersonation imp = new Impersonation(Properties.UserName, Properties.Password, true, () =>
                        {
                            clientsFromFile = ReadClientsFromFile();
                        });
                        return clientsFromFile;
                    }
                    else
                    {
                        return ReadClientsFromFile();
                    }
                }
                else
                {
                    var message = $"Server properties: {errorProperties}";
                    Logger.LogError(message);
                    throw new Exception(message);
                }
            }
            catch (Exception e)
            {
                // As in TestConnection, validation failures thrown inside the try are also caught
                // and wrapped here, as CollectBackupException.
                var error = $"{ProductDescription}: Failed extracting data. {e.Message}";
                Logger.LogError(error);
                throw new CollectBackupException(error);
            }
        }

        /// <summary>
        /// Used only as a probe by TestConnection; it does not open the file.
        /// </summary>
        private void Exist()
        {
            if (!File.Exists(Properties.FilePath))
            {
                throw new Exception($"File does not exist. {Properties.FilePath}");
            }
        }

        /// <summary>
        /// Repeats the existence check because it is also the entry point when no impersonation is
        /// used. The reader is consumed by ReadDataFile, whose first line must be the header, and
        /// the DTOs are mapped into a case-insensitive dictionary keyed by record id; mapping also
        /// fills ClientZones and Zones as a side effect.
        /// </summary>
        IDictionary<string, CmdbClient> ReadClientsFromFile()
        {
            IDictionary<string, CmdbClient> clients = new Dictionary<string, CmdbClient>();
            if (!File.Exists(Properties.FilePath))
            {
                throw new Exception($"File does not exist. {Properties.FilePath}");
            }
            StreamReader file = new StreamReader(Properties.FilePath);
            var cmdbClientCsvDtos = ReadDataFile(file, Properties);
            clients = MapCmdbClientCsvDtos(cmdbClientCsvDtos);
            file.Dispose();
            return clients;
        }
    }
}
