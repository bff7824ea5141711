namespace AppServer.FaultContracts
{
    /// <summary>
    /// Name and namespace form the wire identity clients match on; changing either breaks existing
    /// clients.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ActiveDirectoryServerDownFault", Namespace = "http://schema.vendor.example/data")]
    public class ActiveDirectoryServerDownFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomainName { get; private set; }

        /// <summary>
        /// Domain name is stored unchecked; null is allowed.
        /// </summary>
        public ActiveDirectoryServerDownFault(string domainName)
        {
            this.DomainName = domainName;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private ActiveDirectoryServerDownFault() { }
    }
}
