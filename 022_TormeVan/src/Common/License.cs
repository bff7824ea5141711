/*
 * Judges product license keys against the current SQL Server connection and turns them into
 * display strings. GetLicenseStatusFromKey parses a key, reads the SQL settings from the client
 * executor and runs the checks in a fixed order: not applied, invalid, expired, disabled, host,
 * instance, database. The first failing check sets the status. LoadLicenses uses that status to
 * group and order keys for display. GetLicenseInfoFromKey maps a SKU to product text.
 * AddProductKeyResult, LicenseGridRow and LicenseData are plain carriers whose strings default to
 * empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Selrifen.Licensing;
using TormeVan.CommonUI;

namespace TormeVan.Common
{
    public class AddProductKeyResult
    {
        public string ErrorMessage { get; set; } = string.Empty;
        public string WarningMessage { get; set; } = string.Empty;
    }

    public class LicenseGridRow
    {
        public bool IsMarkedForDeleting { get; set; }
        public string Key { get; set; }
        public string Status { get; set; }
        public string Units { get; set; }
        public string Expiration { get; set; }
        public string LicenseData { get; set; }
    }

    public class LicenseData
    {
        public List<LicenseGridRow> LicenseGridRows { get; set; } = new List<LicenseGridRow>();
        public string LicenseStatusMessage { get; set; } = string.Empty;
    }

    public static class LicenseHelper
    {
        /// <summary>
        /// A key counts as valid whenever LicenseKey.FromString returns an object. No other check
        /// is made here.
        /// </summary>
        public static bool IsValidKey( string key )
        {
            return LicenseKey.FromString( key ) != null;
        }

        public static bool IsValidHostName( SqlConnectionStringBuilder connectionStringBuilder, LicenseKey key )
        {
            // V2 module SKUs skip the host comparison entirely.
            if( LicenseModules.IsModuleLicenseV2( key.Sku ) ) 
                return true;

            // Only the server name is compared, case-insensitively. The data source is cut before
            // the first backslash and then before the first comma. For example, "SQL01\PROD,1433"
            // gives "sql01", which matches a key host of "Sql01,1433".
            return connectionStringBuilder.DataSource.Split( '\\' )[0].Split( ',' )[0].ToLower()
                .Equals( key.HostName.Split( ',' )[0].ToLower() );
        }

        public static bool IsValidDBName( SqlConnectionStringBuilder connectionStringBuilder, LicenseKey key )
        {
            // && binds tighter than ||, so the database name is compared only for the four listed
            // SKUs and top-level V2 SKUs. Every other SKU passes.
            return   !key.Sku.Equals( "MODNETAPP" ) && !key.Sku.Equals( "PVPCXU" ) && !key.Sku.Equals( "SVPCXU" ) && !key.Sku.Equals( "SELRIFEN_ENTERPRISE" ) 
                && !LicenseModules.IsTopLevelLicenseV2( key.Sku ) || connectionStringBuilder.InitialCatalog.ToLower()
                .Equals( key.DbName.ToLower() );
        }

        public static bool IsValidInstance( SqlConnectionStringBuilder connectionStringBuilder, LicenseKey key )
        {
            // if there are less then 2 entries in explode (ex. containing\db) then there was no instance
            string[] explode = connectionStringBuilder.DataSource.Split( '\\' );
            if( explode.Length < 2 || String.IsNullOrEmpty( explode[1] ) )
            {
                return true;
            }

            // The same precedence applies as in IsValidDBName. For the restricted SKUs, the whole
            // text after the first backslash, port included, must equal the key's SqlInstance,
            // ignoring case.
            return !key.Sku.Equals( "MODNETAPP" ) && !key.Sku.Equals("PVPCXU") && !key.Sku.Equals("SVPCXU") && !key.Sku.Equals("SELRIFEN_ENTERPRISE")
                && !LicenseModules.IsTopLevelLicenseV2( key.Sku ) || explode[1].ToLower().Equals( key.SqlInstance.ToLower() );
        }

        /// <summary>
        /// take the product based on SKU
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <returns>String in format of (Product-License_Type)</returns>
        public static string GetLicenseInfoFromKey( LicenseKey licenseKey )
        {
            List<string> map;
            // Both the V2 and the legacy branches yield a list whose first entry is the product
            // text.
            bool isModuleLicenseV2 = LicenseModules.IsLicenseV2( licenseKey.Sku );

            if( isModuleLicenseV2 )
            {
                var tmp = licenseKey.Sku.Split( '_' );
                /* 
                   In legacy keys, because of the design of SKU hashmap, we used to have enterprise top level AND module level sku's which both start with MOD_,
                   so in order to figure out two different descriptions (Product and License Type) we need to take second part
                   here we will validate this key contains a second part and use it, otherwise just use the hashmap for a single description option
                 */
                map = tmp.Length > 1 ? LicenseModules.V2.SkuMappingsV2[$"MOD_{tmp[1]}"] :  LicenseModules.V2.SkuMappingsV2[licenseKey.Sku];
            }
            else
            {
                map = LicenseModules.SkuMappings[licenseKey.Sku];
            }

            // These SKUs get a multi-line HTML summary. All others get just the product name.
            if( licenseKey.Sku == "PVPCXU" || licenseKey.Sku == "SVPCXU" || LicenseModules.IsTopLevelLicenseV2( licenseKey.Sku ) )
            {
                // Show more people friendly information
                return FormatLicenseDetails( licenseKey, map );
            }
            
            return map.First();
        }

        private static string FormatLicenseDetails( LicenseKey licenseKey, List<string> map )
        {
            // The first map entry is the product and the last is the license type. A one-entry map
            // shows the same text for both.
            string productName = map.First();
            string licenseType = map.Last();
            string host = licenseKey.HostName;
            string sql = licenseKey.SqlInstance;
            string dBName = licenseKey.DbName;
            string expiration = licenseKey.ExpirationDate;
            // MAINTENANCE_EQUALS means the maintenance date is the expiration date, so the
            // expiration is shown under the Maintenance label. An empty maintenance date switches
            // the label to Expiration Date.
            string maintenance = licenseKey.MaintenanceDate == LicenseKey.MAINTENANCE_EQUALS
                ? expiration
                : licenseKey.MaintenanceDate;
            string dateLabel = String.IsNullOrEmpty( maintenance )
                ? $"Expiration Date: {expiration}"
                : $"Maintenance Date: {maintenance}";

            // Fields are joined with <br /> tags, so the result is meant to be rendered as HTML.
            return $"Product: {productName}<br />License Type: {licenseType}<br />SQL Server: {host}"
                + $"<br />Instance/Port: {sql}<br />Database: {dBName}<br />{dateLabel}";
        }

        public static string GetLicenseStatusFromKey( string key, ArrayList fullLicenseInfo )
        {
            LicenseKey licenseKey = LicenseKey.FromString( key );
            // SQL settings are fetched on every call, so LoadLicenses fetches them once per key.
            SqlConnectionStringBuilder sqlcn = new SqlConnectionStringBuilder(
                ClientExecutorHolder.Holder.Client.GetSQLServerSettings() );

            // The earliest failing check wins. For example, an expired key bound to the wrong host
            // reports "Expired".
            string status = "Valid";
            // check in priority order
            if( licenseKey.IsNotApplied() )
                status = "Not Applied";
            else if( !IsValidKey( key ) )
                status = "Invalid";
            else if( licenseKey.IsExpired() )
                status = "Expired";
            else if( LicenseModules.IsDisabledKey( licenseKey, fullLicenseInfo ) )
                status = "Disabled";
            else if( !IsValidHostName( sqlcn, licenseKey ) )
                status = "Invalid Host Name";
            else if( !IsValidInstance( sqlcn, licenseKey ) )
                status = "Invalid Instance";
            else if( !IsValidDBName( sqlcn, licenseKey ) )
                status = "Invalid DB Name";
            // Only a valid key gets the suffix. "Valid (expiring soon)" then matches no case in
            // LoadLicenses and lands in the no-status group.
            if( status == "Valid" && IsExpiringSoon( licenseKey ) )
                status += " (expiring soon)";
            
            return status;
        }

        /// <summary>
        /// Returns key/status pairs for display. PVPCXU keys, SVPCXU keys and keys accepted by
        /// IsTopLevelLicenseV2 come first, in input order. The remaining keys are grouped by
        /// status.
        /// </summary>
        public static List<ValueTuple<string, string>> LoadLicenses( string[] rawLicenses , ArrayList fullLicenseInfo )
        {
            // group all license rows by status
            List<ValueTuple<string, string>> expiredLicenses = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> invalidLicenses = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> validLicenses = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> licensesWithNoStatus = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> disabledLicenses = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> handledLicenses = new List<ValueTuple<string, string>>();
            List<ValueTuple<string, string>> licensesNotApplied = new List<ValueTuple<string, string>>();
            foreach ( string license in rawLicenses )
            {
                string status = LicenseHelper.GetLicenseStatusFromKey( license, fullLicenseInfo);
                // The checks here run on the raw key text, not on the parsed SKU.
                if(license.StartsWith("PVPCXU") || license.StartsWith("SVPCXU") || LicenseModules.IsTopLevelLicenseV2( license ))
                {
                    handledLicenses.Add(new ValueTuple<string, string>( license, status));
                }
                else
                { 
                    switch ( status )
                    {
                        case "Invalid Host Name":
                        case "Invalid Instance":
                        case "Invalid DB Name":
                        case "Invalid":
                            invalidLicenses.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                        case "Expired":
                            expiredLicenses.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                        case "Disabled":
                            disabledLicenses.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                        case "Valid":
                            validLicenses.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                        case "Not Applied":
                            licensesNotApplied.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                        default:
                            licensesWithNoStatus.Add( new ValueTuple<string, string>( license, status ) );
                            break;
                    }
                }
            }

            // The order of these AddRange calls is the display order: invalid, expired, other
            // statuses (such as expiring soon), valid, disabled, then not applied.
            handledLicenses.AddRange( invalidLicenses );
            handledLicenses.AddRange( expiredLicenses );
            handledLicenses.AddRange( licensesWithNoStatus );
            handledLicenses.AddRange( validLicenses );
            handledLicenses.AddRange( disabledLicenses );
            handledLicenses.AddRange( licensesNotApplied );

            return handledLicenses;
        }

        public static string GetLicenseStatusMessage( string[] licenses )
        {
            // OK maps to an empty message. Any status other than the three named ones gets the
            // NoValidLicense text.
            switch ( LicenseModules.GetAllLicenseStatus( licenses ) )
            {
                case LicenseModules.LicenseStatus.OK:
                    return ( "" );

                case LicenseModules.LicenseStatus.NoLicense:
                    return Resources.Exceptions.NoLicense;

                case LicenseModules.LicenseStatus.AllExpiredLicenses:
                    return Resources.Exceptions.AllExpiredLicenses;

                default:
                    return Resources.Exceptions.NoValidLicense;
            }
        }

        public static bool IsExpiringSoon( LicenseKey licenseKey )
        {
            if ( string.IsNullOrEmpty( licenseKey.ExpirationDate ) )
                return false;

            // The warning window is 31 days for every SKU except MSPP, which uses its own
            // threshold constant.
            int daysForExpirationWarning = licenseKey.Sku == "MSPP"
                ? LicenseModules.MSPP_EXPIRATION_THRESHOLD_DAYS
                : 31;
            // The date is parsed with the current culture, and .Days truncates. A key due in 30
            // days 23 hours gives 30, which is below 31 and returns true. An already past date
            // gives a negative count and also returns true.
            int expireDays = ( DateTime.Parse( licenseKey.ExpirationDate ) - DateTime.Now ).Days;
            return expireDays < daysForExpirationWarning;
        }
    }
}
