using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ScheduleTimeAttributes 
    {
        [JsonProperty("dailyScheduleHour", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DailyScheduleHour { get; set; }
    
        [JsonProperty("weeklyScheduleHour", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? WeeklyScheduleHour { get; set; }
    
        [JsonProperty("daysOfWeek", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<int> DaysOfWeek { get; set; }
    
        [JsonProperty("monthlyScheduleHour", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MonthlyScheduleHour { get; set; }
    
        [JsonProperty("dayOfMonth", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DayOfMonth { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ScheduleTimeAttributes FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ScheduleTimeAttributes>(data);
        }
    }
}
