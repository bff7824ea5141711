/*
 * Builds a merged, editable view of the collection settings of one or more servers and writes
 * edits back to storage. Reading loads stored properties, plugin XML, schedules and group
 * membership and folds them into one Hashtable. The first server's values seed it. Later servers
 * drop a top-level or schedule key, or set a plugin value to "(leave property as is)", wherever
 * they disagree, so only shared values reach the client. Non-empty password values named by the
 * product schema are masked with asterisks before they enter the table. Writing goes through
 * AddServers (also fed by CSV rows in BulkAddServers) or EditServers, which turns the same
 * Hashtable shape into one DataTable of update rows, writes audit entries against freshly read
 * values, then saves through the data layer with password values encrypted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Common.Enums;
using DAL;
using Entities;
using TimeZone = Entities.TimeZone;

namespace BLL
{
  /// <summary>
  /// All members are static; the only state kept between calls is the lazily built list of timezone
  /// property names.
  /// </summary>
  public class ServerPropertiesBLL
  {
    #region Private Static Property(ies)
    /// <summary>
    /// Timezone property names.
    /// </summary>
    private static string[] timezoneNames;
    /// <summary>
    /// Property ids that can hold a server's timezone in plugin XML; lookups try them in this
    /// order, so "timezone" wins when both are present. The array is created on first use and
    /// reused afterwards.
    /// </summary>
    private static string[] TimezoneNames
    {
      get
      {
        if( timezoneNames == null )
        {
          timezoneNames = new[] { "timezone", "time zone" };
        }
        return timezoneNames;
      }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns the merged view for the given servers, or null when no ids are given, none of them
    /// has a backup product, or a properties record names a product not returned for these servers.
    /// The loop index doubles as the first-record flag, so the first record seeds the table and
    /// each later record can only remove or blur its values. Example: two servers with updatedays 3
    /// and 5 end with no "updatedays" key, while equal host node ids keep "hostnode_id".
    /// </summary>
    public static Hashtable GetServerPropertiesByServerIds(params int[] list)
    {
      List<ServerProperties> propertiesCollection;

      if (list == null || list.Length == 0)
      {
        return null;
      }
      else
      {
        // Products are fetched first because their schemas are needed to mask passwords and to
        // supply defaults for plugin properties missing from a server's XML.
        List<BackupProduct> products = BackupProductBLL.GetBackupProductsByServerIds(list);
        if (!(products != null && products.Count != 0))
        {
          return null;
        }

        propertiesCollection
          = ServerPropertiesDAL.Instance.GetServerPropertiesByServerIds(list);

        Hashtable serverProperties = new Hashtable();
        // The per-product host node map must exist before the first XML parse, because
        // ParseXMLProperties casts this entry and writes into it.
        serverProperties.Add("hostnode_dict", new Hashtable());

        for(int i = 0; i < propertiesCollection.Count; i++ )
        {
          // A record whose product is not in the list aborts the whole result instead of skipping
          // that server.
          BackupProduct product = products.FirstOrDefault( x => x.ProductId == propertiesCollection[i].ProductId );
          if ( product == null )
          {
            return null;
          }
          // Both parsers take the same record: the common parser works on top-level keys, the XML
          // parser on the per-product table and the host node map.
          ParseCommonProperties( propertiesCollection[i], serverProperties, product, i );
          ParseXMLProperties( propertiesCollection[i], serverProperties, product );
        }
    
        List<ServerSchedule> serverSchedules
          = ServerScheduleBLL.GetServerSchedulesByServerIds(string.Empty, list);
        // Schedules of all servers are merged into one sub-table per command type; the first
        // schedule seen for a type seeds it and later ones drop differing keys.
        for(int i = 0; i < serverSchedules.Count; i++)
        {
          ParseScheduleProperties(serverSchedules[i], serverProperties);
        }

        // Group membership merges like common properties: index 0 stores "servergroup_id" and any
        // later differing group removes it, so servers in mixed groups come back with no group
        // key.
        List<ServerGroup> serverGroups = ServerGroupBLL.GetServerGroupsByServerIds(list);       
        for(int i = 0; i < serverGroups.Count; i++)
        {
          ParseServerGroupProperties(serverGroups[i], serverProperties, i);
        }        
        
        return serverProperties;
      }
    }

    /// <summary>
    /// Builds one merged table per server id, in the same shape GetServerPropertiesByServerIds
    /// produces for a single server; EditServers uses these tables as the current values for audit
    /// entries. Properties and schedules are each loaded once for all ids and then grouped by
    /// server, and servers without a properties record are left out of the result.
    /// </summary>
    private static Dictionary<int, Hashtable> GetServerPropertiesBatch(
      int[] serverIds, List<BackupProduct> backupProducts )
    {
      // Initialize dictionary with capacity to avoid resizing
      var result = new Dictionary<int, Hashtable>(serverIds.Length);

      // Fetch all server properties in a single batch
      var allServerProperties = ServerPropertiesDAL.Instance.GetServerPropertiesByServerIds(serverIds);

      // Fetch all schedules in a single batch
      var allSchedules = ServerScheduleBLL.GetServerSchedulesByServerIds(string.Empty, serverIds);

      // Returns an empty dictionary rather than null when nothing is stored, so callers can use
      // TryGetValue directly.
      if (allServerProperties == null || allServerProperties.Count == 0)
        return result;

      // Group server properties by server ID for faster lookup
      var serverPropertiesById = new Dictionary<int, List<ServerProperties>>();
      // A server with several records gets them in load order, and that order decides which record
      // seeds its table.
      foreach (var prop in allServerProperties)
      {
        if (!serverPropertiesById.ContainsKey(prop.ServerId))
          serverPropertiesById[prop.ServerId] = new List<ServerProperties>();
        serverPropertiesById[prop.ServerId].Add(prop);
      }

      // Group schedules by server ID
      var schedulesById = new Dictionary<int, List<ServerSchedule>>();
      if (allSchedules != null)
      {
        foreach (var schedule in allSchedules)
        {
          // ServerId is read through .Value, so each schedule returned here needs a server id; a
          // null one throws InvalidOperationException.
          if (!schedulesById.ContainsKey(schedule.ServerId.Value))
            schedulesById[schedule.ServerId.Value] = new List<ServerSchedule>();
          schedulesById[schedule.ServerId.Value].Add(schedule);
        }
      }

      // Retrieve the server group of each server
      var serverGroups = new Dictionary<int, ServerGroup>();
      // Groups are looked up one server at a time so each server gets its own first group, which
      // is merged below with iteration 0.
      foreach (var serverId in serverIds)
      {
        var groups = ServerGroupBLL.GetServerGroupsByServerIds(new[] { serverId });
        // A null group list leaves no entry, and that server then gets no "servergroup_id" key.
        if (groups != null)
          serverGroups[serverId] = groups.FirstOrDefault();
      }

      // Process each server
      foreach (var serverId in serverIds)
      {
        // Servers without a properties record get no entry, so EditServers writes no audit entry
        // for them.
        if (!serverPropertiesById.TryGetValue(serverId, out var serverPropList) || serverPropList.Count == 0)
          continue;

        // Use the same structure as the original method
        var serverProperties = new Hashtable
      {
        { "hostnode_dict", new Hashtable() }
      };

        // Process properties
        for (int i = 0; i < serverPropList.Count; i++)
        {
          // Unlike the public method, a record whose product is missing is skipped here instead of
          // failing the whole batch.
          var product = backupProducts.FirstOrDefault(p => p.ProductId == serverPropList[i].ProductId);
          if (product == null)
            continue;

          // Index i restarts at 0 for each server, so each server's first record seeds its own
          // table.
          ParseCommonProperties(serverPropList[i], serverProperties, product, i);
          ParseXMLProperties(serverPropList[i], serverProperties, product);
        }

        // Process schedules
        if (schedulesById.TryGetValue(serverId, out var schedules))
        {
          // Schedules merge in load order; the first one per command type seeds that sub-table.
          foreach (var schedule in schedules)
            ParseScheduleProperties(schedule, serverProperties);
        }

        // Process server group
        if (serverGroups.TryGetValue(serverId, out var group))
          ParseServerGroupProperties(group, serverProperties, 0);

        result[serverId] = serverProperties;
      }

      return result;
    }


    /// <summary>
    /// Put common server properties information into hash.
    /// </summary>
    /// <param name="obj">Object with common server properties values.</param>
    /// <param name="serverProperties">Hashtable that holds combined collection
    /// of server properties.</param>
    /// <param name="iteration">If 0 first iteration.</param>
    private static void ParseCommonProperties(
        ServerProperties obj, Hashtable serverProperties,
        BackupProduct product, int iteration)
    {
      // With iteration 0 every key is added, and Hashtable.Add throws on an existing key, so this
      // branch may run only once per merged table. Booleans are stored as 1 or 0 and debuglevel as
      // an int, the forms that EditServers and its audit step read back with (int).
      if (iteration == 0)
      {
        serverProperties.Add("hostnode_id", obj.HostNodeId);
        serverProperties.Add("debuglevel", (int) obj.DebugLevel);
        serverProperties.Add("updatedays", obj.UpdateDays);

        // Collect Backup Job Data Chunk Size (hours) : Max time in hours for a single call to Collect Backup Jobs details from SQL. <=0 means use Data Collection Server config param MaxHoursForSQLPagePerCall
        serverProperties.Add("backup_collect_chunksize_hours", obj.BackupChunkSizeHours); 
        // Run In Progress Jobs : default: No - No Run in Progress jobs collection - only for Microsoft SQL - yes - Run in Progress Jobs ARE collected
        int runInProgressWithBackup = (obj.RunInProgressWithBackup) ? 1 : 0; 
        serverProperties.Add("run_in_progress_with_backup", runInProgressWithBackup); 
        // Disable All Collections : default: No - Any value other than 'no' disables all collections - useful for scenarios where the data collection has intermittent connectivity issues. Telling us to disable certain collections should, in most cases be handled through Server Properties and enabling / disabling custom update through the respective tab (i.e. Tab B&R for collecting backup job data and so forth)
        int disableAllCollections =  (obj.DisableAllCollections) ? 1 : 0;
        serverProperties.Add("disable_all_collections", disableAllCollections);
        // Inventory mapping is only written here; later records do not compare it, so the first
        // record's value stays.
        serverProperties.Add("enable_inventory_mapping", obj.EnableInventoryMapping);

        serverProperties.Add("product_id", obj.ProductId);
        serverProperties.Add("servernotes", obj.ServerNotes);
        serverProperties.Add("remediateurltemplate", obj.RemediateUrlTemplate);
        // Plugin properties are stored with non-empty password values replaced by asterisks, so
        // the stored secret does not enter the table handed back.
        serverProperties.Add("pluginproperties", MaskPluginProperties(obj, product));
      }
      else
      {
        // Later records only remove keys: a value that differs from the stored one is dropped, and
        // a key already dropped stays dropped because Contains is checked first. Example: stored
        // hostnode_id 4 and this record 7, so the key is removed.
        if (serverProperties.Contains("hostnode_id")
            && obj.HostNodeId != (int?)serverProperties["hostnode_id"])
        {
          serverProperties.Remove("hostnode_id");
        }
        // The stored int is unboxed as EDebugLevel for the comparison.
        if (serverProperties.Contains("debuglevel")
            && obj.DebugLevel != (EDebugLevel)serverProperties["debuglevel"])
        {
          serverProperties.Remove("debuglevel");
        }
        if (serverProperties.Contains("updatedays")
            && obj.UpdateDays != (int)serverProperties["updatedays"])
        {
          serverProperties.Remove("updatedays");
        }

        if (serverProperties.Contains("backup_collect_chunksize_hours")
            && obj.BackupChunkSizeHours != (int)serverProperties["backup_collect_chunksize_hours"])
        {
          serverProperties.Remove("backup_collect_chunksize_hours");
        }
        // The flag is turned into 1 or 0 exactly as in the first branch before it is compared.
        if (serverProperties.Contains("run_in_progress_with_backup")
            && ((obj.RunInProgressWithBackup) ? 1 : 0) != (int)serverProperties["run_in_progress_with_backup"])
        {
          serverProperties.Remove("run_in_progress_with_backup");
        }
        if (serverProperties.Contains("disable_all_collections")
            && ((obj.DisableAllCollections) ? 1 : 0) != (int)serverProperties["disable_all_collections"])
        {
          serverProperties.Remove("disable_all_collections");
        }
        if (serverProperties.Contains("product_id")
            && obj.ProductId != (int)serverProperties["product_id"])
        {
          serverProperties.Remove("product_id");
        }
        if (serverProperties.Contains("servernotes")
            && obj.ServerNotes != (string)serverProperties["servernotes"])
        {
          serverProperties.Remove("servernotes");
        }
        if (serverProperties.Contains("remediateurltemplate")
            && obj.RemediateUrlTemplate != (string)serverProperties["remediateurltemplate"])
        {
          serverProperties.Remove("remediateurltemplate");
        }
        if (serverProperties.Contains("pluginproperties")
            && obj.PluginProperties != (string)serverProperties["pluginproperties"])
        {
          serverProperties.Remove("pluginproperties");
        }
      }
    }

    /// <summary>
    /// Method which masks password field in the XML string. 
    /// </summary>
    /// <param name="obj">serverProperties</param>
    /// <param name="product">Product</param>
    /// <returns>Masked xml string.</returns>
    private static string MaskPluginProperties(ServerProperties obj, BackupProduct product)
    {
      //masking password fields before returning to client
      string pluginProperties = obj.PluginProperties;
      // Schema and values travel in a two-key dictionary because MaskPasswordValues rewrites
      // "Values" in place, while "Schema" only tells it which properties are passwords.
      Dictionary<string, string> schema_values = new Dictionary<string, string>();
      schema_values.Add("Schema", product.PropertiesSchema);
      schema_values.Add("Values", pluginProperties);

      MaskPasswordValues(schema_values, "**********");
      // When schema or values are empty, MaskPasswordValues returns early and the text comes back
      // unchanged.
      pluginProperties = schema_values["Values"];

      return pluginProperties;
    }

    /// <summary>
    /// Put schedule information into hash.
    /// </summary>
    /// <param name="obj">Object with schedules values.</param>
    /// <param name="serverProperties">Hashtable that holds combined collection
    /// of server properties.</param>
    private static void ParseScheduleProperties(
        ServerSchedule obj, Hashtable serverProperties)
    {
      // Each command type becomes a top-level key that holds its own Hashtable of schedule_id,
      // priority and scheduledyesno.
      string commandstring = obj.CommandType;
      Hashtable scheduleObj;

      if (!serverProperties.Contains(commandstring))
      {
        // Priority is stored as an int, so EditServers can read it with Convert.ToInt32 and the
        // audit code with (int).
        scheduleObj = new Hashtable();
        scheduleObj.Add("schedule_id", obj.ScheduleGroupId);
        scheduleObj.Add("priority", (int) obj.SchedulePriority);
        scheduleObj.Add("scheduledyesno", obj.IsScheduleEnabled);
        serverProperties.Add(commandstring, scheduleObj);
      }
      else
      {
        // Later schedules of the same type only remove disagreeing keys, the same rule
        // ParseCommonProperties uses for top-level values.
        scheduleObj = (Hashtable)serverProperties[commandstring];

        if (scheduleObj.Contains("schedule_id")
              && obj.ScheduleGroupId != (int?)scheduleObj["schedule_id"])
        {
          scheduleObj.Remove("schedule_id");
        }
        // The stored int is unboxed as ESchedulePriority for the comparison.
        if (scheduleObj.Contains("priority")
            && obj.SchedulePriority != (ESchedulePriority)scheduleObj["priority"])
        {
          scheduleObj.Remove("priority");
        }
        if (scheduleObj.Contains("scheduledyesno")
            && obj.IsScheduleEnabled != (bool)scheduleObj["scheduledyesno"])
        {
          scheduleObj.Remove("scheduledyesno");
        }
      }
    }

    /// <summary>
    /// Put comma separated list of server group id's into hash.
    /// </summary>
    /// <param name="obj">Object with schedules values.</param>
    /// <param name="serverProperties">Hashtable that holds combined collection
    /// of server properties.</param>
    /// <param name="iteration">If 0 first iteration and we need to add
    /// empty hashtable (accumulator).</param>
    private static void ParseServerGroupProperties(
        ServerGroup obj, Hashtable serverProperties, int iteration)
    {
      // obj is dereferenced in both branches, so it must not be null. The first group's id seeds
      // "servergroup_id" and a later differing id removes it.
      if (iteration == 0)
      {
        serverProperties.Add("servergroup_id", obj.ID);
      }
      else
      {
        if (serverProperties.Contains("servergroup_id")
            && obj.ID != (int?)serverProperties["servergroup_id"])
        {
          serverProperties.Remove("servergroup_id");
        }
      }
    }

    /// <summary>
    /// Merges one server's plugin XML into the per-product table keyed by ProductName and records
    /// that product's host node in "hostnode_dict". The XML is masked before parsing, so password
    /// values appear here as asterisks. The first server of a product seeds the table; later ones
    /// mark disagreeing values with "(leave property as is)" instead of removing them, so the
    /// client still sees every property.
    /// </summary>
    private static void ParseXMLProperties(
        ServerProperties obj, Hashtable serverProperties, BackupProduct product)
    {
      string custTableName = obj.ProductName;
      // Selects Property elements that are direct children of the root element, whatever the root
      // is named.
      string propXpath = "*/Property";
      Hashtable custHash;
      XmlDocument doc = new XmlDocument();
      Dictionary<string, string> schema_values = new Dictionary<string, string>();
      schema_values.Add("Schema", product.PropertiesSchema);
      schema_values.Add("Values", obj.PluginProperties);
      MaskPasswordValues(schema_values, "**********");
      // An empty plugin XML string makes LoadXml throw, since masking leaves empty values
      // untouched.
      doc.LoadXml(schema_values["Values"]);

      XmlNodeList records = doc.SelectNodes(propXpath);
      Hashtable hosts = (Hashtable)serverProperties["hostnode_dict"];

      if (!serverProperties.Contains(custTableName))
      {
        custHash = new Hashtable();

        foreach (XmlNode record in records)
        {
          // Each Property must carry propid and value attributes, and a repeated propid makes
          // Hashtable.Add throw.
          custHash.Add(record.Attributes["propid"].Value,
            record.Attributes["value"].Value);
        }

        // The product table and this host node entry are added together, so the product name
        // cannot already be in the map when its table is absent.
        hosts.Add(custTableName, obj.HostNodeId);
        serverProperties.Add(custTableName, custHash);
      }
      else
      {
        custHash = (Hashtable)serverProperties[custTableName];

        foreach (XmlNode record in records)
        {
          // Only keys already in the table are compared, so a propid that appears only in a later
          // server's XML is not added. Example: stored port "1433" and this server "1434", so port
          // becomes "(leave property as is)".
          if (custHash.Contains(record.Attributes["propid"].Value)
              && string.Compare(record.Attributes["value"].Value,
                (string)custHash[record.Attributes["propid"].Value]) != 0)
          {
            custHash[record.Attributes["propid"].Value] =
              "(leave property as is)";
          }
        }

        // Differing host nodes collapse to -1, which EditServers reads as not edited for that
        // product. The (int) casts need a non-null stored host node.
        if ((int)hosts[custTableName] != obj.HostNodeId)
        {
          hosts[custTableName] = -1;
        }

        // Properties that the schema defines but this server's XML lacks are found by comparing
        // propid lists; each gets the schema's "default" attribute, or an empty string without
        // one, replacing whatever the table held for that key.
        var schemaXml = XDocument.Parse(schema_values["Schema"]);
        var valuesXml = XDocument.Parse(schema_values["Values"]);

        var schemaPropIds = schemaXml.Descendants("Property").Select(d => d.Attribute("propid").Value);
        var valuePropIds = valuesXml.Descendants("Property").Select(d => d.Attribute("propid").Value);

        var missingPropIds = schemaPropIds.Except(valuePropIds);

        foreach(var prop in missingPropIds)
        {
          var defaultValues = schemaXml.Descendants("Property").Where(d => d.Attribute("propid").Value == prop)
                                                              .Select(d => d.Attribute("default") == null ? string.Empty : d.Attribute("default").Value);
          if (defaultValues.Count() > 0)
          {
            custHash[prop] = defaultValues.First();
          }
        }
      }
    }

    /// <summary>
    /// This is created to Mask Decrypted password here so that we can send empty value to client.
    /// </summary>
    private static void MaskPasswordValues(Dictionary<string, string> schema_values, string placeholder)
    {
      // Nothing is masked when either XML is empty; the dictionary then stays exactly as passed
      // in.
      if (string.IsNullOrEmpty(schema_values["Schema"]) || string.IsNullOrEmpty(schema_values["Values"]))
        return;

      XmlDocument schemaDoc = new XmlDocument();
      schemaDoc.LoadXml(schema_values["Schema"]);

      // Password properties are direct children of the schema root marked with password='yes'.
      XmlNodeList propertyNodes = schemaDoc.SelectNodes("*/Property[@password='yes']");
      if (propertyNodes == null || propertyNodes.Count == 0)
        return;

      XmlDocument valuesDoc = new XmlDocument();
      valuesDoc.LoadXml(schema_values["Values"]);

      foreach (XmlNode node in propertyNodes)
      {
        var propId = node.Attributes["propid"]?.Value;
        if (string.IsNullOrEmpty(propId))
          continue;

        // The propid from the schema is placed into the XPath between single quotes, and only the
        // first matching Property in the values XML is masked.
        XmlNode value = valuesDoc.SelectSingleNode($"*/Property[@propid='{propId}']");
        if (value == null)
          continue;

        // Check if there is a Placeholder value for DPAPI check
        var valueAttr = value.Attributes["value"]?.Value;
        // Empty values stay empty, so the client can tell an unset password from a set one; any
        // non-empty value becomes the placeholder.
        if (!string.IsNullOrEmpty(valueAttr))
          value.Attributes["value"].Value = placeholder;
      }

      // The values XML is written back through InnerXml, so its text can differ from the input
      // even when no value was masked.
      schema_values["Values"] = valuesDoc.InnerXml;
    }


    /// <summary>
    /// Combines data from hashtable together with data from 'PropertiesInts'
    /// table. Creates a colon-delimited name-value pair XML string.
    /// </summary>
    /// <param name="serverPropTable">Hashtable containing launguage builder
    /// combined properties.</param>
    /// <returns>Colon-delimited name-value pair XML string.</returns>
    private static string CreateXMLProperties(
        Hashtable serverPropTable, BackupProduct product)
    {
      // The product's table must be present under its ProductName, otherwise productProp is null
      // and the Contains call below throws. Output follows schema order and includes only
      // properties the table holds, so keys the schema does not define are dropped.
      Hashtable productProp = (Hashtable)serverPropTable[product.ProductName];
      string propXpath = "*/Property";

      XmlDocument doc = new XmlDocument();
      XmlDocument parentdoc = new XmlDocument();
      // The new document gets an XML 1.0 declaration and a PluginProperties root, so the result is
      // a complete document rather than a fragment.
      XmlDeclaration dec = parentdoc.CreateXmlDeclaration("1.0", null, null);
      parentdoc.AppendChild(dec);
      XmlElement PluginProperties = parentdoc.CreateElement("PluginProperties");

      doc.LoadXml(product.PropertiesSchema);
      XmlNodeList records = doc.SelectNodes(propXpath);
      foreach (XmlNode node in records)
      {
        if (productProp.Contains(node.Attributes["propid"].Value))
        {
          XmlNode n = parentdoc.CreateElement("Property");
          XmlAttribute attr = parentdoc.CreateAttribute("propid");
          attr.Value = node.Attributes["propid"].Value;
          n.Attributes.Append(attr);
          attr = parentdoc.CreateAttribute("value");

          // For adding a new server, if timezone is not set, then set it's value to GMT. 
          if ( TimezoneNames.Contains( node.Attributes["propid"].Value )
               && String.IsNullOrEmpty( (string)productProp[node.Attributes["propid"].Value] ) )
          {
            // GMT is looked up by name and its FullName is stored, the same name
            // GetTimeZoneIdFromXMLServerProperties falls back to.
            attr.Value = TimeZoneBLL.GetTimeZoneByName("GMT").FullName;
          }
          else
          {
            // Other values are written as held in the table; a non-string value makes this cast
            // throw.
            attr.Value = (string)productProp[node.Attributes["propid"].Value];
          }
          
          n.Attributes.Append(attr);
          PluginProperties.AppendChild(n);
        }
      }

      parentdoc.AppendChild(PluginProperties);
      Dictionary<string, string> schema_values = new Dictionary<string, string>();
      schema_values.Add("Schema", product.PropertiesSchema);
      schema_values.Add("Values", parentdoc.InnerXml);
      // Password properties are encrypted in place, so the returned XML is ready to store.
      DoPasswordEncryption(schema_values);

      return schema_values["Values"];
    }

    /// <summary>
    /// Edit server properties(properties XML in dbo.servers)
    /// </summary>
    /// <param name="serverPropTable">All properties for servers(new and old)</param>
    /// <param name="oldXml">Existing server properties XML for the server(s)</param>
    /// <returns>New XML string of properties</returns>
    private static string EditXmlProperties(Hashtable serverPropTable, BackupProduct backupProduct, string oldXml)
    {
      // Servers whose product has no entry in the edit table keep their stored XML, which is
      // returned without encryption.
      if (!serverPropTable.Contains(backupProduct.ProductName))
      {
        return oldXml;
      }

      // A copy is taken because handled propids are removed below, while the caller's table is
      // reused for every server and for the audit step.
      Hashtable newProperties = new Hashtable((Hashtable)serverPropTable[backupProduct.ProductName]);
      XmlDocument oldpropsDoc = new XmlDocument();
      oldpropsDoc.LoadXml(oldXml);

      // Existing properties are updated in place, keeping their order and any attributes besides
      // value.
      XmlNodeList propNodes = oldpropsDoc.SelectNodes("*/Property");
      foreach (XmlNode node in propNodes)
      {
        string propId = node.Attributes["propid"].Value;
        if (newProperties.Contains(propId))
        {
          string newValue = (string)newProperties[propId];

          bool isPasswordProperty = IsPasswordProperty(backupProduct, propId);
          // Three forms mean keep the stored value: the placeholder for any property, and for
          // password properties also the asterisk mask sent back by MaskPasswordValues or a blank
          // value. Example: password "**********" keeps the stored secret, while port "1434"
          // overwrites the stored port.
          bool isPlaceholder = string.Equals(newValue, "(leave property as is)", StringComparison.Ordinal);
          bool isMaskedPassword = string.Equals(newValue, "**********", StringComparison.Ordinal);
          bool isBlank = string.IsNullOrWhiteSpace(newValue);

          // For password fields: skip update if value is masked or blank (same as placeholder)
          if (isPasswordProperty && (isMaskedPassword || isBlank))
          {
            // Leave as is — don't update
          }
          else if (!isPlaceholder)
          {
            node.Attributes["value"].Value = newValue;
          }

          // Handled propids are removed so that what remains are properties the stored XML does
          // not have yet.
          newProperties.Remove(propId);
        }
      }

      // Remaining properties are appended to the root unless their value is the placeholder.
      foreach (DictionaryEntry entry in newProperties)
      {
        if (string.Compare(entry.Value.ToString(), "(leave property as is)") != 0)
        {
          XmlNode n = oldpropsDoc.CreateElement("Property");
          XmlAttribute attr = oldpropsDoc.CreateAttribute("propid");
          attr.Value = entry.Key.ToString();
          n.Attributes.Append(attr);
          attr = oldpropsDoc.CreateAttribute("value");
          attr.Value = entry.Value.ToString();
          n.Attributes.Append(attr);
          oldpropsDoc.DocumentElement.AppendChild(n);
        }
      }

      Dictionary<string, string> schema_values = new Dictionary<string, string>();
      schema_values.Add("Schema", backupProduct.PropertiesSchema);
      schema_values.Add("Values", oldpropsDoc.InnerXml);
      // The merged XML is encrypted for password properties before it goes into the update table.
      DoPasswordEncryption(schema_values);

      return schema_values["Values"];
    }

    /// <summary>
    /// Looks for a schema Property with this propid and password='yes'; the schema is parsed again
    /// on every call.
    /// </summary>
    private static bool IsPasswordProperty(BackupProduct backupProduct, string propId)
    {
      XmlDocument schemaDoc = new XmlDocument();
      schemaDoc.LoadXml(backupProduct.PropertiesSchema);

      // Look for <Property> node with matching propid and that the attribute password="yes"
      XmlNode passwordNode = schemaDoc.SelectSingleNode($"*/Property[@password='yes' and @propid='{propId}']");

      return passwordNode != null;
    }

    /// <summary>
    /// Returns the timezone ID from the XML server properties(plugin properties).
    /// </summary>
    /// <returns>The represenation of timezone ID attibute.</returns>
    private static int GetTimeZoneIdFromXMLServerProperties( string pluginProperties, List<TimeZone> timeZones )
    {
      XmlNode timezoneNode = null;
      XmlDocument plugins = new XmlDocument();
      plugins.LoadXml( pluginProperties );

      string propXpath;
      // A null list is treated as empty, which sends every lookup to TimeZoneBLL.
      if ( timeZones == null )
        timeZones = new List<TimeZone>();

      // Names are tried in TimezoneNames order and the first Property found wins.
      for ( int i = 0; i < TimezoneNames.Length; i++ )
      {
        propXpath = "*/Property[@propid='" + TimezoneNames[i] + "']";
        timezoneNode = plugins.SelectSingleNode( propXpath );

        if ( timezoneNode != null )
        {
          break;
        }
      }
      if ( timezoneNode != null )
      {
        // The cached list is searched by FullName first; GetTimeZoneByName is only called for a
        // name the list lacks.
        return timeZones.Exists( t => t.FullName == timezoneNode.Attributes["value"].Value )
          ? timeZones.FirstOrDefault( t => t.FullName == timezoneNode.Attributes["value"].Value ).Id
          : TimeZoneBLL.GetTimeZoneByName( timezoneNode.Attributes["value"].Value ).Id;
      }
      else
      {
        return timeZones.Exists( t => t.FullName == "GMT" )
          ? timeZones.FirstOrDefault( t => t.FullName == "GMT" ).Id
          : TimeZoneBLL.GetTimeZoneByName("GMT").Id;
      }
    }

    /// <summary>
    /// Turns schedule sub-tables of the property table into ServerSchedule objects for a new
    /// server, but only for update types the product allows; other command-type keys are ignored.
    /// Each sub-table must hold priority, schedule_id (int) and scheduledyesno (bool), or the casts
    /// throw.
    /// </summary>
    private static List<ServerSchedule> CreateServerScheduleList( Hashtable serverPropTable,
      BackupProduct product )
    {
      string commandstring;
      Hashtable custHash;

      List<ServerSchedule> serverSchedules = new List<ServerSchedule>();

      HashSet<string> updateTypeSet = BackupProductBLL.GetAllowedServerUpdateTypesByProductId(product);

      foreach (string st in updateTypeSet)
      {
          commandstring = st.ToString();
          if (serverPropTable.Contains(commandstring))
          {
            custHash = (Hashtable)serverPropTable[commandstring];

            ServerSchedule newEntry = new ServerSchedule();
            newEntry.CommandType = st;
            newEntry.SchedulePriority = (ESchedulePriority) custHash["priority"];
            newEntry.ScheduleGroupId = (int) custHash["schedule_id"];
            newEntry.IsScheduleEnabled = (bool) custHash["scheduledyesno"];

            serverSchedules.Add(newEntry);
          }
        }

      return serverSchedules;
    }

    /// <summary>
    /// Add server together with all necessary info to database.
    /// </summary>
    public static List<Server> AddServers(
          Hashtable serverPropTable, string user_sid, params Server[] servers)
    {
      // Builds one ServerWithProperties per Server from a single shared property table, so all
      // servers get the same settings except host node and plugin XML, which depend on each
      // server's product. Returns null for no servers, otherwise the list returned by
      // ServerBLL.AddServers.
      if (servers == null || servers.Length == 0)
      {
        return null;
      }
      else
      {
        List<ServerWithProperties> fullServers = new List<ServerWithProperties>();
        // Timezones are loaded once for all servers so names can be resolved without a query per
        // server.
        List<TimeZone> timeZones = TimeZoneBLL.GetTimeZoneList() ?? new List<TimeZone>();

        // GetServer properties for hostnode_id when saving properties                
        Hashtable hmChanges = null;

        // When the config parameter reads TRUE in any case, the host node comes from the
        // per-product "hostnode_dict"; otherwise from the single "hostnode_id". BulkAddServers
        // fills both, so either mode works for it.
        bool bNewUncCustomDesign = "TRUE".Equals(ConfigParamBLL.GetConfigParam("ServerPropertiesNewDesign", false), StringComparison.InvariantCultureIgnoreCase);

        if (bNewUncCustomDesign)
        {
          hmChanges = (Hashtable)serverPropTable["hostnode_dict"];
        }

        for (int i = 0; i < servers.Length; i++)
        {
          ServerWithProperties fsitem = new ServerWithProperties();
          fsitem.Server = servers[i];

          BackupProduct product = BackupProductBLL.GetBackupProductById(servers[i].ProductId);
          if (bNewUncCustomDesign)
          {
            // The product's entry must exist in hostnode_dict and hold an int, or this cast
            // throws.
            fsitem.DusId = (int)hmChanges[product.ProductName];
          }
          else
          {
            fsitem.DusId = (int)serverPropTable["hostnode_id"];
          }
          // These casts need updatedays, servergroup_id, debuglevel and the two flags to be
          // present and non-null; a missing key unboxes null and throws.
          fsitem.UpdateDays = (int)serverPropTable["updatedays"];

          // A null chunk size leaves the item's value unset.
          if ( serverPropTable["backup_collect_chunksize_hours"] != null )
          {
            fsitem.ChunkSizeHours = (int?)serverPropTable["backup_collect_chunksize_hours"];
          }

          fsitem.ServerGroupId = (int) serverPropTable["servergroup_id"];
          fsitem.DebugLevel = (EDebugLevel) serverPropTable["debuglevel"];
          // The XML is built from the product's table and encrypted, then the timezone id is read
          // back from it, so an empty timezone property ends up as GMT.
          fsitem.PluginProperties
              = CreateXMLProperties(serverPropTable, product);
          fsitem.TimeZoneId = GetTimeZoneIdFromXMLServerProperties(fsitem.PluginProperties, timeZones);
          fsitem.ServerSchedules
              = CreateServerScheduleList(serverPropTable, product);

          // Flags travel as ints in the table; any non-zero value means true.
          fsitem.RunInProgressWithBackupFlag = ((int) serverPropTable["run_in_progress_with_backup"]) == 0 ? false : true;
          fsitem.DisableAllCollectionsFlag = ((int) serverPropTable["disable_all_collections"]) == 0 ? false : true; // disableAllCollections
          // Missing notes and template become empty strings, and a missing inventory mapping
          // becomes false.
          fsitem.ServerNotes = (string) serverPropTable["servernotes"] ?? string.Empty;

          fsitem.RemediateUrlTemplate = (string)serverPropTable["remediateurltemplate"] ?? string.Empty;
          fsitem.EnableInventoryMapping = (bool) (serverPropTable["enable_inventory_mapping"] ?? false);
          fullServers.Add(fsitem);
        }

        List<Server> servs = ServerBLL.AddServers(fullServers, user_sid);
        return servs;
      }
    }

    /// <summary>
    /// Parses CSV text whose header row names the columns and adds one server per data row, or in
    /// preview only validates and counts them. Returns two strings: the collected error lines and a
    /// success summary, each line ending in an HTML break. A row with any error is skipped and
    /// reported while the other rows still go ahead.
    /// </summary>
    public static string[] BulkAddServers(string csvContent, string user_sid, bool preview)
    {
      //Parse and add

      StringBuilder sbError = new StringBuilder();
      StringBuilder sbSuccess = new StringBuilder();

      string htmlBreak = @"<br \>";

      // Splitting on Environment.NewLine and "\n" accepts both CRLF and LF line endings.
      string[] splittedContent = csvContent.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None);

      string logMessageWithIssues = "{0}: ";

      int rowCount = splittedContent.Length;

      /* atleast first two rows should be filled for the CSV */
      string[] headerRowArray;
      int colCount;

      if (splittedContent.Length < 2)
      {
        return new string[] { string.Format("CSV file should have at least two rows.{0}", htmlBreak), string.Empty };

      }

      // The header is split on plain commas, while data rows go through Common.Utils.SplitCSVRow.
      headerRowArray = splittedContent[0].Split(new[] { ',' });
      colCount = headerRowArray.Length;

      if (colCount < 3) // At least three columns should be present in CSV
      {
        // Header problems are reported against row 1.
        return new string[] { string.Format(logMessageWithIssues + " CSV file header should have at least three non-empty fields.{2}", 1, splittedContent[0], htmlBreak), string.Empty };
      }

      //cache
      List<DUS> dusList = DusBLL.GetDUSList();
      List<BackupProduct> backupProductList = BackupProductBLL.GetBackupProductList();
      List<ServerGroup> serverGroupList = ServerGroupBLL.GetServerGroupList();

      Dictionary<int, HashSet<string>> productIdAndServerUpdateTypes = new Dictionary<int, HashSet<string>>();
      // One schedule table shared by every update type of every added server: priority 2,
      // schedule_id 6, enabled.
      Hashtable productSchedules = new Hashtable()
      {
        ["priority"] = 2,
        ["schedule_id"] = 6,
        ["scheduledyesno"] = true
      };

      // Allowed update types are resolved once per product, so each row only needs a dictionary
      // lookup.
      foreach (var product in backupProductList)
      {
        productIdAndServerUpdateTypes[product.ProductId] = BackupProductBLL.GetAllowedServerUpdateTypesByProductId(product);
      }

      //number of servers added
      int addCount = 0;

      // Row 0 is the header, so data starts at index 1; messages number rows from 1, hence
      // serverRowId + 1.
      for (int serverRowId = 1; serverRowId < rowCount; serverRowId++)
      {                
        string[] serverConfigItems = Common.Utils.SplitCSVRow(splittedContent[serverRowId]); //returns an array of the fields
        int serverFieldCount = serverConfigItems.Length;

        // A row that splits into nothing or into one empty field is a blank line and is skipped
        // without a message.
        if (serverFieldCount == 0 || (serverFieldCount == 1 && string.IsNullOrEmpty(serverConfigItems[0]))) // Ignore empty row
        {
          continue;
        }

        if (serverFieldCount < 3)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Incomplete data, each line should have at least three fields.{2}",
          string.Format("Row {0}", serverRowId + 1), splittedContent[serverRowId], htmlBreak));

          continue;
        }

        //to skip any fields that users might not have set in the csv, we'll get the min()
        if (serverFieldCount > colCount)
        {
          // Fields beyond the header's length have no column name and are ignored; a row shorter
          // than the header just leaves its trailing columns unset.
          serverFieldCount = colCount; //we'll only use the fields specified in the csv header
        }

        //default values
        Hashtable propertyTable = new Hashtable();
        // Defaults used when a column is absent or empty: updatedays 3, no chunk size, no group
        // (-1), debug level 0, in-progress jobs on, collections enabled.
        propertyTable["updatedays"] = 3;
        propertyTable["backup_collect_chunksize_hours"] = null;
        propertyTable["servergroup_id"] = -1;
        propertyTable["debuglevel"] = 0;
        propertyTable["run_in_progress_with_backup"] = 1;
        propertyTable["disable_all_collections"] = 0;

        // Plugin properties for the product: each column not handled as a server setting, plus
        // debuglevel and capturemode, lands here under its header name.
        Hashtable pluginPropertyTable = new Hashtable();

        string serverName = string.Empty;
        string backupProductName = string.Empty;
        string datacollectionserverName = string.Empty;
        bool rowHasWarnings = false;

        for (int itemNum = 0; itemNum < serverFieldCount; itemNum++)
        {
          string propid = headerRowArray[itemNum];
          // In this switch, continue moves to the next column without adding the value to the
          // plugin table, while break falls through to the warning check and then adds it.
          switch (propid)
          {
            case "servername":
              serverName = serverConfigItems[itemNum];
              continue;
            case "backupproduct":
              backupProductName = serverConfigItems[itemNum];
              continue;
            case "datacollectionserver":
              datacollectionserverName = serverConfigItems[itemNum];
              continue;
            case "updatedays":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              if (int.TryParse(serverConfigItems[itemNum], out int updateDays))
              {
                propertyTable["updatedays"] = updateDays;
                continue;
              }
              else
              {
                // Messages are prefixed with serverName, which is only known when the servername
                // column comes before this one; otherwise the prefix is empty.
                sbError.Append(string.Format(logMessageWithIssues + " updatedays is not a number.{2}",
                serverName, splittedContent[serverRowId], htmlBreak));
                rowHasWarnings = true;
              }
              break;
            case "backup_collect_chunksize_hours":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              if (int.TryParse(serverConfigItems[itemNum], out int chunkNum))
              {
                propertyTable["backup_collect_chunksize_hours"] = chunkNum;
                continue;
              }
              else
              {
                sbError.Append(string.Format(logMessageWithIssues + " backup_collect_chunksize_hours is not a number.{2}",
                serverName, splittedContent[serverRowId], htmlBreak));
                rowHasWarnings = true;
              }
              break;
            case "servergroup":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              // Group names match after trimming the stored name and ignoring case; the CSV value
              // itself is not trimmed.
              var servergp = serverGroupList.Find(x => x.Name.Trim().Equals(serverConfigItems[itemNum], StringComparison.OrdinalIgnoreCase));
              if (servergp != null)
              {
                propertyTable["servergroup_id"] = servergp.ID;
                continue;
              }
              else
              {
                sbError.Append(string.Format(logMessageWithIssues + " Server Group does not exist.{2}",
                serverName, splittedContent[serverRowId], htmlBreak));
                rowHasWarnings = true;
              }
              break;
            case "debuglevel":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              // Accepted debug levels are the enum names compared without case; the value is
              // stored as the enum, which AddServers casts back.
              switch (serverConfigItems[itemNum])
              {
                case var _ when serverConfigItems[itemNum].Equals(EDebugLevel.DebugOff.ToString(), StringComparison.OrdinalIgnoreCase):
                  propertyTable["debuglevel"] = EDebugLevel.DebugOff;
                  break;
                case var _ when serverConfigItems[itemNum].Equals(EDebugLevel.LogSQL.ToString(), StringComparison.OrdinalIgnoreCase):
                  propertyTable["debuglevel"] = EDebugLevel.LogSQL;
                  break;
                case var _ when serverConfigItems[itemNum].Equals(EDebugLevel.All.ToString(), StringComparison.OrdinalIgnoreCase):
                  propertyTable["debuglevel"] = EDebugLevel.All;
                  break;
                default:
                  sbError.Append(string.Format(logMessageWithIssues + " debuglevel is not supported, only '{2}', '{3}', '{4}' are supported values.{5}",
                  serverName, splittedContent[serverRowId], EDebugLevel.DebugOff.ToString(), EDebugLevel.LogSQL.ToString(), EDebugLevel.All.ToString(), htmlBreak));
                  rowHasWarnings = true;
                  break;
              };
              break;
            case "run_in_progress_with_backup":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              // Only yes or no in any case is accepted; yes becomes 1 and no becomes 0.
              if (Array.Find(new[] { "yes", "no" }, element => element.Equals(serverConfigItems[itemNum], StringComparison.OrdinalIgnoreCase)) != null)
              {
                propertyTable["run_in_progress_with_backup"] = serverConfigItems[itemNum].Equals("yes", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                continue;
              }
              else
              {
                sbError.Append(string.Format(logMessageWithIssues + " run_in_progress_with_backup value should be 'yes' or 'no'.{2}",
                serverName, splittedContent[serverRowId], htmlBreak));
                rowHasWarnings = true;
              }
              break;
            case "disable_all_collections":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              if (Array.Find(new[] { "yes", "no" }, element => element.Equals(serverConfigItems[itemNum], StringComparison.OrdinalIgnoreCase)) != null)
              {
                propertyTable["disable_all_collections"] = serverConfigItems[itemNum].Equals("yes", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                continue;
              }
              else
              {
                sbError.Append(string.Format(logMessageWithIssues + " disable_all_collections value should be 'yes' or 'no'.{2}",
                serverName, splittedContent[serverRowId], htmlBreak));
                rowHasWarnings = true;
              }
              break;
            // Add "capturemode" support
            case "capturemode":
              if (string.IsNullOrEmpty(serverConfigItems[itemNum]))
              {
                continue;
              }
              // capturemode goes into the top-level table in lower case and, through the
              // fall-through below, into the plugin table as typed in the CSV.
              switch (serverConfigItems[itemNum])
              {
                case var _ when serverConfigItems[itemNum].Equals("disable", StringComparison.OrdinalIgnoreCase):
                  propertyTable["capturemode"] = "disable";
                  break;
                case var _ when serverConfigItems[itemNum].Equals("capture", StringComparison.OrdinalIgnoreCase):
                  propertyTable["capturemode"] = "capture";
                  break;
                case var _ when serverConfigItems[itemNum].Equals("playback", StringComparison.OrdinalIgnoreCase):
                  propertyTable["capturemode"] = "playback";
                  break;
                default:
                  sbError.Append(string.Format(logMessageWithIssues + " capturemode is not supported, only 'disable', 'capture', 'playback' are supported values.{2}",
                  serverName, splittedContent[serverRowId], htmlBreak));
                  rowHasWarnings = true;
                  break;
              }
              break;
            default:
              break;
          }

          // A warning stops reading the row at this column; the whole row is skipped right after
          // the loop.
          if (rowHasWarnings) { break; }

          // Hashtable.Add throws if the header repeats a column name that reaches this line.
          pluginPropertyTable.Add(propid, serverConfigItems[itemNum]);
        }

        if (rowHasWarnings) { continue; }
        // Required columns are checked only after the whole row is read, since they may sit
        // anywhere in the header.
        if (serverName == string.Empty)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Server Name cannot be empty.{2}",
            serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        if (backupProductName == string.Empty)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Backup Product cannot be empty.{2}",
            serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        if (datacollectionserverName == string.Empty)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Data Collection Server cannot be empty.{2}",
            serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        ///Get IDS

        BackupProduct backupProduct = backupProductList.Find(element => element.ProductName.Trim().Equals(backupProductName, StringComparison.OrdinalIgnoreCase));
        // Products match by trimmed stored name, ignoring case.
        if (backupProduct == null)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Backup Product is not supported.{2}",
          serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        // Unless the config parameter reads TRUE, only the product named MSSQL may be bulk added.
        if (!string.Equals(DAL.ConfigParamDAL.GetConfigParam("EnableBulkAddServersForAllBackupProducts"), "TRUE", StringComparison.OrdinalIgnoreCase)
            && backupProduct.ProductName != "MSSQL")
        {
          sbError.Append(string.Format(logMessageWithIssues + " only supports bulk adding Microsoft SQL Servers.{2}",
            serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        // CreateServer returns null when GetDuplicateServerNamesFromDB reports this exact name.
        Server server = CreateServer(serverName, backupProduct.ProductId);

        if (server == null) //server exists and will be skipped
        {
          sbError.Append(string.Format(logMessageWithIssues + " Server Name already exists.{2}",
                  serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        DUS dus = dusList.Find(x => x.DUSName.Trim().Equals(datacollectionserverName, StringComparison.OrdinalIgnoreCase));

        if (dus == null)
        {
          sbError.Append(string.Format(logMessageWithIssues + " Data Collection Server is blank or invalid.{2}",
          serverName, splittedContent[serverRowId], htmlBreak));

          continue;
        }

        // Every allowed update type gets the same shared schedule table, which
        // CreateServerScheduleList turns into one schedule per type.
        foreach (var st in productIdAndServerUpdateTypes[backupProduct.ProductId])
        {
          propertyTable.Add(st, productSchedules);
        }

        // The plugin table is keyed by product name, the key CreateXMLProperties reads.
        propertyTable[backupProduct.ProductName] = pluginPropertyTable;
        // The host node is written both per product and as a single value, so AddServers works
        // whatever ServerPropertiesNewDesign is set to.
        propertyTable["hostnode_dict"] = new Hashtable()
        {
          [backupProduct.ProductName] = dus.Id
        };
        propertyTable["hostnode_id"] = dus.Id;

        // Without a capturemode column the top-level value defaults to disable.
        if (!propertyTable.ContainsKey("capturemode"))
        {
          propertyTable["capturemode"] = "disable";
        }

        // In preview mode we'll still do validation on the configs as above, but skip the actual Add step.
        if (preview == true)
        {
          // Preview stops after every check that reads the database, so its count matches the rows
          // a real run would try to add.
          addCount++;
          continue;
        }

        //AddServers
        try
        {
          // Each row is added on its own, so a failure affects only that row and is reported with
          // the exception text.
          var successful = BLL.ServerPropertiesBLL.AddServers(propertyTable, user_sid, server);

          if (successful.Count > 0)
          {
            addCount++;
          }
          else
          {
            sbError.Append(string.Format(logMessageWithIssues + " add server failed.{2}",
              serverName, splittedContent[serverRowId], htmlBreak));
          }
        }
        catch (Exception e)
        {
          sbError.Append(string.Format(logMessageWithIssues + " add server failed with exception {2}.{3}",
            serverName, splittedContent[serverRowId], e.ToString(), htmlBreak));
        }
      }

      // The success line counts servers added, or in preview the rows that passed validation.
      if (addCount > 0)
      {
        string customMsgFormat = preview ? "Will successfully add {0} servers.{1}" : "Successfully added {0} servers.{1}";

        sbSuccess.Append(string.Format(customMsgFormat, addCount, htmlBreak));
      }

      return new string[] { sbError.ToString(), sbSuccess.ToString() };
    }

    /// <summary>
    /// Applies one property table to every given server. Values of -1, or a null scheduledyesno,
    /// mean not edited, and "(leave property as is)" keeps individual plugin values; update rows
    /// collect in one DataTable that ServerPropertiesDAL saves in a single call. Audit entries per
    /// server are written before that save by comparing the table with values from
    /// GetServerPropertiesBatch. Returns EDBResult.NONE without saving when ids, the table, the
    /// servers' products or "hostnode_dict" are missing.
    /// </summary>
    public static EDBResult EditServers(Hashtable serverPropTable, string user_sid, params int[] serverIds)
    {
      if (!(serverIds != null && serverIds.Length != 0) || serverPropTable == null)
      {
        return EDBResult.NONE;
      }

      List<Server> servers;

      // Values sent as JSON text with the "#HASHTABLE_TO_JSON#" marker become Hashtables before
      // any key is read.
      CheckPropertiesForJson(serverPropTable);

      List<TimeZone> timeZones = TimeZoneBLL.GetTimeZoneList() ?? new List<TimeZone>();

      // Each row describes one update: object kind, parameter name, value, the servers it applies
      // to, and for schedule rows a condition naming the command type.
      DataTable updatedServerSettingsTable = new DataTable();
      updatedServerSettingsTable.Columns.Add("objectType", typeof(EServerUpdateObject));
      updatedServerSettingsTable.Columns.Add("paramName", typeof(string));
      updatedServerSettingsTable.Columns.Add("paramValue", typeof(object));
      updatedServerSettingsTable.Columns.Add("serverIds", typeof(int[]));
      updatedServerSettingsTable.Columns.Add("conditionName", typeof(string)).DefaultValue = null;
      updatedServerSettingsTable.Columns.Add("conditionValue", typeof(object)).DefaultValue = null;

      // A single hostnode_id other than -1 applies to all servers at once and suppresses the
      // per-product rows added in the loop below.
      if (serverPropTable.Contains("hostnode_id")
          && (int)serverPropTable["hostnode_id"] != -1)
      {
        MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "hostnode_id",
                  EServerUpdateObject.PROPERTIES, null, serverIds);
      }

      // updatedays is added whenever the key exists; its -1 check happens only in the audit step.
      MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "updatedays",
                EServerUpdateObject.PROPERTIES, null, serverIds);

      int? _chunkSizeHours = -1;
      if (serverPropTable.Contains("backup_collect_chunksize_hours"))
      {
        // A null chunk size is sent as a database NULL (ServerPropertiesDAL binds it as @value) so
        // the stored value is cleared. _chunkSizeHours stays -1 when the key is absent, which the
        // audit check reads as "not edited".
        if (serverPropTable["backup_collect_chunksize_hours"] == null)
          serverPropTable["backup_collect_chunksize_hours"] = DBNull.Value;
        else
          _chunkSizeHours = (int?)serverPropTable["backup_collect_chunksize_hours"];
      }

      // Called even when the key is absent; the Hashtable overload then adds nothing.
      MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "backup_collect_chunksize_hours",
        EServerUpdateObject.PROPERTIES, null, serverIds);

      // Group ids below 0 mean the group was not edited.
      if (serverPropTable.ContainsKey("servergroup_id")
          && (int)serverPropTable["servergroup_id"] >= 0)
      {
        MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "servergroup_id",
                  EServerUpdateObject.SERVER_GROUP, null, serverIds);
      }

      if (serverPropTable.ContainsKey("debuglevel")
          && (int)serverPropTable["debuglevel"] != -1)
      {
        MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "debuglevel",
                  EServerUpdateObject.PROPERTIES, null, serverIds);
      }

      if (serverPropTable.ContainsKey("run_in_progress_with_backup")
          && (int)serverPropTable["run_in_progress_with_backup"] != -1)
      {
        MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "run_in_progress_with_backup",
                  EServerUpdateObject.PROPERTIES, null, serverIds);
      }

      if (serverPropTable.ContainsKey("disable_all_collections")
          && (int)serverPropTable["disable_all_collections"] != -1)
      {
        MakeUpdatedObjectsRow(updatedServerSettingsTable, serverPropTable, "disable_all_collections",
                  EServerUpdateObject.PROPERTIES, null, serverIds);
      }

      // Notes, remediation template and inventory mapping are per-server fields and only apply
      // when exactly one server is edited. The values go to the database as parameters
      // (ServerPropertiesDAL binds @value), so they are passed as they are.
      if (serverIds.Length <= 1) //server notes should only be edited for "Single update" task
      {
        // Convert.ToString turns a missing or null value into an empty string, which is what gets
        // stored for a single-server edit without notes.
        string strQuotesServerNotes = Convert.ToString(serverPropTable["servernotes"]);
        MakeUpdatedObjectsRow(updatedServerSettingsTable, strQuotesServerNotes, "servernotes",
                EServerUpdateObject.PROPERTIES, null, serverIds);

        string strQuotesRemediate = Convert.ToString(serverPropTable["remediateurltemplate"]);
        MakeUpdatedObjectsRow(updatedServerSettingsTable, strQuotesRemediate, "remediateurltemplate",
                EServerUpdateObject.PROPERTIES, null, serverIds);

        // Inventory mapping is sent as 1 or 0, and a missing value counts as 0.
        MakeUpdatedObjectsRow(updatedServerSettingsTable, (bool) (serverPropTable["enable_inventory_mapping"] ?? false) ? 1 : 0, "enable_inventory_mapping",
                EServerUpdateObject.PROPERTIES, null, serverIds);
      }

      List<BackupProduct> serverProducts
              = BackupProductBLL.GetBackupProductsByServerIds(serverIds);

      // Without any product the update types and per-server XML cannot be resolved, so nothing is
      // saved.
      if (serverProducts == null || serverProducts.Count == 0)
      {
        return EDBResult.NONE;
      }

      // The union of update types over all the servers' products; each type present in the table
      // becomes schedule rows further down.
      HashSet<string> serverStrings = BackupProductBLL.GetServerUpdateTypesByProduct(serverProducts.ToArray());

      if (serverStrings == null)
      {
        serverStrings = new HashSet<string>();
      }

      // hostnode_dict is required even when no host node changes, because the loop below reads it
      // without another check.
      servers = ServerBLL.GetServersByIds(serverIds);
      if ( !serverPropTable.ContainsKey("hostnode_dict") )
        return EDBResult.NONE;

      Hashtable hmChanges = (Hashtable)serverPropTable["hostnode_dict"];

      for (int i = 0; i < servers.Count; i++)
      {
        // First throws if a server's product is not among serverProducts; products are matched by
        // id.
        BackupProduct product
            = serverProducts.First(elem => elem.ProductId
                                                == servers[i].ProductId);

        // Servers of products without an entry, or with -1, keep their host node; a single
        // hostnode_id (the server settings step's choice) was set above for all of them already.
        int newHostNodeId =
          hmChanges.ContainsKey(product.ProductName) ? Convert.ToInt32(hmChanges[product.ProductName]) : -1;

        if (hmChanges.ContainsKey(product.ProductName) && newHostNodeId != -1
            && !(serverPropTable.Contains("hostnode_id") && (int)serverPropTable["hostnode_id"] != -1))
        {
          // Example: hostnode_dict {MSSQL: 5} and hostnode_id -1, so each MSSQL server gets its
          // own hostnode_id row with 5.
          DataRow props = updatedServerSettingsTable.NewRow();
          props["paramName"] = "hostnode_id";
          props["paramValue"] = newHostNodeId;
          props["serverIds"] = new int[] { (int)servers[i].Id };
          props["objectType"] = EServerUpdateObject.PROPERTIES;

          updatedServerSettingsTable.Rows.Add(props);
        }

        // The stored XML is merged with the edits per server, so values that were not edited stay
        // as they are on each server.
        string xmlString =
                ServerBLL.GetXMLValuesByServerId((int)servers[i].Id);
        string newXml = EditXmlProperties(serverPropTable, product, xmlString);
        MakeUpdatedObjectsRow(updatedServerSettingsTable, newXml,
            "pluginproperties", EServerUpdateObject.PROPERTIES,
            null, new int[] { (int)servers[i].Id });

        // A timezone row is added only when the product table holds a real timezone value.
        int? newEditTimezoneId = GetEditedTimezoneId(serverPropTable, product.ProductName, timeZones);
        if (newEditTimezoneId != null)
        {
          //only edit the timezone_id, if the user chose to edit it
          MakeUpdatedObjectsRow(updatedServerSettingsTable, newEditTimezoneId, "timezone_id",
                  EServerUpdateObject.PROPERTIES, null, new int[] { (int)servers[i].Id });
        }
      }

      // Update types are resolved per product id so each schedule row can be limited to servers
      // whose product supports that type.
      Dictionary<int, HashSet<string>> serverPropDict = new Dictionary<int, HashSet<string>>(serverProducts.Count);
      for (int i = 0; i < serverProducts.Count; i++)
      {
        serverPropDict.Add(serverProducts[i].ProductId, BackupProductBLL.GetServerUpdateTypesByProductId(serverProducts[i].ProductId, serverProducts[i]));
      }

      foreach (string servCode in serverStrings)
      {
        if (serverPropTable.Contains(servCode.ToString()))
        {
          // productsSupport and ingredients are lazy queries and are evaluated again on each
          // ToArray call.
          IEnumerable<int> productsSupport = serverPropDict.Where(elem => elem.Value.Contains(servCode)).Select(elem => elem.Key);

          Hashtable customHash = (Hashtable)serverPropTable[servCode];
          IEnumerable<int> ingredients = servers.Where(elem => productsSupport.Contains(elem.ProductId)).Select(elem => elem.Id.Value);
          // schedule_id and priority of -1 mean unchanged; Convert.ToInt32 accepts both ints and
          // the longs that Newtonsoft produces for JSON numbers.
          if (customHash.Contains("schedule_id")
              && Convert.ToInt32(customHash["schedule_id"]) != -1)
          {
            // The whole sub-table is passed and the Hashtable overload picks the named key from
            // it; the command type becomes the row's condition value.
            MakeUpdatedObjectsRow(updatedServerSettingsTable,
                customHash, "schedule_id", EServerUpdateObject.SCHEDULE_COMMAND,
                servCode, ingredients.ToArray());
          }
          if (customHash.Contains("priority")
              && Convert.ToInt32(customHash["priority"]) != -1)
          {
            MakeUpdatedObjectsRow(updatedServerSettingsTable,
                customHash, "priority", EServerUpdateObject.SCHEDULE_COMMAND,
                servCode, ingredients.ToArray());
          }
          // A null scheduledyesno means unchanged, and HasValue is false for it.
          if (customHash.Contains("scheduledyesno")
              && ((bool?)customHash["scheduledyesno"]).HasValue)
          {
            MakeUpdatedObjectsRow(updatedServerSettingsTable,
                customHash, "scheduledyesno",
                EServerUpdateObject.SCHEDULE_COMMAND, servCode, ingredients.ToArray());
          }
        }
      }
      //generate audit log
      //get old values for servers
      DAL.ScheduleGroupDAL.Instance.EnsureScheduleCommands(servers, serverProducts);
      // Current values are read before the save below, so the audit compares against what is
      // stored before this edit.
      Dictionary<int, Hashtable> oldServerProperties = GetServerPropertiesBatch(serverIds, serverProducts);


      foreach (int serverId in serverIds)
      {
        // Servers without current properties or without a product id are left out of the audit.
        if (!oldServerProperties.TryGetValue(serverId, out Hashtable currentPropsTable) || currentPropsTable == null)
          continue;

        // guard: skip if no product info loaded
        if (!currentPropsTable.ContainsKey("product_id"))
          continue;

        BackupProduct product = serverProducts.FirstOrDefault(prod => prod.ProductId == (int) currentPropsTable["product_id"]);
        
        if (product == null) 
          continue;

        string productName = product.ProductName;
        int productId = product.ProductId;

        List<AuditLogChange> changes = new List<AuditLogChange>();

        // DCS (hostnode_id)
        if (serverPropTable.ContainsKey("hostnode_dict") && hmChanges.ContainsKey(productName))
        {
          // The old host node comes from the current table's map; a new value of -1 or an
          // unchanged id adds no entry.
          int newVal = Convert.ToInt32(hmChanges[productName]);
          int oldVal = (int)((Hashtable)currentPropsTable["hostnode_dict"])[productName];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.hostnode_id", "DCS ID", newVal.ToString(), oldVal.ToString()));
          }
        }

        // Other server properties
        if (serverPropTable.ContainsKey("updatedays"))
        {
          // Each top-level setting follows one pattern: an entry is logged only when the key was
          // sent, is not -1 and differs from the current value.
          int newVal = (int)serverPropTable["updatedays"];
          int oldVal = (int)currentPropsTable["updatedays"];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.updatedays", "Initial data collection days back", newVal.ToString(), oldVal.ToString()));
          }
        }

        // The chunk size uses the value captured earlier, since the table entry may have been
        // replaced by DBNull.Value.
        if (currentPropsTable.ContainsKey("backup_collect_chunksize_hours")
          && _chunkSizeHours != -1
          && _chunkSizeHours != (int?)currentPropsTable["backup_collect_chunksize_hours"] )
          changes.Add(new AuditLogChange("dbo.servers.backup_collect_chunksize_hours", "Backup Collection Chunk Size (hours)", 
            _chunkSizeHours == null ? "NULL" : _chunkSizeHours.ToString(), 
            (int?)currentPropsTable["backup_collect_chunksize_hours"] == null ? "NULL" : ((int?)currentPropsTable["backup_collect_chunksize_hours"]).ToString()));

        if (serverPropTable.ContainsKey("debuglevel"))
        {
          int newVal = (int)serverPropTable["debuglevel"];
          int oldVal = (int)currentPropsTable["debuglevel"];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.debuglevel", "Debug Level", newVal.ToString(), oldVal.ToString()));
          }
        }

        if (serverPropTable.ContainsKey("run_in_progress_with_backup"))
        {
          int newVal = (int)serverPropTable["run_in_progress_with_backup"];
          int oldVal = (int)currentPropsTable["run_in_progress_with_backup"];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.run_in_progress_with_backup", "Run In Progress Jobs", newVal.ToString(), oldVal.ToString()));
          }
        }


        if (serverPropTable.ContainsKey("disable_all_collections"))
        {
          int newVal = (int)serverPropTable["disable_all_collections"];
          int oldVal = (int)currentPropsTable["disable_all_collections"];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.disable_all_collections", "Disable All Collections", newVal.ToString(), oldVal.ToString()));
          }
        }

        // Single-server fields are compared as formatted text, so null and empty count as equal.
        if (serverIds.Length <= 1)
        {
          // checking the Server Notes, Remediate URL Template, Enable Inventory Mapping
          string newVal = string.Format("{0}", serverPropTable["servernotes"]);
          string oldVal = string.Format("{0}", currentPropsTable["servernotes"]);
          if (newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.servernotes", "Server Notes", newVal.ToString(), oldVal.ToString()));
          }

          string newRemediateVal = string.Format("{0}", serverPropTable["remediateurltemplate"]);
          string oldRemediateVal = string.Format("{0}", currentPropsTable["remediateurltemplate"]);
          if (newRemediateVal != oldRemediateVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.remediateurltemplate", "Remediate URL Template", newRemediateVal.ToString(), oldRemediateVal.ToString()));
          }

          bool newInventoryMappingVal = (bool) (serverPropTable["enable_inventory_mapping"] ?? false);
          // The current value was added by ParseCommonProperties for the server's first record.
          bool oldInventoryMappingVal = (bool) currentPropsTable["enable_inventory_mapping"];
          if (newInventoryMappingVal != oldInventoryMappingVal)
          {
            changes.Add(new AuditLogChange("dbo.servers.enable_inventory_mapping", "Enable Inventory Mapping", newInventoryMappingVal.ToString(), oldInventoryMappingVal.ToString()));
          }
        }

        if (serverPropTable.ContainsKey("servergroup_id"))
        {
          int newVal = (int)serverPropTable["servergroup_id"];
          int oldVal = (int)currentPropsTable["servergroup_id"];
          if (newVal != -1 && newVal != oldVal)
          {
            changes.Add(new AuditLogChange("dbo.servertoservergroup.servergroup_id", "Server Group ID", newVal.ToString(), oldVal.ToString()));
          }
        }

        // Grab both new & old properties tables for this product.
        Hashtable newProps = serverPropTable.ContainsKey(productName)
                             ? (Hashtable)serverPropTable[productName]
                             : null;
        Hashtable oldProps = currentPropsTable.ContainsKey(productName)
                             ? (Hashtable)currentPropsTable[productName]
                             : null;

        // Plugin tables are compared as strings with the placeholder matching anything; only a
        // real difference logs the whole old and new XML.
        if (!ArePropertiesEqual(newProps, oldProps))
        {
          // Serialize the entire old table into XML
          string oldXml = CreateXMLProperties(currentPropsTable, product);

          // Serialize the new entire table. If the caller provided newProps, we can just use
          // that Hashtable directly (same as main server properties flow). Otherwise, if it's null,
          // rebuild from `currentPropsTable` (shouldn’t happen).
          string newXml = oldXml; // default if caller left it unchanged
          if (serverPropTable.ContainsKey(productName) && serverPropTable[productName] is Hashtable)
          {
            newXml = CreateXMLProperties(serverPropTable, product);
          }

          // Both sides are built by CreateXMLProperties: schema order, schema properties only,
          // password values encrypted.
          changes.Add(new AuditLogChange(
              "dbo.servers.pluginproperties",
              "Server Properties XML",
              Common.Utils.FormatAuditLogXml(newXml),
              Common.Utils.FormatAuditLogXml(oldXml)
          ));
        }

        // Now check each product‐specific server‐update type (e.g. "CustomUpdate")
        HashSet<string> psTypes = BackupProductBLL.GetServerUpdateTypesByProduct(new BackupProduct[] { product });
        // Schedule overrides are audited per update type of this server's product, and only when
        // both the edit and the current table hold a non-null entry for that type.
        if (psTypes != null)
        {
          foreach (string st in psTypes)
          {
            // e.g. "CustomUpdate"
            if (!currentPropsTable.ContainsKey(st) || !serverPropTable.ContainsKey(st))
              continue;

            Hashtable newOverride = (Hashtable)serverPropTable[st];
            if (((st != "CustomUpdate") || (newOverride != null)) 
              && (newOverride != null) && (currentPropsTable[st] != null) )
            {
              var currentOverride = (Hashtable)currentPropsTable[st];

              if (newOverride.ContainsKey("schedule_id"))
              {
                // The current schedule_id and priority were stored as ints by
                // ParseScheduleProperties and are unboxed directly, while the new ones may come
                // from JSON and go through Convert.
                int newVal = Convert.ToInt32(newOverride["schedule_id"]);
                int oldVal = (int)currentOverride["schedule_id"];
                if (newVal != -1 && newVal != oldVal)
                {
                  changes.Add(new AuditLogChange("dbo.zschedulecommand.schedule_id", st + " Schedule ID", newVal.ToString(), oldVal.ToString()));
                }
              }

              if (newOverride.ContainsKey("priority"))
              {
                int newVal = Convert.ToInt32(newOverride["priority"]);
                int oldVal = (int)currentOverride["priority"];
                if (newVal != -1 && newVal != oldVal)
                {
                  changes.Add(new AuditLogChange("dbo.zschedulecommand.priority", "Priority", newVal.ToString(), oldVal.ToString()));
                }
              }

              if (newOverride.ContainsKey("scheduledyesno"))
              {
                // A null enabled flag counts as false on both sides.
                bool newVal = (bool)(newOverride["scheduledyesno"] ?? false);
                bool oldVal = (bool)(currentOverride["scheduledyesno"] ?? false);
                if (newVal != oldVal)
                {
                  changes.Add(new AuditLogChange("dbo.zschedulecommand.scheduledyesno", "Is Schedule Enabled", newVal.ToString(), oldVal.ToString()));
                }
              }
            }
          } // end foreach st
        } //end audit log

        // Entries are written per server and only when something changed, before the save below
        // runs.
        if (changes.Any())
          AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.EDIT, EAuditLogEntityType.SERVER, serverId, changes);
      }

      // All update rows are saved in one call, whose result is returned as is.
      EDBResult final = ServerPropertiesDAL.Instance.SavePropertiesForMultipleServers(updatedServerSettingsTable, user_sid);
      return final;
    }

    /// <summary>
    /// Returns TRUE if every key/value in serverPropTable matches currentServerPropTable (or if both are null).
    /// Otherwise returns FALSE.
    /// </summary>
    private static bool ArePropertiesEqual(Hashtable serverPropTable, Hashtable currentServerPropTable)
    {
      // Two nulls count as equal, while a single null does not.
      if (serverPropTable == null || currentServerPropTable == null)
        return ReferenceEquals(serverPropTable, currentServerPropTable);

      // Different key counts mean a property was added or dropped, which counts as different even
      // when every shared value matches.
      if (serverPropTable.Count != currentServerPropTable.Count)
        return false;


      foreach (DictionaryEntry entry in serverPropTable)
      {
        if (!currentServerPropTable.ContainsKey(entry.Key))
          return false;

        // Values are compared as strings, and a new value of "(leave property as is)" matches
        // anything. Example: new {port: placeholder, user: "sa"} against old {port: "1433", user:
        // "sa"} is equal.
        if ((string)currentServerPropTable[entry.Key] != (string)serverPropTable[entry.Key] && (string)serverPropTable[entry.Key]
                 != "(leave property as is)")
          return false;
      }
      return true;
    }

    /// <summary>
    /// Replaces each string value containing the "#HASHTABLE_TO_JSON#" marker with the Hashtable
    /// parsed from the rest of the string; other values are left as they are. Integers in such
    /// tables arrive as long, which Convert.ToInt32 accepts.
    /// </summary>
    private static void CheckPropertiesForJson(Hashtable serverPropTable)
    {
      // Copy the keys so the table can be modified while iterating
      List<object> keys = new List<object>();
      foreach (var key in serverPropTable.Keys)
        keys.Add(key);

      foreach (var key in keys)
      {
        if (serverPropTable[key] is string propvalue && !string.IsNullOrWhiteSpace(propvalue) && propvalue.Contains("#HASHTABLE_TO_JSON#"))
          serverPropTable[key] = Newtonsoft.Json.JsonConvert.DeserializeObject<Hashtable>(propvalue.Replace("#HASHTABLE_TO_JSON#", string.Empty));
      }
    }

    /// <summary>
    /// Adds one update row whose value is serverPropTable[hashKey]; nothing is added when the key
    /// is absent or there are no server ids.
    /// </summary>
    private static void MakeUpdatedObjectsRow(DataTable updatedObjectsTable,
                  Hashtable serverPropTable, string hashKey, EServerUpdateObject suo,
                  object conditionValue, params int[] serverIds)
    {
      if (serverIds == null || serverIds.Length == 0)
      {
        return;
      }

      if (serverPropTable.Contains(hashKey))
      {
        DataRow props = updatedObjectsTable.NewRow();
        props["paramName"] = hashKey;
        props["paramValue"] = serverPropTable[hashKey];
        props["serverIds"] = serverIds;
        props["objectType"] = suo;
        // Schedule rows carry the condition commandtype_id equal to conditionValue, selecting the
        // command type the update applies to; other rows keep both condition columns at their null
        // default.
        if (suo == EServerUpdateObject.SCHEDULE_COMMAND)
        {
          props["conditionName"] = "commandtype_id";
          props["conditionValue"] = conditionValue;
        }

        updatedObjectsTable.Rows.Add(props);
      }
    }

    /// <summary>
    /// Same row layout as the other overload but with an explicit value, so a row is added whenever
    /// there are server ids.
    /// </summary>
    private static void MakeUpdatedObjectsRow(DataTable updatedObjectsTable,
          object paramValue, string updateKey, EServerUpdateObject suo, object conditionValue, params int[] serverIds)
    {
      if (serverIds == null || serverIds.Length == 0)
      {
        return;
      }

      DataRow props = updatedObjectsTable.NewRow();
      props["paramName"] = updateKey;
      props["paramValue"] = paramValue;
      props["serverIds"] = serverIds;
      props["objectType"] = suo;
      if (suo == EServerUpdateObject.SCHEDULE_COMMAND)
      {
        props["conditionName"] = "commandtype_id";
        props["conditionValue"] = conditionValue;
      }

      updatedObjectsTable.Rows.Add(props);
    }

    /// <summary>
    /// This encrypts "Value" tag value of elemenets specified by schema_values["Schema"] using AES. Values are modifed in place.
    /// </summary>
    private static void DoPasswordEncryption(Dictionary<string, string> schema_values)
    {
      // Throws when schema or values are empty, as EncryptDecrypt does.
      EncryptDecrypt(schema_values, true);
    }

    /// <summary>
    /// This decrypts "Value" tag value of elemenets specified by schema_values["Schema"] using AES. Values are modifed in place.
    /// </summary>
    public static void DoPasswordDecryption(Dictionary<string, string> schema_values)
    {
      // Rewrites schema_values["Values"] with password values decrypted.
      EncryptDecrypt(schema_values, false);
    }

    /// <summary>
    /// Passes the call straight through to ServerDAL.
    /// </summary>
    public static Dictionary<string, string> GetAllServerProperties()
    {
      return ServerDAL.Instance.GetAllServerProperties();
    }

    /// <summary>
    /// Builds the header and first row of a CSV that BulkAddServers accepts: the three required
    /// columns, then each non-hidden property id defined under PluginPropertyDefinitions in the
    /// product's schema. The second row holds the product name and, when a data collection server
    /// is found for dusId, its trimmed name; servername is left for the user. The product and
    /// server names are quoted when they contain a comma.
    /// </summary>
    public static string BuildCSVTemplateForBulkAddServers( string backupProductName, int? dusId)
    {
      StringBuilder bufferToReturn = new StringBuilder();
      bufferToReturn.Append("backupproduct,datacollectionserver,servername");

      BackupProduct backupproduct = BackupProductBLL.GetBackupProductByName(backupProductName);

      // An unknown product name or a product without a schema gives only the three fixed columns.
      if (!string.IsNullOrEmpty(backupproduct?.PropertiesSchema))
      {
        var schema = XDocument.Parse(backupproduct.PropertiesSchema);
        var schemaProps = schema.Descendants("PluginPropertyDefinitions")
                        .Descendants("Property")
                        .Where(x => x.Attribute("hidden")?.Value != "yes")
                        .Select(x => x.Attribute("propid").Value).ToList();

        schemaProps.ForEach(x =>
        {
          x = x.Contains(",") ? "\"" + x + "\"" : x;
        });

        bufferToReturn.Append("," + string.Join(",", schemaProps));
      }

      backupProductName = backupProductName.Contains(",") ? "\"" + backupProductName + "\"" : backupProductName;
      // Rows end with "\n", which BulkAddServers splits on.
      bufferToReturn.Append("\n" + backupProductName);

      if (dusId != null)
      {
        DUS dus = DusBLL.GetDUSbyHostId(dusId.Value);

        if (!string.IsNullOrEmpty(dus?.DUSName))
        {
          var dusname = dus.DUSName.Contains(",") ? "\"" + dus.DUSName.Trim() + "\"" : dus.DUSName.Trim();

          bufferToReturn.Append("," + dusname);
        }
      }

      bufferToReturn.Append("\n");

      return bufferToReturn.ToString();
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// This encrypts/decrypts "Value" tag value of elemenets specified by schema_values["Schema"] using AES. Values are modifed in place.
    /// </summary>
    private static void EncryptDecrypt(Dictionary<string, string> schema_values, bool encrypt)
    {
      // Both XML strings must be non-empty, otherwise a plain Exception is thrown before anything
      // is parsed.
      if (string.IsNullOrEmpty(schema_values["Schema"]))
      {
        throw new Exception("Null or empty schema xml");
      }

      if (string.IsNullOrEmpty(schema_values["Values"]))
      {
        throw new Exception("Null or empty values xml");
      }

      XmlDocument schemaDoc = new XmlDocument();
      schemaDoc.LoadXml(schema_values["Schema"]);

      // Only properties the schema marks password='yes' are touched, each located in the values
      // XML by propid.
      XmlNodeList propertyNodes = schemaDoc.SelectNodes("*/Property[@password='yes']");
      if (propertyNodes.Count > 0)
      {
        for (int y = 0; y < propertyNodes.Count; y++)
        {
          string propid = propertyNodes[y].Attributes["propid"].Value;
          // The values XML is reparsed from schema_values["Values"] on each pass, which already
          // holds the previous property's result, so changes add up across password properties.
          XmlDocument doc = new XmlDocument();
          doc.LoadXml(schema_values["Values"]);

          XmlNode value = doc.SelectSingleNode("*/Property[@propid='" + propid + "']");
          if (value == null)
          {
            continue;
          }

          // The config flag and the key are read for each password property; encryption fetches
          // the key with true, decryption with false, and decryption also passes the non-prefixed
          // decryption setting.
          Boolean enableShaToDecrypt = String.Equals(DAL.ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase);
          value.Attributes["value"].Value =
              encrypt ?
              Common.Crypto.AESEncryption.Encrypt(value.Attributes["value"].Value, GeneralSettingsDAL.Instance.GetEncryptionKey("unknown",true), enableShaToDecrypt)
              : Common.Crypto.AESEncryption.Decrypt(value.Attributes["value"].Value, GeneralSettingsDAL.Instance.GetEncryptionKey("unknown",false), ConfigParamBLL.AllowNonPrefixedDecryption());
          schema_values["Values"] = doc.InnerXml;
        }
      }
    }

    /// <summary>
    /// Returns the new timezone id when the first timezone property present for the product carries
    /// a real value. Returns null when only the placeholder is present, or when the table has no
    /// entry for the product name, so the stored timezone_id is kept.
    /// </summary>
    private static int? GetEditedTimezoneId(Hashtable serverPropTable, string productName, List<TimeZone> timeZones)
    {
      // The cast needs the product entry to be a Hashtable; EditServers has already turned JSON
      // text into one through CheckPropertiesForJson.
      Hashtable productSpecificProperties = (Hashtable)serverPropTable[productName];
      if (productSpecificProperties == null)
      {
        return null;
      }

      for (int i = 0; i < TimezoneNames.Length; i++)
      {
        // Timezone property name exisistance check.
        if (productSpecificProperties.ContainsKey(TimezoneNames[i]))
        {
          // Do this only if the user wants to edit the timezone.
          if ((string)productSpecificProperties[TimezoneNames[i]]
              != "(leave property as is)")
          {
            // The name is looked up first in the cached list and only then through TimeZoneBLL.
            return timeZones.Exists(tz => tz.FullName == (string)productSpecificProperties[TimezoneNames[i]])
              ? timeZones.First(tz => tz.FullName == (string)productSpecificProperties[TimezoneNames[i]]).Id
              : TimeZoneBLL.GetTimeZoneByName((string)productSpecificProperties[TimezoneNames[i]]).Id;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Returns a new, unsaved Server for the product, or null when the duplicate list contains this
    /// exact name, compared case-sensitively by List.Contains.
    /// </summary>
    private static Server CreateServer(string serverName, int backupProductId)
    {
      Server objServer = null;

      List<string> duplicateSvrList = ServerBLL.GetDuplicateServerNamesFromDB(backupProductId, serverName);

      if (!duplicateSvrList.Contains(serverName)) //there are no duplicates anywhere in the database
      {
        objServer = new Server() { ProductId = backupProductId, FqName = serverName };
      }

      return objServer;
    }

    #endregion

    /// <summary>
    /// Passes the call straight through to ServerPropertiesDAL.
    /// </summary>
    public static Dictionary<int, Entities.Zone.ZoneEntity> GetBackupServerZones(int[] serverIds)
    {
      return ServerPropertiesDAL.Instance.GetBackupServerZones(serverIds);
    }
  }
}
