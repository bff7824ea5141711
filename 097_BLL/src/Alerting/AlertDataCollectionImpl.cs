/*
 * Holds the request ids gathered for one alert configuration and renders them, with that
 * configuration's id and an insertion time, as indented XML text built by plain string formatting.
 */
using System.Collections.Generic;
using System.Text;

using Entities;


namespace BLL.Alerting
{
	internal class AlertDataCollectionImpl : AlertDataCollection
	{
		private AlertConfig alertConfig;


		public AlertDataCollectionImpl(AlertConfig alertConfigSource)
		{
			alertConfig = alertConfigSource;
			AlertConfigId = alertConfigSource.AlertConfigId;
			RequestIds = new List<int>();
		}

		public AlertConfig GetAlertConfig()
		{
			return alertConfig;
		}

		/// <summary>
		/// Each request id becomes its own detail element; with no ids the details element is still
		/// written, empty, so the output always has the same outer shape.
		/// </summary>
		public string buildXMLPresentation()
		{
			var xmlDoc = new StringBuilder("<alert_data_collection>\n");
			xmlDoc.AppendFormat("    <alertconfig_id>{0}</alertconfig_id>\n", alertConfig.AlertConfigId);
			xmlDoc.AppendFormat("    <insertiontime_utc>{0}</insertiontime_utc>\n", InsertionTimeUtc.ToString("yyyy-MM-dd HH:mm:ss"));
			xmlDoc.AppendFormat("        <alert_data_collection_details>\n");

			foreach (var i in RequestIds)
			{
				xmlDoc.AppendFormat("          <alert_data_collection_detail>\n");
				xmlDoc.AppendFormat("               <request_id>{0}</request_id>\n", i);
				xmlDoc.AppendFormat("          </alert_data_collection_detail>\n");
			}

			xmlDoc.AppendFormat("        </alert_data_collection_details>\n");
			xmlDoc.AppendFormat("</alert_data_collection>\n");

			return xmlDoc.ToString();
		}
	}
}
