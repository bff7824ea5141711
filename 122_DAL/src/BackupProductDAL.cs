using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Common;
using DAL.ORM;
using Entities;
using System.Text;
using System.Data.Common;

namespace DAL
{
    /// <summary>
    /// Backup Product DAL layer
    /// </summary>
    public class BackupProductDAL : ItemDAO<BackupProduct, BackupProductMaterializator>
    {
        #region Constructors
        /// <summary>
        /// Default constructor for stateless BackupProductDAL instances
        /// </summary>
        protected BackupProductDAL() { }
        #endregion

        #region Singleton
        /// <summary>
        /// Instance creation for the this class (should be singleton, although DAO itself can 
        /// can potentially support multiple instances)
        /// </summary>
        public static BackupProductDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BackupProductDAL();

                return (BackupProductDAL)_instance;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get BackupProductList object instance. 
        /// Mathold takes no parameters and returns
        /// a list of the existing BackupProduct objects.
        /// </summary>
        /// <returns>Collection of BackupProduct instances</returns>
        public List<BackupProduct> GetBackupProductList()
        {
            // Only products with id above 0 that appear in zinstalledplugins are listed, sorted by
            // display name. NOLOCK reads do not wait on locks and can return uncommitted rows.
            string strSql = "SELECT product_id, productname, displayname, reportdisplayname, vendorname, plugin_descriptor, properties_definition, inventory_mapping_available FROM backupproducts WITH (NOLOCK) WHERE product_id > 0 AND product_id IN (SELECT product_id FROM zinstalledplugins WITH (NOLOCK)) ORDER BY displayname";

            return Execute_GetList(strSql);
        }

        /// <summary>
        /// Get BackupProduct instance. 
        /// Mathold takes Product's ProductId 
        /// and returns a object or null
        /// </summary>
        /// <param name="productId">integer</param>
        /// <returns>BackupProduct instance or null</returns>
        public BackupProduct GetBackupProductById(int productId)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@productId", SqlDbType.Int, productId);

            return Execute_Get("UmpSelectBackupProductById", parameterList);
        }

        /// <summary>
        /// Get BackupProduct instance. 
        /// Mathold takes the ServerId 
        /// and returns a object or null
        /// </summary>
        /// <param name="serverId">integer</param>
        /// <returns>BackupProduct instance or null</returns>
        public BackupProduct GetBackupProductByServerId(int serverId)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@serverId", SqlDbType.Int, serverId);

