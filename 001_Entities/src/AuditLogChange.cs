/*
 * Records one changed column for an audit log: its database column name, friendly name, value and
 * optional old value.
 */
namespace Entities
{
    public class AuditLogChange
    {
        public AuditLogChange()
        {
        }

        /// <summary>
        /// OldValue defaults to null, so callers recording a value without a previous one can omit
        /// it.
        /// </summary>
        public AuditLogChange(string dbColumnName, string friendlyName, string value, string oldValue = null)
        {
            DbColumnName = dbColumnName;
            FriendlyName = friendlyName;
            Value = value;
            OldValue = oldValue;
        }

        public string DbColumnName { get; set; }

        public string FriendlyName { get; set; }

        public string Value { get; set; }

        public string OldValue { get; set; }
    }
}
