using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    /// <summary>
    /// Access for MediaPool classes
    /// </summary>
    public class MediaPoolDAL : ItemDAO<MediaPool, MediaPoolMaterializator>
    {
        protected MediaPoolDAL() {}

        /// <summary>
        /// Static instance.
        /// </summary>
        public static MediaPoolDAL Instance
        {
            get
            {
                 // Lazy creation with no lock, so concurrent first calls may each create an
                 // instance; the last one assigned is kept.
                 if ( _instance == null )
                 {
                    _instance = new MediaPoolDAL();
                 }
                return (MediaPoolDAL)_instance;
            }
        }

        #region Public methods
        /// <summary>
        /// Gets Media Pool list
        /// </summary>
        /// <returns>List of Media Pool</returns>
        public List<MediaPool> GetMediaPoolList()
        {
            string sql = "SELECT mediapool_id, mediapoolname, server_id, mediapooltypename, backuptype_id " +
                                    "FROM [mediapool] ORDER BY mediapoolname";
            // Results are ordered by name, so callers receive pools sorted alphabetically.
            return Execute_GetList(sql);
         }

        /// <summary>
        /// Get media pool by Id
        /// </summary>
        /// <param name="id">Media pool Id</param>
        /// <returns>Found entity or null</returns>
        public MediaPool GetMediaPoolById(int id)
        {
            string sql = "SELECT mediapool_id, mediapoolname, server_id, mediapooltypename, backuptype_id " +
                         "FROM [mediapool] WHERE mediapool_id = {0}";

            // The int is formatted straight into the SQL text, so the statement text depends only
            // on the numeric id.
            return Execute_Get(string.Format(sql, id));
        }
        #endregion
    }
}
