/*
 * Protection policy tree: a policy holds stages, and each stage holds a base retention, extra
 * retentions and scheduled operations. An extended retention refers to one operation through its
 * selector's OperationId, tying a retention rule to the operation it covers.
 */
using System.Collections.Generic;

namespace PowerProtectDM.Api.Dto
{
    public class ProtectionPolicyDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public List<OperationsStagesDto> Stages { get; set; }
    }

    public class OperationsStagesDto
    {
        public string Type { get; set; }
        public PolicyRetentionDto Retention { get; set; }
        public List<PolicyExtendedRetentionsDto> ExtendedRetentions { get; set; }
        public List<OperationsPolicyDto> Operations { get; set; }
    }

    public class OperationsPolicyDto
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string BackupType { get; set; }
        public SchedulePolictyDto Schedule { get; set; }
    }

    public class SchedulePolictyDto
    {
        public string Frequency { get; set; }
        /// <summary>
        /// May be null when the JSON omits it; nothing here defaults it to an empty array.
        /// </summary>
        public string[] WeekDays { get; set; }
    }

    public class PolicyExtendedRetentionsDto
    {
        public PolicyRetentionDto Retention { get; set; }
        public PolicyRetentionSelectorDto Selector { get; set; }
    }

    public class PolicyRetentionDto
    {
        /// <summary>
        /// A count read together with Unit; neither value is range-checked here.
        /// </summary>
        public int Interval { get; set; }
        public string Unit { get; set; }
    }

    public class PolicyRetentionSelectorDto
    {
        public string OperationId { get; set; }
    }
}
