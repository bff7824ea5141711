using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Selrifen;
using Selrifen.ManagedAPI;


namespace SpectrumProtectPlus
{
	internal partial class OccupancyDataCollector
	{
		/// <summary>Collect occupancy data from all media servers and populate lists of 
		/// media pools, volumes, and image inventory records.</summary>
		/// <param name="client">HTTP client to use for collection</param>
		/// <param name="serverName">Name of media server</param>
		/// <param name="mediaPools">Media pools (output)</param>
		/// <param name="volumes">Volumes (output)</param>
		/// <param name="imageRecords">Image records (output)</param>
		/// <remarks>This code is highly dependent on the REST API returning consistently-named JSON. 
		/// One could check each property for need of parsing before loading but that would render the  
		/// code much less readable. Instead, try-catch is used to handle unexpected changes.</remarks>
		private void CollectOccupancyData(HttpClient client, string serverName, ref Dictionary<string, MediaPoolInventoryRecord> mediaPools,
			ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
		{
			// initialize data structures to collect pool data.
			var pools = new Dictionary<string, MediaPoolInventoryRecord>();

			//request all the information from the API pool.
			string request = "/api/pool";
			Logger.LogInfo("CollectOccupancyData: Request: " + request + ".");
			using (var response = client.GetAsync(request))
			{
				// This blocks the calling thread until the request completes.
				response.Wait();
				using (var task = response.Result.Content.ReadAsStringAsync())
				{
					task.Wait();
					string responseBody = task.Result;
					Logger.LogInfo("CollectOccupancyData: Response: " + responseBody + ".");
					// The body is read before the status check so that a failed response can be
					// logged and passed to ThrowException.
					if (response.Result.IsSuccessStatusCode)/*  If work done correctly, the response code should be 200 (StatusCode == HttpStatus.OK) for GET method.  */
					{
							dynamic pool = _serializer.DeserializeObject(responseBody);   //storage the json response from the request in pool variable.
						try
						{
							// An exception partway through stops the loop, but the pools read
							// before it are kept and still queried below.
							foreach (var item in pool["pools"])   //for to read all the information per each pool information from the pool variable. 
							{
								Logger.LogInfo(string.Format("CollectOccupancyData: Getting media pool: {0}.", item["name"]));
								//Collect all the information about the media pool from the REST API and is storage in pools di.
								pools[item["id"]] = new MediaPoolInventoryRecord
								{
									ByteCount = Convert.ToInt64(item["size_used"]),
									Capacity = Convert.ToInt64(item["size_total"]),
									InventoryID = new Int64?(1L),
									PoolName = item["name"],
									TypeName = item["pool_type"]
								};
							}
						}
						catch (Exception ex)
						{
							Logger.LogWarn("pools: " + ex.Message);
						}
					}
					else
					{
						if (!string.IsNullOrWhiteSpace(responseBody))
						{
							Logger.LogInfo("CollectOccupancyData: Error in response: " + responseBody + ".");
							// A failed response stops the whole collection, including any pools
							// not yet queried.
							ThrowException(responseBody);
						}
						else
						{
								// When the body is blank, the exception text comes from the
								// response object itself.
								throw new ApplicationException(response.Result.ToString());
						}
					}
				}
			}
			Logger.LogInfo("CollectOccupancyData: Collected "+ pools?.Count + " media pool(s).");
			// One detail request is sent per pool ID returned by the list call.
			foreach(var poolItem in pools)
			{
				request = "/api/pool/"+poolItem.Key;
				Logger.LogInfo("CollectOccupancyData: Requesting data for "+ request +" .");
				using (var response = client.GetAsync(request)){
					response.Wait();
					using (var task = response.Result.Content.ReadAsStringAsync()){
						task.Wait();
						string responseBody2 = task.Result;
						Logger.LogInfo("CollectOccupancyData: Response "+responseBody2+" .");
						if (response.Result.IsSuccessStatusCode)/*  If work done correctly, the response code should be 200 (StatusCode == HttpStatus.OK) for GET method.  */
						{
							dynamic parameter = _serializer.DeserializeObject(responseBody2);
							try
							{
								// This code collects deduplication ratio per storage pool.
								MediaPoolInventoryRecord item = poolItem.Value;
								// The server-name prefix is applied here, on the record held in
								// pools, so the name later stored in volumes, image records and
								// the mediaPools key always carries it. For example, pool "vsnap"
								// on server "srv1" becomes "srv1 vsnap".
								item.PoolName = serverName + " " + item.PoolName;//Prefix the PoolName with the server name.
								Logger.LogInfo("CollectOccupancyData: checking the media pool: "+item.PoolName+" .");
								// Both flags are used directly as booleans. If one is missing or
								// not a boolean, the catch below skips this pool, and it is not
								// added to mediaPools.
								if (parameter["deduplication"] && parameter["compression"])
								{
									item.BytesBackedUp = Convert.ToInt64(parameter["size_before_deduplication"]);
									item.BytesPostdedup = Convert.ToInt64(parameter["size_before_compression"]);
									item.BytesCompressed = Convert.ToInt64(parameter["size_used"]);
									item.BytesProtected = item.BytesCompressed;
								}
								else if (parameter["deduplication"])
								{
									item.BytesBackedUp = Convert.ToInt64(parameter["size_before_deduplication"]);
									item.BytesPostdedup = Convert.ToInt64(parameter["size_used"]);
									item.BytesCompressed = item.BytesPostdedup;
									item.BytesProtected = item.BytesPostdedup;
								}
								else if (parameter["compression"])
								{
									// In the compression-only case BytesPostdedup is not set, so
									// the image records below carry whatever value it already
									// held.
									item.BytesBackedUp = Convert.ToInt64(parameter["size_before_compression"]);
									item.BytesCompressed = Convert.ToInt64(parameter["size_used"]);
									item.BytesProtected = item.BytesCompressed;
								}

								//This code collects all disks in the storage pool to report as media volumes.
								Logger.LogInfo(string.Format("CollectOccupancyData: Disk count: {0} .", parameter["disks"]?.Count));
								foreach (var volume in parameter["disks"])
								{
									// A disk group becomes volumes only when its key matches the
									// pool type, ignoring case. Each match adds exactly one volume
									// and one image record, named after the first disk in that
									// group.
									if (string.Compare(volume.Key, item.TypeName, true) == 0)
									{
										item.ProprietaryType = "Disk";
										item.CanonicalType = "Disk";
										volumes.Add(new MediaVolumeInventoryRecord
										{
											ByteCount = item.ByteCount,
											Capacity = item.Capacity,
											CreationDate = Convert.ToInt64(parameter["time_created"]),
											InventoryID = 1,
											MediaServerName = serverName,
											PoolName = item.PoolName,
											Status = string.Compare(parameter["status"], "ONLINE", true) == 0 ? 4 : 0,
											VolumeName = volume.Value[0]
										});
										imageRecords.Add(new MediaImageInventoryRecord
										{
											ByteCount = item.ByteCount,
											ByteCountPrecompression = item.BytesBackedUp,
											ByteCountDedup = item.BytesPostdedup,
											ClientName = _serverName,
											InventoryID = 1,
											MediaGroupName = serverName,
											MediaServerName = serverName,
											PoolName = item.PoolName
										});//Added the image based in the disk volume.
									}
								}
								// These counts are totals of the shared lists, not per-pool
								// counts. They include entries from earlier pools and from
								// anything the caller had already added.
								Logger.LogInfo(string.Format("CollectOccupancyData: Found {0} volumes and {1} image records.", volumes.Count, imageRecords.Count));
								// The pool is stored only after all of its disks have been
								// processed. An exception earlier in this block leaves the pool
								// out of mediaPools, but any volumes and image records already
								// added stay in their lists.
								mediaPools[item.PoolName] = item;
							}
							catch(Exception ex){
								Logger.LogWarn("pool detail: " + ex.Message);
							}
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(responseBody2))
							{
								Logger.LogInfo("CollectOccupancyData: Error in response: " + responseBody2 + ".");
								ThrowException(responseBody2);
							}
							else
							{
								throw new ApplicationException(response.Result.ToString());
							}
						}
					}
				}
			}
			Logger.LogInfo("CollectOccupancyData: Finished to collect.");
		}
	}
}
