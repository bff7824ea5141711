/*
 * Exposes fixed company and nickname strings plus values taken at run time from the process's
 * entry assembly and from a stored install-path option. The install path is read once, on first
 * access, and then cached. The program name is recomputed on every get from the entry assembly's
 * file location. Attribute values are read from the same assembly on demand through a
 * caller-supplied selector.
 */
using AlvaNix.Common;
using System;
using System.Reflection;
using System.IO;

namespace AlvaNix.BrGlobals
{
    public class TBrProductInfo : IBrProductInfo
    {
        private Assembly _assembly = Assembly.GetEntryAssembly();
        private string _installPath;

        public string CompanyName { get { return "Selrifen"; } }

        public string ProductName { get; private set; }

        public string ProductNickname { get { return "Selrifen"; } }
        
        public string ProgramName { get { return GetProgramName(); } }

        public string InstallPath {
            get {
                // Null means the value has not been loaded yet. If the lookup itself yields null,
                // the option is read again on the next get.
                if (_installPath == null)
                {
                    // The option value is run through RemoveSuffix with a backslash before it is
                    // cached, so later reads return the processed string.
                    _installPath = BrGlobalVariables
                        .GetOptionValue<string>(TBrOptionCode.InstallPath)
                        .RemoveSuffix(@"\", StringComparison.CurrentCulture);
                }
                return _installPath;
            }
        }

        protected string GetAttributeValue<TAttr>(Func<TAttr, string> resolveFunc, string defaultResult = null)
            where TAttr : Attribute
        {
            // Only attributes declared directly on the entry assembly are read, because inherit is
            // false. When several exist, only the first is passed to resolveFunc.
            object[] customAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(TAttr), false);

            if (customAttributes.Length > 0)
            {
                return resolveFunc((TAttr)customAttributes[0]);
            }
            else
            {
                return defaultResult;
            }
        }

        protected string GetProgramName()
        {
            string returnValue = null;

            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly returns null when the process was not started from a managed
            // executable, and the name is then null. Otherwise a location of "…\Foo.exe" yields
            // "Foo".
            if (entryAssembly != null)
            {
                returnValue = Path.GetFileNameWithoutExtension(entryAssembly.Location);
            }

            return returnValue;
        }
    }
}
