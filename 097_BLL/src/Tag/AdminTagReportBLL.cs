/*
 * Builds the admin tag report. It loads all tag keys and all tag details, then turns each detail
 * into one grid row. Each row copies the detail's fields and attaches the tag key object that has
 * the same TagKeyID. The report holds the key list and the row list. Rows are appended after the
 * report is created, and they appear in it because the report holds that same list object.
 */
namespace BLL.Tag
{
    using System.Collections.Generic;
    using Entities.Tag;
    using System.Linq;

    public class AdminTagReportBLL
    {
        public static AdminTagReportEntity GetAdminTagReport()
        {
            // get the tag keys from the database
            List<AdminTagKeyEntity> tagKeys = DAL.Tag.AdminTagReportDAL.Instance.GetAdminTags();

            // get the tag details from the database
            List<AdminTagDetailEntity> adminTagDetails = DAL.Tag.AdminTagDetailReportDAL.Instance.GetAdminTagDetails();

            // create the grid entity list
            List<AdminTagValueGridEntity> gridTagValues = new List<AdminTagValueGridEntity>();

            AdminTagReportEntity report = new AdminTagReportEntity {
                tagKeys = tagKeys,
                tagValues = gridTagValues
            };

            foreach (AdminTagDetailEntity adminTagDetail in adminTagDetails)
            {
                // Tag is null when no key has this TagKeyID; if several keys match, the first one
                // is used.
                AdminTagValueGridEntity gridItem = new AdminTagValueGridEntity()
                {
                    TagKeyID = adminTagDetail.TagKeyID,
                    Tag = tagKeys.FirstOrDefault(t => t.TagKeyID == adminTagDetail.TagKeyID),
                    TagValue = adminTagDetail.TagValue,
                    CombinedTag = adminTagDetail.CombinedTag,
                    Source = adminTagDetail.Source,
                    ResourceClientCount = adminTagDetail.ResourceClientCount,
                    ResourceCmdbClientCount = adminTagDetail.ResourceCmdbClientCount,
                    ManualTag = adminTagDetail.ManualTag,
                    ZonesAssigned = adminTagDetail.ZonesAssigned
                };

                gridTagValues.Add(gridItem);
            }

            return report;
        }
    }
}
