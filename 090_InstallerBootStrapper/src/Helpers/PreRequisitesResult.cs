namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// Hold the reuslt of all the checks of pre requisites during the installation process.
    /// </summary>
    public class PreRequisitesResult
    {
        #region fields

        /// <summary>
        /// Every result is created up front, so the getters never return null and callers set
        /// Passed and Message on the shared instance instead of replacing it.
        /// </summary>
        private CheckResult dcsPreRequisites = new CheckResult();
        private CheckResult appServerPreRequisites = new CheckResult();
        private CheckResult osResult = new CheckResult();
        private CheckResult dotNetFrameworkResult = new CheckResult();
        private CheckResult iisResult = new CheckResult();
        private CheckResult aspResult = new CheckResult();
        #endregion fields

        #region properties

        /// <summary>
        /// Gets the result of the DataCollectionService check.
        /// </summary>
        public CheckResult DcsPreRequisites
        {
            // Read-only: the instance is fixed for the life of this object, so a reference taken
            // early still sees later updates.
            get
            {
                return dcsPreRequisites;
            }
        }

        /// <summary>
        /// Gets the resutl of the AppServer (Scheduler) checks.
        /// </summary>
        public CheckResult AppServerPreRequisites
        {
            // Same rule as the other results: no setter, the instance can only be changed in
            // place.
            get
            {
                return appServerPreRequisites;
            }
        }

        /// <summary>
        /// Gets the result of the OS check.
        /// </summary>
        public CheckResult OSResult
        {
            // A new CheckResult starts with Passed false and Message null until a check fills it.
            get
            {
                return osResult;
            }
        }

        /// <summary>
        /// Gets the result opf the .Net check.
        /// </summary>
        public CheckResult DotNetFrameworkResult
        {
            get
            {
                return dotNetFrameworkResult;
            }
        }

        /// <summary>
        /// Gets the result of the IIS check.
        /// </summary>
        public CheckResult IisResult
        {
            get
            {
                return iisResult;
            }
        }

        /// <summary>
        /// Gets teh result of the Asp.Net check.
        /// </summary>
        public CheckResult AspResult
        {
            get
            {
                return aspResult;
            }
        }
        #endregion properties
    }
}
