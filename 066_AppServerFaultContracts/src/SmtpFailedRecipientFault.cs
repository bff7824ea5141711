namespace AppServer.FaultContracts
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "SmtpFailedRecipientFault", Namespace = "http://schema.vendor.example/data")]
    public class SmtpFailedRecipientFault
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; private set; }

        /// <summary>
        /// Array is stored by reference, not copied, so later changes by the caller before sending
        /// show up in the fault.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] RecipientMailBox { get; private set; }

        /// <summary>
        /// A null array is kept as null rather than replaced with an empty array.
        /// </summary>
        public SmtpFailedRecipientFault(string message, string[] recipientMailBox)
        {
            this.Message = message;
            this.RecipientMailBox = recipientMailBox;
        }

        //workaround for DataContractSerializer warning: There are no array attributes declared on type  *_ServiceSoapFaultInput' in the DataMember attribute 'Name'. WSDL does not represent DataMember names for arrays with attributes correctly.
        private SmtpFailedRecipientFault() { }
    }
}
