/*
 * Loads the UI layout of spaces, views and actions from an XML file and offers static helpers that
 * search and transform that model. The constructor maps the DataLocation app setting to a disk
 * path and deserializes the file into a UMPConfig, which Config exposes. The static helpers take a
 * UMPConfig argument and find views depth-first and actions by name or command. They also
 * round-trip single actions through URL-encoded XML, build parameter XML, and turn a configuration
 * string into a UMPConfig after pruning parts tied to unlicensed modules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Configuration;
using System.Web;
using System.Web.SessionState;


namespace TormeVan.CommonUI
{
    using TormeVan.PelroRix;
    using global::Common;
    using Resources;

    public class UMPConfigurationManager
    {
        /// <summary>
        /// Action names that GetActionByNameInSpaces switches on when it finds them disabled.
        /// </summary>
        private static HashSet<String> EnableActionForSavedLegacyReports = new HashSet<string> { "AwsProtectionAnalysis", "AzureProtectionAnalysis", "vCenterVMProtectionAnalysis" };

        readonly UMPConfig _config;
        readonly String _strMetaDataPath = String.Empty;
        /// <summary>
        /// This default is kept when the shared resource value is null or empty.
        /// </summary>
        readonly String _strGridFolder = "Controls";  // the exclusive subfolder that contains the controls to load

        /// <summary>
        /// Needs HttpContext.Current, because MakePathToData maps the setting through
        /// Server.MapPath; a missing file makes the FileStream throw, and the exception reaches the
        /// caller.
        /// </summary>
        public UMPConfigurationManager()
        {
            String strDataPath = ConfigurationManager.AppSettings["DataLocation"];
            _strMetaDataPath = MakePathToData(strDataPath);

            // The subfolder that contains the controls to load -- a NEW mechanism for exclusive naming
            String strGridFolder = SharedResources.ExclusiveNames_ControlsFolder;
            if (!String.IsNullOrEmpty(strGridFolder))
            {
                _strGridFolder = strGridFolder;
            }

            FileStream originalFileStream = null;
            XmlReader _xmlReader = null;
            try
            {
                originalFileStream = new FileStream(_strMetaDataPath, FileMode.Open);

                StreamReader reader = new StreamReader(originalFileStream);
                String gui = reader.ReadToEnd();
                // ReadToEnd leaves the stream at its end; seeking back to zero lets the XML reader
                // parse the whole file, and without it the deserializer would find no content.
                originalFileStream.Seek(0, SeekOrigin.Begin);

                _xmlReader = new XmlTextReader(originalFileStream);
                XmlSerializer serializer = new XmlSerializer(typeof(UMPConfig));
                _config = (UMPConfig)serializer.Deserialize(_xmlReader);
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // Closes both the reader and the stream whether or not deserialization succeeded.
                if (_xmlReader != null) _xmlReader.Close();
                if (originalFileStream != null) originalFileStream.Close();
            }
        }

        // Properties
        public UMPConfig Config
        {
            get { return _config; }
        }

        /// <summary>
        /// No bounds check: an index outside Spaces throws, and a null config gives null.
        /// </summary>
        public static Space GetSpaceByIndex(int nIntdex, UMPConfig config)
        {
            Space space = null;
            if (config != null)
            {
                space = config.Spaces[nIntdex];
            }
            return space;
        }

        /// <summary>
        /// Returns the first action of the named view whose Command equals cmdName exactly, or null
        /// when none does.
        /// </summary>
        public static Action FindAction(String viewName, String cmdName, UMPConfig config)
        {
            Action desiredAction = null;
            View viewFound = GetViewByName(viewName, config);

            if (viewFound.Actions != null)
            {
                foreach (Action action in viewFound.Actions)
                {
                    if (action.Command == cmdName)
                    {
                        desiredAction = action;
                        break;
                    }
                }
            }

            return desiredAction;
        }

        /// <summary>
        /// Depth-first search: each top-level view is compared, then its whole subtree through
        /// GetChildView, before the next top-level view. So a matching grandchild of the first view
        /// wins over a matching second top-level view. Comparison is exact and case-sensitive; a
        /// null config or no match gives null.
        /// </summary>
        public static View GetViewByName(String name, UMPConfig config)
        {
            View viewFound = null;
            if (config != null)
            {
                foreach (View viewTop in config.Views)
                {
                    if (viewTop.Name == name)
                    {
                        viewFound = viewTop;
                        break;
                    }
                    else
                    {
                        if (viewTop.Views != null && viewTop.Views.View != null && viewTop.Views.View.Length > 0)
                        {
                            viewFound = GetChildView(name, viewTop);
                            if (viewFound != null) break;
                        }
                    }
                }
            }
            return viewFound;
        }

        private static void EnableActionForSavedReports(Action action)
        {
            if (action != null && EnableActionForSavedLegacyReports.Contains(action.Name))
            {
                action.Enabled = true;
            }
        }

        /// <summary>
        /// Scans spaces in order and stops at the first action with the given name. If that action
        /// is disabled, it is re-enabled only when its name is in the saved-report set. The change
        /// is made on the action object inside config, so later reads of the same config see it
        /// enabled.
        /// </summary>
        public static Action GetActionByNameInSpaces(String name, UMPConfig config)
        {
            Action actionFound = null;
            if (config != null)
            {
                foreach (Space space in config.Spaces)
                {
                    foreach (Action action in space.Actions)
                    {
                        if (action.Name == name)
                        {
                            actionFound = action;
                            break;
                        }
                    }
                    if (actionFound != null)
                    {
                        if (actionFound.Enabled == false)
                        {
                            EnableActionForSavedReports(actionFound);
                        }
                        break;
                    }
                }
            }
            return actionFound;
        }

        /// <summary>
        /// Recursive step of GetViewByName: same order and same stopping rule, one nesting level
        /// down.
        /// </summary>
        private static View GetChildView(String name, View iView)
        {
            View viewFound = null;
            foreach (View viewChild in iView.Views.View)
            {
                if (viewChild.Name == name)
                {
                    viewFound = viewChild;
                    break;
                }
                else
                {
                    if (viewChild.Views != null && viewChild.Views.View != null && viewChild.Views.View.Length > 0)
                    {
                        viewFound = GetChildView(name, viewChild);
                        if (viewFound != null) break;
                    }
                }
            }
            return viewFound;
        }

        /// <summary>
        /// Timed through the shared logger; returns null for a null action, an empty ViewName, or a
        /// name that matches no view.
        /// </summary>
        public static View GetViewByAction(Action action, UMPConfig config)
        {
            IPerfMon perfMon = Logger.Instance.StartTimer("UMPConfigurationManager.GetViewByAction");
            View viewFound = null;
            if (action != null && !String.IsNullOrEmpty(action.ViewName))
            {
                View view = GetViewByName(action.ViewName, config);
                if (view != null)
                {
                    viewFound = view;
                }
            }
            perfMon.Stop();
            return viewFound;
        }

        public static int SpacesCount(UMPConfig config)
        {
            // -1 marks a null config, so callers can tell it apart from a config with zero spaces.
            int nSpaceCount = -1;
            if (config != null)
            {
                nSpaceCount = config.Spaces.Length;
            }
            return nSpaceCount;
        }

        /// <summary>
        /// Pair with DeserializeAnAction: the XML bytes become text through the system default
        /// encoding and are URL-encoded, and the reverse method undoes those steps in the opposite
        /// order.
        /// </summary>
        public static String SerializeAnAction(Action action)
        {
            MemoryStream stream = new MemoryStream();

            XmlSerializer serializerEvent = new XmlSerializer(typeof(Action));
            serializerEvent.Serialize(stream, action);

            Byte[] arrByte = new Byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(arrByte, 0, (int)stream.Length);
            stream.Close();

            return HttpUtility.UrlEncode(Encoding.Default.GetString(arrByte));
        }

        public static Action DeserializeAnAction(String strXml)
        {
            Action recCommand = null;
            // Null or empty input gives null rather than an error.
            if (!String.IsNullOrEmpty(strXml))
            {
                Byte[] arrByte = Encoding.Default.GetBytes(HttpUtility.UrlDecode(strXml));

                MemoryStream stream = new MemoryStream();
                stream.Write(arrByte, 0, arrByte.Length);
                stream.Seek(0, SeekOrigin.Begin);

                // DTD processing is prohibited and no resolver is set, so input carrying a DTD
                // fails with an XmlException instead of being expanded.
                XmlReader reader = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                XmlSerializer serializer = new XmlSerializer(typeof(Action));
                recCommand = (Action)serializer.Deserialize(reader);
                reader.Close();
                stream.Close();
            }
            return recCommand;
        }

        /// <summary>
        /// Each dictionary becomes one Row and each pair one Param. For example a single dictionary
        /// {a: 1, b: 2} gives &lt;Rows&gt;&lt;Row&gt;&lt;Param ID="a" Value="1" /&gt;&lt;Param
        /// ID="b" Value="2" /&gt;&lt;/Row&gt;&lt;/Rows&gt;, and an empty list gives &lt;Rows /&gt;.
        /// XmlDocument escapes the attribute values.
        /// </summary>
        public static String SerializeParameters(List<Dictionary<String, String>> lDict)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rows = doc.CreateElement("Rows");
            doc.AppendChild(rows);
            lDict.ForEach(item =>
            {
                XmlNode row = doc.CreateElement("Row");
                rows.AppendChild(row);
                foreach (KeyValuePair<String, String> pair in item)
                {
                    XmlNode param = doc.CreateElement("Param");
                    row.AppendChild(param);
                    XmlAttribute idAttr = doc.CreateAttribute("ID");
                    idAttr.Value = pair.Key;
                    param.Attributes.Append(idAttr);
                    XmlAttribute valueAttr = doc.CreateAttribute("Value");
                    valueAttr.Value = pair.Value;
                    param.Attributes.Append(valueAttr);
                }
            });
            return rows.OuterXml;
        }

        public static String SerializeParametersWithEncode(List<Dictionary<String, String>> lDict)
        {
            return HttpUtility.UrlEncode(SerializeParameters(lDict));
        }

        /// <summary>
        /// An empty string is rejected with InvalidOperationException. Module licensing is set up
        /// from the licenses before the XML is pruned, and pruning is skipped when the client is
        /// licensed with a non-product key. EnableDisableUi is applied to the deserialized model
        /// last.
        /// </summary>
        public static UMPConfig DeserializeUMPConfig(String strXml, License[] licenses, HttpSessionState session, HttpRequest request)
        {
            if (String.IsNullOrEmpty(strXml))
            {
                throw new InvalidOperationException("UI configuration data damaged or missing");
            }
            ModuleLicenseUtil.InitializeUi(licenses, session, request);
            if (!ClientExecutorHolder.Holder.Client.IsLicensedWithNonProductKey())
            {
                strXml = AdjustConfigForModules(strXml);
            }

            Byte[] arrByte = System.Text.Encoding.Default.GetBytes(strXml);

            MemoryStream stream = new MemoryStream();
            stream.Write(arrByte, 0, arrByte.Length);
            stream.Seek(0, SeekOrigin.Begin);

            XmlReader reader = new XmlTextReader(stream);
            XmlSerializer serializer = new XmlSerializer(typeof(UMPConfig));
            UMPConfig recCommand = (UMPConfig)serializer.Deserialize(reader);
            reader.Close();
            stream.Close();
            ModuleLicenseUtil.EnableDisableUi(recCommand);
            return recCommand;
        }

        /// <summary>
        /// Order matters. Unlicensed spaces go first, then unlicensed actions and views anywhere.
        /// Next goes any space left with no Action under Actions, which also catches spaces emptied
        /// by the step before. Unlicensed view references go last. A node without a Module
        /// attribute is never removed by the module checks.
        /// </summary>
        private static String AdjustConfigForModules(String xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            foreach (XmlNode node in doc.SelectNodes("//Space[@Module]"))
            {
                if (!ModuleLicenseUtil.CachedIsModuleSpecEnabled(node.Attributes["Module"].Value))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }

            foreach (XmlNode node in doc.SelectNodes("(//Action|//View)[@Module]"))
            {
                if (!ModuleLicenseUtil.CachedIsModuleSpecEnabled(node.Attributes["Module"].Value))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }

            foreach (XmlNode node in doc.SelectNodes("//Space[not(Actions/Action)]"))
            {
                node.ParentNode.RemoveChild(node);
            }

            foreach (XmlNode node in doc.SelectNodes("//View/Views/ViewRef[@Module]"))
            {
                if (!ModuleLicenseUtil.CachedIsModuleSpecEnabled(node.Attributes["Module"].Value))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }

            return doc.OuterXml;
        }

        public static String GetActionParameterByParameterName(Action action, String paramName)
        {
            // SingleOrDefault throws if two params share the name; no Params or no match yields an
            // empty string.
            Param param = (action.Params != null ? action.Params.SingleOrDefault(par => par.Name == paramName) : null);
            if (param != null)
                return param.Value;
            else
                return String.Empty;
        }

        public static String GetViewParameterByParameterName(Action action, String paramName, UMPConfig config)
        {
            // Reads the parameter from the view the action names, not from the action itself; the
            // same empty-string and duplicate-name rules apply.
            View view = GetViewByName(action.ViewName, config);
            Param param = (view.Params != null ? view.Params.SingleOrDefault(par => par.Name == paramName) : null);
            if (param != null)
                return param.Value;
            else
                return String.Empty;
        }

        /// <summary>
        /// True when at least one parameter has a non-empty ViewField; an action without parameters
        /// gives false.
        /// </summary>
        public static Boolean IsActionContextDependent(Action action)
        {
            if (action.Params != null)
            {
                return action.Params.Any(
                    param => String.IsNullOrEmpty(param.ViewField) == false);
            }

            return false;
        }

        private String MakePathToData(String strPathSuffix)
        {
            return HttpContext.Current.Server.MapPath(strPathSuffix);
        }

    }
}
