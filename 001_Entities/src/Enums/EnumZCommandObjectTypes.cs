/*
 * Object kinds explicitly numbered 0 through 26, with na as zero. The explicit values keep
 * existing numbers stable when members are added or reordered.
 */
namespace Entities.Enums
{
    public enum EnumZCommandObjectTypes
    {
        na = 0, server = 1, report = 2, dashboard = 3, objectemailschedule = 4, bepolicy = 5, pralert = 6,
        prlicense = 7, slacalc = 8, ruleincr = 9, prune = 10, customext = 11, ruleincrall = 12, rulereapply = 13,
        rulereapplyall = 14, dcsmetrics = 15, metricstelemetry = 16, socksrule = 17, snowupdate = 18,
        cmdbmapping = 19, awsmetering = 20, vmclientmapping = 21, azuremetering = 22, updatesummary = 23,
        automaticzoning = 24, bocadaencryptionkey = 25, pralertconsec = 26
    }
}
