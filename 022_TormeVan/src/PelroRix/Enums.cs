namespace TormeVan.PelroRix {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDBResult", Namespace="http://schemas.datacontract.org/2004/07/AppServer.FaultContracts")]
    public enum EDBResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_Success = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_Failure = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_NoPrivilege = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_ReadOnly = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_AlreadyExists = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_Conflict = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_NotFound = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_NotEmpty = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_DatabaseError = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EDBR_Timeout = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ERunMetricsResult", Namespace="http://schemas.datacontract.org/2004/07/AppServer.FaultContracts")]
    public enum ERunMetricsResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERunMetricsResult_Fail = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERunMetricsResult_DismissedDueToDateLtoeRecentRun = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERunMetricsResult_Success = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ERunMetricsResult_UntrackedException = 3,
    }
}
