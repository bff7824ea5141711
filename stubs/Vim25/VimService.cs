// Stand-in for VMware's vSphere Web Services SDK proxy (vim25: the VimService SOAP client generated from the vSphere
// WSDL, which no registry serves). Only the service methods 136 vCenter calls; the vim types they carry are in
// Vim25Types.cs. Requests go out as vim25 SOAP (document/literal, namespace urn:vim25) to Url, the vCenter's
// https://<server>/sdk/vimService; the session cookie travels in CookieContainer.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace vCenterService
{
    [WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    [XmlInclude(typeof(ManagedObjectReference[]))]
    [XmlInclude(typeof(DatastoreSummary))]
    [XmlInclude(typeof(LocalDatastoreInfo))]
    [XmlInclude(typeof(NasDatastoreInfo))]
    [XmlInclude(typeof(VmfsDatastoreInfo))]
    [XmlInclude(typeof(NetworkSummary))]
    [XmlInclude(typeof(ComputeResourceSummary))]
    [XmlInclude(typeof(ComputeResourceConfigInfo))]
    [XmlInclude(typeof(HostListSummary))]
    [XmlInclude(typeof(HostConfigInfo))]
    [XmlInclude(typeof(HostRuntimeInfo))]
    [XmlInclude(typeof(HostHardwareInfo))]
    [XmlInclude(typeof(HostCapability))]
    [XmlInclude(typeof(VirtualMachineSummary))]
    [XmlInclude(typeof(VirtualMachineConfigInfo))]
    [XmlInclude(typeof(VirtualMachineRuntimeInfo))]
    [XmlInclude(typeof(GuestInfo))]
    [XmlInclude(typeof(VirtualMachineCapability))]
    [XmlInclude(typeof(ManagedEntityStatus))]
    [XmlInclude(typeof(ResourceConfigSpec))]
    [XmlInclude(typeof(VirtualMachineStorageInfo))]
    [XmlInclude(typeof(VirtualMachineSnapshotInfo))]
    [XmlInclude(typeof(VirtualMachineFileLayoutEx))]
    public class VimService : SoapHttpClientProtocol
    {
        private const string Action = "urn:vim25/6.0";
        private const string Ns = "urn:vim25";

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ServiceContent RetrieveServiceContent(ManagedObjectReference _this)
        {
            return (ServiceContent)Invoke("RetrieveServiceContent", new object[] { _this })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale)
        {
            return (UserSession)Invoke("Login", new object[] { _this, userName, password, locale })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Logout(ManagedObjectReference _this)
        {
            Invoke("Logout", new object[] { _this });
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, [XmlElement("specSet")] PropertyFilterSpec[] specSet)
        {
            return (ObjectContent[])Invoke("RetrieveProperties", new object[] { _this, specSet })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateCollectorForTasks(ManagedObjectReference _this, TaskFilterSpec filter)
        {
            return (ManagedObjectReference)Invoke("CreateCollectorForTasks", new object[] { _this, filter })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public TaskInfo[] ReadNextTasks(ManagedObjectReference _this, int maxCount)
        {
            return (TaskInfo[])Invoke("ReadNextTasks", new object[] { _this, maxCount })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateCollectorForEvents(ManagedObjectReference _this, EventFilterSpec filter)
        {
            return (ManagedObjectReference)Invoke("CreateCollectorForEvents", new object[] { _this, filter })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public Event[] ReadNextEvents(ManagedObjectReference _this, int maxCount)
        {
            return (Event[])Invoke("ReadNextEvents", new object[] { _this, maxCount })[0];
        }

        [SoapDocumentMethod(Action, RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public IpPool[] QueryIpPools(ManagedObjectReference _this, ManagedObjectReference dc)
        {
            return (IpPool[])Invoke("QueryIpPools", new object[] { _this, dc })[0];
        }
    }
}
