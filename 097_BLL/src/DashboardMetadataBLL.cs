/*
 * Rebuilds a dashboard's view definitions inside an XML node from tile records fetched for a
 * dashboard and a user. The target node is emptied first, then one View element is appended per
 * record. Each View is named from the dashboard name and tile number and carries the tile control
 * and optional preferred size. Each also holds a fixed drill-down action and two Param entries
 * with the report-type and saved-report GUIDs.
 */
using DAL;
using System;
using System.Linq;
using System.Xml;

namespace BLL
{
    /// <summary>
    /// This class have methods to add defauluser settings of Metadata.  
    /// </summary>
    public class DashboardMetadataBLL
    {

        /// <summary>
        /// Add information to default DashboardMetadata.
        /// </summary>
        /// <param name="dashboardSettingsId">Identifier of DashboardSetings.</param>
        /// <param name="doc">XML document where the information is updated from default to User.</param>
        public static void ChangeDashboardMetadata(int dashboardSettingsId, XmlDocument doc, XmlNode nodeToAppendInfoTo, string userSid)
        {
            // One View is produced per returned record, in the order the DAL returns them.
            var dashboardCustomizations = DashboardMetadataDAL.Instance.GetDashboardMetadataInfo(dashboardSettingsId, userSid);

            // XmlNode.RemoveAll drops both child nodes and attributes, so an empty result leaves
            // the node completely empty.
            nodeToAppendInfoTo.RemoveAll();

            for (int i = 0; i < dashboardCustomizations.Count; i++)
            {
                // Nodes are created from doc, so nodeToAppendInfoTo must belong to the same
                // document or AppendChild will throw.
                XmlElement view = doc.CreateElement("View");

                XmlAttribute viewAttribute = doc.CreateAttribute("Name");
                // For example, dashboard "Main" with tile 3 gives the name "Main_Tile_3".
                viewAttribute.Value = dashboardCustomizations[i].DashboardName + "_Tile_" + dashboardCustomizations[i].TileNumber.ToString();
                view.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("Title");
                view.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("Control");
                viewAttribute.Value = dashboardCustomizations[i].TileControlName;
                view.Attributes.Append(viewAttribute);

                // The size attributes are left out entirely when the value is null, so readers
                // must treat them as optional.
                if (dashboardCustomizations[i].PreferredHeight != null)
                {
                    viewAttribute = doc.CreateAttribute("PreferedHeight");
                    viewAttribute.Value = dashboardCustomizations[i].PreferredHeight.ToString();
                    view.Attributes.Append(viewAttribute);
                }

                if (dashboardCustomizations[i].PreferredWidth != null)
                {
                    viewAttribute = doc.CreateAttribute("PreferedWidth");
                    viewAttribute.Value = dashboardCustomizations[i].PreferredWidth.ToString();
                    view.Attributes.Append(viewAttribute);
                }


                XmlElement actions = doc.CreateElement("Actions");
                // Every tile gets the same single Action, which differs per tile only through the
                // Params below.
                XmlElement action = doc.CreateElement("Action");

                viewAttribute = doc.CreateAttribute("Title");
                action.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("Name");
                viewAttribute.Value = "GoToDrillDown";
                action.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("ViewName");
                viewAttribute.Value = "ReportWizard";
                action.Attributes.Append(viewAttribute);
                actions.AppendChild(action);

                view.AppendChild(actions);

                XmlElement parameters = doc.CreateElement("Params");
                XmlElement param = doc.CreateElement("Param");
                viewAttribute = doc.CreateAttribute("Name");
                viewAttribute.Value = "ReportTypeGUID";
                param.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("Value");
                viewAttribute.Value = dashboardCustomizations[i].DerivedTypeGuid.ToString();
                param.Attributes.Append(viewAttribute);

                parameters.AppendChild(param);

                param = doc.CreateElement("Param");
                viewAttribute = doc.CreateAttribute("Name");
                viewAttribute.Value = "SavedReportGUID";
                param.Attributes.Append(viewAttribute);

                viewAttribute = doc.CreateAttribute("Value");
                viewAttribute.Value = dashboardCustomizations[i].SavedReportGuid.ToString();
                param.Attributes.Append(viewAttribute);

                parameters.AppendChild(param);

                view.AppendChild(parameters);



                // The View is attached only after all its attributes and children have been built.
                nodeToAppendInfoTo.AppendChild(view);
            }

        }
    }
}