            return Execute_Get("UmpSelectBackupProductByServerId", parameterList);
        }

        /// <summary>
        /// Get a BackupProduct instance by product name.
        /// </summary>
        /// <param name="productName">Product name</param>
        /// <returns>BackupProduct instance. If none found it returns null.</returns>
        public BackupProduct GetBackupProductByName(string productName)
        {
            string strSql = "SELECT product_id, productname, displayname, " +
                            "reportdisplayname, vendorname, plugin_descriptor, properties_definition, " +
                            "inventory_mapping_available " +
                            "FROM backupproducts WITH (NOLOCK) WHERE productname = '{0}'";

            // Single quotes are doubled to fit inside the literal, so it's becomes it''s. A null
            // name is treated as empty.
            return Execute_Get(string.Format(strSql, (productName ?? string.Empty).Replace("'", "''")));
        }

        /// <summary>
        /// True unless config EnableMediaActivity equals "true", ignoring case. A missing or empty
        /// value counts as deprecated.
        /// </summary>
        private bool IsMediaCollectionDeprecated()
        {
            bool deprecateMediaActivity = true;
            //Query config_parameters to find if 'EnableMediaActivity' key is present. If not default value is False which implies to remove Media Collection
            String currentVal = ConfigParamDAL.GetConfigParam("EnableMediaActivity");
            if (!string.IsNullOrEmpty(currentVal) && string.Compare(currentVal, "true", true) == 0) //If the value is true if must be enabled
                deprecateMediaActivity = false;

            return deprecateMediaActivity;
        }

        /// <summary>
        /// Returns the names of the root element's Capability children whose value attribute is
        /// exactly "yes". Every Capability needs a value attribute, and the "yes" ones need a name.
        /// </summary>
        public HashSet<string> ParseProductXMLToGetSupportedUpdateTypes(string productDescriptionXML)
        {
            HashSet<string> capabilitiesHashSet = new HashSet<string>();

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched during load.
            xmlDoc.XmlResolver = null;
            // Null or malformed XML throws here.
            xmlDoc.LoadXml(productDescriptionXML);
            XmlNodeList capabilityNodes = xmlDoc.SelectNodes(@"*/Capability");

            bool iistrue = true;
            // The config value is read once per parse, not once per node.
            bool deprecateMediaActivity = IsMediaCollectionDeprecated();
            foreach (XmlNode node in capabilityNodes)
            {
                // Case-sensitive: value="Yes" is skipped.
                if (string.Compare(node.Attributes["value"].Value, "yes") == 0)
                {
                    iistrue = true;
                    //Set iistrue flag to false, if current Media Collection config is turned OFF
                    if (deprecateMediaActivity)
                    {
                        // MediaActivity is dropped only while deprecated, and its name is matched
                        // ignoring case.
                        XmlAttribute nameAttr = node.Attributes["name"];

                        if (nameAttr != null && !string.IsNullOrEmpty(nameAttr.Value) && string.Compare(nameAttr.Value, "mediaactivity", true) == 0)
                            iistrue = false;
                    }

                    // The HashSet collapses duplicate capability names.
                    if (iistrue)
                        capabilitiesHashSet.Add(node.Attributes["name"].Value);
                }
            }

            return capabilitiesHashSet;
        }

        /// <summary>
        /// Retrieve the list of supported UpdateTypes by a given BackupProductId
        /// </summary>
        public HashSet<string> GetServerUpdateTypesByProductId(int productId, BackupProduct product = null)
        {
            // When a product is given, its schema is used without a database read and productId is
            // ignored.
            string ProductDescriptionXML = product != null ? product.ProductDescriptionSchema : GetXMLPluginDescriptionByProductId(productId);
            return ParseProductXMLToGetSupportedUpdateTypes(ProductDescriptionXML);
        }

        public HashSet<string> GetAllowedServerUpdateTypesByProductId(BackupProduct product)
        {
            string ProductDescriptionXML = product.ProductDescriptionSchema;

            // Basics licenses lose three capabilities. Removal uses exact, case-sensitive names as
            // spelled below.
            if (SharedCommon.Constants.LicenseType.CachedIsBasics)
            {
                HashSet<string> supportedCaps = ParseProductXMLToGetSupportedUpdateTypes(ProductDescriptionXML);
                string[] isNotBasicUmpXmlCaps = { "MediaActivity", "PolicyUpdate", "MediaInventory" };
                foreach (var cap in isNotBasicUmpXmlCaps)
                {
                    if (supportedCaps.Contains(cap))
                        supportedCaps.Remove(cap);
                }
                return supportedCaps;
            }
            else
                return ParseProductXMLToGetSupportedUpdateTypes(ProductDescriptionXML);
        }

        /// <summary>
        /// Retrieve the XML PluginDescriptionSchema by the given ProductId 
        /// </summary>
        public string GetXMLPluginDescriptionByProductId(int productId)
        {
            // productId is formatted as an int, so only a number reaches the SQL text.
            string strSql = "SELECT plugin_descriptor FROM backupproducts WITH (NOLOCK) " +
                            "WHERE product_id = {0}";
            string description = null;
            using (SqlConnection sqlConnection = DbHelper.GetConnection(null, "GetXMLPluginDescriptionByProductId"))
                description = DbHelper.ExecuteScalarCommand<string>(sqlConnection, String.Format(strSql, productId));

            return description;
        }

        /// <summary>
        /// Retrieve PropertiesDefinition by the given ProductId 
        /// </summary>
        public string GetXMLPropertiesDefinitionByProductId(int productId)
        {
            string strSql = "SELECT properties_definition FROM backupproducts WITH (NOLOCK) " +
                                        "WHERE product_id = {0}";
            string definition = null;
            using (SqlConnection sqlConnection = DbHelper.GetConnection(null, "GetXMLPropertiesDefinitionByProductId"))
                definition = DbHelper.ExecuteScalarCommand<string>(sqlConnection, String.Format(strSql, productId));
            return definition;
        }

        /// <summary>
        /// Get a list of BackupProducts based on the passed server ids.
        /// </summary>
        /// <returns>List of BackupProduct.</returns>
        public List<BackupProduct> GetBackupProductsByServerIds(params int[] list)
        {
            // Null or empty input returns null, not an empty list.
            if (list == null || list.Length == 0)
                return null;

            // EXISTS returns each product once, however many listed servers use it.
            string strSql = @"SELECT p.product_id, p.productname, p.displayname,
	                                p.reportdisplayname, p.vendorname, p.plugin_descriptor, p.properties_definition, p.inventory_mapping_available
	                                FROM dbo.backupproducts p WITH (NOLOCK)
	                                WHERE EXISTS
		                                (
			                                SELECT 1 FROM dbo.servers s WITH (NOLOCK)
			                                WHERE s.product_id = p.product_id
				                                AND s.server_id IN ({0})
		                                ) ";

            // Ids are joined with commas for the IN clause: {3, 7, 9} becomes "3,7,9".
            StringBuilder sb = new StringBuilder(list[0].ToString());
            for (int i = 1; i < list.Length; i++)
                sb.Append("," + list[i].ToString());

            return Execute_GetList(String.Format(strSql, sb.ToString()));
        }
        #endregion
    }
}
