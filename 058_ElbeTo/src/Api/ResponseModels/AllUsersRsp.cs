/*
 * One page of users, with the total size and next-page token, in the same paging shape as the
 * device list.
 */
using System.Collections.Generic;
using ElbeTo.Api.Dto;
using Newtonsoft.Json;

namespace ElbeTo.Api.ResponseModels
{
    public class AllUsersRsp
    {
        [JsonProperty("totalSize")]
        public int TotalSize { get; set; }

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; }

        [JsonProperty("users")]
        public List<UserDto> Users { get; set; }
    }
}
