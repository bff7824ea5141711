/*
 * Serves the server-settings and schedule editing pages as web methods, and each one fetches its
 * data through ClientExecutorHolder.Holder.Client. GetServerSettingsLookupItems is the main entry
 * point: it calls most of the private lookup builders and combines their results into one payload.
 * Most of the lookup lists follow one pattern: an entry with Id -1 and the name "(leave property
 * as is)", followed by the real choices. Some lists add that entry only when more than one server
 * id is passed, and others always add it. Schedule groups are saved, read, deleted and reshaped
 * for the client, and an e-mailing schedule is assembled from its detail rows, its default saved
 * report and its schedule group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Configuration.Provider;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using System.ServiceModel.Security;

namespace TormeVan
{
    public partial class SelrifenUI
    {
        /// <summary>
        /// Sorts Links and SubMenus so that entries with LicenseDisabled false come before those
        /// with true, because OrderBy on a bool puts false first. OrderBy is stable, so entries
        /// keep their relative order within each group. The method then recurses into every
        /// submenu, so the whole tree below the item is reordered, and the lists are replaced with
        /// new sorted lists.
        /// </summary>
        private void ReorderMenuItem(NavigationMenuItem item)
        {
            // The "?.Any() == true" test treats a null list and an empty list the same way, so
            // neither one is sorted or replaced.
            if (item.Links?.Any() == true)
            {
                // Moves disabled licensed items to bottom
                item.Links = item.Links.OrderBy(link => link.LicenseDisabled).ToList();
            }

            if (item.SubMenus?.Any() == true)
            {
                // Moves disabled licensed items to bottom
                item.SubMenus = item.SubMenus.OrderBy(subMenu => subMenu.LicenseDisabled).ToList();
                // Recursion happens after this level is sorted, so each submenu is visited in its
                // new position, and the recursion depth follows the depth of the menu tree.
                foreach (NavigationMenuItem subMenuSubMenu in item.SubMenus)
                {
                    ReorderMenuItem(subMenuSubMenu);
                }
            }
        }

        /// <summary>
        /// Builds every dropdown and capability flag for the settings dialog in one call. Most
        /// builders change only by whether more than one server id was passed, while the update
        /// types, inventory mapping and remediate template also depend on the product or server.
        /// </summary>
        [WebMethod]
        public ServerSettingsLookupItems GetServerSettingsLookupItems(int? productId, int[] serverIds)
        {
            // Update types are computed once up front because two fields come from them: the list
            // itself, and SupportInProgressWithBackup, which is true when "InProgressJobs" is
            // among them.
            List<string> serversChecks = GetServersUpdateTypes(productId, serverIds);
            return new ServerSettingsLookupItems
            {
                DaysBackLookupItems = GetDaysBackLookupItems(),
                DebugLevelLookupItems = GetDebugLevelLookupItems(serverIds),
                ChunkSizeLookupItems = GetChunkSizeLookupItems(),
                ServerGroupLookupItems = GetServerGroupLookupItems(serverIds),
                RunInProgressJobsLookupItems = GetRunInProgressJobsLookupItems(),
                ScheduleEnableLookupItems = GetScheduleEnableLookupItems(serverIds),
                SchedulePriorityLookupItems = GetSchedulePriorityLookupItems(serverIds),
                DisableAllCollectionsLookupItems = GetDisableAllCollectionsLookupItems(),
                ServerUpdateTypes = serversChecks,
                SupportInProgressWithBackup = serversChecks.Contains("InProgressJobs"),
                InventoryMappingAvailable = GetInventoryMappingAvailable(productId, serverIds),
                RemediateUrlTemplate = GetRemediateUrlTemplate(productId, serverIds),
            };
        }

        /// <summary>
        /// Decides whether inventory mapping applies by looking up one backup product. Without a
        /// productId, exactly one server id is required; otherwise the result is false. For
        /// example, (null, {7}) looks up the product of server 7, (3, {0}) looks up product 3, and
        /// (3, {4,5}) looks up the product of server 4, because only the first id is used.
        /// </summary>
        private static bool GetInventoryMappingAvailable(int? productId, int[] serverIds)
        {
            if (!productId.HasValue)
            {
                if (serverIds == null || serverIds.Length == 0 || serverIds.Length > 1)
                {
                    return false;
                }
            }

            var backupProduct = default(BackupProduct);
            // A non-zero first server id takes precedence over productId when both are supplied.
            if (serverIds != null && serverIds.Length > 0 && serverIds[0] != 0)
            {
                backupProduct = ClientExecutorHolder.Holder.Client.GetBackupProductByServerId(serverIds[0]);
            }
            else if (productId.HasValue)
            {
                backupProduct = ClientExecutorHolder.Holder.Client.GetBackupProductById(productId.Value);
            }
            else 
            {
                // Reaches here only when there is no usable server id and no productId, for
                // example productId null with serverIds {0}.
                return false; 
            }

            return backupProduct.InventoryMappingAvailable;
        }

        /// <summary>
        /// Always offers three fixed choices, whatever the selection size: -1 leaves the value
        /// unchanged, 1 disables all collections and 0 keeps them.
        /// </summary>
        private static List<LookupItem> GetDisableAllCollectionsLookupItems()
        {
            return new List<LookupItem>
            {
                new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                },
                new LookupItem
                {
                    Id = 1,
                    Name = "Disable all collections"
                },
                new LookupItem
                {
                    Id = 0,
                    Name = "Do not disable all collections"
                }
            };
        }

        /// <summary>
        /// Builds entries from ESchedulePriority through GetPairFromEnum. Each pair's Key becomes
        /// the display Name and its Value becomes the Id, in the order the helper returns them.
        /// </summary>
        private static List<LookupItem> GetSchedulePriorityLookupItems(int[] serverIds)
        {
            var lookups = new List<LookupItem>();
            var pairs = UtilsWebUI.GetPairFromEnum(typeof(ESchedulePriority));
            // With a null array or a single server, there is no -1 entry, so editing one server
            // always needs a concrete priority; it is added only for a multi-server edit.
            if (serverIds != null && serverIds.Length > 1)
            {
                // Add '(leave property as is)' only when multiple records selected
                lookups.Add(new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                });
            }
            foreach (var pair in pairs)
            {
                lookups.Add(new LookupItem
                {
                    Id = pair.Value,
                    Name = pair.Key
                });
            }

            return lookups;
        }

        /// <summary>
        /// Offers 1 for enabled and 0 for disabled, preceded by -1 only when more than one server
        /// id is passed.
        /// </summary>
        private static List<LookupItem> GetScheduleEnableLookupItems(int[] serverIds)
        {
            var lookups = new List<LookupItem>();
            if (serverIds != null && serverIds.Length > 1)
            {
                // Add '(leave property as is)' only when multiple records selected
                lookups.Add(new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                });
            }
            lookups.AddRange(new[]
            {
                new LookupItem
                {
                    Id = 1,
                    Name = "Enabled Scheduled Updates"
                },
                new LookupItem
                {
                    Id = 0,
                    Name = "Disabled Scheduled Updates"
                }
            });

            return lookups;
        }

        /// <summary>
        /// Lists only the schedule groups of type RunCommand as choices, using
        /// ScheduleGroupId.Value as the Id and GroupName as the Name. The -1 entry is added only
        /// for a multi-server selection.
        /// </summary>
        [WebMethod]
        public List<LookupItem> GetSchedulesLookupItems(int[] serverIds)
        {
            var lookups = new List<LookupItem>();

            if (serverIds != null && serverIds.Length > 1)
            {
                // Add '(leave property as is)' only when multiple records selected
                lookups.Add(new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                });
            }

            var scheduleGroupViewList = ClientExecutorHolder.Holder.Client.GetScheduleGroupViewList(global::Common.Enums.EScheduleGroupType.RunCommand);

            foreach (var item in scheduleGroupViewList)
            {
                lookups.Add(new LookupItem
                {
                    Id = item.ScheduleGroupId.Value,
                    Name = item.GroupName
                });
            }

            return lookups;
        }

        /// <summary>
        /// Returns the update types supported by the selection. With no server ids, it takes them
        /// from one product. With server ids, it merges them across the products of those servers.
        /// On both paths, CustomUpdate is dropped when the Xdm module is not enabled, and Storage
        /// is dropped when the EnableNewStorageFramework switch is off. A final pass emits only the
        /// nine known type names, in a fixed order and without duplicates.
        /// </summary>
        private static List<string> GetServersUpdateTypes(int? productId, int[] serverIds)
        {
            string[] serversChecks = null;

            // The feature switch is read once, so both paths below filter against the same value.
            var storageFF = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableNewStorageFramework");

            if (serverIds == null)
            {
                // When productId is null, the first product returned by GetBackupProductList is
                // used; in either case only ids[0] is queried.
                var ids = productId.HasValue ? new[] { productId.Value } : new[] { ClientExecutorHolder.Holder.Client.GetBackupProductList()[0].ProductId };
                serversChecks = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(ids[0]);
                var serverUpdateTypes=serversChecks.ToList();

                // List.Remove takes out only the first occurrence; the final ordered pass below
                // also ignores duplicates.
                if (!ModuleLicenseUtil.XdmModuleEnabled && serverUpdateTypes.Contains("CustomUpdate")){
                    {
                        serverUpdateTypes.Remove("CustomUpdate");
                    }
                }              

                if(!storageFF && serverUpdateTypes.Contains("Storage") )
                {
                    serverUpdateTypes.Remove("Storage");
                }
                serversChecks = serverUpdateTypes.ToArray();
            }
            else
            {
                var products = ClientExecutorHolder.Holder.Client.GetBackupProductsByServerIds(serverIds);
                // The 6 is only the starting capacity; the list grows as further types are added.
                var innerServersChecks = new List<string>(6);
                foreach (var backupProduct in products)
                {

                    foreach (var stringSlot in ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(backupProduct.ProductId))
                    {
                        // A disabled CustomUpdate or Storage is never added, because only the
                        // final else branch adds to the list, so these two names stay out of the
                        // merged set.
                        if (stringSlot == "CustomUpdate" && !ModuleLicenseUtil.XdmModuleEnabled)
                        {
                            if(innerServersChecks.Contains(stringSlot))
                                innerServersChecks.Remove(stringSlot);
                        }
                        else if(stringSlot == "Storage" && !storageFF) 
                        {
                            if (innerServersChecks.Contains("Storage"))
                                innerServersChecks.Remove("Storage");
                        }
                        else if(!innerServersChecks.Contains(stringSlot))
                            innerServersChecks.Add(stringSlot);
                    }

                    // Once every update type that the result below keeps has been collected,
                    // there is nothing more to gain from querying further products.
                    if (new[] { "BackupActivity", "InProgressJobs", "MediaActivity", "MediaInventory", "Storage", "DisasterRecovery", "SystemEvents", "PolicyUpdate", "CustomUpdate" }.All(innerServersChecks.Contains))
                    {
                        // Stops querying products once all nine names have been collected.
                        break;
                    }
                }
                serversChecks = innerServersChecks.ToArray();
            }
            // Rebuilds the result in a fixed order: BackupActivity, InProgressJobs, MediaActivity,
            // MediaInventory, Storage, DisasterRecovery, SystemEvents, PolicyUpdate, then
            // CustomUpdate. Any other name returned by the client is dropped here.
            var serversChecksList = new List<string>();

            if (serversChecks.Contains("BackupActivity"))
            {
                serversChecksList.Add("BackupActivity");
            }
            if (serversChecks.Contains("InProgressJobs"))
            {
                serversChecksList.Add("InProgressJobs");
            }
            if (serversChecks.Contains("MediaActivity"))
            {
                serversChecksList.Add("MediaActivity");
            }
            if (serversChecks.Contains("MediaInventory"))
            {
                serversChecksList.Add("MediaInventory");
            }
            if (serversChecks.Contains("Storage"))
            {
                serversChecksList.Add("Storage");
            }
            if (serversChecks.Contains("DisasterRecovery"))
            {
                serversChecksList.Add("DisasterRecovery");
            }
            if (serversChecks.Contains("SystemEvents"))
            {
                serversChecksList.Add("SystemEvents");
            }
            if (serversChecks.Contains("PolicyUpdate"))
            {
                serversChecksList.Add("PolicyUpdate");
            }
            // CustomUpdate is checked against the module license once more at this point, so it
            // can appear only when the module is enabled, whichever path filled serversChecks.
            if (ModuleLicenseUtil.XdmModuleEnabled)
            {
                if (serversChecks.Contains("CustomUpdate"))
                {
                    serversChecksList.Add("CustomUpdate");
                }
            }

            return serversChecksList;
        }

        /// <summary>
        /// This method is to set the remedite url template which 
        /// we need to set on the grids as hyperlinks.
        /// </summary>
        /// <param name="productId">Product Id</param>
        /// <param name="serverIds">server Ids</param>
        /// <returns></returns>
        private static string GetRemediateUrlTemplate(int? productId, int[] serverIds)
        {
            // More than one server gives an empty template. Exactly one server uses that server's
            // own trimmed template if it is non-blank; otherwise the server's ProductId replaces
            // the productId argument for the default lookup below. An empty array, or a server
            // that is not found, leaves productId as it was passed.
            if (serverIds != null)
            {
                if (serverIds.Length > 1)
                {
                    return string.Empty;
                }
                else if (serverIds.Length == 1)
                {
                    // With the product ID retrieved from the server ID, make the product ID be that product 
                    // and it'll be handled within the if block below.
                    var server = ClientExecutorHolder.Holder.Client.GetServerById(serverIds[0]);
                    if (server != null)
                    {
                        productId = server.ProductId;
                        // If the template is null, the lifted comparison is false, and a
                        // whitespace-only template trims to length 0, so both cases fall through
                        // to the product default.
                        if (server.RemediateUrlTemplate?.Trim().Length > 0)
                        {
                            return server.RemediateUrlTemplate.Trim();
                        }
                    }
                }
            }

            if (productId.HasValue)
            {
                // Now match and return the default template, if it exists.
                var product = ClientExecutorHolder.Holder.Client.GetBackupProductById(productId.Value);
                // Five product names have a built-in default template, and each template contains
                // placeholder segments in braces or angle brackets that are returned unchanged.
                // Any other product name, or no productId at all, gives an empty string.
                switch (product.ProductName)
                {
                    case "ElbeTo":
                        return "https://insync.talrono.com/admin/app/#/user/users";
                    case "PhoenixREST":
                        return "https://phoenix.talrono.com/admin/#op=dashboard-view/siteid={Site Id}";
                    case "AwsNative":
                        return "https://<BOC:Job Group>.console.aws.amazon.com/backup/home?region=<BOC:Job Group>#/resources";
                    case "AzureREST":
                        return "https://portal.azure.com/#view/HubsExtension/BrowseAll/resourceType/microsoft.resources/resources";
                    case "AcronisCyberCloud":
                        return "https://us-cloud.acronis.com/mc/app;group_id={Tenant UUID}/clients";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A fixed list of three choices that always includes -1: 1 runs in-progress jobs and 0
        /// does not.
        /// </summary>
        private static List<LookupItem> GetRunInProgressJobsLookupItems()
        {
            return new List<LookupItem>
            {
                new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                },
                new LookupItem
                {
                    Id = 1,
                    Name = "Run In Progress Jobs"
                },
                new LookupItem
                {
                    Id = 0,
                    Name = "Do not run In Progress Jobs"
                }
            };
        }
        /// <summary>
        /// Always contains "Unassigned" with Id 0, followed by every group from GetServerGroupList
        /// with its ID and Name; -1 comes first only for a multi-server selection.
        /// </summary>
        private static List<LookupItem> GetServerGroupLookupItems(int[] serverIds)
        {
            var lookups = new List<LookupItem>();
            if (serverIds != null && serverIds.Length > 1)
            {
                // Add '(leave property as is)' only when multiple records selected
                lookups.Add(new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                });
            }

            // Add 'Unassigned' option
            lookups.Add(new LookupItem()
            {
                Id = 0,
                Name = "Unassigned"
            });

            foreach (var serverGroup in ClientExecutorHolder.Holder.Client.GetServerGroupList())
            {
                lookups.Add(new LookupItem
                {
                    Id = serverGroup.ID,
                    Name = serverGroup.Name
                });
            }

            return lookups;
        }
        /// <summary>
        /// Always starts with -1 (leave as is) and -2 (use global default), then lists the sizes 1
        /// to 12 and after them the multiples 24, 36, 48, 60 and 72, so there are 19 entries in
        /// total.
        /// </summary>
        private static List<LookupItem> GetChunkSizeLookupItems()
        {
            var lookups = new List<LookupItem>();

            // Add '(leave property as is)' option
            lookups.Add(new LookupItem()
            {
                Id = -1,
                Name = "(leave property as is)"
            });

            // Add '(use global default)' option
            lookups.Add(new LookupItem()
            {
                Id = -2,
                Name = "(use global default)"
            });

            for (var i = 1; i <= 12; i++)
            {
                lookups.Add(new LookupItem()
                {
                    Id = i,
                    Name = i.ToString()
                });
            }
            // i runs from 2 to 6, giving the Ids 24 up to 72, and each Name is the same number as
            // text.
            for (var i = 2; i <= 6; i++)
            {
                lookups.Add(new LookupItem()
                {
                    Id = i * 12,
                    Name = (i * 12).ToString()
                });
            }

            return lookups;
        }
        /// <summary>
        /// Built the same way as the priority list, but from EDebugLevel: Key becomes the Name and
        /// Value becomes the Id, with -1 prepended only when more than one server is selected.
        /// </summary>
        private static List<LookupItem> GetDebugLevelLookupItems(int[] serverIds)
        {
            IEnumerable<KeyValuePair<string, int>> pairs = UtilsWebUI.GetPairFromEnum(typeof(TormeVan.CommonUI.EDebugLevel));

            var lookups = new List<LookupItem>();
            if (serverIds != null && serverIds.Length > 1)
            {
                // Add '(leave property as is)' only when multiple records selected
                lookups.Add(new LookupItem
                {
                    Id = -1,
                    Name = "(leave property as is)"
                });
            }
            foreach (var item in pairs)
            {
                lookups.Add(new LookupItem
                {
                    Id = item.Value,
                    Name = item.Key
                });
            }

            return lookups;
        }
        /// <summary>
        /// Chooses which products to list DUS entries for. A null productId means the first product
        /// from GetBackupProductList. A productId of 0 means the products of the given servers. Any
        /// other value means that product alone.
        /// </summary>
        [WebMethod]
        public List<LookupItem> GetDusLookupItems(int? productId, int[] serverIds)
        {
            int[] productIds;

            if (!productId.HasValue)
            {
                productIds = new[] { ClientExecutorHolder.Holder.Client.GetBackupProductList()[0].ProductId };
            }
            else
            {
                productIds = (productId.HasValue && productId != 0)
                        ? new[] { productId.Value } : ClientExecutorHolder.Holder.Client.GetBackupProductsByServerIds(serverIds).Select(bp => bp.ProductId).ToArray();
            }

            var dus = ClientExecutorHolder.Holder.Client.GetDUSListForProducts(productIds);

            // Only set the first option to null when (a) more than one DUS is listed and (b) more than one server id is passed and (c) there's more than one DUS in those server ids
            var lookups = new List<LookupItem>();
            // The -1 entry requires several DUS entries, several servers, and servers that
            // actually differ in their DUS. For example, servers {1,2} both on DUS 5 give no -1
            // entry, while DUS 5 and 6 do.
            if (dus.Length > 1 && serverIds != null && serverIds.Length > 1)
            {
                var serverDusIds = new List<int>();
                foreach (var serverId in serverIds)
                {
                    // This makes one client call per server id; the result goes into the distinct
                    // count below.
                    var itemDusId = ClientExecutorHolder.Holder.Client.GetDUSByServerId(serverId).Id;
                    serverDusIds.Add(itemDusId);
                }
                if (serverDusIds.Distinct().Count() > 1)
                    lookups.Add(new LookupItem
                    {
                        Id = -1,
                        Name = "(leave property as is)"
                    });
            }
            foreach (var item in dus)
            {
                // DUS names are trimmed before display, and the Ids are passed through unchanged.
                lookups.Add(new LookupItem
                {
                    Id = item.Id,
                    Name = item.DUSName.Trim()
                });
            }

            return lookups;
        }

        /// <summary>
        /// Always starts with -1 (leave as is) and then lists the values 1 through 8.
        /// </summary>
        private static List<LookupItem> GetDaysBackLookupItems()
        {
            var lookups = new List<LookupItem>();
            lookups.Add(new LookupItem { Id = -1, Name = "(leave property as is)" });
            for (var i = 1; i <= 8; i++)
                lookups.Add(new LookupItem { Id = i, Name = i.ToString() });

            return lookups;
        }

        /// <summary>
        /// Only the result code is returned, so any changes the save makes through the ref
        /// argument, such as a newly assigned id, are not passed back to the caller.
        /// </summary>
        [WebMethod]
        public EDBResult SaveScheduleGroup(ScheduleGroup schedule)
        {
            return ClientExecutorHolder.Holder.Client.SaveScheduleGroup(ref schedule);
        }

        [WebMethod]
        [RequestObject]
        //Same as above, but returns the modified source object. Needed for insert operations with SQLite, because we need the inserted PK
        public KeyValuePair<int?, EDBResult> InsertUpdateScheduleGroup(ScheduleGroup schedule)
        {
            // After the save, the local schedule may carry the key assigned during the insert, and
            // that key is returned alongside the result code.
            var ret = ClientExecutorHolder.Holder.Client.SaveScheduleGroup(ref schedule);
            return new KeyValuePair<int?, EDBResult>(schedule.ScheduleGroupId, ret);
        }

        [WebMethod]
        public ScheduleGroup GetScheduleGroupById(int groupId)
        {
            // Returns the stored group unchanged; GetScheduleGroup below returns the reshaped
            // version of it.
            return ClientExecutorHolder.Holder.Client.GetScheduleGroupById(groupId);
        }

        /// <summary>
        /// Returning a dto so the client can deserialize without adding properties for the server proxy
        /// Using a method with Response suffix so it's easier to find within the project
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        [WebMethod]
        public ScheduleGroupResponse GetScheduleGroup(int groupId)
        {
            // Maps a stored group into the client's shape, and a null group maps to null.
            // StartMinute holds minutes since midnight and is split into hour and minute, so 570
            // becomes StartHour 9 and StartMinute 30. The bitmask fields go through FlagPositions
            // with an offset argument of -1 for the hours and 0 for the week-day masks.
            ScheduleGroupResponse Mapper(ScheduleGroup sg) => sg == null ? null : new ScheduleGroupResponse()
            {
                Name = sg.GroupName,
                DayOfMonth = sg.DayOfMonth,
                Frequency = sg.Frequency,
                Interval = sg.Interval,
                IsEnabled = sg.IsEnabled,
                ScheduleType = sg.ScheduleType,
                StartDateTime = sg.StartDateTime,
                StartHour = sg.StartMinute / 60,
                StartMinute = sg.StartMinute % 60,
                TimezoneId = sg.TimezoneId,
                WeekDayWeekOfMonth = sg.WeekDayWeekOfMonth,

                Hourly = FlagPositions<EScheduleGroupHours>((int)sg.Hourly, -1),
                WeekDayOfMonth = FlagPositions<EScheduleGroupWeekDays>((int)sg.WeekDayOfMonth, 0),
                Weekly = FlagPositions<EScheduleGroupWeekDays>((int)sg.Weekly, 0)
            };

            return Mapper(ClientExecutorHolder.Holder.Client.GetScheduleGroupById(groupId));
        }

        [WebMethod]
        public EDBResult DeleteScheduleGroup(int groupId)
        {
            // Passes the delete through and returns the client's result code without any checks of
            // its own.
            return ClientExecutorHolder.Holder.Client.DeleteScheduleGroup(groupId);
        }

        // This does not merely return the emailing schedule.  It:
        // (a) consolidates N entries in EmailedObject into a single EmailingSchedule with N mapping objects
        // (b) performs inference about how to map the emailingschedule to the savedreport.
        //     It finds default savedreports based on the ReportDerivedTypeGUID
        // (c) It reformats types for client consumption
        //
        // It all makes for an unseemly RPC payload but something needs to do the transformation from OBLADEX format to Server Page format

        [WebMethod]
        public EmailingScheduleResponse GetEmailingSchedule(int commandObjectId, Guid? derivedReportGuid = null)
        {
            // With no detail rows, this throws. With derivedReportGuid set, it picks the first row
            // with a matching ReportDerivedTypeGuid, or throws if there is none. Without
            // derivedReportGuid, it uses the first row.
            var allInitialResults = ClientExecutorHolder.Holder.Client.GetEmailingScheduleDetails(commandObjectId);
            if (allInitialResults == null || allInitialResults.Count() == 0)
                throw new Exception($"E-mail schedule {commandObjectId} not found");

            EmailingSchedule result = null;
            if (derivedReportGuid != null)
            {
                result = allInitialResults.Where(x => x.ReportDerivedTypeGuid.Equals(derivedReportGuid)).FirstOrDefault();
                if (result == null)
                    throw new Exception($"E-mail schedule {commandObjectId} not mapped for devired report {derivedReportGuid}");
            }
            else
                result = allInitialResults[0];

            // Copies the chosen row field by field. The id arrays become lists, and a null
            // ExportProviderEnabled becomes 0.
            var response = new EmailingScheduleResponse
            {
                CommandObjectId = result.CommandObjectId,
                EmailedObjectCommandobjectId = result.EmailedObjectCommandobjectId,
                CommandObjecttypeId = result.CommandObjecttypeId,
                EmailBlocIds = result.EmailBlocIds.ToList(),
                EmailedObjectCommandobjectIds = result.EmailedObjectCommandobjectIds.ToList(),
                EmailingScheduleName = result.EmailingScheduleName,
                AbsoluteURI = result.AbsoluteURI,
                Emails = result.Emails,
                EmailsSubject = result.EmailsSubject,
                IncludeEmailBlocNameInSubject = result.IncludeEmailBlocNameInSubject,
                EmailsMessage = result.EmailsMessage,
                PersonalizationSid = result.PersonalizationSid,
                UserName = result.UserName,
                FileTypes = result.FileTypes,
                EmailEnabled = result.EmailEnabled,
                ExportEnabled = result.ExportEnabled,
                ExportProviderEnabled = result.ExportProviderEnabled ?? 0,
                UNCPath = result.UNCPath,
                SaveOption = result.SaveOption,
                IncludeCriteria = result.IncludeCriteria,
                IncludeReportDescription = result.IncludeReportDescription,
                IncludeReportURL = result.IncludeReportURL,
                ObladexCacheEnabled = result.ObladexCacheEnabled,
                AltaVexExportEnable = result.AltaVexExportEnable,
                AltaVexCSV = result.AltaVexCSV,
                AltaVexHtm = result.AltaVexHtm,
                ZipFilesWhenSizeOverMB = result.ZipFilesWhenSizeOverMB,
                ScheduleId = result.ScheduleId,
                AltaVexSavedReportId = result.AltaVexSavedreportId,
                ReportDerivedTypeGuid = result.ReportDerivedTypeGuid,
                SendEmptyReport = result.SendEmptyReport,
                CombineHtmFiles = result.CombineHtmFiles
            };

            // When no guid was requested, the selected row's own guid is used for the default
            // saved-report lookup.
            if (derivedReportGuid == null)
                derivedReportGuid = result.ReportDerivedTypeGuid;

            var savedReport = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(derivedReportGuid.Value);

            // ReportDerivedTypeDetails and ScheduleDetails are filled only when a default saved
            // report exists; otherwise both stay unset in the response.
            if (savedReport != null)
            {
                response.ReportDerivedTypeDetails = new EmailingScheduleResponse.SavedReportResponse
                {
                    SavedReportId = savedReport.savedreport_id,
                    CommandObjectId = savedReport.commandobject_id,
                    ReportDerivedTypeId = savedReport.reportderivedtype_id,
                    ReportDerivedTypeGuid = savedReport.reportderivedtype_guid,
                    SavedReportName = savedReport.savedreport_name,
                    DateReportCreated = savedReport.datereportcreated,
                    DateReportUpdated = savedReport.datereportupdated,
                    SavedReportGuid = savedReport.savedreport_guid,
                    IsPrivateDefault = savedReport.isPrivateDefault,
                    IsGlobalDefault = savedReport.isGlobalDefault,
                    IsHidden = savedReport.isHidden,
                    AssociatedAlerts = savedReport.associatedAlerts,
                    AccessSettings = savedReport.AccessSettings,
                    IsTemplate = savedReport.isTemplate,
                    SavedReportDescription = savedReport.savedreport_description,
                    IsAutosavedReport = savedReport.isAutosavedReport,
                    ReportQualifierTypeId = savedReport.reportqualifiertype_id
                };
                // The schedule is built through GetScheduleGroup, so it arrives already reshaped,
                // with the hour and minute split and the flags converted.
                response.ScheduleDetails = GetScheduleGroup(result.ScheduleId);
            }

            return response;
        }

        [WebMethod]
        [RequestObject]
        public EDBResult TestScheduleExport(TestScheduleReportRequest request)
        {
            // A null request throws InvalidOperationException. When IsDefaultUncPath is set, the
            // path is replaced with "Default" before the test.
            if (request == null)
                throw new InvalidOperationException("Invalid request");
            if(request.IsDefaultUncPath) 
            {
                request.UncPath = "Default";
            }
            var result = ClientExecutorHolder.Holder.Client.TestExport(request.UncPath, string.Empty, string.Empty, string.Empty);

            // The export test reports failure as text, so any result containing "ERROR" becomes an
            // exception whose message has the "ERROR: " prefix removed; any other result counts as
            // OK.
            if (result.Contains("ERROR"))
                throw new Exception(result.Replace("ERROR: ", ""));
            return EDBResult.OK;

        }

        /// <summary>
        /// Unlike TestScheduleExport, this never throws for a failed test. It returns the client's
        /// text as is, or a message that starts with "Error while trying to export: " if the call
        /// itself throws, so callers must inspect the returned string.
        /// </summary>
        [WebMethod]
        public string TestExport(string path)
        {
            var errorMessage = "";
            try
            {
                errorMessage = ClientExecutorHolder.Holder.Client.TestExport(path,string.Empty,string.Empty,string.Empty);
            }
            catch (Exception e)
            {
                errorMessage = "Error while trying to export: " + e.Message;
            }
            return errorMessage;
        }
    }
}
