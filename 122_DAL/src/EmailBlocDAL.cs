/*
 * Saves, fetches and deletes email blocs through stored procedures. The class is sealed, and its
 * single instance is built by a nested class's static constructor instead of the lazy _instance
 * check the other DALs use. Save sends the id as input/output together with the parameters from
 * CreateInsertUpdateParameters. It reads the result code from the last parameter and, on SUCCESS,
 * copies the saved id back onto the item. Id lists for fetch and delete travel as table-valued
 * parameters built by Utils.ToIdTable.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public sealed class EmailBlocDAL : ItemDAO<EmailBloc, EmailBlocMaterializator>
    {
        /// <summary>
        /// Private, so the only instance is the one EmailBlocDALCreator creates.
        /// </summary>
        private EmailBlocDAL() :base()
        {}
         
        public static EmailBlocDAL Instance
        {
            get { return EmailBlocDALCreator.instance;}
        }
        
        public EDBResult Save(EmailBloc item)
        {
            var parameters = new List<SqlParameter>();

            // Must stay first: on SUCCESS the saved id, whether new or existing, is read back from
            // parameters[0].
            parameters.AddInputOutputParameter("@emailbloc_id", SqlDbType.Int, item.Id);

            // Appends the zone ids, fields and @errorcode after the id, in that order; the result
            // cast below depends on @errorcode being last.
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Saving Email Bloc, the Email Bloc name is: " + item.Name);

            Execute_StoredProcedure("UmpSaveEmailBloc", parameters);

            var result = (EDBResult) parameters[parameters.Count - 1].Value;
            if (result == EDBResult.SUCCESS)
            {
                item.Id = (int) parameters[0].Value;
            }

            return result;
        }

        public EmailBloc GetById(int id)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@emailbloc_id", SqlDbType.Int, id);

            return Execute_Get("UmpGetEmailBlocById", parameters);
        }

        public List<EmailBloc> GetByIds(int[] ids)
        {
            var parameters = new List<SqlParameter>();

            var emailblocidtable = Utils.ToIdTable(ids);
            parameters.AddInputParameter("@emailbloc_ids", SqlDbType.Structured, emailblocidtable);

            return Execute_GetList("UmpGetEmailBlocsByIds", parameters);
        }

        public List<EmailBloc> GetEmailBlocsList()
        {
            var parameters = new List<SqlParameter>();

            return Execute_GetList("UmpGetEmailBlocsList", parameters);
        }

        public void Delete(List<int> ids)
        {
            var parameters = new List<SqlParameter>();
            var emailblocidtable = Utils.ToIdTable(ids.ToArray());
            parameters.AddInputParameter("@emailbloc_ids", SqlDbType.Structured, emailblocidtable);

            // The log entry is written before the procedure runs, so it appears even if the delete
            // fails.
            Log.Info($"Deleting email blocs, ids are: {string.Join(",", ids)}");
            Execute_StoredProcedure("UmpDeleteEmailBlocs", parameters);
        }
        private static void CreateInsertUpdateParameters(EmailBloc item, List<SqlParameter> parameters)
        {
            // Zone ids go as a table-valued parameter, so a bloc's whole zone set is sent in one
            // call.
            var zoneIdtable = Utils.ToIdTable(item.ZoneIds.ToArray());
            parameters.AddInputParameter("@zoneIds", SqlDbType.Structured, zoneIdtable);
            parameters.AddInputParameter("@name", SqlDbType.VarChar, item.Name);
            parameters.AddInputParameter("emailAddresses", SqlDbType.VarChar, item.EmailAddresses);
            parameters.AddInputParameter("uncPath", SqlDbType.VarChar, item.UNCPath);
            // Added last with a null starting value; Save reads the result from the end of the
            // list.
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
        }

        /// <summary>
        /// The runtime runs a static constructor once, on the type's first use, so Instance always
        /// returns the same object.
        /// </summary>
        private class EmailBlocDALCreator
        {
            internal static readonly EmailBlocDAL instance;

            static EmailBlocDALCreator()
            {
                instance = new EmailBlocDAL();
            }
        }
    }
}
