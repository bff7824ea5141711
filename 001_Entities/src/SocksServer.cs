/*
 * Holds the connection settings of one SOCKS proxy server: address, port, type, DNS resolution
 * mode, authentication mode with credentials, and Kerberos protection level.
 */
using Common;
using Common.Enums;
using System;

namespace Entities
{
    public class SocksServer
    {
        /// <summary>
        /// Each new instance gets a fresh random Guid, so two objects created for the same Id carry
        /// different Guids unless Guid is assigned afterwards.
        /// </summary>
        public SocksServer()
        {
            Guid = Guid.NewGuid();
        }
        [FieldName("socks_proxy_server_id")]
        public int Id { get; set; }
        [FieldName("address")]
        public string Address { get; set; }
        [FieldName("description")]
        public string Description { get; set; }
        [FieldName("port")]
        public int Port { get; set; }
        [FieldName("type")]
        public ESocksServerType Type { get; set; }
        [FieldName("dns_resolution_type")]
        public ESocksServerDnsResolutionType DnsResolutionType { get; set; }
        [FieldName("authentication_type")]
        public ESocksServerAuthenticationType AuthenticationType { get; set; }
        [FieldName("username")]
        public string UserName { get; set; }
        [FieldName("password")]
        public string Password { get; set; }
        [FieldName("kerberos_protection_level")]
        public ESocksServerKerberosProtectionLevel KerberosProtectionLevel { get; set; }

        /// <summary>
        /// Unlike the other properties, this has no FieldName tag.
        /// </summary>
        public Guid Guid { get; set; }
    }
}
