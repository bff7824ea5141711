/*
 * Loads schedule group views from one stored procedure through a shared instance that is created
 * on first access to Instance.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class ScheduleGroupViewDAL : ItemDAO<ScheduleGroupView, ScheduleGroupViewMaterializator>
    {

        protected ScheduleGroupViewDAL() { }

        public static ScheduleGroupViewDAL Instance
        {
            get
            {
                // _instance is an inherited field whose declared type is not this class. It is
                // created here on first use and cast back to ScheduleGroupViewDAL.
                if (_instance == null)
                {
                    _instance = new ScheduleGroupViewDAL();
                }
                return (ScheduleGroupViewDAL)_instance;
            }
        }

        public List<ScheduleGroupView> GetScheduleGroupViewList(EScheduleGroupType type)
        {
            var sqlParam = new List<SqlParameter>();
            sqlParam.AddInputParameter("@get_short_schedule_groups", SqlDbType.Bit, true);
            sqlParam.AddInputParameter("@show_unscheduled", SqlDbType.Bit, true);
            return Execute_GetList("UmpSelectScheduleGroupListByType", sqlParam);
        }

    }
}
