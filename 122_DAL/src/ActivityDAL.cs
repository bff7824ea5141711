/*
 * Reads the activity log rows of one request through a shared instance created on first use,
 * returning at most 200 Activity objects, newest first, with their message text HTML-encoded.
 */
using Entities;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;

namespace DAL
{
    public class ActivityDAL : ItemDAO<Activity, ActivityMaterializator>
    {
        protected ActivityDAL() : base()
        {
        }

        public static ActivityDAL Instance
        {
            get
            {
                // The instance is built on first access only, then reused by every later call.
                if (_instance == null)
                {
                    _instance = new ActivityDAL();
                }

                return _instance as ActivityDAL;
            }
        }

        public List<Activity> GetActivitiesByRequestId(int requestId)
        {
            string sql = @"SELECT TOP(200) activity_id, activitydatetime, levelcode, messagecode, messagetext, request_id FROM zactivitylog WITH (NOLOCK) WHERE request_id = {0} ORDER BY activitydatetime DESC";
            List<Activity> activities = Execute_GetList(string.Format(sql, requestId));
            // Each MessageText is encoded after reading so it can be shown as HTML; an empty list
            // passes through unchanged.
            activities.ForEach(activity => activity.MessageText = HttpUtility.HtmlEncode(activity.MessageText));
            return activities;
        }
    }
}
