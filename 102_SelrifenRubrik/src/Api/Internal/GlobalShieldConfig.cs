using Newtonsoft.Json;
namespace Selrifen.Rubrik.Api.Internal {
    using Selrifen.Rubrik.Models;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalShieldConfig {
        [Newtonsoft.Json.JsonPropertyAttribute("authorizationRaceInitialRangeForBackOffInMs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuthorizationRaceInitialRangeForBackOffInMs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("authorizationRaceMaxRetryAttempts", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuthorizationRaceMaxRetryAttempts { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("groupMembershipCacheRefreshSecs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GroupMembershipCacheRefreshSecs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("groupMembershipCacheEvictionSecs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GroupMembershipCacheEvictionSecs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ldapQueryDelayInMs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LdapQueryDelayInMs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("ldapsTlsProtocol", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LdapsTlsProtocol { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("principalSearchApiCacheTtlSecs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PrincipalSearchApiCacheTtlSecs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sendStackTraceInServerErrorRestResponse", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SendStackTraceInServerErrorRestResponse { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("defaultSslCipherSuites", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultSslCipherSuites { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("weakerSslCipherSuites", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string WeakerSslCipherSuites { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("tlsProtocolForVmwareVCenter", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TlsProtocolForVmwareVCenter { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isSoftwareEncryptionAtRestEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsSoftwareEncryptionAtRestEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sprayMinimumTlsVersion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SprayMinimumTlsVersion { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("registrationPublicRSAKey", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RegistrationPublicRSAKey { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("supportTunnelDefaultInactivityTimeoutInSeconds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SupportTunnelDefaultInactivityTimeoutInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("verifyEncryptionKeysFrequencyInMinutes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VerifyEncryptionKeysFrequencyInMinutes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("csrRsaKeyBits", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CsrRsaKeyBits { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("csrMessageDigestAlgorithm", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CsrMessageDigestAlgorithm { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("networkIfacesForInternodeTraffic", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NetworkIfacesForInternodeTraffic { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("iptablesLogAveragePacketsPerSecondLimit", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IptablesLogAveragePacketsPerSecondLimit { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("iptablesDroppedPacketsInputLogLevel", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IptablesDroppedPacketsInputLogLevel { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sshIsEnabledOnPort22", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SshIsEnabledOnPort22 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("upgradeTpmFirmwareJobSdfsPrecheckEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UpgradeTpmFirmwareJobSdfsPrecheckEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("upgradeTpmFirmwareJobSdfsPrecheckSleepDurationSeconds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpgradeTpmFirmwareJobSdfsPrecheckSleepDurationSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("upgradeTpmFirmwareJobSdfsPrecheckNumRetries", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpgradeTpmFirmwareJobSdfsPrecheckNumRetries { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("enableTpmFirmwareNotification", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableTpmFirmwareNotification { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("enableVcenterCertsMissingNotification", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableVcenterCertsMissingNotification { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("minTlsVersionForArchiving", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MinTlsVersionForArchiving { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("minTlsVersionForPrivateObjectStores", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MinTlsVersionForPrivateObjectStores { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("enableCompressionInSprayServer", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableCompressionInSprayServer { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalShieldConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalShieldConfig>(data);
        }
    }
}
