/*
 * Maps rows of the main.tsm_policy_options table, each an option_name and option_value pair of
 * text columns. The setters skip equal values and call the partial Changing and Changed hooks
 * around the field write, but they raise no change events. A tracking DataContext therefore has to
 * keep its own copy of the original values to detect edits.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.tsm_policy_options")]
    public partial class TsmPolicyOptions
    {
        private string _optionName;

        private string _optionValue;

        partial void OnCreated();

        partial void OnOptionNameChanging(string value);

        partial void OnOptionNameChanged();

        partial void OnOptionValueChanging(string value);

        partial void OnOptionValueChanged();

        public TsmPolicyOptions()
        {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string OptionName
        {
            get
            {
                return this._optionName;
            }
            set
            {
                if ((this._optionName != value))
                {
                    this.OnOptionNameChanging(value);
                    // Unlike TsmPolicyNodes, nothing is raised before or after the write, so only
                    // the partial hooks can observe a change to the option name.
                    this._optionName = value;
                    this.OnOptionNameChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string OptionValue
        {
            get
            {
                return this._optionValue;
            }
            set
            {
                if ((this._optionValue != value))
                {
                    this.OnOptionValueChanging(value);
                    // The string comparison above is ordinal and case-sensitive, so changing only
                    // the case of the value still counts as a change.
                    this._optionValue = value;
                    this.OnOptionValueChanged();
                }
            }
        }
    }
}
