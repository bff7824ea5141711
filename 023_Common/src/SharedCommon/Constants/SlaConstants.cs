namespace SharedCommon.Constants
{
    /// <summary>
    /// Settings and constants for the SLAs
    /// </summary>
    public static class SlaConstants
    {
        #region Constants
      
    
        /// <summary>
        /// Default GUID for an unassigned service ticket SLA profile
        /// </summary>
        public const string CONST_UnassignedSLAProfileGUID = "A4339E07-93FE-4B1C-9040-BFDC50666CA9";
        /// <summary>
        /// GUID for the default \ auto selected profile
        /// </summary>
        public const string CONST_DefaultSLAProfileGUID = "8DBF4911-9BB9-49E4-8BB8-1CCA7476B6F7";
         /// <summary>
        /// default id used to represen a new SLA profile that has never been saved to the database
        /// The default value in the controls themselves is set to -1
        /// </summary>
        public const int CONST_NewSLAProfileID = -1;
        #endregion Constants

       

    }
}
