using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using Extensions = Common.Extensions;
using TagKeyEntity = Entities.Tag.Tag.TagKeyEntity;

namespace DAL.Tag
{
    /// <summary>
    /// DAL for Tag
    /// </summary>
    public sealed class TagDAL : ItemDAO<TagKeyEntity, TagMaterializator>
    {
        private TagDAL() { }

        public static TagDAL Instance
        {
            get
            {
                // The runtime creates Nested.instance once, on first access, so no locking is
                // needed here.
                return Nested.instance;
            }
        }

        /// <summary>
        /// Get Tag by id.
        /// </summary>
        /// <param name="id">Tag Id</param>
        /// <returns>TagKeyEntity</returns>
        public TagKeyEntity GetTagById(long id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            // The id is a long but is sent as SqlDbType.Int, so the procedure sees it as a 32-bit
            // value.
            paramList.AddInputParameter("@Id", SqlDbType.Int, id);
            return Execute_Get("UmpGetTagById", paramList);
        }

        /// <summary>
        /// Get Tag by key.
        /// </summary>
        /// <param name="key">Tag Key</param>
        /// <returns>TagKeyEntity</returns>
        public TagKeyEntity GetTagByKey(string key)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@key", SqlDbType.VarChar, key);
            // Matches by key string, sent as VarChar with no explicit size.
            return Execute_Get("UmpGetTagByKey", paramList);
        }

        /// <summary>
        /// Gets Tags
        /// </summary>
        public List<TagKeyEntity> GetTags()
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            // An empty parameter list is passed because UmpGetTags takes no arguments.
            return this.Execute_GetList("UmpGetTags", paramList);
        }


        /// <summary>
        /// Adds new TagKeyEntity item.
        /// </summary>
        /// <param name="item">TagKeyEntity which will be added</param>
        public void Add(TagKeyEntity item)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            // The output parameter stays first in the list, because the new id is read back from
            // paramList[0] below.
            paramList.AddOutputParameter("@tag_id", SqlDbType.Int, 0);
            paramList.AddInputParameter("@tag_key", SqlDbType.VarChar, item.TagKey);
            paramList.AddInputParameter("@zonetype_id", SqlDbType.Int, item.ZoneType_Id);
            paramList.AddInputParameter("@assignment_type", SqlDbType.Int, item.AssignmentType);
            this.Execute_StoredProcedure("UmpAddTag", paramList);
            // Writes the database-assigned id back into the caller's item. The cast assumes the
            // procedure set an int value.
            item.TagKeyID = (int)paramList[0].Value;
        }

        /// <summary>
        /// Delete Tags.
        /// </summary>
        /// <param name="tagsToDelete">Ids of the tags which will be deleted</param>
        public void DeleteTags(List<int> tagsToDelete)
        {
            // The ids go to the procedure as one table-valued parameter, so all deletes happen in
            // one call. A null list is passed as null into ToIdTable.
            DataTable tagsToDeleteTable = Common.Utils.ToIdTable(tagsToDelete?.ToArray());

            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@tagsToDelete", SqlDbType.Structured, tagsToDeleteTable);
            this.Execute_StoredProcedure("UmpDeleteTags", paramList);
        }

        /// <summary>
        /// Updates existing Tag item in Database.
        /// </summary>
        /// <param name="item">Tag to update</param>
        public void UpdateTag(TagKeyEntity item)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@tag_id", SqlDbType.Int, item.TagKeyID);
            paramList.AddInputParameter("@tag_key", SqlDbType.VarChar, item.TagKey);
            paramList.AddInputParameter("@product_id", SqlDbType.Int, item.Product_Id);
            // Changes only the key and product; zoning is changed separately through
            // UpdateTagZoning.
            this.Execute_StoredProcedure("UmpUpdateTag", paramList);
        }

        /// <summary>
        /// Updates existing Tag zoning in Database.
        /// </summary>
        /// <param name="item">Tag to update</param>
        public void UpdateTagZoning(TagKeyEntity item)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@tag_id", SqlDbType.Int, item.TagKeyID);
            paramList.AddInputParameter("@new_zonetype_id", SqlDbType.Int, item.ZoneType_Id);
            paramList.AddInputParameter("@new_assignment_type", SqlDbType.Int, item.AssignmentType);
            // Sets the new zone type and assignment type for an existing tag id.
            this.Execute_StoredProcedure("UmpUpdateTagZoning", paramList);
        }

        /// <summary>
        /// Deletes Tag
        /// </summary>
        public void DeleteTag(int id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@tag_id", SqlDbType.Int, id);
            this.Execute_StoredProcedure("UmpDeleteTag", paramList);
        }

        private class Nested
        {
            // instance is initialized lazily on first request for it
            internal static readonly TagDAL instance = new TagDAL();

            /// <summary>
            /// The explicit static constructor stops the type being marked beforefieldinit, so
            /// instance is created only on first access to Nested.
            /// </summary>
            static Nested() { }
        }
    }
}
