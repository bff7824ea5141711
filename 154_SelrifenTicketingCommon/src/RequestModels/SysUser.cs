using Selrifen.Ticketing.Common.ResponseModels;
using Newtonsoft.Json;

namespace Selrifen.Ticketing.Common.RequestModels
{
    /// <summary>
    ///     A row of ServiceNow's user table, looked up by user name to find the sys_id the
    ///     integration opens incidents as.
    /// </summary>
    public class SysUser : Record
    {
        public static string SnowTableName = "sys_user";

        [JsonProperty("user_name")]
        public string User_name { get; set; }
    }
}
