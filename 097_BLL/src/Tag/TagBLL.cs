/*
 * Maps tag data contracts to tag key entities and back. For each add, update or delete, it writes
 * the change through the tag data layer and then records an audit log entry under the given user
 * SID. Updates first read the stored tag and log only the fields whose values differ, each with
 * its new and old value. GetTags and the lookups by id or by key map entities to data contracts.
 */
using System.Collections.Generic;
using System.Linq;
using AppServer.DataContracts;
using Common;
using Common.Enums;
using static Entities.Tag.Tag;

namespace BLL.Tag
{
    public class TagBLL
    {
        /// <summary>
        /// Copies the five tag fields one to one. MapEntityToDataContract maps the same five fields
        /// back the other way.
        /// </summary>
        private static TagKeyEntity MapDataContractToEntity(AppServer.DataContracts.Tag tag)
        {
            var tagKeyEntity = new TagKeyEntity
            {
                TagKeyID = tag.TagKeyID,
                TagKey = tag.TagKey,
                Product_Id = tag.Product_Id,
                ZoneType_Id = tag.ZoneType_Id,
                AssignmentType = tag.AssignmentType,
            };

            return tagKeyEntity;
        }

        private static AppServer.DataContracts.Tag MapEntityToDataContract(TagKeyEntity item)
        {
            var tag = new AppServer.DataContracts.Tag(item.TagKeyID, item.TagKey, item.Product_Id, item.ZoneType_Id, item.AssignmentType);

            return tag;
        }

        public static void Add(AppServer.DataContracts.Tag tag, string userSid)
        {
            TagKeyEntity tagKeyEntity = MapDataContractToEntity(tag);
            // The audit entries below are built after this call, so the logged TagKeyID is
            // whatever the entity holds once Add returns.
            DAL.Tag.TagDAL.Instance.Add(tagKeyEntity);

            var newAuditLogChanges = new List<Entities.AuditLogChange>
            {
                new Entities.AuditLogChange("dbo.tag.tag_id", "Tag Key ID", tagKeyEntity.TagKeyID.ToString(), null),
                new Entities.AuditLogChange("dbo.tag.tag_key", "Tag Key", tagKeyEntity.TagKey, null),
                new Entities.AuditLogChange("dbo.tag.product_id", "Product ID", "0", null),
                new Entities.AuditLogChange("dbo.tag.zonetype_id", "Zone Type ID", tagKeyEntity.ZoneType_Id.ToString(), null),
                new Entities.AuditLogChange("dbo.tag.assignment_type", "Assignment Type", tagKeyEntity.AssignmentType.ToString(), null)
            };

            // The create entry is logged with entity id 0. All five fields are listed as new
            // values with no old value, and the product id is always logged as "0", whatever the
            // tag holds.
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Create, EAuditLogEntityType.Tag, 0, newAuditLogChanges);
        }

