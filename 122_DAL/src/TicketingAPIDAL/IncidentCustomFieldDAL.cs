/*
 * Saves and reads the custom-field assignments for an alert configuration. Saving builds one SQL
 * batch that creates a temporary table and inserts one row per field. It then executes the stored
 * procedure with the alert config id and drops the table. Because the procedure runs in the same
 * session as the batch, it can read the temporary table. Reading is a plain stored-procedure call
 * that returns a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Entities;

namespace DAL.TicketingAPIDAL {
    public class IncidentCustomFieldDAL: ItemDAO<TicketingIncidentCustomField, Materializator<TicketingIncidentCustomField>> {

        protected IncidentCustomFieldDAL() { }

        public static IncidentCustomFieldDAL Instance {
            get {
                if (_instance == null) {
                    _instance = new IncidentCustomFieldDAL();
                }
                return (IncidentCustomFieldDAL)_instance;
            }
        }
        
        public void UmpSetCustomFieldAssignmentsByAlertConfig(List<TicketingIncidentCustomField> customFields, int alertconfigId) {
            // The constructor text and the first AppendLine join into a single CREATE TABLE
            // statement that declares the six columns each INSERT below fills.
            StringBuilder query = new StringBuilder("CREATE TABLE #customFieldsToInsert");
            query.AppendLine("(field_type VARCHAR(12), zonetype_id INT NULL, zonetype_name VARCHAR(255) NULL, value_to_populate VARCHAR(256) NULL, sn_field_label VARCHAR(256), sn_field_name VARCHAR(256))");

            List<SqlParameter> parameters = new List<SqlParameter>();
            // Each field gets parameter names suffixed with its index, which keeps them unique
            // within the batch. For example, two fields produce @FieldType0 and @FieldType1. An
            // empty list produces only the create, exec and drop statements.
            for (int i = 0; i < customFields.Count; i++) {
                TicketingIncidentCustomField customField = customFields[i];
                query.AppendLine("INSERT INTO #customFieldsToInsert (field_type, zonetype_id, zonetype_name, value_to_populate, sn_field_label, sn_field_name) VALUES (");

                query.AppendLine(string.Format("@FieldType{0},", i));
                parameters.Add(new SqlParameter(string.Format("@FieldType{0}", i), customField.FieldType));

                // A ZonetypeId of 0 is written as a literal SQL null, and no parameter is added
                // for it.
                if (customField.ZonetypeId == 0) {
                    query.AppendLine("null,");
                } else {
                    query.AppendLine(string.Format("@ZonetypeId{0},", i));
                    parameters.Add(new SqlParameter(string.Format("@ZonetypeId{0}", i), customField.ZonetypeId));
                }

                // ZonetypeName and ValueToPopulate that are null, empty or whitespace become
                // literal nulls. This applies the same rule as the ZonetypeId check above.
                if (string.IsNullOrWhiteSpace(customField.ZonetypeName)) {
                    query.AppendLine("null,");
                } else {
                    query.AppendLine(string.Format("@ZonetypeName{0},", i));
                    parameters.Add(new SqlParameter(string.Format("@ZonetypeName{0}", i), customField.ZonetypeName));
                }
                
                if (string.IsNullOrWhiteSpace(customField.ValueToPopulate)) {
                    query.AppendLine("null,");
                } else {
                    query.AppendLine(string.Format("@ValueToPopulate{0},", i));
                    parameters.Add(new SqlParameter(string.Format("@ValueToPopulate{0}", i), customField.ValueToPopulate));
                }

                // FieldType, SnFieldLabel and SnFieldName are always parameterized, whatever their
                // value.
                query.AppendLine(string.Format("@SnFieldLabel{0},", i));
                parameters.Add(new SqlParameter(string.Format("@SnFieldLabel{0}", i), customField.SnFieldLabel));

                query.AppendLine(string.Format("@SnFieldName{0})", i));
                parameters.Add(new SqlParameter(string.Format("@SnFieldName{0}", i), customField.SnFieldName));
            }

            // alertconfigId is an int, so formatting it straight into the EXEC text yields only a
            // number. The procedure runs before the DROP, while the temporary table still exists.
            query.AppendLine(string.Format("EXEC {0} {1}", "UmpSetCustomFieldAssignmentsByAlertConfig", alertconfigId));
            query.AppendLine("DROP TABLE #customFieldsToInsert");

            SqlCommand cmd = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "UmpSetCustomFieldAssignmentsByAlertConfig"), query.ToString());
            cmd.Parameters.AddRange(parameters.ToArray());

            // The connection is opened just before execution and closed in finally, so it is
            // released even when the batch throws.
            cmd.Connection.Open();
            try {
                cmd.ExecuteNonQuery();
            } finally {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// This reads back the assignments for one alert configuration through a stored procedure.
        /// </summary>
        public List<TicketingIncidentCustomField> UmpGetCustomFieldAssignmentsByAlertConfig(int alertconfigId) {
            var param = new List<SqlParameter>();
            param.AddInputParameter("@alertconfig_id", SqlDbType.Int, alertconfigId);

            return this.Execute_GetList("UmpGetCustomFieldAssignmentsByAlertConfig", param);
        }
    }
}
