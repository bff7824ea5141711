/*
 * Builds the UI XML metadata returned to a caller, stores dashboard customization settings,
 * exposes the configured date format, and records which reports restricted users may not open.
 * GetUIXMLMetadata picks a stored metadata document from the caller's role scopes and loads it. It
 * then runs ApplyDashboardCustomizationSettings, which validates the document and merges saved
 * dashboard customizations into it. After that it expands the authorized view names through
 * composite views and uses FilterNodes and RemoveEmptySpaces to strip views, actions and spaces
 * the caller is not allowed to see. The only shared state is the lazily filled static date-format
 * field behind VpConnectDateFormat.
 */
namespace BLL
{
    using AppServer.FaultContracts;
    using AppServer.Security;
    using Selrifen.Reporting;
    using DAL;
    using Entities;
    using Entities.Reports;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Xml;

    public class UIMetadataBLL
    {
        /// <summary>
        /// Backing field for VpConnectDateFormat; while it is null or empty, the next read reloads
        /// the value from configuration.
        /// </summary>
        private static string _vpConnectDateFormat;

        #region public methods

        /// <summary>
        /// Applies dashboard customization settings (for metadata) for each user and group
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="dmlist"></param>
        /// <param name="securityContext"></param>
        /// <param name="applyToMe"></param>
        /// <param name="groups"></param>
        /// <param name="resetUserSettings"></param>
        /// <param name="overwriteAllPersonalSettings"></param>
        public static void SetDashboardCustomizationSettings(DashboardCustomization settings, List<DashboardMetadata> dmlist, System.Security.Principal.WindowsIdentity securityContext, bool applyToMe, List<string> groups, bool resetUserSettings, bool overwriteAllPersonalSettings)
        {
            // The logical SID takes precedence, and the Windows identity is used only when no
            // logical SID exists; both may yield null.
            string userSid = Common.Security.CallerIdentity.GetLogicalUserSid();
            if (userSid == null)
            {
                userSid = securityContext?.User?.Value;
            }
            string currentUserSid = userSid;
            
            // With no usable SID, both per-user operations are turned off, but group-level
            // settings below are still written.
            if (applyToMe | overwriteAllPersonalSettings)
            {
                if (string.IsNullOrWhiteSpace(currentUserSid))
                {
                    Common.Log.Warn("SetDashboardCustomizationSettings: no logical SID and no Windows identity; skipping applyToMe and overwriteAllPersonalSettings.");
                    applyToMe = false;
                    overwriteAllPersonalSettings = false;
                }
            }

            if (applyToMe)
                DashboardCustomizationDAL.Instance.SetDashboardCustomizationSettings(settings, dmlist, currentUserSid, string.Empty);

            // Each group gets the settings stored under an empty SID. With resetUserSettings,
            // every member's personal customization of this dashboard is then deleted, so members
            // fall back to the group version.
            if ((groups != null) && (groups.Count > 0))
            {
                foreach(string groupName in groups)
                {
                    DashboardCustomizationDAL.Instance.SetDashboardCustomizationSettings(settings, dmlist, string.Empty, groupName);

                    if (resetUserSettings)
                    {
                        AppServer.Security.Group group = SecurityManager.Instance.GetGroupByName(groupName);
                        foreach (string sid in group.GetUsersSidsList())
                            DashboardCustomizationDAL.Instance.DeleteUserDashboardsCustomization(sid, settings.DashboardName);
                    }
                }
            }

            // Copies the settings as personal settings for every SID in every group, skipping
            // empty SIDs and the caller. A user who belongs to several groups is written once per
            // membership.
            if (overwriteAllPersonalSettings)
            {
                List<AppServer.Security.Group> groupList = SecurityManager.Instance.GetAllGroups();
                foreach(AppServer.Security.Group g in groupList)
                {
                    foreach(string sid in g.GetUsersSidsList())
                        if(!string.IsNullOrEmpty(sid) && sid != currentUserSid)
                        DashboardCustomizationDAL.Instance.SetDashboardCustomizationSettings(settings, dmlist, sid, string.Empty);
                }
            }       
        }

