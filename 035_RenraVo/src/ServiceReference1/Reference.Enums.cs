namespace RenraVo.ServiceReference1 {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallbackState", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public enum CallbackState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProgress = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EZipEmailFileLimits", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public enum EZipEmailFileLimits : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Always = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Over_500_MB = 500,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Over_1000_MB = 1000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Over_2000_MB = 2000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Over_5000_MB = 5000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Never = -1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnumDashboardWidgetType", Namespace="http://schemas.datacontract.org/2004/07/Entities.Dashboards")]
    public enum EnumDashboardWidgetType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChartBar = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChartColumn = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChartPie = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChartLine = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Counter = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Table = 5,
    }
}
