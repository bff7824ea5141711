/*
 * Holds one row of main.cvPlan, which pairs a plan id and name with a storage policy id, name and
 * description. It can be filled by LINQ to SQL or from a DbDataReader. Unlike the reader
 * constructors that assign every column, this one skips NULL columns.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvPlan")]
    public class CvPlan
    {
        private int _planId;

        private string _planName;

        private int _storagePolicyId;

        private string _storagePolicyName;

        private string _storagePolicyDescription;

        /// <summary>
        /// Checks IsDBNull before each assignment, so a NULL column leaves its field at the
        /// default: null for the text properties and 0 for PlanId and StoragePolicyId. A NULL
        /// StoragePolicyId therefore reads back as 0, the same as a stored 0.
        /// </summary>
        public CvPlan(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
            {
                // The ordinal is looked up twice for each property. A missing column still makes
                // GetOrdinal fail, even though NULL values are tolerated.
                if (!r.IsDBNull(r.GetOrdinal(item.Name)))
                    item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
            }
        }

        public CvPlan()
        {
        }

        /// <summary>
        /// CanBeNull=false governs only the LINQ to SQL mapping. The reader constructor accepts
        /// NULL in this column and yields 0.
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

        /// <summary>
        /// Like PlanId, StoragePolicyId must arrive from the reader as an Int32, because SetValue
        /// does not narrow wider integers.
        /// </summary>
        [Column(Storage = "_storagePolicyId", Name = "StoragePolicyId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int StoragePolicyId
        {
            get => _storagePolicyId;
            set
            {
                if (_storagePolicyId != value)
                {
                    _storagePolicyId = value;
                }
            }
        }

        [Column(Storage = "_storagePolicyName", Name = "StoragePolicyName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string StoragePolicyName
        {
            get => _storagePolicyName;
            set
            {
                if (!(_storagePolicyName == value))
                {
                    _storagePolicyName = value;
                }
            }
        }

        [Column(Storage = "_storagePolicyDescription", Name = "StoragePolicyDescription", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string StoragePolicyDescription
        {
            get => _storagePolicyDescription;
            set
            {
                if (!(_storagePolicyDescription == value))
                {
                    _storagePolicyDescription = value;
                }
            }
        }
    }
}
