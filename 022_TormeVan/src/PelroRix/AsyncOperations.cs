namespace TormeVan.PelroRix {
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum AssignV54SavedReportsToReportSetsResponseAssignV54SavedReportsToReportSetsResult {
        
        /// <remarks/>
        EDBR_None,
        
        /// <remarks/>
        EDBR_Success,
        
        /// <remarks/>
        EDBR_Failure,
        
        /// <remarks/>
        EDBR_NoPrivilege,
        
        /// <remarks/>
        EDBR_ReadOnly,
        
        /// <remarks/>
        EDBR_AlreadyExists,
        
        /// <remarks/>
        EDBR_Conflict,
        
        /// <remarks/>
        EDBR_NotFound,
        
        /// <remarks/>
        EDBR_NotEmpty,
        
        /// <remarks/>
        EDBR_DatabaseError,
        
        /// <remarks/>
        EDBR_Timeout,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum UnassignSavedReportsFromReportSetsResponseUnassignSavedReportsFromReportSetsResult {
        
        /// <remarks/>
        EDBR_None,
        
        /// <remarks/>
        EDBR_Success,
        
        /// <remarks/>
        EDBR_Failure,
        
        /// <remarks/>
        EDBR_NoPrivilege,
        
        /// <remarks/>
        EDBR_ReadOnly,
        
        /// <remarks/>
        EDBR_AlreadyExists,
        
        /// <remarks/>
        EDBR_Conflict,
        
        /// <remarks/>
        EDBR_NotFound,
        
        /// <remarks/>
        EDBR_NotEmpty,
        
        /// <remarks/>
        EDBR_DatabaseError,
        
        /// <remarks/>
        EDBR_Timeout,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum UnassignV54SavedReportsFromReportSetsResponseUnassignV54SavedReportsFromReportSetsResult {
        
        /// <remarks/>
        EDBR_None,
        
        /// <remarks/>
        EDBR_Success,
        
        /// <remarks/>
        EDBR_Failure,
        
        /// <remarks/>
        EDBR_NoPrivilege,
        
        /// <remarks/>
        EDBR_ReadOnly,
        
        /// <remarks/>
        EDBR_AlreadyExists,
        
        /// <remarks/>
        EDBR_Conflict,
        
        /// <remarks/>
        EDBR_NotFound,
        
        /// <remarks/>
        EDBR_NotEmpty,
        
        /// <remarks/>
        EDBR_DatabaseError,
        
        /// <remarks/>
        EDBR_Timeout,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum AssignV54SavedReportToQualifierResponseAssignV54SavedReportToQualifierResult {
        
        /// <remarks/>
        EDBR_None,
        
        /// <remarks/>
        EDBR_Success,
        
        /// <remarks/>
        EDBR_Failure,
        
        /// <remarks/>
        EDBR_NoPrivilege,
        
        /// <remarks/>
        EDBR_ReadOnly,
        
        /// <remarks/>
        EDBR_AlreadyExists,
        
        /// <remarks/>
        EDBR_Conflict,
        
        /// <remarks/>
        EDBR_NotFound,
        
        /// <remarks/>
        EDBR_NotEmpty,
        
        /// <remarks/>
        EDBR_DatabaseError,
        
        /// <remarks/>
        EDBR_Timeout,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum AssignV20SavedReportToQualifierResponseAssignV20SavedReportToQualifierResult {
        
        /// <remarks/>
        EDBR_None,
        
        /// <remarks/>
        EDBR_Success,
        
        /// <remarks/>
        EDBR_Failure,
        
        /// <remarks/>
        EDBR_NoPrivilege,
        
        /// <remarks/>
        EDBR_ReadOnly,
        
        /// <remarks/>
        EDBR_AlreadyExists,
        
        /// <remarks/>
        EDBR_Conflict,
        
        /// <remarks/>
        EDBR_NotFound,
        
        /// <remarks/>
        EDBR_NotEmpty,
        
        /// <remarks/>
        EDBR_DatabaseError,
        
        /// <remarks/>
        EDBR_Timeout,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum LaunchBackupProductStatisticsRollupResponseLaunchBackupProductStatisticsRollupResult {
        
        /// <remarks/>
        ERunMetricsResult_Fail,
        
        /// <remarks/>
        ERunMetricsResult_DismissedDueToDateLtoeRecentRun,
        
        /// <remarks/>
        ERunMetricsResult_Success,
        
        /// <remarks/>
        ERunMetricsResult_UntrackedException,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum LaunchSelteNorResponseLaunchSelteNorResult {
        
        /// <remarks/>
        ERunMetricsResult_Fail,
        
        /// <remarks/>
        ERunMetricsResult_DismissedDueToDateLtoeRecentRun,
        
        /// <remarks/>
        ERunMetricsResult_Success,
        
        /// <remarks/>
        ERunMetricsResult_UntrackedException,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum GetCurrentMappedCmdbClientsResponseGetCurrentMappedCmdbClientsResult {
        
        /// <remarks/>
        EEnterpriseMapping_Selrifen,
        
        /// <remarks/>
        EEnterpriseMapping_Cmdb,
        
        /// <remarks/>
        EEnterpriseMapping_Vm,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum GetCurrentMappedSelrifenClientsResponseGetCurrentMappedSelrifenClientsResult {
        
        /// <remarks/>
        EEnterpriseMapping_Selrifen,
        
        /// <remarks/>
        EEnterpriseMapping_Cmdb,
        
        /// <remarks/>
        EEnterpriseMapping_Vm,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponseGetCmdbClientsNotMappedToSelrifenClientAndUnmappedResult {
        
        /// <remarks/>
        EEnterpriseMapping_Selrifen,
        
        /// <remarks/>
        EEnterpriseMapping_Cmdb,
        
        /// <remarks/>
        EEnterpriseMapping_Vm,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://Selrifen.com/")]
    public enum GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponseGetSelrifenClientsNotMappedToCmdbClientAndUnmappedResult {
        
        /// <remarks/>
        EEnterpriseMapping_Selrifen,
        
        /// <remarks/>
        EEnterpriseMapping_Cmdb,
        
        /// <remarks/>
        EEnterpriseMapping_Vm,
    }
}
