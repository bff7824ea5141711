/*
 * Pulls records from a ServiceNow table over the REST API and turns them into a DataSet with one
 * string column per configured alias. The constructor parses the configured field list into an
 * alias-to-field map and, for deeper paths, a list of nested segments per alias.
 * GetDataFromRestAPI then pages through the table and fills each alias either directly, from a
 * display_value, or by walking nested JSON objects. In playback mode the constructor returns
 * before the client and both maps are created, so they stay null. Disposing closes the API client.
 */
using System.Data;

#region

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selrifen.ManagedAPI;
using System.Linq;using Selrifen.ManagedAPI.Extensions;
using Cmdb.RestClient;

#endregion

namespace Cmdb
{
	internal class RestCmdbClientDataSource : OdbcCmdbClientDataSource, IBackupProductDataSource, IDisposable
	{
		/// <summary>
		/// Set by the first Dispose call so that later calls do nothing.
		/// </summary>
		private bool disposed;
		private readonly ServiceNowRestApiClient _apiClient;
		/// <summary>
		/// Maps each alias (the column name) to the top-level record property it is read from.
		/// </summary>
		private Dictionary<string, string> _aliasFieldMapping;
		/// <summary>
		/// For aliases whose path has more than one dot, holds the remaining segments after the
		/// top-level property, with any display_value segments removed.
		/// </summary>
		private Dictionary<string, List<string>> _aliasFieldNestedLevels;

		/// <summary>
		/// Ctor
		/// </summary>
		public RestCmdbClientDataSource(CmdbServerProperties properties, bool isPlayback)
		{
			Properties = properties;

			// Playback sets only Properties; no client is created and no field list is parsed.
			if (isPlayback)
				return;

			if (properties.Product == CmdbProduct.ServiceNowREST)
			{
				Logger.LogInfo("Initializing REST connection.");
				try
				{
					_apiClient = new ServiceNowRestApiClient(properties);
					SetAliasFieldMapping();
				}
				catch (Exception e)
				{
					// The message text only chooses the log wording; every branch rethrows the
					// original exception.
					if (e.Message.Contains("You are not authorized"))
					{
						Logger.LogDomError(
							$"Failed to connect to the ServiceNow instance via the REST API. Connection failed with a user credentials error: {e}");
					}
					else if (e.Message.Contains("Data source name not found"))
					{
						Logger.LogDomError(
							$"Failed to open connection via the the REST API. Actual error: {e}.");
					}
					else
					{
						Logger.LogDomError($"REST API Connection failed with error: {e}");
					}

					throw;
				}
			}
			else
				throw new ApplicationException("Product does not support REST API connection");
		}


		/// <summary>
		/// Not needed for the REST API pull
		/// </summary>
		private void OpenConnection()
		{

		}

		private void CloseConnection()
		{
			try
			{
				// The client is null when the object was built in playback mode.
				_apiClient?.CloseConnection();
			}
			catch (Exception e)
			{
				Logger.LogError("Connection close error:'{0}'", e.Message);
			}
		}

		public override bool TestServiceNowConnection()
		{
			Logger.LogInfo($"Testing Connection To Service Now REST API. Instance:'{Properties.CmdbInstance}', Username:'{Properties.UserName}'");

			// Requests at most 10 records from offset 0, with no query or field filter. The test
			// counts as passed whenever the response has a "result" array, even an empty one.
			var response = JsonConvert.DeserializeObject<JObject>(_apiClient
				.GetAsString($"/api/now/table/{Properties.ServiceNowClass}", null, null, 10, 0))
				.Value<JArray>("result");

			bool testSuccessful = false;
			if (response != null)
				testSuccessful = true;

			return testSuccessful;
		}

		protected override DataSet GetServiceNowDataset()
		{
			Logger.LogInfo("Start REST API requests...");
			return GetDataFromRestAPI();
		}

