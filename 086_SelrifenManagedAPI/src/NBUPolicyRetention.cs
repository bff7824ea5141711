/*
 * Maps main.nbu_policy_retention rows for LINQ to SQL: a text caption, a required integer code and
 * an optional integer count of seconds, each filled on load through the private field named as
 * Storage. As with the other mapped classes here, no column is a primary key, so these rows can be
 * queried but not submitted.
 */
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_retention")]
    public class NBUPolicyRetention
    {
        #region Caption property

        
        private string _caption;

        [Column(Storage = "_caption", Name="Caption", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Caption
        {
            get
            {
                return this._caption;
            }
            set
            {
                if ((_caption != value))
                {
                    this._caption = value;
                }
            }
        }
        #endregion

        #region Code property

        
        private long _code;

        /// <summary>
        /// CanBeNull=false matches the non-nullable long: a row whose Code is NULL makes
        /// materialization throw. Seconds is different, and a NULL there becomes null.
        /// </summary>
        [Column(Storage = "_code", Name="Code", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode]
        public long Code
        {
            get
            {
                return this._code;
            }
            set
            {
                if ((_code != value))
                {
                    this._code = value;
                }
            }
        }
        #endregion

        #region Seconds property

        
        private Nullable<Int64> _seconds;

        [Column(Storage = "_seconds", Name="Seconds", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public Nullable<Int64> Seconds
        {
            get
            {
                return this._seconds;
            }
            set
            {
                // The lifted != treats two nulls as equal and null against 0 as unequal, so
                // clearing a stored 0 to null does change the field.
                if ((_seconds != value))
                {
                    this._seconds = value;
                }
            }
        }
        #endregion



    }
}
