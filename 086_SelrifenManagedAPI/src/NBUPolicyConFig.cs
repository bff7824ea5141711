/*
 * Maps the name and value text columns of main.nbu_policy_config for LINQ to SQL, and each Column
 * attribute points at the private field it fills on load. Nothing in the mapping marks Name as a
 * key, so several rows may carry the same name, and a lookup by name must choose among them.
 */
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_config")]
    public class NBUPolicyConFig
    {
        #region Name property

        
        private string _name;

        [Column(Storage = "_name", Name="name", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((_name != value))
                {
                    this._name = value;
                }
            }
        }
        #endregion

        #region Value property

        
        private string _value;

        [Column(Storage = "_value", Name="value", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if ((_value != value))
                {
                    this._value = value;
                }
            }
        }
        #endregion



    }
}
