using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Restore Job
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "RestoreJob", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.Restore", IsReference = true)]
    [SerializableAttribute()]
    public class RestoreJob : vRanger.vRangerWCF.Job
    {
    }
}
