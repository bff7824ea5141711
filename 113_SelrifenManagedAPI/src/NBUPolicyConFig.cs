/*
 * Maps rows of main.nbu_policy_config to pairs of text name and value through LINQ to SQL
 * attributes. Both arrive as raw strings, and with no primary key column the type can be queried
 * but not written through a DataContext.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_config")]
    public class NBUPolicyConFig
    {
        public NBUPolicyConFig()
        {
        }

        private string _name;

        [Column(Storage = "_name", Name = "name", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // String != compares values ordinally, so setting null clears a stored string,
                // while null over null writes nothing.
                if ((this._name != value))
                {
                    this._name = value;
                }
            }
        }

        private string _value;

        [Column(Storage = "_value", Name = "value", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if ((this._value != value))
                {
                    this._value = value;
                }
            }
        }
    }
}