        public static void DeleteTags(List<int> tagsToDelete, string userSid)
        {
            DAL.Tag.TagDAL.Instance.DeleteTags(tagsToDelete);

            // All ids are deleted in a single data-layer call first. Then one audit entry is
            // written per id, with the id given as both the new and the old value.
            foreach (int tag in tagsToDelete)
            {
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.Tag, tag, new List<Entities.AuditLogChange>
                {
                    new Entities.AuditLogChange("dbo.tag.tag_id", "Tag Key ID", tag.ToString(), tag.ToString())
                });
            }
        }

        /// <summary>
        /// Reads the stored tag by the incoming TagKeyID before writing, so the comparisons below
        /// see the old values. It compares four fields and writes an update entry only if at least
        /// one changed. For example, renaming key "env" to "stage" logs a single Tag Key change
        /// with old value "env".
        /// </summary>
        public static void Update(AppServer.DataContracts.Tag tag, string userSid)
        {
            // get the original setting before updating so we can log the status change
            TagKeyEntity originalTag = MapDataContractToEntity(TagBLL.GetTagById(tag.TagKeyID));

            var updatedTag = MapDataContractToEntity(tag);

            DAL.Tag.TagDAL.Instance.UpdateTag(updatedTag);

            var newAuditLogChanges = new List<Entities.AuditLogChange>();

            if (updatedTag.TagKey != originalTag.TagKey)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.tag_key", "Tag Key", updatedTag.TagKey, originalTag.TagKey));

            if (updatedTag.Product_Id != originalTag.Product_Id)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.product_id", "Product ID", updatedTag.Product_Id.ToString(), originalTag.Product_Id.ToString()));

            if (updatedTag.ZoneType_Id != originalTag.ZoneType_Id)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.zonetype_id", "Zone Type ID", updatedTag.ZoneType_Id.ToString(), originalTag.ZoneType_Id.ToString()));

            if (updatedTag.AssignmentType != originalTag.AssignmentType)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.assignment_type", "Assignment Type", updatedTag.AssignmentType.ToString(), originalTag.AssignmentType.ToString()));

            // A TagKeyID below int.MaxValue is logged as the entity id, so 42 is logged as 42. A
            // value of int.MaxValue or more is logged as 0.
            if (newAuditLogChanges.Any())
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Update, EAuditLogEntityType.Tag, updatedTag.TagKeyID < int.MaxValue ? (int?)updatedTag.TagKeyID : 0, newAuditLogChanges);
        }

        /// <summary>
        /// Follows the same read, write and compare steps as Update, but only the tag key and the
        /// assignment type are compared and logged. The data layer receives a separate mapping of
        /// the same contract.
        /// </summary>
        public static void UpdateTagZoning(AppServer.DataContracts.Tag tag, string userSid)
        {
            // get the original setting before updating so we can log the status change
            TagKeyEntity originalTag = MapDataContractToEntity(TagBLL.GetTagById(tag.TagKeyID));
            var updatedTag = MapDataContractToEntity(tag);

            DAL.Tag.TagDAL.Instance.UpdateTagZoning(MapDataContractToEntity(tag));

            var newAuditLogChanges = new List<Entities.AuditLogChange>();

            if (updatedTag.TagKey != originalTag.TagKey)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.tag_key", "Tag Key", updatedTag.TagKey, originalTag.TagKey));

            if (updatedTag.AssignmentType != originalTag.AssignmentType)
                newAuditLogChanges.Add(new Entities.AuditLogChange("dbo.tag.assignment_type", "Assignment Type", updatedTag.AssignmentType.ToString(), originalTag.AssignmentType.ToString()));

            if (newAuditLogChanges.Any())
                AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Update, EAuditLogEntityType.Tag, updatedTag.TagKeyID < int.MaxValue ? (int?)updatedTag.TagKeyID : 0, newAuditLogChanges);
        }

        /// <summary>
        /// Deletes one tag, then logs its id as both the new and the old value.
        /// </summary>
        public static void Delete(int id, string userSid)
        {
            DAL.Tag.TagDAL.Instance.DeleteTag(id);
            AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Delete, EAuditLogEntityType.Tag, id, new List<Entities.AuditLogChange>
            {
                new Entities.AuditLogChange("dbo.tag.tag_id", "Tag Key ID", id.ToString(), id.ToString())
            });
        }

        public static List<AppServer.DataContracts.Tag> GetTags()
        {
            var tags = new List<AppServer.DataContracts.Tag>();

            List<TagKeyEntity> entityList = DAL.Tag.TagDAL.Instance.GetTags();

            foreach (TagKeyEntity item in entityList)
            {
                // Builds each contract with the same constructor arguments that
                // MapEntityToDataContract uses.
                tags.Add(new AppServer.DataContracts.Tag(item.TagKeyID, item.TagKey, item.Product_Id, item.ZoneType_Id, item.AssignmentType));
            }

            return tags;
        }

        public static AppServer.DataContracts.Tag GetTagById(long id)
        {
            // The entity is handed straight to the mapper, which reads its fields.
            TagKeyEntity entity = DAL.Tag.TagDAL.Instance.GetTagById(id);
            return MapEntityToDataContract(entity);
        }

        public static AppServer.DataContracts.Tag GetTagByKey(string key)
        {
            TagKeyEntity entity = DAL.Tag.TagDAL.Instance.GetTagByKey(key);
            return MapEntityToDataContract(entity);
        }
    }
}
