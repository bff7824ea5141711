/*
 * Carries a numeric code and a text read from the JSON keys code and text. ToString writes them
 * under a _src: heading, one per line, each followed by a comma.
 */
using System.Text;

using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ErrorContextSrc
    {
        [JsonProperty("code")]
        public long Code { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        public override string ToString()
        {
            var output = new StringBuilder();

            output.Append("_src:" + System.Environment.NewLine);
            output.Append($"Code:{Code}," + System.Environment.NewLine);
            output.Append($"Text:{Text}," + System.Environment.NewLine);
            return output.ToString();
        }
    }
}
