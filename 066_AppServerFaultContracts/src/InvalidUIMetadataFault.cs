namespace AppServer.FaultContracts
{
    /// <summary>
    /// Contract name differs from the class name; clients see "InvalidUIMetadataFault", so renaming
    /// either side independently breaks the wire contract.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "InvalidUIMetadataFault", Namespace = "http://schema.vendor.example/data")]
    public class InvalidUIXMLMetadataFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; private set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvalidXml { get; private set; }

        public InvalidUIXMLMetadataFault(string message, string invalidXml)
        {
            this.Message = message;
            // Both members are stored as given; null or empty values pass through unchecked.
            this.InvalidXml = invalidXml;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private InvalidUIXMLMetadataFault() { }
    }
}
