namespace BLL
{
    /// <summary>Backup-log summary rollup, run by the application server for a request (DAL.UpdateLogSummary).</summary>
    public class UpdateLogSummary
    {
        public static int LaunchUpdateLogSummary(int requestId)
        {
            return DAL.UpdateLogSummary.Instance.LaunchUpdateLogSummary(requestId);
        }
    }
}
