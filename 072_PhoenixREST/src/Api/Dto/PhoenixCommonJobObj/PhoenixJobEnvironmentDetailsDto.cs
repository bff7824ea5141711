/*
 * Holds disk read and network retry figures, all as strings, including the fields whose names
 * carry units.
 */
namespace PhoenixREST.Api.Dto.PhoenixCommonJobObj
{
    public class PhoenixJobEnvironmentDetailsDto
    {
        public string diskReadRate { get; set; }
        public string diskReadRateInKBps { get; set; }
        public string networkRetries { get; set; }
        public string networkRetryDuration { get; set; }
        public string networkRetryDurationInSeconds { get; set; }
    }
}
