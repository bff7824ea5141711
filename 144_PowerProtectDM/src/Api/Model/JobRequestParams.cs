/*
 * Three unparsed strings, a from time, a to time and a status, with no checks.
 */
namespace PowerProtectDM.Api.Model
{
    public class JobRequestParams
    {
        public string fromTime { get; set; }
        public string toTime { get; set; }
        public string status { get; set; }
    }
}