		private void SetAliasFieldMapping()
		{
			var fieldMap = new Dictionary<string, string>();
			var nestedFieldMap = new Dictionary<string, List<string>>();
			try
			{     
				// Line breaks become spaces and a lowercase " as " becomes " AS " before splitting
				// on commas. Entries without an alias are skipped, so they get no column.
				foreach (var field in Properties.ServiceNowFieldList
					.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ")
					.Replace(" as ", " AS ")
					.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()))
				{
					if (field.Contains(" AS ", StringComparison.InvariantCultureIgnoreCase))
					{
						var aliasSplit = field.Split(new[] { " AS " }, StringSplitOptions.RemoveEmptyEntries);
						if (aliasSplit.Count() == 2 && !string.IsNullOrWhiteSpace(aliasSplit[0]) &&
							!string.IsNullOrWhiteSpace(aliasSplit[1]))
						{
							var originalField = aliasSplit[0].Replace("[", "").Replace("]", "").ToLower().Trim();
							var alias = aliasSplit[1].Trim().Replace("[", "").Replace("]", "");

							// Example: "[u_owner.manager.name] AS Manager" has two dots, so
							// Manager maps to u_owner with nested segments [manager, name].
							if (originalField.Contains(".") &&
								originalField.Count(ch => ch == '.') > 1)
							{
								var nestedLevels = originalField.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
								// Example: "assigned_to.manager.display_value" becomes
								// [assigned_to, manager], so the walk ends at manager.
								nestedLevels = nestedLevels.Where(x=> x!= "display_value").ToArray();
								if (nestedLevels.Count() > 0)
								{
									// A repeated alias makes Add throw. The catch below logs it
									// and rethrows, so the constructor fails.
									fieldMap.Add(alias, nestedLevels[0].Trim());
									if( nestedLevels.Count() > 1)
										nestedFieldMap.Add(alias, nestedLevels.Skip(1).Select(x => x.Trim()).ToList());
								}
								else
								{
									fieldMap.Add(alias, originalField);
								}
								
								continue;
							}

							// A single-dot path such as "location.display_value" reduces to
							// "location". Other single-dot paths are kept whole as the property
							// key.
							if (originalField.Contains(".display_value"))
								originalField = originalField.Replace(".display_value", "");

							fieldMap.Add(alias, originalField);
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.LogError("Failed to parse Field list: {0}", e.Message);
				throw e;
			}

			_aliasFieldMapping = fieldMap;
			_aliasFieldNestedLevels = nestedFieldMap;
		}
		//GET base/path/?paramaters&sysparm_fields=[FieldToBePulled]&sysparm_offset=[offset]&sysparm_limit=[limit]

		public DataSet GetDataFromRestAPI()
		{
			var result = new DataSet("DataSet");

			var table = result.Tables.Add("CmdbClients");

			foreach (var kvp in _aliasFieldMapping)
			{
				// Columns follow the dictionary's enumeration order. The row-filling loop uses the
				// same order.
				table.Columns.Add(kvp.Key, typeof(string));
			}

			//We want to preserve order when concantenating the strings.
			var fieldList = _aliasFieldMapping.Select(x => x.Value);
			var aliasList = _aliasFieldMapping.Select(x => x.Key);

			// Several aliases can share one top-level property, for example two nested paths under
			// the same reference, so duplicates are dropped from sysparm_fields.
			var fields = string.Join(",", fieldList.Distinct());
			var queryParams = Properties.ServiceNowQueryParams;

			Logger.LogInfo("REST API fields and alias are set. Field count: {0}", _aliasFieldMapping.Count());

			var limit = 1000; //fetch one thousand at the time
			//***Attention*** \\
			// Only Hardcode limit->1000 if a record contains more than 1000 fields.
			// Few ServiceNow instances has 900+ fields.
			// Maximum records that you can retrieve per request is 10,000.
			// API timeout, REST API responders must return within 30 seconds, regardless of the request size.
			// (i.e. if you GET 10M records in a single request, the request would timeout after 30 seconds, despite the 10M records being approx500Mb in size.)
			// https://docs.servicenow.com/bundle/xanadu-application-development/page/build/applications/concept/api-rest.html
			for (var offset = 0;; offset = offset + limit)
			{
				// Each page advances the offset by limit. Example: 2500 matching records give
				// requests at offsets 0, 1000, 2000 and 3000. The fourth returns an empty result,
				// which ends the loop.
				var response = _apiClient
					.GetAsString($"/api/now/table/{Properties.ServiceNowClass}", queryParams, fields, limit, offset);

				if (response == null)
				{
					Logger.LogInfo("Response from REST API was null. Aborting...");
					throw new CollectPolicyException($"Response from REST API was null. Aborting...");
				}

				// We will not print the entire response, this can have 100s MBs.
				Logger.LogInfo($"Response size in bytes: {response.Length}");

				var serializeSettings = new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Include,
					DefaultValueHandling = DefaultValueHandling.Include,
					MissingMemberHandling = MissingMemberHandling.Ignore
				};

				var resultResponse = JsonConvert.DeserializeObject<JObject>(response, serializeSettings)
					.Value<JArray>("result");

				// An absent "result" array and an empty one both end the paging normally.
				if (resultResponse == null || resultResponse.Count == 0)
					break;

				var clients = resultResponse.Children<JObject>();
				foreach (var client in clients)
				{
					try
					{
						var row = table.NewRow();

						foreach (var alias in aliasList)
						{
							var clientPropertyName = _aliasFieldMapping[alias];
							// When the record lacks the property, the cell keeps the new row's
							// default of DBNull.
							if (client.ContainsKey(clientPropertyName))
							{
								string field = alias;//for dataset field
								if (_aliasFieldNestedLevels.ContainsKey(alias))
								{
									var clientProperty = client.GetValue(clientPropertyName) as JObject;
									var nestedPropertyValue = "";
									if (clientProperty != null)
									{
										try
										{
											// Follows the segments one object at a time. A missing
											// key yields the current object's JSON, a null value
											// yields an empty string, and a non-object value
											// yields its text. Example: {"manager":{"name":"X"}}
											// with [manager, name] gives "X". If every segment
											// resolves to an object, the value stays empty.
											foreach (var nestedProperty in _aliasFieldNestedLevels[alias])
											{
												if (clientProperty == null || !clientProperty.ContainsKey(nestedProperty))
												{
													nestedPropertyValue = clientProperty?.ToString();
													break;
												}

												var propertyValue = clientProperty.GetValue(nestedProperty);
												if (propertyValue == null)
												{
													nestedPropertyValue = string.Empty;
													break;
												}

												if (propertyValue.Type != JTokenType.Object)
												{
													nestedPropertyValue = propertyValue.ToString();
													break;
												}
												clientProperty = propertyValue as JObject;
											}
										}
										catch (Exception) { }
									}
									else if (_aliasFieldNestedLevels[alias].Count == 1)
									{
										#region need this to ignore empty json objects

										var propName = _aliasFieldNestedLevels[alias][0];
										clientProperty = client.GetValue($"{clientPropertyName}.{propName}") as JObject;

										{
											if (clientProperty != null)
											{
												nestedPropertyValue = clientProperty.ToString();
											}
										}

										#endregion
									}
									row[field] = nestedPropertyValue;
								}
								else
								{
									var fieldValue = client.GetValue(clientPropertyName);
									// For an object value, display_value is preferred. An object
									// carrying only a link becomes an empty string. Any other
									// object is stored as its JSON text.
									if ((fieldValue != null) && fieldValue.Type == JTokenType.Object)
									{
										if ((fieldValue as JObject).ContainsKey("display_value"))
										{
											var fieldValueDisplayValue = (fieldValue as JObject).GetValue("display_value");
											row[field] = fieldValueDisplayValue == null
												? string.Empty
												: fieldValueDisplayValue.ToString();
										}
										else if ((fieldValue as JObject).ContainsKey("link"))
										{
											//If some clients dont have anyvalue they return a link that looks like:
											//"l_validated_timezone": {
											//	"link": ".../api/now/table/cmdb_ci_vm_catalog/<sys_id>"
											row[field] = string.Empty;
										}
										else
										{
											var jObjectToString = fieldValue == null ? null : fieldValue.ToString();
											row[field] = jObjectToString;
										}
									}
									else
									{
										var jObjectToString = fieldValue == null ? null : fieldValue.ToString();
										row[field] = jObjectToString;
									}
								}
							}
						}
						// A row is added only after every alias has been processed. A failure in
						// any record is logged and rethrown, which aborts the whole fetch.
						table.Rows.Add(row);
					}
					catch (Exception e)
					{
						Logger.LogError("Error while parsing client: {0}", e.Message);
						throw;
					}
				}
			}

			if (result.Tables == null || result.Tables.Count == 0)
			{
				throw new CollectPolicyException("No tables found in dataset, this likely indicates a corrupted capture file or failure to parse data returned from the CMDB.");
			}

			Logger.LogInfo("Dataset record count: {0}", table.Rows.Count);

			// An empty result is only a warning, and the empty DataSet is still returned.
			if (table.Rows.Count == 0)
			{
				Logger.LogDomWarn("No clients were returned from API, please check your server settings, specially 'Query Params'");
			}

			if (result.Tables[0].Rows.Count == 0)
			{
				Logger.LogDomWarn("No clients were returned from API, please check your server settings, specially 'Query Params'");
			}

			return result;
		}

		#region IDisposable members

		/// <summary>
		/// The client is closed only on an explicit Dispose, not when called from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
				CloseConnection();

			disposed = true;
		}

		/// <summary>
		/// Passes false so that the finalizer never touches the client object.
		/// </summary>
		~RestCmdbClientDataSource()
		{
			Dispose(false);
		}
		#endregion IDisposable members
	}
}
