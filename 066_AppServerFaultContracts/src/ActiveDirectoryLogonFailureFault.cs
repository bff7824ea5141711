namespace AppServer.FaultContracts
{
    /// <summary>
    /// Name and namespace form the wire identity clients match on; changing either breaks existing
    /// clients.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ActiveDirectoryLogonFailureFault", Namespace = "http://schema.vendor.example/data")]
    public class ActiveDirectoryLogonFailureFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomainName { get; private set; }

        /// <summary>
        /// Domain name is stored unchecked; null is allowed.
        /// </summary>
        public ActiveDirectoryLogonFailureFault(string domainName)
        {
            this.DomainName = domainName;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private ActiveDirectoryLogonFailureFault() { }
    }
}
