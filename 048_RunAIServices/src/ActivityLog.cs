/*
 * Forwards messages to the DAL activity log with a "RunAIServices: " prefix, gated by a flag that
 * is set only after a database connection opens. Callers call initializeConnection first; if it
 * was never called or it threw, AddActivityLog silently drops messages, and closeConnection does
 * nothing.
 */
using System;
using System.Data.SqlClient;
using DAL;

namespace RunAIServices
{
    public class ActivityLog
    {
        private SqlConnection _connection;
        private bool _connectionIsValid = false;

        public void initializeConnection()
        {
            try
            {
                _connection = DbHelper.GetConnection();
                _connection.Open();
                _connectionIsValid = true;
            }
            catch (Exception)
            {
                // The flag is cleared before rethrowing, so a caller that catches the exception
                // can keep calling AddActivityLog without error.
                _connectionIsValid = false;
                throw;
            }
        }

        public void closeConnection()
        {
            if (_connectionIsValid)
            {
                _connection.Close();
                _connectionIsValid = false;
            }
        }

        public void AddActivityLog(string message_text, int request_id, DAL.ActivityLog.LevelCode level_code, string message_code = "")
        {
            if (_connectionIsValid)
            {
                message_text = "RunAIServices: " + message_text;
                DAL.ActivityLog.AddActivityLog(message_text, request_id, level_code, message_code);
            }
        }
    }
}
