/*
 * Reads media pools with inline SELECT text instead of stored procedures. The ItemDAO base runs
 * the query and maps each row through MediaPoolMaterializator. The single instance is created
 * lazily in the inherited _instance field.
 */
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    #region protected methods

    public class MediaPoolDAL : ItemDAO<MediaPool, MediaPoolMaterializator>
    {
        protected MediaPoolDAL()
        {

        }

        public static MediaPoolDAL Instance
        {
            get
            {

                if (_instance == null)
                {
                    _instance = new MediaPoolDAL();
                }

                return (MediaPoolDAL)_instance;
            }
        }

        public List<MediaPool> GetMediaPoolList()
        {
            // Returns every pool sorted by name. The selected columns are the ones ReadObject maps
            // onto MediaPool.
            string query = "SELECT mediapool_id, mediapoolname, server_id, mediapooltypename, backuptype_id FROM [mediapool]" +
                " ORDER BY mediapoolname";
            return this.Execute_GetList(query);
        }

        public MediaPool GetMediaPoolById(int id)
        {
            // The int id is formatted straight into the text; for example, 7 gives "WHERE
            // mediapool_id = 7".
            string query = "SELECT mediapool_id, mediapoolname, server_id, mediapooltypename, backuptype_id FROM [mediapool]" +
                " WHERE mediapool_id = {0}";

            return Execute_Get(string.Format(query, id));
        }
    }

    public class MediaPoolMaterializator : MaterializatorBase<MediaPool>
    {
        protected override MediaPool ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<MediaPool>();
        }
    }

    #endregion protected methods
}
