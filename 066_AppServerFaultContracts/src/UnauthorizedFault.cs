namespace AppServer.FaultContracts
{
    /// <summary>
    /// Name and namespace form the wire identity; keep them stable for existing clients.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "UnauthorizedFault", Namespace = "http://schema.vendor.example/data")]
    public class UnauthorizedFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; private set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User { get; private set; }

        /// <summary>
        /// Message and user are stored unchecked; null is allowed for either.
        /// </summary>
        public UnauthorizedFault(string message, string user)
        {
            this.Message = message;
            this.User = user;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private UnauthorizedFault() { }
    }
}
