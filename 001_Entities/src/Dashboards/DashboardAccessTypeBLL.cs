/*
 * Converts a dashboard's owner, given as a user id or a role name, into an EnumDashboardAccessType
 * and back. GetAccessType reads the pair, and GetAccessTypeStructure rebuilds a pair from the
 * enum's name; both rely on the two role-name constants. DashboardScheduleRequestDTO only carries
 * schedule settings and has no logic.
 */
using System;

namespace Entities.Dashboards
{
    public class DashboardAccessTypeBLL
    {
        /// <summary>
        /// Role names for the two role-restricted access types. GetAccessType matches them ignoring
        /// case, and GetAccessTypeStructure writes them back exactly as written here.
        /// </summary>
        const string rolename_administrators = "Administrator";
        const string rolename_operators = "Operator";

        public EnumDashboardAccessType GetAccessType(int? user_id, string rolename)
        {
            // A user id takes priority: clearing the role here means any call with a user id
            // returns ONLYME. For example, (5, "Operator") gives ONLYME.
            if (user_id.HasValue)
            {
                rolename = null;
            }

            if (!string.IsNullOrEmpty(rolename))
            {
                user_id = null;
            }

            if (user_id.HasValue
                && string.IsNullOrEmpty(rolename))
            {
                return EnumDashboardAccessType.ONLYME;
            }

            if (!user_id.HasValue)
            {
                // A null role becomes empty so ToUpper can run. For example, (null, "operator")
                // gives OPERATORS, while (null, null) or an unknown role gives EVERYONE.
                if (rolename == null)
                {
                    rolename = "";
                }

                if (rolename.ToUpper() == rolename_administrators.ToUpper())
                {
                    return EnumDashboardAccessType.ADMINISTRATORS;
                }

                if (rolename.ToUpper() == rolename_operators.ToUpper())
                {
                    return EnumDashboardAccessType.OPERATORS;
                }
            }

            return EnumDashboardAccessType.EVERYONE;
        }

        public DashboardAccessTypeStructure GetAccessTypeStructure(string accessType, int? user_id, string rolename)
        {
            // Matches enum names exactly and case-sensitively, so any other string, null included,
            // gives (null, null). ONLYME with no user id also gives (null, null), which
            // GetAccessType reads back as EVERYONE.
            if (accessType == EnumDashboardAccessType.ONLYME.ToString())
            {
                return new DashboardAccessTypeStructure(user_id, null);
            }
            else if (accessType == EnumDashboardAccessType.ADMINISTRATORS.ToString())
            {
                return new DashboardAccessTypeStructure(null, rolename_administrators);
            }
            else if (accessType == EnumDashboardAccessType.OPERATORS.ToString())
            {
                return new DashboardAccessTypeStructure(null, rolename_operators);
            }
            else
            {
                return new DashboardAccessTypeStructure(null, null);
            }
        }
    }

    public class DashboardAccessTypeStructure
    {
        public int? user_id { get; set; }
        public string rolename { get; set; }

        public DashboardAccessTypeStructure(int? user_id, string rolename)
        {
            this.user_id = user_id;
            this.rolename = rolename;
        }
    }


    public class DashboardScheduleRequestDTO
    {
        public string sid { get; set; }
        public int idDashboard { get; set; }
        public string emailSubject { get; set; }
        public string emailToAddresses { get; set; }
        public string frequency { get; set; }
        public int dayOfMonth { get; set; }
        public int hour { get; set; }
        public int minute { get; set; }
        public string dayOfWeek { get; set; }
        public int idTimeZone { get; set; }
        public int[] emailBlocs { get; set; }
        public bool addEmailBlocNameToTheSubject { get; set; }
        public bool exportProviderEnabled { get; set; }
    }
}
