using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ServiceModel;

namespace AppServerReference
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetTimeZoneByServerId", WrapperNamespace = "", IsWrapped = true)]
    public class GetTimeZoneByServerIdRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        public int serverId;

        public GetTimeZoneByServerIdRequest()
        {
        }

        public GetTimeZoneByServerIdRequest(int serverId)
        {
            this.serverId = serverId;
        }
    }


    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetTimeZoneByServerIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public class GetTimeZoneByServerIdResponse
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public TimeZone GetTimeZoneByServerIdResult;

        public GetTimeZoneByServerIdResponse()
        {
        }

        public GetTimeZoneByServerIdResponse(TimeZone GetTimeZoneByServerIdResult)
        {
            this.GetTimeZoneByServerIdResult = GetTimeZoneByServerIdResult;
        }
    }

    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public class DashboardMetadata
    {

        private string dashboardNameField;

        private string derivedTypeGuidField;

        private System.Nullable<int> preferredHeightField;

        private bool preferredHeightFieldSpecified;

        private System.Nullable<int> preferredWidthField;

        private bool preferredWidthFieldSpecified;

        private string savedReportGuidField;

        private string tileControlNameField;

        private byte tileNumberField;

        private bool tileNumberFieldSpecified;

        [XmlElementAttribute(IsNullable = true, Order = 0)]
        public string DashboardName
        {
            get
            {
                return this.dashboardNameField;
            }
            set
            {
                this.dashboardNameField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string DerivedTypeGuid
        {
            get
            {
                return this.derivedTypeGuidField;
            }
            set
            {
                this.derivedTypeGuidField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 2)]
        public System.Nullable<int> PreferredHeight
        {
            get
            {
                return this.preferredHeightField;
            }
            set
            {
                this.preferredHeightField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool PreferredHeightSpecified
        {
            get
            {
                return this.preferredHeightFieldSpecified;
            }
            set
            {
                this.preferredHeightFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 3)]
        public System.Nullable<int> PreferredWidth
        {
            get
            {
                return this.preferredWidthField;
            }
            set
            {
                this.preferredWidthField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool PreferredWidthSpecified
        {
            get
            {
                return this.preferredWidthFieldSpecified;
            }
            set
            {
                this.preferredWidthFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 4)]
        public string SavedReportGuid
        {
            get
            {
                return this.savedReportGuidField;
            }
            set
            {
                this.savedReportGuidField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 5)]
        public string TileControlName
        {
            get
            {
                return this.tileControlNameField;
            }
            set
            {
                this.tileControlNameField = value;
            }
        }

        [XmlElementAttribute(Order = 6)]
        public byte TileNumber
        {
            get
            {
                return this.tileNumberField;
            }
            set
            {
                this.tileNumberField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TileNumberSpecified
        {
            get
            {
                return this.tileNumberFieldSpecified;
            }
            set
            {
                this.tileNumberFieldSpecified = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "SetDashboardCustomizationSettings", WrapperNamespace = "", IsWrapped = true)]
    public class SetDashboardCustomizationSettingsRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public DashboardCustomization settings;

        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        [XmlArrayAttribute(IsNullable = true)]
        [XmlArrayItemAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        public DashboardMetadata[] dmlist;

        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        public bool applyToMe;

        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        [XmlArrayAttribute(IsNullable = true)]
        [XmlArrayItemAttribute(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] groups;

        [MessageBodyMemberAttribute(Namespace = "", Order = 4)]
        public bool resetUserSettings;

        [MessageBodyMemberAttribute(Namespace = "", Order = 5)]
        public bool overwriteAllPersonalSettings;

        public SetDashboardCustomizationSettingsRequest()
        {
        }

        public SetDashboardCustomizationSettingsRequest(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings)
        {
            this.settings = settings;
            this.dmlist = dmlist;
            this.applyToMe = applyToMe;
            this.groups = groups;
            this.resetUserSettings = resetUserSettings;
            this.overwriteAllPersonalSettings = overwriteAllPersonalSettings;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "SetDashboardCustomizationSettingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public class SetDashboardCustomizationSettingsResponse
    {
        public SetDashboardCustomizationSettingsResponse()
        {
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "SendEmailWithPdfInBase64Format", WrapperNamespace = "", IsWrapped = true)]
    public class SendEmailWithPdfInBase64FormatRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public string to;

        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        [XmlElementAttribute(IsNullable = true)]
        public string subject;

        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        [XmlElementAttribute(IsNullable = true)]
        public string messageBody;

        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        [XmlElementAttribute(IsNullable = true)]
        public string pdfFileName;

        [MessageBodyMemberAttribute(Namespace = "", Order = 4)]
        [XmlElementAttribute(IsNullable = true)]
        public string pdfBase64;

        [MessageBodyMemberAttribute(Namespace = "", Order = 5)]
        [XmlElementAttribute(IsNullable = true)]
        public string imageBase64;

        [MessageBodyMemberAttribute(Namespace = "", Order = 6)]
        public int idDashboard;

        [MessageBodyMemberAttribute(Namespace = "", Order = 7)]
        [XmlElementAttribute(IsNullable = true)]
        public string sid;

        public SendEmailWithPdfInBase64FormatRequest()
        {
        }

        public SendEmailWithPdfInBase64FormatRequest(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid)
        {
            this.to = to;
            this.subject = subject;
            this.messageBody = messageBody;
            this.pdfFileName = pdfFileName;
            this.pdfBase64 = pdfBase64;
            this.imageBase64 = imageBase64;
            this.idDashboard = idDashboard;
            this.sid = sid;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "SendEmailWithPdfInBase64FormatResponse", WrapperNamespace = "", IsWrapped = true)]
    public class SendEmailWithPdfInBase64FormatResponse
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public ResponseDefault SendEmailWithPdfInBase64FormatResult;

        public SendEmailWithPdfInBase64FormatResponse()
        {
        }

        public SendEmailWithPdfInBase64FormatResponse(ResponseDefault SendEmailWithPdfInBase64FormatResult)
        {
            this.SendEmailWithPdfInBase64FormatResult = SendEmailWithPdfInBase64FormatResult;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetUIXMLMetadata", WrapperNamespace = "", IsWrapped = true)]
    public class GetUIXMLMetadataRequest
    {
        public GetUIXMLMetadataRequest()
        {
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetUIXMLMetadataResponse", WrapperNamespace = "", IsWrapped = true)]
    public class GetUIXMLMetadataResponse
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public string GetUIXMLMetadataResult;

        public GetUIXMLMetadataResponse()
        {
        }

        public GetUIXMLMetadataResponse(string GetUIXMLMetadataResult)
        {
            this.GetUIXMLMetadataResult = GetUIXMLMetadataResult;
        }
    }

    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
    public class GroupInfo
    {

        private string descriptionField;

        private string nameField;

        [XmlElementAttribute(IsNullable = true, Order = 0)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 1)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetAllGroups", WrapperNamespace = "", IsWrapped = true)]
    public class GetAllGroupsRequest
    {
        public GetAllGroupsRequest()
        {
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "GetUsersByGroupName", WrapperNamespace = "", IsWrapped = true)]
    public class GetUsersByGroupNameRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public string groupName;

        public GetUsersByGroupNameRequest()
        {
        }

        public GetUsersByGroupNameRequest(string groupName)
        {
            this.groupName = groupName;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "AddUsers", WrapperNamespace = "", IsWrapped = true)]
    public class AddUsersRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [XmlElementAttribute(IsNullable = true)]
        public string groupName;

        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        [XmlArrayAttribute(IsNullable = true)]
        [XmlArrayItemAttribute(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        public UserInfo[] users;
        public AddUsersRequest()
        {
        }

        public AddUsersRequest(string groupName, UserInfo[] users)
        {
            this.groupName = groupName;
            this.users = users;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName = "AddUsersResponse", WrapperNamespace = "", IsWrapped = true)]
    public class AddUsersResponse
    {
        public AddUsersResponse()
        {
        }
    }
}
