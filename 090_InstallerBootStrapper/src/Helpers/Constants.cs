namespace InstallerBootStrapper.Helpers
{
    static class InstallerConstants
    {
        /// <summary>
        /// No drive letter: callers must prepend one, for example "C" gives C:\Program Files
        /// (x86)\Selrifen\DataCollection.
        /// </summary>
        public static readonly string DataCollectionDefaultFolder = @":\Program Files (x86)\Selrifen\DataCollection";
        public static readonly string AppServerDefaultFolder = @":\Program Files (x86)\Selrifen\Application";
    }
}
