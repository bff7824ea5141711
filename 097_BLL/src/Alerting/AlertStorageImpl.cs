/*
 * Wraps an alert configuration and the storage states recorded for it, and renders them as
 * indented XML text built by string formatting. The full form writes one detail element per state,
 * while the short form writes only the header ids and time.
 */
using System.Collections.Generic;
using System.Text;

using Entities;


namespace BLL.Alerting
{
	internal class AlertStorageImpl : AlertStorage
	{
		private readonly AlertConfig alertConfig;


		/// <summary>
		/// Only the configuration id is copied onto this object; States starts empty, so rendering
		/// before any state is added yields an empty details element.
		/// </summary>
		public AlertStorageImpl(AlertConfig alertConfigSource)
		{
			alertConfig = alertConfigSource;
			AlertConfigId = alertConfigSource.AlertConfigId;
			States = new List<AlertStorageState>();
		}

		public string BuildXMLPresentation()
		{
			var xmlDoc = new StringBuilder("<alert_storage>\n");
			xmlDoc.AppendFormat("    <alert_storage_id>{0}</alert_storage_id>\n", AlertStorageId);
			xmlDoc.AppendFormat("    <alertconfig_id>{0}</alertconfig_id>\n", AlertConfigId);
			// The header time uses the default DateTime text form, unlike the fixed yyyy-MM-dd
			// HH:mm:ss.fff pattern used for each detail below.
			xmlDoc.AppendFormat("    <insertiontime_utc>{0}</insertiontime_utc>\n", InsertionTimeUtc);

			xmlDoc.AppendFormat("        <alert_storage_details>\n");

			foreach (var s in States)
			{
				xmlDoc.AppendFormat("    <alert_storage_detail>\n");
				xmlDoc.AppendFormat("     <alert_storage_state_id>{0}</alert_storage_state_id>\n", s.AlertStorageStateId);
				// Missing ids and byte counts are written as 0, so an absent value and a real zero
				// look the same in the output.
				xmlDoc.AppendFormat("     <server_id>{0}</server_id>\n", s.ServerId.GetValueOrDefault(0));
				xmlDoc.AppendFormat("     <client_id>{0}</client_id>\n", s.ClientId.GetValueOrDefault(0));
				xmlDoc.AppendFormat("     <zone_id>{0}</zone_id>\n", s.ZoneId.GetValueOrDefault(0));
				xmlDoc.AppendFormat("     <mediapool_id>{0}</mediapool_id>\n", s.MediapoolId.GetValueOrDefault(0));
				xmlDoc.AppendFormat("     <mediagroup_id>{0}</mediagroup_id>\n", s.MediagroupId.GetValueOrDefault(0));
				xmlDoc.AppendFormat("     <byteusage>{0}</byteusage>\n", s.Byteusage.GetValueOrDefault(0));
				// The spike element carries the state's Percent value, and null becomes 0.
				xmlDoc.AppendFormat("     <spike>{0}</spike>\n", s.Percent.GetValueOrDefault((decimal)0.0));
				xmlDoc.AppendFormat("     <total>{0}</total>\n", s.Total.GetValueOrDefault((decimal)0.0));
				xmlDoc.AppendFormat("    <insertiontime_utc> {0} </insertiontime_utc>\n", s.InsertionTimeUtc.ToString("yyyy-MM-dd HH:mm:ss.fff"));
				xmlDoc.AppendFormat("    <signaled>{0}</signaled>\n", s.Signaled ? "1" : "0");
				xmlDoc.AppendFormat("    </alert_storage_detail>\n");
			}

			xmlDoc.AppendFormat("        </alert_storage_details>\n");
			xmlDoc.AppendFormat("</alert_storage>\n");

			return xmlDoc.ToString();
		}

		public string BuildShortXMLPresentation()
		{
			var xmlDoc = new StringBuilder("<alert_storage>\n");
			xmlDoc.AppendFormat("    <alert_storage_id>{0}</alert_storage_id>\n", AlertStorageId);
			xmlDoc.AppendFormat("    <alertconfig_id>{0}</alertconfig_id>\n", AlertConfigId);
			xmlDoc.AppendFormat("    <insertiontime_utc>{0}</insertiontime_utc>\n", InsertionTimeUtc);
			xmlDoc.AppendFormat("</alert_storage>\n");

			return xmlDoc.ToString();
		}
	}
}
