using Newtonsoft.Json;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Name holds the system region name taken from "aws_region"; DisplayName is the label from
    /// "disp_name".
    /// </summary>
    public class CpmAwsRegion
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        ///     Name of AWS Region
        /// </summary>
        [JsonProperty("aws_region")]
        public string Name { get; set; }

        /// <summary>
        ///     Display Name of AWS Region
        /// </summary>
        [JsonProperty("disp_name")]
        public string DisplayName { get; set; }
    }
}
