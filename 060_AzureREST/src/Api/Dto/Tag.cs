/*
 * Holds a resource's tag set: the properties wrap a dictionary from tag name to tag value.
 */
using System.Collections.Generic;

namespace AzureREST.Api.Dto
{
    public class AzureTagsResourceDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public TagProperties properties { get; set; }
        public string type { get; set; }
    }

    public class TagProperties
    {
        public Dictionary<string, string> Tags { get; set; }
    }
}
