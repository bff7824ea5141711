using System;
using log4net;

namespace SharedCommon.Constants
{
    public static class WizardsConstants
    {
        public const string Annotation = "Annotation";
        public const string AnnotationEmails = "AnnotationEmails";
        /// <summary>
        /// Keys in this class are used as lookup names for wizard state, so each must stay unique.
        /// </summary>
        public const string ProductId = "ProductId";                   //int id of the product
        public const string ServerNames = "ServerNames";               //array of server names
        public const string MultiProductListDataKey = "MultiProductListDataKey";
        /// <summary>
        /// Key for the control array that the server types form passes along when the wizard moves
        /// to the next step.
        /// </summary>
        public const string DynamicControls = "DynamicControls";          //used by Report Wizard Servers Types form , to store the controls array to pass along next().
        public const string SavedServersData = "SavedServersData";    //Used by server's wizard forms.
        public const string LoadWizard = "LoadWizard" ;                 //a bool flag to load a wizard on next.
        /// <summary>
        /// Holds the ids of pending asynchronous test-connection requests, which a timed callback
        /// polls while the user waits.
        /// </summary>
        public const string TestconnectionRequestIds = "TestconnectionRequestIds"; //used by for the timed call back for multiple asynch requests, while the user-wait. 

        #region Server wizard contant strings
        //default value of Days Back
        public const string DefaultDaysBack = "3";
        /// <summary>
        /// Shown as a choice beside real values, so no real property value may equal this text.
        /// </summary>
        public const string LeavePropertyAsIs = "(leave property as is)";
        public const string UseGlobalDefault = "(use global default)";
        //Active In Progress Jobs values 
        public const string RunInProgressAfterBackup = "Run In Progress Jobs";
        public const string DoNotRunInProgressAfterBackup = "Do not run In Progress Jobs";

        //Disable all collections values
        public const string DisableAllCollections = "Disable all collections";
        public const string DoNotDisableAllCollections = "Do not disable all collections";
        //ticks to display for an edited saved password.
        public const string PasswordMask = "**********";
        #endregion


        #region Report Wizard Constant Strings
        public const string ReportTypeId = "ReportTypeId";
        public const string SavedReportTypeGuid = "SavedReportTypeGuid";
        public const string ReportsList = "ReportsList";
        public const string Schedule = "Schedule";
        public const string ScheduleId = "ScheduleId";
        public const string ScheduleType = "ScheduleType";
        public const string PriceId = "PriceId";
        public const string PriceData = "PriceData";
        public const string PriceList = "PriceList";
        public const string AssignedClientsIds = "AssignedClientsIds";
        #endregion

        #region SLA Wizard Constant Strings
        public const string CachedSLAProfile = "CachedSLAProfile";
        public const string CachedBackupHour = "CachedBackupHour";
        public const string CachedClientClientList = "CachedClientClientList";
        #endregion
        public const string CachedUserErrorCategoryNames = "CachedUserErrorCategoryNames";
        /// <summary>
        /// The six user error categories use the contiguous ids 19 to 24. Code that loops over them
        /// relies on there being no gaps.
        /// </summary>
        public const int UserErrorCategory1 = 19;
        public const int UserErrorCategory2 = 20;
        public const int UserErrorCategory3 = 21;
        public const int UserErrorCategory4 = 22;
        public const int UserErrorCategory5 = 23;
        public const int UserErrorCategory6 = 24;
        public const string SavedReportID = "SavedReportID";

    }
}
