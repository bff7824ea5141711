/*
 * Reads id, name and metadata from zuimetadata with inline SQL: the whole list sorted by name, or
 * a single row by id or by name. Instance creates the object on first access and keeps it in the
 * inherited _instance field.
 */
using System.Collections.Generic;
using Common;
using Entities;

namespace DAL
{
    public class UIMetadataDAL : ItemDAO<UIMetadata, UIMetadataMaterializator>
    {
        #region Singleton

        protected UIMetadataDAL()
        {
        }

        public static UIMetadataDAL Instance
        {
            get
            {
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
            const string query = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata ORDER BY metadataname";
            return Execute_GetList(query);
        }

        public UIMetadata GetUIMetadataById(int schemaId)
        {
            const string query = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata WHERE uimetadata_id = {0}";
            // The id is an int, so it is formatted straight into the query.
            return Execute_Get(string.Format(query, schemaId));
        }

        public UIMetadata GetUIMetadataByName(string metadataName)
        {
            const string query = @"SELECT uimetadata_id, metadataname, metadata FROM zuimetadata WHERE metadataname = '{0}'";
            // Quotes are escaped before the name goes inside the quoted literal for an exact-match
            // lookup.
            return Execute_Get(string.Format(query, Utils.EscapeSqlQuotes(metadataName)));
        }
    }
}
