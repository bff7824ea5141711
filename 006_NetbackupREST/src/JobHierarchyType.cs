/*
 * Explicit job hierarchy codes, where -1 marks the default and Tlog is 4, after the child job
 * value of 3.
 */
namespace NetbackupREST
{
    public enum JobHierarchyType
    {
        NbuParentjobNochildren = 0,
        NbuParentjobWithChildren = 1,
        NbuStandaloneJob = 2,
        NbuChildJob = 3,
        NbuHierarchyTypeDefault = -1,
        Tlog = 4
    }
}
