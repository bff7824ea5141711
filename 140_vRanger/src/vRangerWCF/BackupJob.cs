using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace vRanger.vRangerWCF
{


    /// <summary>
    /// Backup Job
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "BackupJob", Namespace = "http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.Backup", IsReference = true)]
    [SerializableAttribute()]
    public class BackupJob : vRanger.vRangerWCF.Job
    {
    }
}
