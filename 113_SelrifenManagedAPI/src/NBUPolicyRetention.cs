/*
 * Maps rows of main.nbu_policy_retention through LINQ to SQL attributes to a text caption, a
 * required integer code and an optional integer Seconds value. As in the other mapped tables, no
 * primary key is declared, so rows can be read but not written through a DataContext.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_retention")]
    public class NBUPolicyRetention
    {
        public NBUPolicyRetention()
        {
        }

        private string _caption;

        [Column(Storage = "_caption", Name = "Caption", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Caption
        {
            get
            {
                return this._caption;
            }
            set
            {
                if ((this._caption != value))
                {
                    this._caption = value;
                }
            }
        }

        private long _code;

        /// <summary>
        /// Code is a plain long with CanBeNull = false, so a NULL in that column makes LINQ to SQL
        /// throw while reading the row. A new instance holds 0 until Code is assigned.
        /// </summary>
        [Column(Storage = "_code", Name = "Code", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public long Code
        {
            get
            {
                return this._code;
            }
            set
            {
                if ((this._code != value))
                {
                    this._code = value;
                }
            }
        }

        private System.Nullable<long> _seconds;

        /// <summary>
        /// Seconds stays nullable, so a NULL there reads as null rather than 0.
        /// </summary>
        [Column(Storage = "_seconds", Name = "Seconds", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> Seconds
        {
            get
            {
                return this._seconds;
            }
            set
            {
                if ((this._seconds != value))
                {
                    this._seconds = value;
                }
            }
        }
    }
}
