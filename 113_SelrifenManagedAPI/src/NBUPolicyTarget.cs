/*
 * Maps rows of main.nbu_policy_target, each linking a policy name to a target name in two text
 * columns, onto objects that LINQ to SQL fills through the Storage fields.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.nbu_policy_target")]
	public class NBUPolicyTarget {

		private string _policyName;

		private string _targetName;

		public NBUPolicyTarget() {
		}

		/// <summary>
		/// Column names differ from the property names only in their first letter's case.
		/// </summary>
		[Column(Storage="_policyName", Name="policyName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string PolicyName {
			get {
				return _policyName;
			}
			set {
				if (_policyName != value) {
					_policyName = value;
				}
			}
		}

		[Column(Storage="_targetName", Name="targetName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string TargetName {
			get {
				return _targetName;
			}
			set {
				if (_targetName != value) {
					_targetName = value;
				}
			}
		}
	}
}
