/*
 * Maps a row of main.policy_target_options, a name/value option owned by one target, and raises no
 * change notifications. The PolicyTarget property holds the owner through an EntityRef. It keeps
 * the owner's PolicyTargetOptions set and the stored TargetID in step with that reference.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_target_options")]
	public class PolicyTargetOptions
	{
		
		private string _optionName;
		
		private string _optionValue;
		
		private string _targetID;
		
		private EntityRef<PolicyTarget> _policyTarget;
		
		public PolicyTargetOptions()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetID", Name="target_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string TargetID
		{
			get
			{
				return this._targetID;
			}
			set
			{
				if ((this._targetID != value))
				{
					this._targetID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyTarget", OtherKey="TargetID", ThisKey="TargetID", Name="fk_policy_target_options_0", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public PolicyTarget PolicyTarget
		{
			get
			{
				return this._policyTarget.Entity;
			}
			// The old reference is nulled before Remove and the new one stored before Add.
			// PolicyTarget's detach and attach callbacks then find the value unchanged and stop at
			// the equality guard. Example: moving from target T1 to T2 removes this from T1's
			// options, adds it to T2's and copies T2.TargetID. Assigning null detaches and resets
			// TargetID to null. The copy is taken once, so a later change to the target's TargetID
			// is not reflected here.
			set
			{
				if ((this._policyTarget.Entity != value))
				{
					if ((this._policyTarget.Entity != null))
					{
						PolicyTarget previousPolicyTarget = this._policyTarget.Entity;
						this._policyTarget.Entity = null;
						previousPolicyTarget.PolicyTargetOptions.Remove(this);
					}
					this._policyTarget.Entity = value;
					if ((value != null))
					{
						value.PolicyTargetOptions.Add(this);
						this._targetID = value.TargetID;
					}
					else
					{
						this._targetID = default(string);
					}
				}
			}
		}
	}
}
