/*
 * Json.NET models of a policy as the API returns it. The model nests policy, then settings, then
 * scheduling, and keeps only the scheduling scheme below the policy's id, name and type. GetLevel
 * reads that scheme through the chain. Each class's ToString writes comma-and-newline text that
 * embeds the child's own text, or the word null when the child is missing.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace AcronisCyberCloud.Api.Dto
{
    #region sub
    public class PolicySettingsScheduling
    {
        [JsonProperty("scheme")]
        public string Scheme { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();          
            stringBuilder.Append("scheme:" + Scheme + "," + Environment.NewLine);            
            return stringBuilder.ToString();
        }
    }

    public class PolicySettings
    {
        [JsonProperty("scheduling")]
        public PolicySettingsScheduling Scheduling { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();           
            stringBuilder.Append((Scheduling == null ? "null" : Scheduling.ToString()) + "," + Environment.NewLine);            
            return stringBuilder.ToString();
        }
    }
    #endregion

    public class PolicyDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("settings")]
        public PolicySettings Settings { get; set; }
            
        public string GetLevel()
        {
           // Null-conditional access yields null when either Settings or Scheduling is absent, so
           // callers must accept a null level as well as a scheme string.
           return this.Settings?.Scheduling?.Scheme;
        }        
            
        /// <summary>
        /// Only Id and the settings text are printed; Name and Type are left out, and the block is
        /// headed "Activity:" and closed with a bracket.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();            
            stringBuilder.Append($"Activity:{Environment.NewLine}[{Environment.NewLine}");            
            stringBuilder.Append("id:" + Id + "," + Environment.NewLine);            
            stringBuilder.Append((Settings == null ? "null" : Settings.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("]" + Environment.NewLine);
            return stringBuilder.ToString();
        }

    }
}
