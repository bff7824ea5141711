#pragma warning disable 1591

namespace AppServerReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    public partial class CachedReport {
        
        private System.DateTime cache_dateutcField;
        
        private bool cache_dateutcFieldSpecified;
        
        private string cache_filenameField;
        
        private string cache_fullpathField;
        
        private string reportderivedtype_guidField;
        
        private int savedreport_idField;
        
        private bool savedreport_idFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime cache_dateutc {
            get {
                return this.cache_dateutcField;
            }
            set {
                this.cache_dateutcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cache_dateutcSpecified {
            get {
                return this.cache_dateutcFieldSpecified;
            }
            set {
                this.cache_dateutcFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string cache_filename {
            get {
                return this.cache_filenameField;
            }
            set {
                this.cache_filenameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string cache_fullpath {
            get {
                return this.cache_fullpathField;
            }
            set {
                this.cache_fullpathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                this.reportderivedtype_guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                this.savedreport_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool savedreport_idSpecified {
            get {
                return this.savedreport_idFieldSpecified;
            }
            set {
                this.savedreport_idFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCachedReportInstances", WrapperNamespace="", IsWrapped=true)]
    public partial class GetCachedReportInstancesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int savedreport_id;

        public GetCachedReportInstancesRequest() {
        }

        public GetCachedReportInstancesRequest(int savedreport_id) {
            this.savedreport_id = savedreport_id;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSavedReportById", WrapperNamespace="", IsWrapped=true)]
    public partial class GetSavedReportByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int savedreport_id;

        public GetSavedReportByIdRequest() {
        }

        public GetSavedReportByIdRequest(int savedreport_id) {
            this.savedreport_id = savedreport_id;
        }
    }
}

#pragma warning restore 1591
