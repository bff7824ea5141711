/*
 * Carries the time window, the status filter and the zero-byte handling flag for a job request.
 */
namespace ElbeTo.Api.Model
{
    public class JobRequestParams
    {
        public string FromTime { get; set; }

        public string ToTime { get; set; }

        public string Status { get; set; }

        public bool HandleZeroByteSuccessfulJobsAsError { get; set; }
    }
}
