/*
 * Maps rows of main.policy_copy_options, each a name and value pair that belongs to one copy
 * through copy_id. Its PolicyCopy property keeps the link two-way: it moves the option between the
 * copies' PolicyCopyOptions sets and copies the copy's CopyID into the key field. The setters
 * raise no change events.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;

    /// <summary>
    /// No column here is marked IsPrimaryKey, so the mapping names no key for these rows.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_copy_options")]
    public class PolicyCopyOptions
    {
        public PolicyCopyOptions()
        {
        }

        private string _copyID;

        private string _optionName;

        private string _optionValue;
    
        private DbLinq.Data.Linq.EntityRef<PolicyCopy> _policyCopy;
    
        /// <summary>
        /// Must match PolicyCopy.CopyID. Writing it directly leaves the object held in _policyCopy
        /// unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_copyID", Name="copy_id", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string CopyID
        {
            get { return this._copyID; }
            set
            {
                if (this._copyID != value)
                {
                    this._copyID = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string OptionName
        {
            get { return this._optionName; }
            set
            {
                if (this._optionName != value)
                {
                    this._optionName = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string OptionValue
        {
            get { return this._optionValue; }
            set
            {
                if (this._optionValue != value)
                {
                    this._optionValue = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyCopy", OtherKey="CopyID", ThisKey="CopyID", Name="fk_policy_copy_options_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public PolicyCopy PolicyCopy
        {
            get { return this._policyCopy.Entity; }
            set
            {
                // For example, assign copy C: the reference is stored, then
                // C.PolicyCopyOptions.Add runs C's Attach callback, which assigns C back here.
                // That call returns because C is already held, and _copyID becomes C.CopyID.
                if ((object)this._policyCopy.Entity != (object)value)
                {
                    if ((this._policyCopy.Entity != null))
                    {
                        var previousValue = this._policyCopy.Entity;
                        // The reference is cleared before Remove so that the old copy's Detach
                        // callback, which assigns null here, ends at once.
                        this._policyCopy.Entity = null;
                        previousValue.PolicyCopyOptions.Remove(this);
                    }
                    this._policyCopy.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyCopyOptions.Add(this);
                        this._copyID = value.CopyID;
                    }
                    else
                        this._copyID = default(string);
                }
            }
        }
    }
}
