using System;
using System.Text;
using Newtonsoft.Json.Linq;
using Selrifen.RestSql.Common;

namespace DbCustomAction.DbUtils
{
	/// <summary>
	/// The installation id the data mover API gives this remote collector: the "installationid" claim of the
	/// token its register endpoint returns (the RestSql provider kept in the build has no call for it).
	/// </summary>
	internal static class RdcInstallation
	{
		private static string installationGuid;

		internal static string GetInstallationGuid()
		{
			if (installationGuid == null)
			{
				var token = DataMoverUtils.Authenticate(DataMoverUtils.BaseUri);
				var payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
				payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
				installationGuid = (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)))[DataMoverUtils.RdcInstallationId];
			}
			return installationGuid;
		}
	}
}
