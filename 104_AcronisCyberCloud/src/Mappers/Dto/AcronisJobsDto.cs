/*
 * Holds the list of activities returned by the API, with a count and the set of policy ids the
 * activities refer to.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using AcronisCyberCloud.Api.Dto;

namespace AcronisCyberCloud.Mappers.Dto
{
    public class AcronisJobsDto
    {
        [JsonProperty("Activities")]
        public List<ActivityDto> Activities { get; set; }

        /// <summary>
        /// Starts with an empty list, so JobsCount is 0 before any activities are assigned.
        /// </summary>
        public AcronisJobsDto()
        {
            Activities = new List<ActivityDto>();
        }

        public int JobsCount
        {
            get { return Activities.Count; }
        }

        /// <summary>
        /// Each activity contributes both Policy.Id and Context.PolicyId. Duplicates, nulls and
        /// blanks are removed, so activities giving (A, A) and (null, B) yield A and B.
        /// </summary>
        public string[] GetPolicyIds()
        {
            return Activities.SelectMany(x => new[] {
                x.Policy?.Id,
                x.Context?.PolicyId
            })
            .Distinct()
            .Where(x => !string.IsNullOrWhiteSpace(x))
            .ToArray();
        }
    }
}
