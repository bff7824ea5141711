using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace AppServerReference;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
public class DUS
{
    [XmlElement(IsNullable = true, Order = 0)]
    public string DUSName { get; set; }

    [XmlElement(IsNullable = true, Order = 1)]
    public string DusStatus { get; set; }

    [XmlElement(Order = 2)]
    public int Id { get; set; }

    [XmlIgnore]
    public bool IdSpecified { get; set; }

    [XmlElement(IsNullable = true, Order = 3)]
    public string InstallationId { get; set; }

    [XmlElement(Order = 4)]
    public bool IsEnabled { get; set; }

    [XmlIgnore]
    public bool IsEnabledSpecified { get; set; }

    [XmlElement(Order = 5)]
    public bool IsMaster { get; set; }

    [XmlIgnore]
    public bool IsMasterSpecified { get; set; }

    [XmlElement(Order = 6)]
    public bool IsRdcHostnode { get; set; }

    [XmlIgnore]
    public bool IsRdcHostnodeSpecified { get; set; }

    [XmlElement(IsNullable = true, Order = 7)]
    public string Name { get; set; }

    [XmlElement(IsNullable = true, Order = 8)]
    public string RdcFileStoragePath { get; set; }

    [XmlElement(IsNullable = true, Order = 9)]
    public string RdcPublicKey { get; set; }

    [XmlElement(IsNullable = true, Order = 10)]
    public string RdcRefreshToken { get; set; }

    [XmlElement(IsNullable = true, Order = 11)]
    public string RdcSecret { get; set; }

    [XmlElement(IsNullable = true, Order = 12)]
    public string Status { get; set; }

    [XmlElement(IsNullable = true, Order = 13)]
    public string Version { get; set; }
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDUSList", WrapperNamespace = "", IsWrapped = true)]
public class GetDUSListRequest
{
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDUSByServerId", WrapperNamespace = "", IsWrapped = true)]
public class GetDUSByServerIdRequest
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public int serverId;

    public GetDUSByServerIdRequest()
    {
    }

    public GetDUSByServerIdRequest(int serverId) => this.serverId = serverId;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDUSByServerIdResponse", WrapperNamespace = "", IsWrapped = true)]
public class GetDUSByServerIdResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DUS GetDUSByServerIdResult;

    public GetDUSByServerIdResponse()
    {
    }

    public GetDUSByServerIdResponse(DUS GetDUSByServerIdResult) =>
        this.GetDUSByServerIdResult = GetDUSByServerIdResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "AddDUSRDC", WrapperNamespace = "", IsWrapped = true)]
public class AddDUSRDCRequest
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DUS dusRDC;

    public AddDUSRDCRequest()
    {
    }

    public AddDUSRDCRequest(DUS dusRDC) => this.dusRDC = dusRDC;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "AddDUSRDCResponse", WrapperNamespace = "", IsWrapped = true)]
public class AddDUSRDCResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public EDBResult AddDUSRDCResult;

    public AddDUSRDCResponse()
    {
    }

    public AddDUSRDCResponse(EDBResult AddDUSRDCResult) => this.AddDUSRDCResult = AddDUSRDCResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "UpdateDUSRDC", WrapperNamespace = "", IsWrapped = true)]
public class UpdateDUSRDCRequest
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DUS dusRDC;

    public UpdateDUSRDCRequest()
    {
    }

    public UpdateDUSRDCRequest(DUS dusRDC) => this.dusRDC = dusRDC;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "UpdateDUSRDCResponse", WrapperNamespace = "", IsWrapped = true)]
public class UpdateDUSRDCResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public EDBResult UpdateDUSRDCResult;

    public UpdateDUSRDCResponse()
    {
    }

    public UpdateDUSRDCResponse(EDBResult UpdateDUSRDCResult) => this.UpdateDUSRDCResult = UpdateDUSRDCResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDUSByHostId", WrapperNamespace = "", IsWrapped = true)]
public class GetDUSByHostIdRequest
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public int hostId;

    public GetDUSByHostIdRequest()
    {
    }

    public GetDUSByHostIdRequest(int hostId) => this.hostId = hostId;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDUSByHostIdResponse", WrapperNamespace = "", IsWrapped = true)]
public class GetDUSByHostIdResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    [XmlElement(IsNullable = true)]
    public DUS GetDUSByHostIdResult;

    public GetDUSByHostIdResponse()
    {
    }

    public GetDUSByHostIdResponse(DUS GetDUSByHostIdResult) => this.GetDUSByHostIdResult = GetDUSByHostIdResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "ToggleDUSRDCResponse", WrapperNamespace = "", IsWrapped = true)]
