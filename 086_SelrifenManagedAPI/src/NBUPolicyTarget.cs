/*
 * Maps rows of main.nbu_policy_target, one policy name and one target name per row, onto a plain
 * object for LINQ to SQL reads. Both text columns are loaded straight into the private fields
 * named by Storage. With no key column, a policy linked to several targets appears as several
 * rows, and SubmitChanges cannot write them.
 */
namespace Selrifen.ManagedAPI
{
    using global::System;
    using global::System.Data;
    using global::System.ComponentModel;
    using global::System.Data.SQLite;
    using global::System.Data.Linq;
    using global::System.Data.Linq.Mapping;
    using global::System.Collections.Generic;
    using global::System.Reflection;
    using global::System.Diagnostics;
    using global::System.Linq.Expressions;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_target")]
    public class NBUPolicyTarget
    {
        
        private string _policyName;
        
        private string _targetName;

		public NBUPolicyTarget()
        {
        }
        

        /// <summary>
        /// policyName is camelCase in the table. Materialization fills _policyName directly, and
        /// AutoSync.Never keeps it from being re-read after a submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyName", DbType="text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PolicyName
        {
            get
            {
                return this._policyName;
            }
            set
            {
                if ((this._policyName != value))
                {
                    this._policyName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="targetName", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string TargetName
        {
            get
            {
                return this._targetName;
            }
            set
            {
                // Content comparison means an equal target name is skipped, while a switch to or
                // from null is stored.
                if ((this._targetName != value))
                {
                    this._targetName = value;
                }
            }
        }
    }
}
