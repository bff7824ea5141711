/*
 * Turns a grid filter's rules into one filter expression string. Each rule goes through the base
 * class's ExpressionValue, and the results are joined with the group operator. A zonetype_id rule
 * with no value first gets the ID of the first zone type fetched from the server client. Any rule
 * still lacking a value makes the conversion throw.
 */
using System.Linq;
using System;
using AppServer.DataContracts;
using Newtonsoft.Json.Linq;
using TormeVan.CommonUI;
using Common;

namespace TormeVan
{
    #region Model Class used to deserialize the information received from a Grid Filter Dialog

    public class GridFilterWebUi : GridFilter
    {
        #region Conversion Methods

        public static string ExpressionValueWebUI(string aliasIn, string fieldName, string operation, string data)
        {
            SetFieldForCustomPopulatedData(ref fieldName, ref operation, ref data);
            if (data == null)
            {
                throw new ApplicationException("Cannot evaluate the filter expression");
            }
            return ExpressionValue(aliasIn, fieldName, operation, data);
        }


        /// <summary>
        /// Only a null zonetype_id value is filled. Existing values, other fields and an empty zone
        /// type list leave data unchanged.
        /// </summary>
        protected static void SetFieldForCustomPopulatedData(ref string fieldName, ref string operation, ref string data)
        {
            if (string.Compare("zonetype_id", fieldName, StringComparison.InvariantCulture) == 0)
            {
                if (data == null)
                {
                    ZoneType[] zones = ClientExecutorHolder.Holder.Client.GetZoneTypes();
                    if (zones.Length > 0)
                    {
                        ZoneType z = zones[0];
                        data = z.ID.ToString();
                    }
                }
            }
        }

        #endregion

        #region Conversion to expression

        public override string ToString()
        {
            return ToString(null);
        }

        public override string ToString(string alias)
        {
            // With groupOp empty and two rules the result reads "a AND b". With no rules it is an
            // empty string.
            return string.Join<string>(string.Format(" {0} ", string.IsNullOrEmpty(groupOp) ? "AND" : groupOp), (from r in rules select ExpressionValueWebUI(alias, r.field, r.op, r.data)).ToArray<string>());
        }

        #endregion
    }

    #endregion
}
