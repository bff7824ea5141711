using System;
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.Common;

namespace AlvaNix.BrGlobals
{
    /// <summary>
    /// The process-wide state of the report engine: the startup options (factory defaults, then the
    /// registry, then the command line, then the options the database holds: zbigparams, zparams,
    /// zinstallations, error categories, zwebpathmap), the product, the database session, and the
    /// time zones and zone types read from the database on first use.
    /// </summary>
    public static class BrGlobalVariables
    {
        private static IBrOptionsData _startupOptions;
        private static IBrProductInfo _product;
        private static IBrDbSessionFactory _database;
        private static IBrZoneTypeData _zoneTypeData;

        /// <summary>
        /// Set by a program that runs without a user, so no form waits for input.
        /// </summary>
        public static bool bDisableModalInput = false;

        /// <summary>
        /// The key encrypted option values (the database password) are decrypted with: the one
        /// every reader of the DCS install key uses.
        /// </summary>
        public static string RegistryEncryptionKey { get; } = "ENCRYPTION_KEY_PLACEHOLDER";

        public static void Initialize(params string[] args)
        {
            TBrOptionDefaults.SetCommandLineArguments(args);
            _startupOptions = TBrOptionDefaults.CreateStartupOptions();
            _product = new TBrProductInfo();
            _database = null;
            _zoneTypeData = null;

            // TBrOptionsDbo rereads the startup options with those the database holds and sets them here.
            IBrScalarQueryCriteriaData qc = new TBrScalarQueryCriteriaData();
            qc.AddCriteria(TBrQueryCriteriaCode.RereadStartupOptions, "Yes", false);
            var optionsDbo = new TBrOptionsDbo();
            optionsDbo.SetQueryCriteria(qc);
            optionsDbo.WaitUpdate();
        }

        public static IBrOptionsData GetOptionsData()
        {
            return _startupOptions;
        }

        public static IBrOptionsData GetStartupOptions()
        {
            return _startupOptions;
        }

        public static void SetStartupOptions(IBrOptionsData optionsData)
        {
            _startupOptions = optionsData;
        }

        public static TResult GetOptionValue<TResult>(TBrOptionCode optionCode)
        {
            return _startupOptions.FindOptionValue<TResult>(optionCode);
        }

        public static TResult GetOptionValue<TTag, TResult>(TBrOptionCode optionCode, TTag tag)
        {
            return _startupOptions.FindOptionValue<TTag, TResult>(optionCode, tag);
        }

        public static IBrProductInfo Product
        {
            get { return _product ?? (_product = new TBrProductInfo()); }
        }

        /// <summary>
        /// The session every query of the process connects through.
        /// </summary>
        public static IBrDbSessionFactory Database
        {
            get { return _database ?? (_database = new TBrSqlSession(null)); }
        }

        public static IBcTimeZones TimeZones
        {
            get { return TBcTimeZones.GetInstance() ?? new TBrTimeZonesDbo().GetTimeZones(); }
        }

        public static IBrZoneTypeData GetZoneTypeData()
        {
            return _zoneTypeData ?? (_zoneTypeData = new TBrZoneTypeDbo().GetZoneTypes());
        }
    }
}
