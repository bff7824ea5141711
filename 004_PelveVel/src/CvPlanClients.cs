/*
 * Represents one row of main.cvPlanClients, which ties a plan id and name to an association name
 * and level and a client, display and subclient name. LINQ to SQL fills it from the Column
 * mappings and writes the Storage fields without calling the setters. The DbDataReader constructor
 * assigns through the setters, matching columns by property name. Column and property names match
 * throughout, so both paths read the same columns.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvPlanClients")]
    public class CvPlanClients
    {
        private int _planId;

        private string _planName;

        private string _associationName;

        private string _associationLevel;

        private string _clientName;

        private string _displayName;

        private string _subclientname;

        /// <summary>
        /// Assigns without a NULL check, so every column in the row must be non-NULL. PlanId must
        /// be an Int32; a DBNull or a wider integer makes SetValue throw. The row also needs one
        /// column per property name.
        /// </summary>
        public CvPlanClients(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
        }

        public CvPlanClients()
        {
        }

        /// <summary>
        /// Storage names the private field that LINQ to SQL fills by name, so renaming a field also
        /// requires updating its Storage string.
        /// </summary>
        [Column(Storage = "_planId", Name = "PlanId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int PlanId
        {
            get => _planId;
            set
            {
                if (_planId != value)
                {
                    _planId = value;
                }
            }
        }

        [Column(Storage = "_planName", Name = "PlanName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string PlanName
        {
            get => _planName;
            set
            {
                if (!(_planName == value))
                {
                    _planName = value;
                }
            }
        }

        [Column(Storage = "_associationName", Name = "AssociationName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string AssociationName
        {
            get => _associationName;
            set
            {
                if (!(_associationName == value))
                {
                    _associationName = value;
                }
            }
        }

        /// <summary>
        /// AssociationLevel is stored as text rather than as a number or an enum, so its values
        /// pass through unchanged.
        /// </summary>
        [Column(Storage = "_associationLevel", Name = "AssociationLevel", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string AssociationLevel
        {
            get => _associationLevel;
            set
            {
                if (!(_associationLevel == value))
                {
                    _associationLevel = value;
                }
            }
        }

        [Column(Storage = "_clientName", Name = "ClientName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientName
        {
            get => _clientName;
            set
            {
                if (!(_clientName == value))
                {
                    _clientName = value;
                }
            }
        }

        [Column(Storage = "_displayName", Name = "DisplayName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (!(_displayName == value))
                {
                    _displayName = value;
                }
            }
        }

        /// <summary>
        /// The Storage string _subclientname must match the field name exactly, including its
        /// lowercase spelling, for LINQ to SQL to find it.
        /// </summary>
        [Column(Storage = "_subclientname", Name = "SubClientName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SubClientName
        {
            get => _subclientname;
            set
            {
                if (!(_subclientname == value))
                {
                    _subclientname = value;
                }
            }
        }
    }
}
