/*
 * Picks a job key for an activity node: the series id first, then Fid, and otherwise a fresh
 * random GUID. A GUID key differs on every call, so such a node never matches an earlier one.
 */
using RubrikSecurityCloud.Dto;
using System;

namespace RubrikSecurityCloud.Bll.Helpers
{
    public static class BackupJobKeyFactory
    {
        public static string CreateKey(ActivitySeriesNode node)
        {
            if (node == null)
            {
                return Guid.NewGuid().ToString();
            }

            if (!string.IsNullOrWhiteSpace(node.ActivitySeriesId))
            {
                return node.ActivitySeriesId;
            }

            if (!string.IsNullOrWhiteSpace(node.Fid))
            {
                return node.Fid;
            }

            return Guid.NewGuid().ToString();
        }
    }
}
