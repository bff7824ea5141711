/*
 * Loads ~/XML/Common.xml into a process-wide singleton and exposes typed XPath reads over it, such
 * as list items, date range options and date-time formats. Browser details come from the current
 * request. Date patterns are chosen by the session container's upper-cased VpConnectDateFormat.
 * Because the constructor maps the file path through HttpContext.Current, the first access to
 * Instance must happen during a request. Most list methods are iterators, so their queries run
 * only when the result is enumerated.
 */
using System;
using System.Web;
using System.Xml;
using System.Net;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using TormeVan.PelroRix;
using System.Linq;
using System.Web.UI;
using Common;
using System.Security.Principal;
using SharedCommon.Constants;
using TormeVan.Common.SessionHelper;

namespace TormeVan.CommonUI
{
    public class ApplicationConfiguration
    {
        /// <summary>
        /// The nested holder makes creation lazy and thread-safe: the runtime runs the static
        /// initializer once, on the first access to Instance.
        /// </summary>
        private class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }

            internal static readonly ApplicationConfiguration _instance = new ApplicationConfiguration();
        }

        public static ApplicationConfiguration Instance
        {
            get
            {
                return Nested._instance;
            }
        }

        public string BrowserName
        {
            get
            {
                return HttpContext.Current.Request.Browser.Browser;
            }
        }

        public int BrowserVersion
        {
            get
            {
                return HttpContext.Current.Request.Browser.MajorVersion;
            }
        }

        /// <summary>
        /// Only a browser reported exactly as "Safari" (case-sensitive) is rejected; every other
        /// name is accepted, whatever its version.
        /// </summary>
        public static bool isSupportedBrowser()
        {
            if (Instance.BrowserName.Equals("Safari"))
            {
                return false;
            }
            return true;
        }


        private XmlDocument CurrentConfigXML
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor is public, so further instances can be created, and each one reads the
        /// file again.
        /// </summary>
        public ApplicationConfiguration()
        {
            LoadConfigurationXml();
        }

        #region Creteria Shema

        public XmlNodeList GetCriteriaShema()
        {
            return CurrentConfigXML.SelectNodes("//CriteriaShema/CriteriaControl");
        }

        #endregion

        #region XML Extracts

        /// <summary>
        /// Replaces the cached document; calling it on Instance reloads the settings for every
        /// later reader.
        /// </summary>
        public void LoadConfigurationXml()
        {
            CurrentConfigXML = new XmlDocument();
            CurrentConfigXML.Load(HttpContext.Current.Server.MapPath("~/XML/Common.xml"));
        }


        /// <summary>
        /// Returns 0 when the text is not a valid integer, because TryParse leaves result at 0 on
        /// failure.
        /// </summary>
        public int GetTilePlaceCount()
        {
            XmlNode tileNode = CurrentConfigXML.SelectSingleNode("//DashboardFX/TilePlaceCount");
            int result = 0;
            int.TryParse(tileNode.InnerText, out result);
            return result;
        }

        /// <summary>
        /// The query runs on enumeration, and each Item must carry a Name attribute or enumeration
        /// throws.
        /// </summary>
        public IEnumerable<string> GetZeroByteList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//CriteriaFX/ZeroBytesEnum/Item");
            foreach (XmlNode item in list)
            {
                yield return item.Attributes["Name"].InnerText;
            }

        }

        public IEnumerable<KeyValuePair<int, string>> GetErrorSetList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//CriteriaFX/ErrorSetEnum/Item");
            foreach (XmlNode item in list)
            {
                // Value is read with int.Parse, so a non-numeric Value throws during enumeration
                // rather than when the method is called.
                yield return new KeyValuePair<int, string>(int.Parse(item.Attributes["Value"].InnerText), item.Attributes["Name"].InnerText);
            }

        }

        public IEnumerable<KeyValuePair<string, string>> GetFactoryList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//FactoryList/Item");
            foreach (XmlNode item in list)
            {
                yield return new KeyValuePair<string, string>(item.Attributes["Name"].InnerText, item.Attributes["Path"].InnerText);
            }
        }

        /// <summary>
        /// Searches CriteriaList, while GetViewItemByName searches FactoryList. Both return the
        /// Name and Path of the first Item whose Name equals the argument.
        /// </summary>
        public KeyValuePair<string, string> GetCriteriaItemByName(string name)
        {
            XmlNode item = CurrentConfigXML.SelectSingleNode(string.Format("//CriteriaList/Item[@Name='{0}']", name));
            return new KeyValuePair<string, string>(item.Attributes["Name"].InnerText, item.Attributes["Path"].InnerText);
        }

        public KeyValuePair<string, string> GetViewItemByName(string name)
        {
            XmlNode item = CurrentConfigXML.SelectSingleNode(string.Format("//FactoryList/Item[@Name='{0}']", name));
            return new KeyValuePair<string, string>(item.Attributes["Name"].InnerText, item.Attributes["Path"].InnerText);
        }

        /// <summary>
        /// IsDefault is true whenever a Default attribute exists, whatever its value.
        /// NotAccessibleModes splits a comma list, so "A,B" gives ["A","B"], and stays null when
        /// the attribute is absent.
        /// </summary>
        public IEnumerable<DateRange> GetBRSFDateRangeList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//BRSFDateRange/Range");
            foreach (XmlNode item in list)
            {
                DateRange dr = new DateRange();
                dr.Text = item.Attributes["Text"].InnerText;
                dr.Value = item.Attributes["Value"].InnerText;
                dr.IsDefault = (item.Attributes["Default"] != null);
                dr.NotAccessibleModes = item.Attributes["NotAccessibleModes"] == null ? null : item.Attributes["NotAccessibleModes"].InnerText.Split(new[] { ',' }).ToList();
                yield return dr;
            }
        }

        public IEnumerable<DateRange> GetDateOptionList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//DateSelector/Range");
            foreach (XmlNode item in list)
            {
                DateRange dr = new DateRange();
                dr.Text = item.Attributes["Text"].InnerText;
                dr.Value = item.Attributes["Value"].InnerText;
                // Unlike the BRSF lists, Default must parse as a boolean here: Default="false"
                // gives false, and a non-boolean value throws on enumeration.
                dr.IsDefault = item.Attributes["Default"] != null && bool.Parse(item.Attributes["Default"].InnerText);
                dr.NotAccessibleModes = item.Attributes["NotAccessibleModes"] == null ? null : item.Attributes["NotAccessibleModes"].InnerText.Split(new[] { ',' }).ToList();
                yield return dr;
            }
        }
        /// <summary>
        /// Parses in the same way as GetDateOptionList, but reads DateSelectorNoPrev.
        /// </summary>
        public IEnumerable<DateRange> GetDateNoPrevOptionList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//DateSelectorNoPrev/Range");
            foreach (XmlNode item in list)
            {
                DateRange dr = new DateRange();
                dr.Text = item.Attributes["Text"].InnerText;
                dr.Value = item.Attributes["Value"].InnerText;
                dr.IsDefault = item.Attributes["Default"] != null && bool.Parse(item.Attributes["Default"].InnerText);
                dr.NotAccessibleModes = item.Attributes["NotAccessibleModes"] == null ? null : item.Attributes["NotAccessibleModes"].InnerText.Split(new[] { ',' }).ToList();
                yield return dr;
            }
        }
        /// <summary>
        /// This method and GetDateRangeList never set NotAccessibleModes, so it stays null;
        /// IsDefault depends only on whether a Default attribute exists.
        /// </summary>
        public IEnumerable<DateRange> GetBRSFDateRangeTypeList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//BRSFDateRangeType/Range");
            foreach (XmlNode item in list)
            {
                yield return new DateRange { Text = item.Attributes["Text"].InnerText, Value = item.Attributes["Value"].InnerText, IsDefault = (item.Attributes["Default"] != null) };
            }
        }

        public IEnumerable<DateRange> GetDateRangeList()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//DateRange/Range");
            foreach (XmlNode item in list)
            {
                yield return new DateRange { Text = item.Attributes["Text"].InnerText, Value = item.Attributes["Value"].InnerText, IsDefault = (item.Attributes["Default"] != null) };
            }
        }

        /// <summary>
        /// Takes the first DefaultCustomFormat attribute found anywhere in the document, and
        /// returns an empty string when there is none.
        /// </summary>
        public string GetDefaultDateRangeCustomFormat()
        {
            XmlNode item = CurrentConfigXML.SelectSingleNode("//@DefaultCustomFormat");
            string result = string.Empty;
            if (item != null)
                result = item.InnerText;
            return result;
        }

        public IEnumerable<string> GetAvailableDateTimeFormats()
        {
            XmlNodeList list = CurrentConfigXML.SelectNodes("//AvailableDateTimeFormats/DateTimeFormat");
            if (list != null)
            {
                foreach (XmlNode item in list)
                {
                    yield return item.InnerText;
                }
            }
        }

        #endregion

        #region Misc

        public class DateRange
        {
            public string Text
            {
                get;
                set;
            }

            public string Value
            {
                get;
                set;
            }

            public bool IsDefault
            {
                get;
                set;
            }

            public List<string> NotAccessibleModes { get; set; }
        }

        /// <summary>
        /// Builds host[.domain][:port]. The domain is appended unless the host name already
        /// contains "." plus the domain, and the port is added only when it is not the scheme's
        /// default. For example, host1 with domain example.local on port 8080 gives
        /// host1.example.local:8080.
        /// </summary>
        public static string GetFullApplicationPath(Uri appUrl)
        {
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string hostName = Dns.GetHostName();
            string result = "";

            // If the host name already includes domain name...
            if (!hostName.Contains("." + domainName))
            {
                result = hostName + "." + domainName;
            }
            else
            {
                result = hostName;
            }

            if (!appUrl.IsDefaultPort)
            {
                result = result + ":" + appUrl.Port.ToString();
            }

            return result;
        }

        /// <summary>
        /// Both pattern methods look up FormatingConstants.DateTimeFormats by the session
        /// container's VpConnectDateFormat, which InitializeSession defaults to ISO and
        /// upper-cases, so they need an initialized session container.
        /// </summary>
        public string GetGeneralDateTimePatternLongTime()
        {
            return FormatingConstants.DateTimeFormats[TormeVan.Common.SessionHelper.SessionHelper.Container.VpConnectDateFormat].GeneralDateTimePatternLongTime;
        }

        public string GetShortDatePattern()
        {
            return FormatingConstants.DateTimeFormats[TormeVan.Common.SessionHelper.SessionHelper.Container.VpConnectDateFormat].ShortDatePattern;
        }

        #endregion

    }
}
