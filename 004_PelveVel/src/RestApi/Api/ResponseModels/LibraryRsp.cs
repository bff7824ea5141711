namespace PelveVel.RestApi.Api.ResponseModels
{
    using System.Collections.Generic;
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;

    /// <summary>
    /// LibrariesEntityRsp
    /// </summary>
    public class LibraryRsp
    {
        /// <summary>
        /// response
        /// </summary>
        [JsonProperty("response")]
        public List<LibraryDto> Libraries;
    }
}
