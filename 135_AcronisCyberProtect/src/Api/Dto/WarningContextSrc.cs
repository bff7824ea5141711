/*
 * Models a warning as three nested JSON objects. ActivityResultWarning holds a context;
 * WarningContext holds the _src object and the cause_str message; WarningContextSrc holds code and
 * text. Each ToString renders its own fields line by line and calls the nested object's ToString,
 * printing null where a nested object is missing. A whole warning therefore dumps as one
 * multi-line string.
 */
using System.Text;

using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class WarningContextSrc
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

    public class WarningContext
    {
        [JsonProperty("_src")]
        public WarningContextSrc Source { get; set; }

        [JsonProperty("cause_str")]
        public string WarningMessage { get; set; }

        public override string ToString()
        {
            var output = new StringBuilder();

            output.Append("source:" + (Source == null ? "null" : Source.ToString()) + "," + System.Environment.NewLine);
            output.Append($"Message:{WarningMessage}," + System.Environment.NewLine);
            return output.ToString();
        }
    }

    public class ActivityResultWarning
    {
        [JsonProperty("context")]
        public WarningContext Context { get; set; }

        public override string ToString()
        {
            var output = new StringBuilder();

            output.Append("context:" + (Context == null ? "null" : Context.ToString()) + "," + System.Environment.NewLine);
            return output.ToString();
        }
    }
}
