/*
 * Reads backup servers from the repository and reports, for each server, which password properties
 * currently hold a value; it also writes new values for those properties back. Both paths parse
 * the product's XML property schema and pick its visible password properties through
 * GetPasswordProperties. They match these by propid against the key/value XML nodes stored under
 * the product's name in the server's connection entries. The update path edits those nodes in
 * place, rebuilds every connection entry into typed key/value tables serialized as JSON, and hands
 * the result to the repository.
 */
using System.Xml;
using System.Xml.Linq;
using System.Text.Json;
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using AppServerReference;
using System.ServiceModel.Channels;

namespace Selrifen.WebApi.Bll;

public class BackupServersService(IBackupServersRepository backupServersRepository)
    : IBackupServersService
{
    private readonly IBackupServersRepository _backupServersRepository = backupServersRepository;

    /// <summary>
    /// The repository returns parallel arrays: serversConn[i] holds the connection entries for
    /// backupServers[i], so both are read by the same index.
    /// </summary>
    public async Task<BackupServerResponse[]> GetBackupServers(bool showAllFields)
    {
        (Server[] backupServers, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[][] serversConn, BackupProduct[] backupProduct) = await _backupServersRepository.GetBackupServers();

        List<BackupServerResponse> response_l = [];

        for (int i = 0; i < backupServers.Length; i++)
        {
            Server backupServer = backupServers[i];
            ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] productsConn = serversConn[i];
            // A null or non-positive Id fails this test, so such servers are left out of the
            // response.
            if (backupServer.Id > 0)
            {
                // Single throws if the product id matches no product or more than one.
                BackupProduct product = backupProduct.Single(p => p.ProductId == backupServer.ProductId);

                // The connection entry whose key equals the product name holds an XmlNode array;
                // each node carries b:Key and b:Value children.
                XmlNode[] productConnList = (XmlNode[])productsConn.Single(f => (string)f.Key == product.ProductName).Value;
                XElement productProperties = XDocument.Load(new StringReader(product.PropertiesSchema)).Root!;

                IEnumerable<XElement> productPasswordProperties = GetPasswordProperties(productProperties.Elements("Property"));

                // Dictionary.Add below throws if two connection nodes share a key.
                Dictionary<string, object> productFields = [];
                List<string> productPasswordFields = [];

                foreach (XmlNode productConn in productConnList)
                {
                    string? key = productConn["b:Key"]?.InnerText;
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        string? value = productConn["b:Value"]?.InnerText;
                        bool hasValue = !string.IsNullOrWhiteSpace(value);
                        bool isPasswordField = false;

                        foreach (XElement productPasswordProperty in productPasswordProperties)
                        {
                            string? propId = (string?)productPasswordProperty.Attribute("propid");

                            // A password property counts only when it has a non-blank value; for
                            // example, an empty stored password is neither listed in
                            // PasswordFields nor placed in Fields.
                            if ((key == propId) && hasValue)
                            {
                                productPasswordFields.Add(propId!);

                                isPasswordField = true;
                                break;
                            }
                        }

                        // Non-password fields with values are collected only when showAllFields is
                        // set; otherwise Fields is sent as null.
                        if (showAllFields && !isPasswordField && hasValue)
                        {
                            productFields.Add(key, value!);
                        }
                    }
                }

                response_l.Add(new BackupServerResponse { BackupServerId = backupServer.Id!.Value, BackupServerName = backupServer.FqName, BackupProductName = product.ProductName, Fields = showAllFields ? productFields : null, PasswordFields = [.. productPasswordFields] });
            }
        }

        return response_l.ToArray();
    }

    /// <summary>
    /// Accepts only keys that are visible password properties with a current non-blank value; any
    /// other key throws InvalidPasswordFieldException before anything is persisted.
    /// </summary>
    public async Task UpdatePasswordFields(int backupServerId, Dictionary<string, string> passwordFields)
    {
        (Server backupServer, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] productConn, BackupProduct backupProduct) = await _backupServersRepository.GetBackupServer(backupServerId);

        XmlNode[] productConnList = (XmlNode[])productConn.Single(f => (string)f.Key == backupProduct.ProductName).Value;
        XElement productProperties = XDocument.Load(new StringReader(backupProduct.PropertiesSchema)).Root!;

        IEnumerable<XElement> productPasswordProperties = GetPasswordProperties(productProperties.Elements("Property"));
        List<string> productPasswordFields = [];

        foreach (XmlNode productConn_ in productConnList)
        {
            string? key = productConn_["b:Key"]?.InnerText;
            if (!string.IsNullOrEmpty(key))
            {
                foreach (XElement productPasswordField in productPasswordProperties)
                {
                    string? propId = (string?)productPasswordField.Attribute("propid");

                    if (key == propId)
                    {
                        string? value = productConn_["b:Value"]?.InnerText;
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            productPasswordFields.Add(propId);

                            break;
                        }
                    }
                }
            }
        }

        // Values for keys checked before a failing key are already written into the in-memory
        // nodes, but the exception stops the save at the end.
        foreach (KeyValuePair<string, string> passwordField in passwordFields)
        {
            if (!productPasswordFields.Contains(passwordField.Key))
            {
                throw new InvalidPasswordFieldException(passwordField.Key);
            }

            // This writes into nodes of the same array held by productConn, so the rebuild loop
            // below picks up the new values.
            productConnList.Single(f => (string?)f["b:Key"]?.InnerText == passwordField.Key)["b:Value"]!.InnerText = passwordField.Value;
        }

        List<ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType> newProductConn = [];

        // Entries whose value is an XmlNode array become key/value tables; all other entries pass
        // through unchanged.
        foreach(var c in productConn) {
            XmlNode[]? xmlList = c.Value as XmlNode[];
            if(xmlList != null)
            {
                System.Collections.Hashtable newKeyValueList = new System.Collections.Hashtable();

                foreach (XmlNode kv in xmlList) {
                    var key = kv["b:Key"]?.InnerText;
                    // Nodes with an empty key are dropped, and Hashtable.Add throws on a repeated
                    // key.
                    if(string.IsNullOrEmpty(key)) continue;
                    var value = kv["b:Value"]?.InnerText;
                    // The i:type text is matched by substring, in order: int, long, double or
                    // decimal, then bool, with anything else kept as the raw string. For example,
                    // a value of "1.5" with a type containing "double" becomes 1.5 under the
                    // invariant culture.
                    var type = kv["b:Value"]!.Attributes!["i:type"]!.Value;
                    
                    if(type != null) {
                        if(type.Contains("int")) {
                            newKeyValueList.Add(key, Convert.ToInt32(value));
                        } else if(type.Contains("long")) {
                            newKeyValueList.Add(key, Convert.ToInt64(value));
                        } else if(type.Contains("double") || type.Contains("decimal")) {
                            newKeyValueList.Add(key, Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
                        } else if(type.Contains("bool")) {
                            newKeyValueList.Add(key, Convert.ToBoolean(value));
                        } else {
                            newKeyValueList.Add(key, value);
                        }
                    } else {
                        newKeyValueList.Add(key, value);
                    }
                }
           
                // The stored value is the marker prefix followed directly by the table's JSON.
                newProductConn.Add(new ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType {Key = c.Key, Value = "#HASHTABLE_TO_JSON#" + JsonSerializer.Serialize(newKeyValueList)});
            } else {
                // The entry keyed hostnode_id is always sent with the value -1 in place of its
                // stored one.
                newProductConn.Add(new ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType {Key = c.Key, Value = (string)c.Key == "hostnode_id" ? -1 : c.Value});
            }
        }

        await _backupServersRepository.UpdateBackupServer(backupServerId, [.. newProductConn]);
    }

    /// <summary>
    /// Yields schema Property elements with password="yes" whose hidden attribute is absent or
    /// "no"; for example, password="yes" with hidden="yes" is skipped. The iterator is lazy and
    /// runs again on each enumeration.
    /// </summary>
    private static IEnumerable<XElement> GetPasswordProperties(IEnumerable<XElement> elements)
    {
        foreach (XElement element in elements)
        {
            string? hidden = (string?)element.Attribute("hidden");
            if ((string?)element.Attribute("password") == "yes" && (hidden == null || hidden == "no"))
            {
                yield return element;
            }
        }
    }
}
