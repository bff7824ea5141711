using System.Collections.Generic;

namespace SharedCommon.Constants
{
    /// <summary>
    /// Names and version numbers for the supported browsers. Keys are matched with the default
    /// case-sensitive comparer.
    /// </summary>
    public static class GeneralConstants
    {
        public const string CustomizableDashboardControl = "CustomizableDashboardControl";
        /// <summary>
        /// Dictionary&lt;TKey,TValue&gt; makes no promise about enumeration order. Code that
        /// reaches the "IE" entry by position depends on that order staying the same. A 0 for
        /// Safari appears to put no version floor on it.
        /// </summary>
        public static readonly Dictionary<string, int> SupportedBrowsers =
    new Dictionary<string, int>()
    {
        { "IE"                  , 9  },  // MUST BE THE FIRST: in code IE can be access by index
        { "InternetExplorer"    , 11 },
        { "Firefox"             , 26 },
        { "Chrome"              , 31 },
        { "Safari"              , 0  },
    };
    }
}
