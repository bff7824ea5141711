/*
 * Forwards an audit entry (user SID, action, entity type, optional entity id and list of changes)
 * straight to AuditLogDAL, with no checks or conversion.
 */
using System.Collections.Generic;
using Entities;
using Common.Enums;
using DAL;
using BLL.Authentication;
using System.Security.Principal;
using System.Web;

namespace BLL
{
    public static class AuditLogBLL
    {        
        public static void AddAuditLogEntry(string userSid, EAuditLogActionType actionType, EAuditLogEntityType entityType, int? entityId, List<AuditLogChange> auditLogChanges)
        {
            AuditLogDAL.AddAuditLogEntry(userSid, actionType, entityType, entityId, auditLogChanges);
        }
    }
}
