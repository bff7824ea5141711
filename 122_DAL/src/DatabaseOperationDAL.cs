/*
 * Lists database operations filtered by command type, status, scheduling state and a set of user
 * SIDs, and cancels a request by id. The list method changes each returned item in place before
 * handing the list back. It fills StatusDescription from the DescriptionAttribute on the matching
 * EStatusCode member and HTML-encodes the error text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Common.Enums;
using Entities;

namespace DAL
{
    public class DatabaseOperationDAL : ItemDAO<DatabaseOperation, DatabaseOperationMaterializator>
    {
        protected DatabaseOperationDAL()
        {
        }

        public static DatabaseOperationDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DatabaseOperationDAL();
                }

                return (DatabaseOperationDAL)_instance;
            }
        }

        public List<DatabaseOperation> GetDatabaseOperationList(string commandType, EStatusCode statusCode,
            ESchedulingStatus isScheduled, string sidsXml)
        {
            var parameters = new List<SqlParameter>();

            // Both enums go to the procedure as their int values, so the procedure's filtering
            // depends on the numeric values of ESchedulingStatus and EStatusCode members.
            parameters.AddInputParameter("@IsScheduled", SqlDbType.Int, (int) isScheduled);
            parameters.AddInputParameter("@CommandType", SqlDbType.VarChar, commandType);
            parameters.AddInputParameter("@StatusCode", SqlDbType.Int, (int) statusCode);
            // Sent as an Xml parameter, so a non-null value must be well-formed XML.
            parameters.AddInputParameter("@UserSids", SqlDbType.Xml, sidsXml);

            var retVal = Execute_GetList("UmpSelectDataBaseOperationList", parameters);

            retVal.ForEach(delegate(DatabaseOperation item)
            {
                // ToString gives the member name, and GetField looks up the enum field of that
                // name. Status must therefore hold a named EStatusCode member, or GetField finds
                // no field.
                var attributes =
                    (DescriptionAttribute[])typeof (EStatusCode).GetField(item.Status.ToString()).GetCustomAttributes(typeof (DescriptionAttribute), false);
                // A member carrying a Description attribute shows that text; a member without one
                // falls back to its own name.
                item.StatusDescription = attributes.Length > 0
                    ? attributes[0].Description
                    : item.Status.ToString();
                // HTML-encodes the error text here, so callers must not encode it again or "<"
                // would show as "&amp;lt;".
                item.ErrorMessageText = HttpUtility.HtmlEncode(item.ErrorMessageText);
            });

            return retVal;
        }

        public void CancelRequest(int requestId, string userName)
        {
            var parameters = new List<SqlParameter>();

            // No output parameter is added, so the caller gets no result code back from the
            // cancel.
            parameters.AddInputParameter("@request_id", SqlDbType.Int, requestId);
            parameters.AddInputParameter("@user_name", SqlDbType.VarChar, userName);

            Execute_StoredProcedure("UmpCancelRequest", parameters);
        }
    }
}