public class ToggleDUSRDCResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public EDBResult ToggleDUSRDCResult;

    public ToggleDUSRDCResponse()
    {
    }

    public ToggleDUSRDCResponse(EDBResult ToggleDUSRDCResult) => this.ToggleDUSRDCResult = ToggleDUSRDCResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "PushChangeRdcsStatusNotification", WrapperNamespace = "", IsWrapped = true)]
public class PushChangeRdcsStatusNotificationRequest
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public int destinationHostNodeId;

    [MessageBodyMember(Name = "remoteDcsActionType", Namespace = "", Order = 1)]
    public ERemoteDcsActionType remoteDcsOperation;

    [MessageBodyMember(Namespace = "", Order = 2)]
    [XmlElement(IsNullable = true)]
    public string userSid;

    public PushChangeRdcsStatusNotificationRequest()
    {
    }

    public PushChangeRdcsStatusNotificationRequest(int destinationHostNodeId, ERemoteDcsActionType remoteDcsOperation, string userSid)
    {
        this.destinationHostNodeId = destinationHostNodeId;
        this.remoteDcsOperation = remoteDcsOperation;
        this.userSid = userSid;
    }
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "PushChangeRdcsStatusNotificationResponse", WrapperNamespace = "", IsWrapped = true)]
public class PushChangeRdcsStatusNotificationResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    public EDBResult PushChangeRdcsStatusNotificationResult;

    public PushChangeRdcsStatusNotificationResponse()
    {
    }

    public PushChangeRdcsStatusNotificationResponse(EDBResult PushChangeRdcsStatusNotificationResult) =>
        this.PushChangeRdcsStatusNotificationResult = PushChangeRdcsStatusNotificationResult;
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
public class Package
{
    [XmlElement(Order = 0)]
    public bool Available { get; set; }

    [XmlIgnore]
    public bool AvailableSpecified { get; set; }

    [XmlElement(IsNullable = true, Order = 1)]
    public string Description { get; set; }

    [XmlElement(IsNullable = true, Order = 2)]
    public string EnumBuild { get; set; }

    [XmlElement(IsNullable = true, Order = 3)]
    public string FilePath { get; set; }

    [XmlElement(Order = 4)]
    public int PackageId { get; set; }

    [XmlIgnore]
    public bool PackageIdSpecified { get; set; }

    [XmlElement(IsNullable = true, Order = 5)]
    public int? ProductId { get; set; }

    [XmlIgnore]
    public bool ProductIdSpecified { get; set; }

    [XmlElement(IsNullable = true, Order = 6)]
    public string Type { get; set; }
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetLatestDcfuRdcPackage", WrapperNamespace = "", IsWrapped = true)]
public class GetLatestDcfuRdcPackageRequest
{
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetLatestDcfuRdcPackageResponse", WrapperNamespace = "", IsWrapped = true)]
public class GetLatestDcfuRdcPackageResponse
{
    [MessageBodyMember(Namespace = "", Order = 0)]
    [XmlElement(IsNullable = true)]
    public Package GetLatestDcfuRdcPackageResult;

    public GetLatestDcfuRdcPackageResponse()
    {
    }

    public GetLatestDcfuRdcPackageResponse(Package GetLatestDcfuRdcPackageResult) =>
        this.GetLatestDcfuRdcPackageResult = GetLatestDcfuRdcPackageResult;
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetRdcUpgradePackageList", WrapperNamespace = "", IsWrapped = true)]
public class GetRdcUpgradePackageListRequest
{
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[DebuggerStepThrough]
[XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
public class DcfuExchangePackage
{
    [XmlElement(IsNullable = true, Order = 0)]
    public string LastMessage { get; set; }

    [XmlElement(IsNullable = true, Order = 1)]
    public string PackageType { get; set; }

    [XmlElement(IsNullable = true, Order = 2)]
    public string PackageVersion { get; set; }

    [XmlElement(IsNullable = true, Order = 3)]
    public string RdcFriendlyName { get; set; }

    [XmlElement(IsNullable = true, Order = 4)]
    public string RdcName { get; set; }

    [XmlElement(IsNullable = true, Order = 5)]
    public string Status { get; set; }

    [XmlElement(Order = 6)]
    public DateTime UpdateDate { get; set; }

    [XmlIgnore]
    public bool UpdateDateSpecified { get; set; }
}

[DebuggerStepThrough]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "GetDcfuExchangePackagesList", WrapperNamespace = "", IsWrapped = true)]
public class GetDcfuExchangePackagesListRequest
{
}
