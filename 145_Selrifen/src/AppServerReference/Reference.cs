namespace AppServerReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public class SLAProfile {
        
        private SlaProfileRule[] rulesField;
        
        private System.Nullable<int> archivecycleField;
        
        private bool archivecycleFieldSpecified;
        
        private System.Nullable<int> archivefrequencyField;
        
        private bool archivefrequencyFieldSpecified;
        
        private int errormaskField;
        
        private bool errormaskFieldSpecified;
        
        private bool frequencyenabledField;
        
        private bool frequencyenabledFieldSpecified;
        
        private System.Nullable<byte> frequencyincludesweekendsField;
        
        private bool frequencyincludesweekendsFieldSpecified;
        
        private System.Nullable<byte> fullonceamonthField;
        
        private bool fullonceamonthFieldSpecified;
        
        private System.Nullable<byte> fulloneoccurrencewrtField;
        
        private bool fulloneoccurrencewrtFieldSpecified;
        
        private System.Nullable<short> maxarchivespercycleField;
        
        private bool maxarchivespercycleFieldSpecified;
        
        private System.Nullable<double> maxbytesperjobField;
        
        private bool maxbytesperjobFieldSpecified;
        
        private System.Nullable<short> maxdayssincebackupField;
        
        private bool maxdayssincebackupFieldSpecified;
        
        private System.Nullable<short> maxdayssincefullField;
        
        private bool maxdayssincefullFieldSpecified;
        
        private System.Nullable<int> maxoperationalretentiondaysField;
        
        private bool maxoperationalretentiondaysFieldSpecified;
        
        private System.Nullable<int> minarchiveretentiondaysField;
        
        private bool minarchiveretentiondaysFieldSpecified;
        
        private System.Nullable<int> minoperationalretentiondaysField;
        
        private bool minoperationalretentiondaysFieldSpecified;
        
        private System.Nullable<byte> onceamonthField;
        
        private bool onceamonthFieldSpecified;
        
        private System.Nullable<byte> oneoccurrencewrtField;
        
        private bool oneoccurrencewrtFieldSpecified;
        
        private byte onlyconsiderlastattemptField;
        
        private bool onlyconsiderlastattemptFieldSpecified;
        
        private string slaprofile_guidField;
        
        private int slaprofile_idField;
        
        private bool slaprofile_idFieldSpecified;
        
        private string slaprofiledescField;
        
        private string slaprofilenameField;
        
        private int timezone_idField;
        
        private bool timezone_idFieldSpecified;
        
        private System.Nullable<short> windowendhourField;
        
        private bool windowendhourFieldSpecified;
        
        private System.Nullable<byte> windowincludesweekendsField;
        
        private bool windowincludesweekendsFieldSpecified;
        
        private System.Nullable<short> windowstarthourField;
        
        private bool windowstarthourFieldSpecified;
        
        private System.Nullable<byte> zerobytefullissuccessField;
        
        private bool zerobytefullissuccessFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=0)]
        public SlaProfileRule[] Rules {
            get {
                return this.rulesField;
            }
            set {
                this.rulesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<int> archivecycle {
            get {
                return this.archivecycleField;
            }
            set {
                this.archivecycleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool archivecycleSpecified {
            get {
                return this.archivecycleFieldSpecified;
            }
            set {
                this.archivecycleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<int> archivefrequency {
            get {
                return this.archivefrequencyField;
            }
            set {
                this.archivefrequencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool archivefrequencySpecified {
            get {
                return this.archivefrequencyFieldSpecified;
            }
            set {
                this.archivefrequencyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int errormask {
            get {
                return this.errormaskField;
            }
            set {
                this.errormaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool errormaskSpecified {
            get {
                return this.errormaskFieldSpecified;
            }
            set {
                this.errormaskFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool frequencyenabled {
            get {
                return this.frequencyenabledField;
            }
            set {
                this.frequencyenabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool frequencyenabledSpecified {
            get {
                return this.frequencyenabledFieldSpecified;
            }
            set {
                this.frequencyenabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<byte> frequencyincludesweekends {
            get {
                return this.frequencyincludesweekendsField;
            }
            set {
                this.frequencyincludesweekendsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool frequencyincludesweekendsSpecified {
            get {
                return this.frequencyincludesweekendsFieldSpecified;
            }
            set {
                this.frequencyincludesweekendsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<byte> fullonceamonth {
            get {
                return this.fullonceamonthField;
            }
            set {
                this.fullonceamonthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fullonceamonthSpecified {
            get {
                return this.fullonceamonthFieldSpecified;
            }
            set {
                this.fullonceamonthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<byte> fulloneoccurrencewrt {
            get {
                return this.fulloneoccurrencewrtField;
            }
            set {
                this.fulloneoccurrencewrtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fulloneoccurrencewrtSpecified {
            get {
                return this.fulloneoccurrencewrtFieldSpecified;
            }
            set {
                this.fulloneoccurrencewrtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<short> maxarchivespercycle {
            get {
                return this.maxarchivespercycleField;
            }
            set {
                this.maxarchivespercycleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxarchivespercycleSpecified {
            get {
                return this.maxarchivespercycleFieldSpecified;
            }
            set {
                this.maxarchivespercycleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<double> maxbytesperjob {
            get {
                return this.maxbytesperjobField;
            }
            set {
                this.maxbytesperjobField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxbytesperjobSpecified {
            get {
                return this.maxbytesperjobFieldSpecified;
            }
            set {
                this.maxbytesperjobFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<short> maxdayssincebackup {
            get {
                return this.maxdayssincebackupField;
            }
            set {
                this.maxdayssincebackupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxdayssincebackupSpecified {
            get {
                return this.maxdayssincebackupFieldSpecified;
            }
            set {
                this.maxdayssincebackupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<short> maxdayssincefull {
            get {
                return this.maxdayssincefullField;
            }
            set {
                this.maxdayssincefullField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxdayssincefullSpecified {
            get {
                return this.maxdayssincefullFieldSpecified;
            }
            set {
                this.maxdayssincefullFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> maxoperationalretentiondays {
            get {
                return this.maxoperationalretentiondaysField;
            }
            set {
                this.maxoperationalretentiondaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxoperationalretentiondaysSpecified {
            get {
                return this.maxoperationalretentiondaysFieldSpecified;
            }
            set {
                this.maxoperationalretentiondaysFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<int> minarchiveretentiondays {
            get {
                return this.minarchiveretentiondaysField;
            }
            set {
                this.minarchiveretentiondaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minarchiveretentiondaysSpecified {
            get {
                return this.minarchiveretentiondaysFieldSpecified;
            }
            set {
                this.minarchiveretentiondaysFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<int> minoperationalretentiondays {
            get {
                return this.minoperationalretentiondaysField;
            }
            set {
                this.minoperationalretentiondaysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minoperationalretentiondaysSpecified {
            get {
                return this.minoperationalretentiondaysFieldSpecified;
            }
            set {
                this.minoperationalretentiondaysFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public System.Nullable<byte> onceamonth {
            get {
                return this.onceamonthField;
            }
            set {
                this.onceamonthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool onceamonthSpecified {
            get {
                return this.onceamonthFieldSpecified;
            }
            set {
                this.onceamonthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public System.Nullable<byte> oneoccurrencewrt {
            get {
                return this.oneoccurrencewrtField;
            }
            set {
                this.oneoccurrencewrtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oneoccurrencewrtSpecified {
            get {
                return this.oneoccurrencewrtFieldSpecified;
            }
            set {
                this.oneoccurrencewrtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public byte onlyconsiderlastattempt {
            get {
                return this.onlyconsiderlastattemptField;
            }
            set {
                this.onlyconsiderlastattemptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool onlyconsiderlastattemptSpecified {
            get {
                return this.onlyconsiderlastattemptFieldSpecified;
            }
            set {
                this.onlyconsiderlastattemptFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string slaprofile_guid {
            get {
                return this.slaprofile_guidField;
            }
            set {
                this.slaprofile_guidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public int slaprofile_id {
            get {
                return this.slaprofile_idField;
            }
            set {
                this.slaprofile_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool slaprofile_idSpecified {
            get {
                return this.slaprofile_idFieldSpecified;
            }
            set {
                this.slaprofile_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public string slaprofiledesc {
            get {
                return this.slaprofiledescField;
            }
            set {
                this.slaprofiledescField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public string slaprofilename {
            get {
                return this.slaprofilenameField;
            }
            set {
                this.slaprofilenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public int timezone_id {
            get {
                return this.timezone_idField;
            }
            set {
                this.timezone_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timezone_idSpecified {
            get {
                return this.timezone_idFieldSpecified;
            }
            set {
                this.timezone_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public System.Nullable<short> windowendhour {
            get {
                return this.windowendhourField;
            }
            set {
                this.windowendhourField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool windowendhourSpecified {
            get {
                return this.windowendhourFieldSpecified;
            }
            set {
                this.windowendhourFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public System.Nullable<byte> windowincludesweekends {
            get {
                return this.windowincludesweekendsField;
            }
            set {
                this.windowincludesweekendsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool windowincludesweekendsSpecified {
            get {
                return this.windowincludesweekendsFieldSpecified;
            }
            set {
                this.windowincludesweekendsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public System.Nullable<short> windowstarthour {
            get {
                return this.windowstarthourField;
            }
            set {
                this.windowstarthourField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool windowstarthourSpecified {
            get {
                return this.windowstarthourFieldSpecified;
            }
            set {
                this.windowstarthourFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=26)]
        public System.Nullable<byte> zerobytefullissuccess {
            get {
                return this.zerobytefullissuccessField;
            }
            set {
                this.zerobytefullissuccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zerobytefullissuccessSpecified {
            get {
                return this.zerobytefullissuccessFieldSpecified;
            }
            set {
                this.zerobytefullissuccessFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public class SlaProfileRule {
        
        private SlaAttemptType attemptTypeField;
        
        private bool attemptTypeFieldSpecified;
        
        private SlaCalcType calcTypeField;
        
        private bool calcTypeFieldSpecified;
        
        private int daysMaskField;
        
        private bool daysMaskFieldSpecified;
        
        private System.Nullable<int> idField;
        
        private bool idFieldSpecified;
        
        private int levelsMaskField;
        
        private bool levelsMaskFieldSpecified;
        
        private int weekStartDayField;
        
        private bool weekStartDayFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SlaAttemptType AttemptType {
            get {
                return this.attemptTypeField;
            }
            set {
                this.attemptTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AttemptTypeSpecified {
            get {
                return this.attemptTypeFieldSpecified;
            }
            set {
                this.attemptTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SlaCalcType CalcType {
            get {
                return this.calcTypeField;
            }
            set {
                this.calcTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalcTypeSpecified {
            get {
                return this.calcTypeFieldSpecified;
            }
            set {
                this.calcTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int DaysMask {
            get {
                return this.daysMaskField;
            }
            set {
                this.daysMaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DaysMaskSpecified {
            get {
                return this.daysMaskFieldSpecified;
            }
            set {
                this.daysMaskFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<int> Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int LevelsMask {
            get {
                return this.levelsMaskField;
            }
            set {
                this.levelsMaskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelsMaskSpecified {
            get {
                return this.levelsMaskFieldSpecified;
            }
            set {
                this.levelsMaskFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int WeekStartDay {
            get {
                return this.weekStartDayField;
            }
            set {
                this.weekStartDayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeekStartDaySpecified {
            get {
                return this.weekStartDayFieldSpecified;
            }
            set {
                this.weekStartDayFieldSpecified = value;
            }
        }
    }
}

namespace AppServerReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSLAProfile", WrapperNamespace="", IsWrapped=true)]
    public class AddSLAProfileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SLAProfile slaProfile;
        
        public AddSLAProfileRequest() {
        }
        
        public AddSLAProfileRequest(SLAProfile slaProfile) {
            this.slaProfile = slaProfile;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSLAProfileResponse", WrapperNamespace="", IsWrapped=true)]
    public class AddSLAProfileResponse {
        
        public AddSLAProfileResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetZoneEnforcementLevel", WrapperNamespace="", IsWrapped=true)]
    public class SetZoneEnforcementLevelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string level;
        
        public SetZoneEnforcementLevelRequest() {
        }
        
        public SetZoneEnforcementLevelRequest(string level) {
            this.level = level;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetZoneEnforcementLevelResponse", WrapperNamespace="", IsWrapped=true)]
    public class SetZoneEnforcementLevelResponse {
        
        public SetZoneEnforcementLevelResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetZoneEnforcementLevel", WrapperNamespace="", IsWrapped=true)]
    public class GetZoneEnforcementLevelRequest {
        
        public GetZoneEnforcementLevelRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetZoneEnforcementLevelResponse", WrapperNamespace="", IsWrapped=true)]
    public class GetZoneEnforcementLevelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GetZoneEnforcementLevelResult;
        
        public GetZoneEnforcementLevelResponse() {
        }
        
        public GetZoneEnforcementLevelResponse(string GetZoneEnforcementLevelResult) {
            this.GetZoneEnforcementLevelResult = GetZoneEnforcementLevelResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSLAProfileById", WrapperNamespace="", IsWrapped=true)]
    public class GetSLAProfileByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int id;
        
        public GetSLAProfileByIdRequest() {
        }
        
        public GetSLAProfileByIdRequest(int id) {
            this.id = id;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSLAProfileByIdResponse", WrapperNamespace="", IsWrapped=true)]
    public class GetSLAProfileByIdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SLAProfile GetSLAProfileByIdResult;
        
        public GetSLAProfileByIdResponse() {
        }
        
        public GetSLAProfileByIdResponse(SLAProfile GetSLAProfileByIdResult) {
            this.GetSLAProfileByIdResult = GetSLAProfileByIdResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSLAProfileByName", WrapperNamespace="", IsWrapped=true)]
    public class GetSLAProfileByNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string strName;
        
        public GetSLAProfileByNameRequest() {
        }
        
        public GetSLAProfileByNameRequest(string strName) {
            this.strName = strName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSLAProfileByNameResponse", WrapperNamespace="", IsWrapped=true)]
    public class GetSLAProfileByNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SLAProfile GetSLAProfileByNameResult;
        
        public GetSLAProfileByNameResponse() {
        }
        
        public GetSLAProfileByNameResponse(SLAProfile GetSLAProfileByNameResult) {
            this.GetSLAProfileByNameResult = GetSLAProfileByNameResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllSLAProfiles", WrapperNamespace="", IsWrapped=true)]
    public class GetAllSLAProfilesRequest {
        
        public GetAllSLAProfilesRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNonArchivedSLAProfiles", WrapperNamespace="", IsWrapped=true)]
    public class GetNonArchivedSLAProfilesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        public GetNonArchivedSLAProfilesRequest() {
        }
        
        public GetNonArchivedSLAProfilesRequest(string filter) {
            this.filter = filter;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchZones", WrapperNamespace="", IsWrapped=true)]
    public class SearchZonesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int zoneTypeID;
        
        public SearchZonesRequest() {
        }
        
        public SearchZonesRequest(string filter, int zoneTypeID) {
            this.filter = filter;
            this.zoneTypeID = zoneTypeID;
        }
    }
}
