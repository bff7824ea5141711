/*
 * Lists the two account kinds a Windows-authenticated database connection can run under, with XML
 * names for serialization and member names in JSON.
 */
using Newtonsoft.Json.Converters;

namespace DbCustomAction
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum AccountType
    {
        /// <summary>
        /// MinValue and MaxValue are aliases of 0 and 1 that mark the bounds of the valid range.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("current account")]
        MinValue = CurrentAccount,
        /// <summary>        
        /// curernt account
        /// <para>0</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("current account")]
        CurrentAccount = 0,
        /// <summary>
        /// service account
        /// <para>1</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("service account")]
        ServiceAccount = 1,
        MaxValue = ServiceAccount
    }
}
