/*
 * States of an in-progress job, with default values 0 to 2.
 */
namespace Netbackup.Util
{
    public enum InProgressJobStatus
    {
        Running,
        Pending,
        Queued
    }
}
