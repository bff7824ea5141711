/*
 * Stores and reads alert configurations through stored procedures, using one shared instance
 * created on first access. Adding and updating both map the AlertConfig properties, plus the
 * caller's SID and name, to typed SQL parameters. Adding reads the new id back from an output
 * parameter by its position in the list. Updating returns the row the procedure produces. The read
 * and delete methods send either no parameters or only the configuration id.
 */
using System;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertConfigDAL : ItemDAO<AlertConfig, AlertConfigMaterializator>
    {
        protected AlertConfigDAL() : base()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards; the inherited _instance field holds it
        /// and is cast back to this type.
        /// </summary>
        public static AlertConfigDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertConfigDAL();
                }

                return _instance as AlertConfigDAL;
            }
        }

        /// <summary>
        /// Inserts a new configuration through UmpAddAlertConfig and returns the id the procedure
        /// assigns.
        /// </summary>
        public int AddAlertConfig(AlertConfig config, string userSid, string user)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@alert_name", SqlDbType.VarChar, config.AlertName);
            parameters.AddInputParameter("@alert_emails", SqlDbType.VarChar, config.AlertEmails);
            parameters.AddInputParameter("@alert_email_message", SqlDbType.VarChar, config.AlertEmailMessage);
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, config.SavedReportId);
            parameters.AddInputParameter("@signaliflessthan_count", SqlDbType.Int, config.SignalIfLessThanCount);
            parameters.AddInputParameter("@signalifmorethan_count", SqlDbType.Int, config.SignalIfMoreThanCount);
            parameters.AddInputParameter("@runasuser", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, user);
            parameters.AddInputParameter("@filetypes", SqlDbType.VarChar, config.FileTypes);
            parameters.AddInputParameter("@enabled", SqlDbType.Bit, config.Enabled);
            parameters.AddInputParameter("@calculation_type", SqlDbType.VarChar, config.CalculationType);
            parameters.AddInputParameter("@absoluteURI", SqlDbType.VarChar, config.AbsoluteURI);
            parameters.AddInputParameter("@ticket_templates", SqlDbType.Xml, config.TicketTemplatesXml);
            parameters.AddInputParameter("@writeToEventViewer", SqlDbType.Bit, config.WriteToEventViewer);
            parameters.AddInputParameter("@onlyAlertNoData", SqlDbType.Bit, config.OnlyAlertNoData);

            parameters.AddInputParameter("@alertconfig_type_id", SqlDbType.Int, config.AlertConfigTypeId);
            parameters.AddInputParameter("@snow_instance_id", SqlDbType.Int, config.SnowInstanceId);
            parameters.AddInputParameter("@outcometype_id", SqlDbType.Int, config.OutcomeTypeId);

            parameters.AddInputParameter("@default_impact", SqlDbType.Int, config.DefaultImpact);
            parameters.AddInputParameter("@default_urgency", SqlDbType.Int, config.DefaultUrgency);
            parameters.AddInputParameter("@details_for_worknotes", SqlDbType.VarChar, config.DetailsForWorknotes);
            parameters.AddInputParameter("@email_WhenOpenTicketFails", SqlDbType.Bit, config.EmailWhenOpenTicketFails);
            parameters.AddInputParameter("@alert_properties_xml", SqlDbType.Xml, config.AlertPropertiesXml);

            // The three output parameters must stay last and in this order, because the new id is
            // read back by position rather than by name.
            parameters.AddOutputParameter("@alertconfig_id", SqlDbType.Int, config.AlertConfigId);
            parameters.AddOutputParameter("@datecreated", SqlDbType.DateTime, config.DateCreated);
            parameters.AddOutputParameter("@dateupdated", SqlDbType.DateTime, config.DateUpdated);

            //execute procedure and get new alert config id which is being returned from sql procedure
            Execute_StoredProcedure("UmpAddAlertConfig", parameters);
            // With 23 inputs and 3 outputs the list holds 26 parameters, so Count - 3 is index 23,
            // the @alertconfig_id output. Adding a parameter after the outputs would make this
            // read the wrong one, and a DBNull value would make the int cast throw.
            int newAlertConfigId = (int)parameters[parameters.Count - 3].Value;
            return newAlertConfigId;
        }

        /// <summary>
        /// Writes the fields of an existing configuration, identified by AlertConfigId, and returns
        /// the AlertConfig that Execute_Get reads from UmpUpdateAlertConfig. Unlike adding, it also
        /// sends the latest completion date and takes only the update date as output.
        /// </summary>
        public AlertConfig UpdateAlertConfig(AlertConfig config, string userSid, string user)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@alertconfig_id", SqlDbType.Int, config.AlertConfigId);
            parameters.AddInputParameter("@alert_name", SqlDbType.VarChar, config.AlertName);
            parameters.AddInputParameter("@alert_emails", SqlDbType.VarChar, config.AlertEmails);
            parameters.AddInputParameter("@alert_email_message", SqlDbType.VarChar, config.AlertEmailMessage);
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, config.SavedReportId);
            parameters.AddInputParameter("@signaliflessthan_count", SqlDbType.Int, config.SignalIfLessThanCount);
            parameters.AddInputParameter("@signalifmorethan_count", SqlDbType.Int, config.SignalIfMoreThanCount);
            parameters.AddInputParameter("@runasuser", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, user);
            parameters.AddInputParameter("@filetypes", SqlDbType.VarChar, config.FileTypes);
            parameters.AddInputParameter("@enabled", SqlDbType.Bit, config.Enabled);
            parameters.AddInputParameter("@calculation_type", SqlDbType.VarChar, config.CalculationType);
            parameters.AddInputParameter("@absoluteURI", SqlDbType.VarChar, config.AbsoluteURI);
            parameters.AddInputParameter("@ticket_templates", SqlDbType.Xml, config.TicketTemplatesXml);
            parameters.AddInputParameter("@writeToEventViewer", SqlDbType.Bit, config.WriteToEventViewer);
            parameters.AddInputParameter("@onlyAlertNoData", SqlDbType.Bit, config.OnlyAlertNoData);

            parameters.AddInputParameter("@alertconfig_type_id", SqlDbType.Int, config.AlertConfigTypeId);
            parameters.AddInputParameter("@snow_instance_id", SqlDbType.Int, config.SnowInstanceId);
            parameters.AddInputParameter("@outcometype_id", SqlDbType.Int, config.OutcomeTypeId);

            parameters.AddInputParameter("@default_impact", SqlDbType.Int, config.DefaultImpact);
            parameters.AddInputParameter("@default_urgency", SqlDbType.Int, config.DefaultUrgency);
            parameters.AddInputParameter("@details_for_worknotes", SqlDbType.VarChar, config.DetailsForWorknotes);
            parameters.AddInputParameter("@email_WhenOpenTicketFails", SqlDbType.Bit, config.EmailWhenOpenTicketFails);
            parameters.AddInputParameter("@alert_properties_xml", SqlDbType.Xml, config.AlertPropertiesXml);

            // An unset DateTime (DateTime.MinValue, year 1) lies below the range of SQL Server's
            // datetime type, which starts in 1753. It is therefore replaced by
            // SqlDateTime.MinValue, and that value is written back into the caller's config
            // object.
            if (DateTime.Compare(config.LatestCompletiondateUtc, DateTime.MinValue) == 0)
            {
                config.LatestCompletiondateUtc = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            }
            parameters.AddInputParameter("@latestcompletiondate_utc", SqlDbType.DateTime, config.LatestCompletiondateUtc);

            parameters.AddOutputParameter("@dateupdated", SqlDbType.DateTime, config.DateUpdated);

            AlertConfig item = Execute_Get("UmpUpdateAlertConfig", parameters);
            return item;
        }

        /// <summary>
        /// Runs UmpGetAlertDataForAllAlerts with no parameters and returns one AlertConfig per row.
        /// </summary>
        public List<AlertConfig> GetAlertDataForAllAlerts(string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<AlertConfig> alerts = Execute_GetList("UmpGetAlertDataForAllAlerts", parameters);
            return alerts;
        }

        /// <summary>
        /// Lists the configurations that UmpGetAllActiveAlertConfigs returns, with no parameters
        /// sent.
        /// </summary>
        public List<AlertConfig> GetAllActiveAlertConfigs()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<AlertConfig> configs = Execute_GetList("UmpGetAllActiveAlertConfigs", parameters);
            return configs;
        }

        /// <summary>
        /// Looks up a single configuration by its id through Execute_Get.
        /// </summary>
        public AlertConfig GetAlertConfigById(int alertconfig_id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@alertconfig_id", SqlDbType.Int, alertconfig_id);
            AlertConfig config = Execute_Get("UmpGetAlertConfigById", parameters);
            return config;
        }

        /// <summary>
        /// Returns the int that Execute_StoredProcedure yields for the delete procedure.
        /// </summary>
        public int DeleteAlertConfigById(int alertconfig_id, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@alertconfig_id", SqlDbType.Int, alertconfig_id);
            int result = Execute_StoredProcedure("UmpDeleteAlertConfigById", parameters);
            return result;
        }

    }
}
