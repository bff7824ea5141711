/*
 * File share list response; the JSON value array maps onto FileShares, which stays empty when the
 * key is absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetFileSharesRsp
    {
        [JsonProperty("value")]
        public List<FileShareDto> FileShares { get; set; } = new List<FileShareDto>();
    }
}