        public static string GetUIXMLMetadata(Operation metadataOperation, ReportSecurityContext securityContext)
        {
            // FullMetadata is the default, so a non-empty scope list that names none of the
            // checked roles also receives the full document.
            string metadataName = "FullMetadata";

            if ((metadataOperation == null) ||
                //Always give all metadata to admins
                (metadataOperation.Scopes.Count() == 0) ||
                //If Operator OR User
                metadataOperation.Scopes.Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "Operator") ||
                metadataOperation.Scopes.Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "User"))
            {
                metadataName = "FullMetadata";
            }
            else if (metadataOperation.Scopes
                .Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "Restricted User"))
            {
                metadataName = "RestrictedFullMetadata";
            }

            // A missing metadata record raises an exception built from the resource message and
            // the requested name.
            UIMetadata metadata = UIMetadataDAL.Instance.GetUIMetadataByName(metadataName);

            if(metadata == null) {
                throw new Exception(string.Format(Resources.ErrorMessage_UIMetadataIsNotFound, metadataName));
            }

            XmlDocument metadataDoc = new XmlDocument();
            metadataDoc.LoadXml(metadata.Data);

            // Customization runs before any filtering. View elements it inserts into the document
            // are therefore also checked against the authorized view names.
            ApplyDashboardCustomizationSettings(metadataOperation, metadataDoc, securityContext);

            if (metadataOperation != null)
            {
                if (metadataOperation.Scopes.Count > 0)
                {
                    // Authorized views come from scopes of class View with attribute Name.
                    List<string> viewNames = metadataOperation.Scopes
                        .Where(scope => scope.ObjectClassName == "View" && scope.AttributeName == "Name")
                        .Select(scope => scope.AttributeValue)
                        .ToList();

                    // Get additional views needed for view composition
                    XmlNodeList viewsList = metadataDoc.SelectNodes("*//View");
                    // The loop reads Count on every pass, so names appended by
                    // AddCompositeViewChildViews are expanded in turn. For example, the list [A],
                    // where A holds View B and B holds ViewRef C, grows to [A, B] and then to [A,
                    // B, C].
                    for(int i = 0; i < viewNames.Count; i++) {
                        AddCompositeViewChildViews(viewNames[i], viewNames, metadataDoc);
                    }

                    // Get rid of the views that aren't authorized
                    FilterNodes(viewsList, "Name", viewNames);

                    // For each action that has a ViewName parameter defined, remove it entirely and remove any empty spaces, since
                    // Views are subordinated to the Actions and can be seen even if the view itself is not authorized in the Operation
                    XmlNodeList actionViewList = metadataDoc.SelectNodes("*//Action[@ViewName]");
                    // Actions that open a view are removed when that view is not authorized, even
                    // if the action itself is authorized.
                    FilterNodes(actionViewList, "ViewName", viewNames);
                    // Selects every Actions element under a Space so that RemoveEmptySpaces can
                    // drop Spaces whose actions were all filtered out.
                    RemoveEmptySpaces(metadataDoc.SelectNodes("*/Spaces/Space/Actions"));
                }

                // Get Rid of the tasks that aren't authorized
                string actionSelectors = @"*//Action";
                XmlNodeList actions = metadataDoc.SelectNodes(actionSelectors);
                // Action filtering by authorized task names runs whenever an operation is
                // supplied, including for administrators with no scopes.
                var taskNameList = metadataOperation.User.AuthorizedTasks.Select(task => task.TaskName);
                FilterNodes(actions, "Name", taskNameList);
            }

            return metadataDoc.InnerXml; 

        }

        /// <summary>
        /// Looks up the first View with the given name anywhere in the document and appends the
        /// names of its direct child Views/View elements (Name) and Views/ViewRef elements
        /// (ViewName) that are not yet listed. An unknown name leaves the list unchanged.
        /// </summary>
        private static void AddCompositeViewChildViews(string viewName, List<string> viewNames, XmlDocument metadata)
        {
            XmlNode view = metadata.SelectSingleNode(string.Format("*//View[@Name='{0}']", viewName));
            if(view != null) {

                XmlNodeList newViews = view.SelectNodes("Views/View");

                foreach(XmlNode newView in newViews) {
                    if(!viewNames.Contains(newView.Attributes["Name"].Value)) {
                        viewNames.Add(newView.Attributes["Name"].Value);
                    }
                }

                XmlNodeList newViewRefs = view.SelectNodes("Views/ViewRef");
                foreach(XmlNode newViewRef in newViewRefs) {
                    if(!viewNames.Contains(newViewRef.Attributes["ViewName"].Value)) {
                        viewNames.Add(newViewRef.Attributes["ViewName"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the node list is null or empty, or when there are no allowed strings.
        /// A node that lacks the filter attribute passes the first check and is judged only by its
        /// FeatureSwitch.
        /// </summary>
        private static void FilterNodes(XmlNodeList nodesToFilter, string filterByAttributeName, IEnumerable<string> filterStrings)
        {
            if ((nodesToFilter != null) && (nodesToFilter.Count > 0) && (filterStrings.Count() != 0))
            {
                for (int i = 0; i < nodesToFilter.Count; i++)
                {
                    XmlNode node = nodesToFilter[i];
                    
                    if (node.Attributes[filterByAttributeName] != null)
                    {
                        string filterValue = node.Attributes[filterByAttributeName].Value;
                        if (!filterStrings.Contains(filterValue))
                        {
                            // Removing the node sets its ParentNode to null, which is what the
                            // ParentNode check in the FeatureSwitch branch relies on to avoid a
                            // second removal.
                            node.ParentNode.RemoveChild(node);
                        }
                    }
                    
                    // The FeatureSwitch value names a configuration parameter that is read as a
                    // boolean.
                    if(node.Attributes["FeatureSwitch"] != null)
                    {
                        string filterValueFeature = node.Attributes["FeatureSwitch"].Value;
                        string enabled = ConfigParamBLL.GetConfigParam(filterValueFeature, false);
                        bool enableFeature = true;
                        // bool.TryParse writes false when parsing fails, so the node stays only
                        // when the parameter parses to true.
                        bool.TryParse(enabled, out enableFeature);
                        if (!enableFeature && (node.ParentNode != null))
                        {
                            node.ParentNode.RemoveChild(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each entry is an Actions element. One with no children has its parent Space removed from
        /// that Space's own parent.
        /// </summary>
        private static void RemoveEmptySpaces(XmlNodeList spaces)
        {
            if (spaces.Count > 0)
            {
                for (int i = 0; i < spaces.Count; i++)
                {
                    if (!spaces[i].HasChildNodes)
                    {
                        spaces[i].ParentNode.ParentNode.RemoveChild(spaces[i].ParentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the requester's SID and role, then merges their saved customizations into the
        /// CustomizableDashboardControl views.
        /// </summary>
        private static void ApplyDashboardCustomizationSettings(Operation metadataOperation, XmlDocument fullMetadata, ReportSecurityContext securityContext)
        {
            // For users to view their own records, the client may not supply their SID, as it doesn't know it
            string sid = null;
            // A null or system security context leaves the SID null, so customizations are fetched
            // without a user SID.
            if (securityContext != null && !securityContext.IsSystem)
            {
                sid = securityContext.UserSid;
            }

            // Validate if metadata has to be customized
            ValidateDashboardCustomizationMetadata(fullMetadata);

            // Get requester user role
            string requesterUserRole = string.Empty;
            // Role precedence is Administrator (no operation or no scopes), then Operator,
            // Standard User and Restricted User. If none matches, an empty role is passed.
            if ((metadataOperation == null) || (metadataOperation.Scopes.Count() == 0))
                requesterUserRole = "Administrator";
            else if (metadataOperation.Scopes.Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "Operator"))
                requesterUserRole = "Operator";
            else if (metadataOperation.Scopes.Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "User"))
                requesterUserRole = "Standard User";
            else if (metadataOperation.Scopes.Exists(item => item.ObjectClassName == "Role" && item.AttributeName == "Name" && item.AttributeValue == "Restricted User"))
                requesterUserRole = "Restricted User";

            // Get customization settings
            List<DashboardCustomization> customizations = DashboardCustomizationBLL.GetAllDashboardsCustomization(sid, requesterUserRole);

            if ((customizations != null) && (customizations.Count > 0))
            {
                foreach (DashboardCustomization dash in customizations)
                {
                    //Customizations are applied only to the HealthCheckDashboardView and SLADashboardView dashboards;
                    //other dashboards keep their default configuration.
                    if (!isNewboard(dash))
                    {
                        if (!string.IsNullOrEmpty(dash.DashboardName))
                        {
                            // Only a View with this name and the CustomizableDashboardControl
                            // control is changed; a customization with no matching view is
                            // skipped.
                            XmlNode board = fullMetadata.SelectSingleNode(string.Format("//View[@Name='{0}' and @Control='CustomizableDashboardControl']", dash.DashboardName));
                            if (board != null)
                            {
                                // Creates an empty Views child when it is missing, so
                                // ChangeDashboardMetadata always receives a container element.
                                if (board["Views"] == null)
                                    board.AppendChild(board.OwnerDocument.CreateElement("Views"));

                                DashboardMetadataBLL.ChangeDashboardMetadata(dash.DashboardSettingsId, fullMetadata, board["Views"], sid);
                            }
                        }
                    }
                }
            }
        }

        private static bool isNewboard(DashboardCustomization dash)
        {
            string[] dashViews = new string[] { "HealthCheckDashboardView", "SLADashboardView" };
            bool newBoard = !dashViews.Contains(dash.DashboardName);
            return newBoard;
        }

        /// <summary>
        /// Validates if there are Customized dashboards and settings need creation in Metadata
        /// </summary>  
        /// <param name="fullMetadata"> configured parameters in Metadata</param>  
        private static void ValidateDashboardCustomizationMetadata(XmlDocument fullMetadata)
        {
            // If somebody manually modify the FullMetadata
            XmlNode dashboardNeedsUpsert = fullMetadata.SelectSingleNode("//View[@Control='CustomizableDashboardControl'][Views/View]");

            if (dashboardNeedsUpsert != null)
                throw new FaultException<InvalidUIXMLMetadataFault>(
                    new InvalidUIXMLMetadataFault(
                            Resources.ErrorMessage_UIMetadata_CustomizationInvalid,
                            dashboardNeedsUpsert.OuterXml), "Invalid UIXMLMetadata");
        }

        /// <summary>
        /// Gets or sets the configured date format, read from the configuration on first use.
        /// </summary>
        public static string VpConnectDateFormat
        {
            // Loaded on first read. Setting null or an empty string makes the next read reload the
            // value from configuration.
            get
            {
                if (string.IsNullOrEmpty(_vpConnectDateFormat))
                    _vpConnectDateFormat = GetVpConnectDateFormatSetting();
                return _vpConnectDateFormat;
            }
            set
            {
                _vpConnectDateFormat = value;
            }
        }

        /// <summary>
        /// Reads the date format setting, "ISO" when none is configured.
        /// </summary>
        public static string GetVpConnectDateFormatSetting()
        {
            string dateFormat = ConfigParamBLL.GetConfigParam("VpConnectDateFormat", false);
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = "ISO";
            }
            // Upper-casing lets a configured value such as "iso" match the "ISO" key used by the
            // pattern lookups below.
            dateFormat = dateFormat.ToUpperInvariant();
            return dateFormat;
        }

        public static string GetGeneralDateTimePatternLongTime()
        {
            // Both pattern getters index the shared format table by the current
            // VpConnectDateFormat value.
            return SharedCommon.Constants.FormatingConstants.DateTimeFormats[VpConnectDateFormat].GeneralDateTimePatternLongTime;
        }

        public static string GetShortDatePattern()
        {
            return SharedCommon.Constants.FormatingConstants.DateTimeFormats[VpConnectDateFormat].ShortDatePattern;
        }

        /// <summary>
        /// Stores the reports of the restricted metadata that restricted users are not allowed to see
        /// </summary>
        public static void SetRestrictedUserDisallowedReports()
        {
            // GUIDs of the reports the Restricted User role is allowed to run.
            List<Guid> allowedReports = ReportSecurityDAL.Instance.GetAllowedReports("Restricted User")
                .Select(x => x.ReportGUID)
                .ToList();

            UIMetadata metadata = UIMetadataDAL.Instance.GetUIMetadataByName("RestrictedFullMetadata");
            if (metadata == null)
            {
                throw new Exception(string.Format(Resources.ErrorMessage_UIMetadataIsNotFound, "RestrictedFullMetadata"));
            }

            XmlDocument metadataDoc = new XmlDocument();
            metadataDoc.LoadXml(metadata.Data);

            string actionSelectors = @"*//Action";
            XmlNodeList actions = metadataDoc.SelectNodes(actionSelectors);
            Dictionary<Guid, string> disallowedReports = new Dictionary<Guid, string>();
            foreach (XmlNode action in actions)
            {
                // Actions without a ReportGUID parameter yield Guid.Empty and are skipped. A
                // ReportGUID value that is present but not a valid GUID makes Guid.Parse throw.
                XmlAttribute reportGuidAttribute = action.SelectSingleNode("./Params/Param[@Name='ReportGUID']")?.Attributes["Value"];
                Guid reportGuid = reportGuidAttribute == null ? Guid.Empty : Guid.Parse(reportGuidAttribute.Value);
                if (reportGuid != Guid.Empty && action.Attributes["Name"] != null && !allowedReports.Contains(reportGuid))
                {
                    // Keyed by GUID, so when several actions share one report, the last action's
                    // Name is kept.
                    disallowedReports[reportGuid] = action.Attributes["Name"].Value;
                }
            }

            // Deleting the stored entries under this id before writing them replaces the whole
            // list, rather than adding to it.
            ReportSecurityDAL.Instance.DeleteDisallowedReports(3);
            ReportSecurityDAL.Instance.SetDisallowedReports(3, disallowedReports);
        }
        #endregion
    }
}
