/*
 * Loads, shapes and saves backup server properties, and reports which licensed modules are
 * enabled. Loading builds a Hashtable keyed by product name. Each product entry holds its stored
 * values merged into property controls parsed from that product's XML definition, plus server
 * names, ids and lookup items, with spaces in product names turned into underscores.
 * SaveServerProperties takes that shape back, turns the posted dictionaries into Hashtables,
 * restores the spaced names, strips keys only the form needs and hands the rest to SaveChanges to
 * add or edit servers. License status is rebuilt on each call, and the last good result is kept in
 * the runtime cache per user or session so a stale copy can be returned when rebuilding throws.
 */
using Selrifen.Licensing;
using Common;
using Entities;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Caching;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Serialization;
using System.Web.Services;
using System.Xml.Linq;
using System.ServiceModel;
using System.Linq.Expressions;
using TormeVan.Controls;


namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState
    {
        /// <summary>
        /// Builds edit-form data for existing servers. For each backup product of the given
        /// servers, it fills that product's controls with stored values, attaches the matching
        /// servers' names and ids, and registers lookup items under the normalized name. Example:
        /// product "A B" with servers 3 and 7 ends up under key "A_B" with serverIds [3, 7] and the
        /// two FqNames joined by a line break.
        /// </summary>
        [WebMethod]
        public Hashtable GetServerPropertiesByServerIds(int[] serverIds)
        {
            // The client's table must hold one Hashtable per product name plus a "hostnode_dict"
            // Hashtable keyed the same way, because both are cast and re-keyed below.
            Hashtable serverProperties = ClientExecutorHolder.Holder.Client.GetServerPropertiesByServerIds(serverIds);
            BackupProduct[] backupProducts = ClientExecutorHolder.Holder.Client.GetBackupProductsByServerIds(serverIds);
            List<Server> servers = new List<Server>();

            // This makes one client call per id. The servers are filtered by ProductId below so
            // that names, ids and notes go to the right product.
            foreach (int id in serverIds)
                servers.Add(ClientExecutorHolder.Holder.Client.GetServerById(id));

            // ToDictionary throws ArgumentException if two products share a ProductName, so names
            // must be unique among the returned products.
            Dictionary<string, BackupProduct> productsDict = backupProducts.ToDictionary(bp => bp.ProductName);
            List<string> productNames = new List<string>();
            string servernotes = "";
            Hashtable hostnodeLookupItems = new Hashtable();
            // The table is stored before the loop, so the lookup lists added inside the loop
            // appear in the returned result.
            serverProperties["hostnode_lookup_items"] = hostnodeLookupItems;
            foreach (string productName in productsDict.Keys)
            {
                int backupProductId = productsDict[productName].ProductId;
                // Fresh controls are parsed from the product's XML definition. Only controls whose
                // PropertyId matches a stored key get their Value replaced; the rest keep their
                // defaults.
                List<ServerPropertyControl> serverPropControls = GetServerPropertyControlsByProductId(backupProductId);
                Hashtable serverPropValues = (Hashtable)serverProperties[productName];
                foreach (string propId in serverPropValues.Keys)
                {
                    // Find returns null for a stored value with no matching control in the
                    // definition. Such a value stays in the Hashtable, but no control carries it.
                    ServerPropertyControl serverPropControl = serverPropControls.Find(spc => spc.PropertyId == propId);
                    if (serverPropControl != null)
                        serverPropControl.Value = serverPropValues[propId].ToString();
                }

                serverPropValues["serverPropertyControls"] = serverPropControls;
                serverPropValues["serverNames"] = string.Join(Environment.NewLine, servers.Where(s => s.ProductId == backupProductId).Select(s => s.FqName));
                // Each matching server must have an Id value, or Id.Value throws.
                serverPropValues["serverIds"] = servers.Where(s => s.ProductId == backupProductId).Select(s => s.Id.Value).ToList();
                serverPropValues["backupProductId"] = productsDict[productName].ProductId;
                serverPropValues["backupProductName"] = productsDict[productName].ProductName;
                serverPropValues["backupProductTabName"] = productsDict[productName].DisplayName;
                serverPropValues["backupProductDisplayName"] = productsDict[productName].DisplayName;

                // Normalize product name: "Veeam Backup and Replication" -> "Veeam_Backup_and_Replication"
                string normalizedProductName = NormalizeBackupProductName(productName);
                // Re-keying happens only when the name contains a space. Changing serverProperties
                // inside the loop is allowed because the loop walks productsDict.Keys, not the
                // Hashtable itself.
                if (!normalizedProductName.Equals(productName, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Update serverProperties dictionary key
                    serverProperties[normalizedProductName] = serverProperties[productName];
                    serverProperties.Remove(productName);

                    // Update hostnode_dict key
                    Hashtable hostnodeDict = (Hashtable)serverProperties["hostnode_dict"];
                    // If hostnode_dict has no entry for the product, the indexer yields null, and
                    // null is stored under the new key.
                    hostnodeDict[normalizedProductName] = hostnodeDict[productName];
                    hostnodeDict.Remove(productName);
                }
                productNames.Add(normalizedProductName);

                // The lookup list is keyed by the normalized name, so it matches the entries
                // listed in backupProductNames.
                List<LookupItem> dusLookupItems = GetDusLookupItems(backupProductId, ((List<int>)serverPropValues["serverIds"]).ToArray());
                hostnodeLookupItems.Add(normalizedProductName, dusLookupItems);

                servernotes = string.Join(Environment.NewLine, servers.Where(s => s.ProductId == backupProductId).Select(s => s.ServerNotes));
            }
            // backupProductNames lists the normalized keys in productsDict order. The client sends
            // these names back to SaveServerProperties, which reverses the normalization.
            serverProperties["backupProductNames"] = productNames.ToArray();
            serverProperties["servernotes"] = servernotes;
            return serverProperties;
        }

        /// <summary>
        /// Passes the server ids straight to the client and returns its zone assignments unchanged.
        /// </summary>
        [WebMethod]
        public BackupServerZoningAssignment[] GetBackupServerZoneAssignments(int[] serverIds)
        {
            return ClientExecutorHolder.Holder.Client.GetBackupServerZoneAssignments(serverIds);
        }

        /// <summary>
        /// Passes the assignments straight to the client and returns its result unchanged.
        /// </summary>
        [WebMethod]
        public EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment)
        {
            return ClientExecutorHolder.Holder.Client.SetBackupServerZoneAssignments(zoningAssignment);
        }

        /// <summary>
        /// Spaces become underscores and DeNormalizeBackupProductName swaps them back. The round
        /// trip restores the name only when it has no underscores of its own: "A_B C" comes back as
        /// "A B C".
        /// </summary>
        private string NormalizeBackupProductName(string bpName)
        {
            return bpName.Replace(" ", "_");
        }

        private string DeNormalizeBackupProductName(string bpName)
        {
            return bpName.Replace("_", " ");
        }

        private List<ServerPropertyControl> GetServerPropertyControls(string propsXml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources such as referenced DTDs.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(propsXml);
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("*/Property");
            List<ServerPropertyControl> serverPropControls = new List<ServerPropertyControl>();
            foreach (XmlNode node in xmlNodeList)
            {
                ServerPropertyControl serverPropControl = new ServerPropertyControl();
                // The propid and name attributes are required here; if either is missing,
                // accessing Value throws NullReferenceException.
                serverPropControl.PropertyId = node.Attributes["propid"].Value;
                serverPropControl.PropertyName = node.Attributes["name"].Value;
                // Populate visibility metadata from XML attributes
                serverPropControl.MasterPropertyId = node.Attributes["master_property_id"]?.Value;
                // These visibility attributes are copied as raw strings and are null when absent,
                // while IsVisible starts true for every control.
                serverPropControl.VisibleIfEqualToValue = node.Attributes["visible_if_equal_to_value"]?.Value;
                serverPropControl.VisibleIfNotEqualToValue = node.Attributes["visible_if_not_equal_to_value"]?.Value;
                serverPropControl.MasterEqualToValueThisSetToValue = node.Attributes["master_equal_to_value_this_set_to_value"]?.Value;
                serverPropControl.IsVisible = true;

                // Now in order to support new "Value Array" collection type populate the "collection type" attribute
                serverPropControl.CollectionType = node.Attributes["collection_type"]?.Value;
                
                XmlAttribute attribute = node.Attributes["hidden"];
                // Hidden is set for any value other than exactly "no", so hidden="true" counts.
                // Password needs exactly "yes".
                serverPropControl.IsInHiddenSection = (attribute != null && (!attribute.Value.Equals("no")));
                attribute = node.Attributes["password"];
                serverPropControl.IsPassword = (attribute != null && attribute.Value.Equals("yes"));

                // The default attribute seeds the value, or an empty string when absent.
                // GetServerPropertiesByServerIds later overwrites it with stored values.
                attribute = node.Attributes["default"];
                if (attribute != null)
                    serverPropControl.Value = attribute.Value;
                else
                    serverPropControl.Value = string.Empty;

                XmlAttribute menuOnlyAttribute = node.Attributes["menuonly"];
                // A dropdown needs menuonly="yes" and at least one child node. Items come only
                // from Choice children, so a node with other children gets an empty list.
                if (menuOnlyAttribute != null && menuOnlyAttribute.Value.Equals("yes") && node.ChildNodes.Count > 0 )
                {
                    serverPropControl.DropDownItems = new List<string>();
                    foreach (XmlNode item in node.SelectNodes("Choice"))
                    {
                        serverPropControl.DropDownItems.Add(item.InnerText);
                    }
                    serverPropControl.ControlType = "DropDown";
                    
                }
                else
                {
                    serverPropControl.ControlType = "TextBox"; 
                    // Non-menu properties are TextBox unless textarea="yes" makes them TextArea.
                    attribute = node.Attributes["textarea"];
                    if (attribute != null && attribute.Value.Equals("yes"))
                        serverPropControl.ControlType = "TextArea";
                }
                // butterfly="yes" overrides any earlier type, including DropDown, whose
                // DropDownItems stay filled.
                attribute = node.Attributes["butterfly"];
                if ((attribute != null && attribute.Value.Equals("yes")))
                    serverPropControl.ControlType = "ButterFly";

                XmlAttribute propIdAttribute = node.Attributes["propid"];
                if (propIdAttribute != null)
                {
                    // The match is case-sensitive for "timezone" or "time zone". Such properties
                    // take the default time zone from the client's list over any default
                    // attribute, unless that lookup returns empty.
                    if ((string.Compare(propIdAttribute.Value,"timezone") == 0) || (string.Compare(propIdAttribute.Value, "time zone") == 0) )
                    {
                        string strDefaultTimeZone = UtilsWebUI.GetDefaultTimeZone(ClientExecutorHolder.Holder.Client.GetTimeZoneListWithParam(false));
                        if(!string.IsNullOrEmpty(strDefaultTimeZone))
                            serverPropControl.Value = strDefaultTimeZone;
                    }
                }
                serverPropControls.Add(serverPropControl);
            }
            return serverPropControls;
        }



        [WebMethod]
        public List<ServerPropertyControl> GetServerPropertyControlsByProductId(int productId)
        {
            // The definition is fetched and parsed again on every call; nothing is cached.
            string propsXml = ClientExecutorHolder.Holder.Client.GetXMLPropertiesDefinitionByProductId(productId);
                     
            return GetServerPropertyControls(propsXml);
        }

        /// <summary>
        /// Builds the same shape for adding new servers, under the single placeholder key "Servers"
        /// with no names or ids. SaveServerProperties detects that key and swaps in the product's
        /// real name.
        /// </summary>
        [WebMethod]
        public Hashtable GetServerPropertiesByProductId(int productId)
        {
            Hashtable hostNodeDict = new Hashtable();
            Hashtable hostnodeLookupItems = new Hashtable();
            Hashtable serverProperties = new Hashtable()
            {
                {"Servers", new Hashtable()},
                { "hostnode_dict", hostNodeDict },
                { "hostnode_lookup_items", hostnodeLookupItems }
            };

            List<LookupItem> lookupItems = GetDusLookupItems(productId, null);
            hostnodeLookupItems.Add("Servers", lookupItems);
            // The lookup list must have at least one item, or indexing throws. The first item's Id
            // becomes the initial host node.
            hostNodeDict.Add("Servers", lookupItems[0].Id);

            serverProperties["backupProductNames"] = new string[] { "Servers" };
            BackupProduct backupProduct = ClientExecutorHolder.Holder.Client.GetBackupProductById(productId);
            Hashtable serverProp = (Hashtable)serverProperties["Servers"];
            serverProp["serverPropertyControls"] = GetServerPropertyControlsByProductId(productId);
            serverProp["backupProductId"] = productId;
            serverProp["backupProductName"] = backupProduct.ProductName;
            serverProp["backupProductDisplayName"] = backupProduct.DisplayName;
            // The tab is named "Servers" while the display name comes from the product, unlike the
            // existing-server path, which uses DisplayName for both.
            serverProp["backupProductTabName"] = "Servers";
            serverProp["serverNames"] = string.Empty;
            serverProperties["servernotes"] = string.Empty;
            return serverProperties;
        }


        /// <summary>
        /// Makes a shallow copy in which values are shared, not cloned. A null dictionary throws
        /// when its keys are read.
        /// </summary>
        private Hashtable ConvertDictionaryToHashTable(Dictionary<string, object> dict)
        {
            Hashtable ret = new Hashtable();
            foreach (var key in dict.Keys)
            {
                ret[key] = dict[key];
            }
            return ret;
        }





        /// <summary>
        /// The posted controls arrive as an object[] of Dictionary&lt;string, object&gt;. Each
        /// control's Value is copied into the product table under its PropertyId, so edits on the
        /// controls win over values already under that key. Value must be a string or null for the
        /// cast to succeed.
        /// </summary>
        private void SetPropductProperties(Hashtable productProperties)
        {
            foreach (var item in (object[])productProperties["serverPropertyControls"])
            {
                Dictionary<string, object> itemAsDictionary = item as Dictionary<string, object>;
                string propertyId = (string)itemAsDictionary["PropertyId"];
                productProperties[propertyId] = (string)itemAsDictionary["Value"];
               
            }
        }

        private string[] GetServerNames(string strNames)
        {
            // Example: "a\r\n b \n\n" loses the carriage return, splits into "a" and " b " with
            // empty pieces dropped, and is trimmed to ["a", "b"].
            return strNames.Replace("\r",string.Empty).Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).Select(sn => sn.Trim()).Where(sn => !(string.IsNullOrWhiteSpace(sn))).ToArray();
        }

        /// <summary>
        /// Returns null when the text is empty, when no names remain after splitting, or when any
        /// name already exists for the product. A single duplicate therefore rejects the whole
        /// batch.
        /// </summary>
        private List<Server> CreateServers(string strNames, int backupProductId)
        {
            List<Server> serverList = null;

            if (!string.IsNullOrEmpty(strNames))
            {
                string[] serverNames = GetServerNames(strNames);
                string [] duplicateServerNames = ClientExecutorHolder.Holder.Client.GetDuplicateServerNamesFromDB(backupProductId, serverNames);
                if (serverNames.Length > 0 && duplicateServerNames.Length == 0)
                {
                    serverList = new List<Server>();
                    foreach (string serverName in serverNames)
                    {
                        Server server = new Server();
                        server.ProductId = backupProductId;
                        server.FqName = serverName;
                        serverList.Add(server);
                    }
                }
            }
            return serverList;
        }

        /// <summary>
        /// Takes the loaders' Hashtable back from the client, with nested tables arriving as
        /// Dictionary&lt;string, object&gt;. If any product entry carries server ids, those servers
        /// are edited; otherwise new servers are created from the collected names under the first
        /// product's id. Returns the ids of the saved servers.
        /// </summary>
        [WebMethod]
        public int[] SaveServerProperties(Hashtable serverProperties)
        {
            // backupProductNames arrives as an object[] whose items must be strings.
            string[] backupProductNames = Array.ConvertAll(serverProperties["backupProductNames"] as object[], delegate (object item) { return (string)item; });
            List<int> serveridList = new List<int>();
            string strServerNames = string.Empty;

            // Convert Dictionary<string, object> to Hashtable in hostnode_dict to avoid serialization issues
            Dictionary<string, object> hostnodeDictDict = serverProperties["hostnode_dict"] as Dictionary<string, object>;
            // hostnode_dict must be present. It is replaced by a Hashtable copy so the renames
            // below change the instance that is saved.
            Hashtable hostnodeDict = ConvertDictionaryToHashTable(hostnodeDictDict);
            serverProperties["hostnode_dict"] = hostnodeDict;

            foreach (string backupProductName in backupProductNames)
            {
                Dictionary<string, object> productPropertyAsDict = serverProperties[backupProductName] as Dictionary<string, object>;
                Hashtable productProperties = ConvertDictionaryToHashTable(productPropertyAsDict);
                // The converted table is stored back first, so every later read of this product
                // gets the Hashtable and not the dictionary.
                serverProperties[backupProductName] = productProperties;

                SetPropductProperties(productProperties);
                string originalBackupProductName = DeNormalizeBackupProductName(backupProductName);
                // Re-keys an underscored name to its spaced form in both tables. "Servers" has no
                // underscore, so it keeps its key here.
                if (!originalBackupProductName.Equals(backupProductName, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Update productProperties Dictionary key. This happens when we access SaveChanges
                    // after user makes some changes and save.
                    serverProperties[originalBackupProductName] = serverProperties[backupProductName];
                    serverProperties.Remove(backupProductName);

                    // Update hostnode_dict key. Since this is the Hashtable instance, we can directly update it.
                    hostnodeDict[originalBackupProductName] = hostnodeDict[backupProductName];
                    hostnodeDict.Remove(backupProductName);
                }
                // Keys used only by the form are dropped, so the product table keeps property
                // values and the metadata used for saving.
                productProperties.Remove("serverPropertyControls");
                if (productProperties.ContainsKey("backupProductDisplayName"))
                    productProperties.Remove("backupProductDisplayName");
                // The ids arrive as an object[] of boxed ints, and Cast<int> throws on any other
                // type. backupProductId is removed here only when ids exist; the add path reads it
                // below.
                object[] serverIds = productProperties["serverIds"] as object[];
                if (serverIds != null && serverIds.Length > 0)
                {
                    serveridList.AddRange(serverIds.Cast<int>());
                    productProperties.Remove("serverIds");
                    productProperties.Remove("backupProductId");
                }
                string serverNames = productProperties["serverNames"] as string;
                if (!string.IsNullOrEmpty(serverNames))
                {
                    strServerNames += serverNames;
                    productProperties.Remove("serverNames");
                }
            }
            // serveridList is never null here, so addServers is true exactly when no product
            // carried ids.
            bool addServers = (serveridList == null || !(serveridList.Any()));
            //To Support new Trilio update scenario
            var updateTypes = ClientExecutorHolder.Holder.Client.GetAllPossibleTypesOfUpdate();
            // "MediaActivity" is added to the update types when missing, so a posted section of
            // that name is also converted to a Hashtable.
            if (updateTypes.FirstOrDefault(it => it == "MediaActivity") == null)
            {
                updateTypes = updateTypes.Append("MediaActivity").ToArray();
            }

            foreach (String type in updateTypes)
            {
                if (serverProperties.ContainsKey(type))
                {
                    var typeProperties = serverProperties[type] as Dictionary<string, object>;
                    serverProperties[type] = ConvertDictionaryToHashTable(typeProperties);
                }
            }


            // When the first name is "Servers", it was not re-keyed above, so this finds the
            // converted table. The reference stays valid after the rename below.
            Hashtable productProperties1 = (Hashtable)serverProperties[backupProductNames[0]];

            // The placeholder is replaced by the product's real name in serverProperties, in
            // hostnode_dict and in element 0 of the posted backupProductNames array, which is
            // changed in place.
            if (serverProperties.ContainsKey("Servers"))
            {
                string backupProductName = backupProductNames[0];
                string FoundBackupProductName = (string)((Hashtable)serverProperties[backupProductName])["backupProductName"];
                serverProperties[FoundBackupProductName] = serverProperties[backupProductName];
                ((object[])serverProperties["backupProductNames"])[0] = FoundBackupProductName;
                hostnodeDict[FoundBackupProductName] = hostnodeDict[backupProductName];
                hostnodeDict.Remove(backupProductName);
                serverProperties.Remove(backupProductName);
            }
            // The array read here is the one patched above. Each name is passed through
            // DeNormalizeBackupProductName to find the re-keyed entry: "A_B" finds "A B".
            Array.ForEach((serverProperties["backupProductNames"] as object[]).Cast<string>().ToArray(), (backupProductName) => { ((Hashtable)serverProperties[DeNormalizeBackupProductName(backupProductName)]).Remove("backupProductName"); });

            serverProperties.Remove("hostnode_lookup_items"); // As of now server properties functionality is not using lookup items
            List<Server> servers = new List<Server>();
            List<Server> resultList = new List<Server>();
            if (addServers)
            {
                // The unboxing throws if the first product's table lacks an int backupProductId.
                int backupProductId = (int)productProperties1["backupProductId"];
                productProperties1.Remove("backupProductId");
                // servers is null when CreateServers rejected the names, and it is passed on as
                // is.
                servers = CreateServers(strServerNames, backupProductId);
                serverProperties.Remove("backupProductNames");

                resultList = SaveChanges.AddServers(servers, serverProperties, backupProductId) as List<Server>;
            }
            else
            {
                // This makes one client call per id to load the servers being edited.
                Array.ForEach(serveridList.ToArray(),
                               serverId =>
                               {
                                   servers.Add(ClientExecutorHolder.Holder.Client.GetServerById(serverId));
                               });
                serverProperties.Remove("backupProductNames");

                resultList = SaveChanges.EditServers(servers, serverProperties) as List<Server>;
            }

            // Each saved server must have an Id value, or Id.Value throws.
            return resultList.Select(s => s.Id.Value).ToArray();
        }

        /// <summary>Session cache key for license status UI (tied to authenticated user when present).</summary>
        static string GetModuleLicenseStatusCacheKey()
        {
            // Returns null outside a request. The user name comes from the HTTP context and falls
            // back to the thread principal. Without a name, the session id is used under its own
            // prefix. A null result means no caching.
            HttpContext ctx = HttpContext.Current;
            if (ctx == null)
            {
                return null;
            }

            string userName = ctx.User?.Identity?.Name;
            if (string.IsNullOrEmpty(userName))
            {
                if (Thread.CurrentPrincipal?.Identity != null)
                {
                    userName = Thread.CurrentPrincipal.Identity.Name;
                }
            }
            if (!string.IsNullOrEmpty(userName))
            {
                return ModuleLicenseLastGoodCacheKeyPrefix + userName;
            }

            if (ctx.Session != null && !string.IsNullOrEmpty(ctx.Session.SessionID))
            {
                return "ModuleLicenseLastGood.sess:" + ctx.Session.SessionID;
            }

            return null;
        }

        /// <summary>
        /// Copies only the four module flags, so markers such as IsStaleCachedLicenseStatus never
        /// enter the cache or pass between callers.
        /// </summary>
        static ModuleLicenseStatus CloneModuleLicenseFlags(ModuleLicenseStatus src)
        {
            if (src == null)
            {
                return null;
            }

            return new ModuleLicenseStatus
            {
                IsStorageModuleEnabled = src.IsStorageModuleEnabled,
                IsAuditModuleEnabled = src.IsAuditModuleEnabled,
                IsSecurityModuleEnabled = src.IsSecurityModuleEnabled,
                IsRemediationModuleEnabled = src.IsRemediationModuleEnabled
            };
        }

        /// <summary>
        /// Nothing is stored without a key or a status. Insert replaces any existing entry, and the
        /// sliding expiration keeps it only while it keeps being used within
        /// ModuleLicenseLastGoodSlidingExpiration.
        /// </summary>
        static void StoreModuleLicenseLastGood(ModuleLicenseStatus fresh)
        {
            string key = GetModuleLicenseStatusCacheKey();
            if (string.IsNullOrEmpty(key) || fresh == null)
            {
                return;
            }

            ModuleLicenseStatus clone = CloneModuleLicenseFlags(fresh);
            HttpRuntime.Cache.Insert(
                key,
                clone,
                dependencies: null,
                absoluteExpiration: Cache.NoAbsoluteExpiration,
                slidingExpiration: ModuleLicenseLastGoodSlidingExpiration,
                priority: CacheItemPriority.Normal,
                onRemoveCallback: null);
        }

        /// <summary>
        /// Returns null when there is no key, when the entry is missing or expired, or when it is
        /// not a ModuleLicenseStatus.
        /// </summary>
        static ModuleLicenseStatus TryGetModuleLicenseLastGood()
        {
            string key = GetModuleLicenseStatusCacheKey();
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            return HttpRuntime.Cache.Get(key) as ModuleLicenseStatus;
        }

        ModuleLicenseStatus BuildModuleLicenseStatusFromSource()
        {
            global::Entities.License[] productLicenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();
            // This needs HttpContext.Current with a session and a request.
            LicenseModules licenseModules = ModuleLicenseUtil.GetLicenseModules(productLicenses, HttpContext.Current.Session, HttpContext.Current.Request);
            // Keys for which FromString returns null are skipped. If any remaining key's Sku is
            // not reported as V2 by IsLicenseV2, the fixed flag set below is used instead of
            // entitlements.
            bool hasLicenseV2 = productLicenses
                .Select(license => LicenseKey.FromString(license.ProductKey))
                .Any(key => key != null && !LicenseModules.IsLicenseV2(key.Sku));
            ModuleLicenseStatus status = new ModuleLicenseStatus();

            // In this branch storage, audit and security are on and remediation is off, whatever
            // the entitled modules are.
            if (hasLicenseV2)
            {
                status.IsStorageModuleEnabled = true;
                status.IsAuditModuleEnabled = true;
                status.IsSecurityModuleEnabled = true;
                status.IsRemediationModuleEnabled = false;
            }
            else
            {
                status.IsStorageModuleEnabled = licenseModules.HasEntitledModule("MOD_STORAGE");
                status.IsAuditModuleEnabled = licenseModules.HasEntitledModule("MOD_AUDIT");
                status.IsSecurityModuleEnabled = licenseModules.HasEntitledModule("MOD_SECURITY");
                status.IsRemediationModuleEnabled = licenseModules.HasEntitledModule("MOD_REMEDIATION");
            }

            return status;
        }

        /// <summary>
        /// A successful build refreshes the cache before returning. On any exception the error is
        /// logged, and a cached copy is returned when allowed. Otherwise the result is a status
        /// with LicenseStatusLoadFailed set and the other flags left at their defaults.
        /// </summary>
        ModuleLicenseStatus GetModuleLicenseStatusInternal(bool allowLastKnownGood = false)
        {
            try
            {
                ModuleLicenseStatus status = BuildModuleLicenseStatusFromSource();
                StoreModuleLicenseLastGood(status);
                return status;
            }
            catch (Exception ex)
            {
                global::Common.Log.Error("GetModuleLicenseStatus failed", ex);
                if (allowLastKnownGood)
                {
                    ModuleLicenseStatus last = TryGetModuleLicenseLastGood();
                    if (last != null)
                    {
                        // The copy is marked stale instead of the cached object itself, so later
                        // reads of the cache stay unmarked.
                        ModuleLicenseStatus stale = CloneModuleLicenseFlags(last);
                        stale.IsStaleCachedLicenseStatus = true;
                        return stale;
                    }
                }

                return new ModuleLicenseStatus { LicenseStatusLoadFailed = true };
            }
        }

        /// <summary>
        /// The web entry point always allows falling back to the last good status.
        /// </summary>
        [WebMethod]
        public ModuleLicenseStatus GetModuleLicenseStatus()
        {
            return GetModuleLicenseStatusInternal(allowLastKnownGood: true);
        }

        /// <summary>
        /// Copies the scalar fields and builds new lists for Values and DisplayValues, turning null
        /// lists into empty ones. The list elements themselves are shared with the source.
        /// </summary>
        private QueryCriteriaItem CloneQueryCriteriaItem(QueryCriteriaItem item)
        {
            if (item == null)
            {
                return null;
            }

            return new QueryCriteriaItem
            {
                Name = item.Name,
                Qualifier = item.Qualifier,
                IsNegated = item.IsNegated,
                IsTextFilter = item.IsTextFilter,
                UseCsv = item.UseCsv,
                Values = new List<object>(item.Values != null ? new List<object>(item.Values).ToArray() : new object[0]),
                DisplayValues = new List<string>(item.DisplayValues != null ? new List<string>(item.DisplayValues).ToArray() : new string[0])
            };
        }
    }
}
