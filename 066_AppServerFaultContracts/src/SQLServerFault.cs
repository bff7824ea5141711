namespace AppServer.FaultContracts
{
    /// <summary>
    /// Name and namespace form the wire identity; keep them stable for existing clients.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "SQLServerFault", Namespace = "http://schema.vendor.example/data")]
    public class SQLServerFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; private set; }

        /// <summary>
        /// Flag travels to the client with the message, so clients can tell the two cases apart.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAdmin { get; private set; }

        public SQLServerFault(string message, bool isAdmin)
        {
            this.Message = message;
            this.IsAdmin = isAdmin;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private SQLServerFault() { }
    }
}
