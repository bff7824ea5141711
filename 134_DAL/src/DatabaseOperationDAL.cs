using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;

    /// <summary>
    /// Implements the DatabaseOperation Data Access Layer member class.
    /// </summary>
    public class DatabaseOperationDAL : DAL.Helpers.ItemDAO<Entities.DatabaseOperation, DatabaseOperationMaterializator>
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Class constuctor.
        /// </summary>
        protected DatabaseOperationDAL()
            : base()
        {
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The singleton instance getter.
        /// </summary>
        public new static DatabaseOperationDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DatabaseOperationDAL();

                return (DatabaseOperationDAL)_instance;
            }
        }

        #endregion

        #region READ_METHODS

        #region SELECT_DATABASE_OPERATION_LIST

        /// <summary>
        /// Selects a database operations list.
        /// </summary>
        /// <param name="commandType">The command type to select.</param>
        /// <param name="statusCode">The status code of the actions to select.</param>
        /// <returns>List of Entities.DatabaseOperation objects that match the provided criteria.</returns>
        public List<Entities.DatabaseOperation> GetDatabaseOperationList(string commandType,
                                                                         Common.Enums.EStatusCode statusCode,
                                                                         Common.Enums.ESchedulingStatus isScheduled,
                                                                         string sidsXml)
        {
            //Parameters declaration.
            List<SqlParameter> listParameters = new List<SqlParameter>();
            // Enums are sent as their int values, so renumbering EStatusCode or ESchedulingStatus
            // changes what the query matches.
            listParameters.AddInputParameter("@IsScheduled", SqlDbType.Int, (int)isScheduled);
            listParameters.AddInputParameter("@CommandType", SqlDbType.VarChar, commandType);
            listParameters.AddInputParameter("@StatusCode", SqlDbType.Int, (int)statusCode);
            // The user sids go to the procedure as one XML value rather than as a list of
            // parameters.
            listParameters.AddInputParameter("@UserSids", SqlDbType.Xml, sidsXml);

            //Execution.
            List<Entities.DatabaseOperation> databaseOperations = this.Execute_GetList("UmpSelectDataBaseOperationList",
                                                                    listParameters);
            // Post-processing happens in memory after the query. An empty result just skips this
            // step.
            databaseOperations.ForEach((item) =>
            {
                // Uses the status's Description attribute when it has one. A status value with no
                // named enum member makes GetField return null and throws.
                DescriptionAttribute[] attributes = (DescriptionAttribute[])typeof(Common.Enums.EStatusCode).
                                                         GetField(item.Status.ToString()).
                                                         GetCustomAttributes(typeof(DescriptionAttribute), false);
                // With no attribute, the enum member's name is used as the description.
                item.StatusDescription = attributes.Length > 0 ? attributes[0].Description : item.Status.ToString();
                // HTML-encoded here, so the text shown to the page is encoded once. Encoding it
                // again downstream would display escaped entities.
                item.ErrorMessageText = HttpUtility.HtmlEncode(item.ErrorMessageText);
            });

            return databaseOperations;
        }

        #endregion

        #endregion

        #region UPDATE_METHODS

        #region CANCEL_REQUEST

        /// <summary>
        /// Cancels a request.
        /// </summary>
        /// <param name="requestId">The request's id.</param>
        public void CancelRequest(int requestId, string userName)
        {
            //Parameters declaration.
            List<SqlParameter> listParameters = new List<SqlParameter>();
            // The user name goes to the procedure along with the request id to cancel.
            listParameters.AddInputParameter("@request_id", SqlDbType.Int, requestId);
            listParameters.AddInputParameter("@user_name", SqlDbType.VarChar, userName);

            //Execution
            this.Execute_StoredProcedure("UmpCancelRequest", listParameters);
        }

        #endregion

        #endregion

    }

    #region MATERIALIZATOR

    /// <summary>
    /// Materializes a Entities.DatabaseOperation object.
    /// </summary>
    public class DatabaseOperationMaterializator : DAL.Helpers.MaterializatorBase<Entities.DatabaseOperation>
    {

        #region SELECT_METHODS

        ///<summary>
        ///Reads the data reader to form a Entities.DatabaseOperation object.
        ///</summary>
        ///<param name="dataReader">The datareader containing a selected typed values.</param>
        ///<returns>A strongly typed Entities.DatabaseOperation object.</returns>
        protected override Entities.DatabaseOperation ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DatabaseOperation>();
        }

        #endregion

    }

    #endregion
}
