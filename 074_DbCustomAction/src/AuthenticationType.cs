using Newtonsoft.Json.Converters;

namespace DbCustomAction
{
    /// <summary>
    /// BelowMinValue and AboveMax are range bounds, not real sign-in methods; valid values lie
    /// strictly between them.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum AuthenticationType
    {
        /// <summary>
        /// Below Allowed Range
        /// <para>-1</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("BelowMinValue")]
        BelowMinValue = -1,
        /// <summary>
        /// Windows Authentication
        /// <para>0</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("windows")]
        WindowsAuth = 0,
        /// <summary>
        /// Sql Server Authentication
        /// <para>1</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("sqlServer")]
        SqlServerAuth = 1,
        /// <summary>
        /// Azure Active Directory Password Authentication
        /// <para>2</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("aad")]
        AzureActiveDirectoryPassword = 2,
        /// <summary>
        /// Above Allowed Range
        /// <para>3</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("AboveMax")]
        AboveMax,
    }
}
