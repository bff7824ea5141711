/*
 * Negative sentinel codes that tell parent jobs without children apart from parent jobs with
 * children.
 */
namespace NetbackupREST
{
    public enum JobByteCountType
    {
        NbuJobByteCountParentJobNoChildren = -1,
        NbuJobByteCountParentJobWithChildren = -2
    }
}
