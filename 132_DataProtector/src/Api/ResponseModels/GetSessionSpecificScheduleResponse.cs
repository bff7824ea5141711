/*
 * Models a JSON reply listing, for each specification of a cell manager, its mode, session type
 * and next execution time, which stays null when the reply gives none.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetSessionSpecificScheduleResponse
    {
        [JsonProperty("data")]
        public List<SessionSpecificSchedule> SessionsStatus { get; set; }
    }

    public class SessionSpecificSchedule
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("specification_name")]
        public string SpecificationName { get; set; }

        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("next_execution_time")]
        public DateTime? NextExecutionTime { get; set; }

        [JsonProperty("session_type")]
        public string SessionType { get; set; }
    }
}
