/*
 * Maps a row of main.policy_info_options, a name/value option belonging to one policy, and raises
 * no change notifications, since its scalar setters only store the value. The PolicyInfo property
 * holds the parent through an EntityRef. It keeps the parent's PolicyInfoOptions set and the
 * stored PolicyID in step with that reference.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_info_options")]
	public class PolicyInfoOptions
	{
		
		private string _optionName;
		
		private string _optionValue;
		
		private string _policyID;
		
		private EntityRef<PolicyInfo> _policyInfo;
		
		public PolicyInfoOptions()
		{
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
					this._optionName = value;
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
					this._optionValue = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string PolicyID
		{
			get
			{
				return this._policyID;
			}
			set
			{
				if ((this._policyID != value))
				{
					this._policyID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfo", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_info_options_0", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public PolicyInfo PolicyInfo
		{
			get
			{
				return this._policyInfo.Entity;
			}
			// Order matters here. The old reference is cleared before removing from the old
			// parent's set, so the detach callback's assignment of null finds nothing to change.
			// The new reference is stored before Add, so the attach callback's assignment is a
			// no-op. Example: moving from parent A to B removes this from A's set, adds it to B's,
			// and copies B.PolicyID; assigning null sets PolicyID to null.
			set
			{
				if ((this._policyInfo.Entity != value))
				{
					if ((this._policyInfo.Entity != null))
					{
						PolicyInfo previousPolicyInfo = this._policyInfo.Entity;
						this._policyInfo.Entity = null;
						previousPolicyInfo.PolicyInfoOptions.Remove(this);
					}
					this._policyInfo.Entity = value;
					if ((value != null))
					{
						value.PolicyInfoOptions.Add(this);
						this._policyID = value.PolicyID;
					}
					else
					{
						this._policyID = default(string);
					}
				}
			}
		}
	}
}
