/*
 * Four backup update kinds, numbered 0 to 3 by declaration order.
 */
namespace PelveVel.RestApi.Common{
    public enum BackupUpdateType {
        BackupLog,
        InProgressJobs,
        Policy,
        Media
    }
}
