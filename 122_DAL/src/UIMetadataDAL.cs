/*
 * Reads UI metadata rows (id, name and metadata text) from the zuimetadata table with inline SQL
 * and maps them through UIMetadataMaterializator; callers go through the lazily created Instance.
 */
namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;

    using Entities;
    using Common;

    public class UIMetadataDAL : ItemDAO<Entities.UIMetadata, UIMetadataMaterializator>
    {
        #region Singleton Pattern
        protected UIMetadataDAL()
        {
        }

        public static UIMetadataDAL Instance
        {
            get
            {
                // The instance is created on the first read of Instance and kept in _instance,
                // which is cast back to UIMetadataDAL.
                if (_instance == null)
                {
                    _instance = new UIMetadataDAL();
                }

                return (UIMetadataDAL)_instance;
            }
        }
        #endregion

        public List<UIMetadata> GetUIMetadataList()
        {
            string sql = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata ORDER BY metadataname";
            return Execute_GetList(sql);
        }

        public UIMetadata GetUIMetadataById(int schemaId)
        {
            string sql = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata WHERE uimetadata_id = {0}";
            return Execute_Get(string.Format(sql, schemaId));
        }

        public UIMetadata GetUIMetadataByName(string metadataName)
        {
            string sql = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata WHERE metadataname = '{0}'";
            // Single quotes are doubled before the name is placed inside the quoted literal, so
            // ab'c becomes 'ab''c' in the SQL text.
            return Execute_Get(string.Format(sql, metadataName == null ? null : metadataName.Replace("'", "''")));
        }
    }
}
