/*
 * Gathers shared constants: a long value named Unavailable, policy identifier strings, and two
 * yes/no enums whose Description attributes carry display text.
 */
using System.ComponentModel;

namespace PhoenixREST.PhoenixCommon
{
    public static class Constants
    {
        public const long Unavailable = -1;

        /// <summary>
        /// A nested non-static class that holds only constants, reached as
        /// Constants.PolicyConstants.
        /// </summary>
        public class PolicyConstants
        {
            public const string CompanyPolicyId = "company";
            public const string CompanyPolicyName = "tenantList";
            public const string CompanyPolicyDescription = "list of tenants";
        }

        public enum YesNo
        {
            [Description("No")]
            No = 0,

            [Description("Yes")]
            Yes = 1,
        }

        /// <summary>
        /// Has the same members and values as YesNo; because No is 0, an unassigned field of this
        /// type reads as No.
        /// </summary>
        public enum PhoenixBoolWithDefaultNoEnum
        {
            [Description("No")]
            No = 0,

            [Description("Yes")]
            Yes = 1
        }
    }


}
