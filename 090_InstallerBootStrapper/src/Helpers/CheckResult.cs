namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// Standard class to hold the result of a check.
    /// </summary>
    public class CheckResult
    {
        /// <summary>
        /// Check if the check passed.
        /// </summary>
        public bool Passed { get; set; }

        /// <summary>
        /// Gets/sets the accompanying message.
        /// </summary>
        public string Message { get; set; }
    }
}
