/*
 * Holds one tag of a client as a client name, key and value. The object is mapped to a client-tags
 * table through LINQ to SQL attributes or filled from a DbDataReader row by reflection over its
 * public properties, and NULL columns are left unset.
 */
using System.Linq.Expressions;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Reflection;


namespace PelveVel
{
    [Table(Name = "main.cvClientTags")]
    public class CvClientTags
    {
        private string _clientName;
        private string _tagKey;
        private string _tagValue;
        /// <summary>
        /// Each property name (ClientName, TagKey, TagValue) must be a column of the reader's
        /// current row or GetOrdinal throws. Values are stored without conversion, so each must
        /// already be a string.
        /// </summary>
        public CvClientTags(DbDataReader r)
        {
            foreach (PropertyInfo item in GetType().GetProperties())
            {
                if (!r.IsDBNull(r.GetOrdinal(item.Name)))
                {
                    item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
                }
            }
        }
        public CvClientTags()
        {
        }

        [Column(Storage = "_clientName", Name = "clientName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string ClientName {
            get {
                return _clientName;
            }
            set {
                if ((_clientName != value))
                {
                    _clientName = value;
                }
            }
        }
        
        [Column(Storage = "_tagKey", Name = "tagKey", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string TagKey {
            get {
                return this._tagKey;
            }
            set {
                if ((this._tagKey != value))
                {
                    this._tagKey = value;
                }
            }
        }
        
        /// <summary>
        /// Unlike the other two columns, this one omits CanBeNull, so the mapper accepts NULL here,
        /// and the reader constructor leaves the field null for such rows.
        /// </summary>
        [Column(Storage = "_tagValue", Name = "tagValue", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string TagValue {
            get {
                return this._tagValue;
            }
            set {
                if ((this._tagValue != value))
                {
                    this._tagValue = value;
                }
            }
        }
    }
}
