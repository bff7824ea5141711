/*
 * Turns policy JSON text held in the repository's policy outputs into flat policy rows.
 * EvaluateCapture stores the repository, fills the client and directive tables and then passes
 * each NSRPolicyOutput to evalutePolicy. evalutePolicy deserializes the JSON into the nested
 * NsrPolicy classes, using NsrPolicyJSConverter for action specifics. It then walks policy,
 * workflows, groups, actions and schedule activities, assigning ids from the repository's
 * counters, and bulk-inserts each table. evalutePolicy reads _nsrRepository, so it relies on
 * EvaluateCapture having set that field first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Reflection;

namespace Networker.PolicyDataMining
{
	public class PolicyEvaluation : IDisposable
	{
		public const string const_NetWorkerPeriodTypeTokenName = "NWPeriodType";

		private IPolicyProperties _properties = null;
		private NsrRepository _nsrRepository = null;

		private readonly ActionTypes[] const_backupActionTypes = new ActionTypes[] { ActionTypes.Backup, ActionTypes.ServerBackup, ActionTypes.NMCServerBackup, ActionTypes.UnknownBackup };

		/// <summary>
		/// Marks a property whose JSON key may carry extra characters before the property name;
		/// MaxVersionLength caps how many, and the default of int.MaxValue allows a prefix of any
		/// length.
		/// </summary>
		public class HasVersionPrefixAttribute : Attribute
		{
			public int MaxVersionLength { get; private set; }
			public HasVersionPrefixAttribute(int maxVersionLength = int.MaxValue)
			{
				MaxVersionLength = maxVersionLength;
			}
		}

		public class NsrPolicy
		{
			public string policyName { get; set; }
			public string policyComment { get; set; }
			public Workflow[] policyWorkflows { get; set; }

			public class Workflow
			{
				public string workflowName { get; set; }
				public bool workflowEnabled { get; set; }
				public bool workflowAutostartEnabled { get; set; }
				public string workflowComment { get; set; }
				public string workflowStarttime { get; set; }
				public string workflowEndtime { get; set; }
				public string workflowRestartWindow { get; set; }
				public string workflowInterval { get; set; }
				public string[] workflowGroups { get; set; }
				public string workflowNextstart { get; set; }
				public Action[] workflowActions { get; set; }

				public class Action
				{
					public string actionName { get; set; }
					public string actionComment { get; set; }
					public string actionSchedulePeriod { get; set; }
					public string[] actionScheduleActivity { get; set; }
					public bool actionEnabled { get; set; }
					public Specifics actionSpecific { get; set; }

					public class Specifics
					{
						public Actions actions { get; set; }
						public class Actions
						{
							public string actionType { get; set; }
							[HasVersionPrefixAttribute(4)]
							public string[] DestinationStorageNode { get; set; }
							[HasVersionPrefixAttribute(4)]
							public string RetentionPeriod { get; set; }
							[HasVersionPrefixAttribute(4)]
							public bool OverrideRetentionPeriod { get; set; }
							[HasVersionPrefixAttribute(4)]
							public bool OverrideBackupSchedule { get; set; }
						}
					}
				}
			}
		}

		public class NsrPolicyJSConverter : JavaScriptConverter
		{
			/// <summary>
			/// Only the Actions class goes through Deserialize below; every other NsrPolicy class
			/// is filled by the serializer's default name mapping.
			/// </summary>
			private static readonly System.Type[] _supportedTypes = new System.Type[] { typeof(NsrPolicy.Workflow.Action.Specifics.Actions) };

			public override IEnumerable<System.Type> SupportedTypes
			{
				get { return _supportedTypes; }
			}

			public override object Deserialize(IDictionary<string, object> dictionary, System.Type type, JavaScriptSerializer serializer)
			{
				object result = null;
				if (dictionary != null)
				{
					// Splits the type's properties: version properties are read/write ones with
					// the prefix attribute; knownProperties holds every other public property,
					// keyed by its exact name.
					List<PropertyInfo> explictProperties = type.GetProperties().Where(prop => prop.CanWrite && prop.CanRead).ToList();
					List<PropertyInfo> versionProperties = explictProperties.Where(prop => prop.GetCustomAttribute<HasVersionPrefixAttribute>() != null).ToList();
					Dictionary<string, PropertyInfo> knownProperties = type.GetProperties().Where(prop => !versionProperties.Contains(prop)).ToDictionary(prop => prop.Name);
					// CreateInstance with nonPublic false needs a public parameterless constructor
					// on the target type.
					result = Activator.CreateInstance(type, false);

					foreach (KeyValuePair<string, object> kvp in dictionary)
					{
						PropertyInfo knownProperty = null;
						// The lookup is an exact, case-sensitive name match; a key that matches
						// neither a known name nor a version suffix is ignored.
						if (knownProperties.TryGetValue(kvp.Key, out knownProperty))
						{
							object knownValue = null;
							// TryConvertValue is tried first, and serializer.ConvertToType is used
							// only when it reports failure.
							if (!kvp.Value.TryConvertValue(knownProperty.PropertyType, out knownValue))
							{
								knownValue = serializer.ConvertToType(kvp.Value, knownProperty.PropertyType);
							}
							knownProperty.SetValue(result, knownValue);
						}
						else
						{
							foreach (var versionProperty in versionProperties)
							{
								// A version property is also matched on its exact key, since
								// version properties are never in knownProperties and the prefix
								// length is then 0.
								if (kvp.Key.EndsWith(versionProperty.Name))
								{
									var hasVersionAttrib = versionProperty.GetCustomAttribute<HasVersionPrefixAttribute>();
									// The prefix limit keeps overlapping names apart: for the key
									// "OverrideRetentionPeriod" (23 characters), which also ends
									// with "RetentionPeriod" (15), the prefix is 8 > 4, so
									// RetentionPeriod is not set. A key "ABRetentionPeriod" gives
									// 17 - 15 = 2 and is assigned.
									if (kvp.Key.Length - versionProperty.Name.Length <= hasVersionAttrib.MaxVersionLength)
									{
										object versionValue = null;
										if (!kvp.Value.TryConvertValue(versionProperty.PropertyType, out versionValue))
										{
											versionValue = serializer.ConvertToType(kvp.Value, versionProperty.PropertyType);
										}
										versionProperty.SetValue(result, versionValue);
									}
								}
							}
						}
					}
				}
				// A null dictionary yields a null result.
				return result;
			}//Deserialize

			public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
			{
				// The converter only reads policies; writing them back to JSON is not supported.
				throw new NotSupportedException();
			}

		}//NsrPolicyJSConverter

		public PolicyEvaluation(IPolicyProperties properties)
		{
			_properties = properties;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Returns true when at least one policy output exists, even if its text deserializes to
		/// null and nothing is written for it.
		/// </summary>
		public bool EvaluateCapture(NsrRepository nsrRepository)
		{
			bool result = false;
			this._nsrRepository = nsrRepository;

			// dump the NSRClientInfo
			_nsrRepository.NSRClientInfo.BulkInsert(_nsrRepository.DumpNsrClientInfo());

			// foreach policy find all clients that have been directed to this policy
			_nsrRepository.LoadPolicyClients();
			_nsrRepository.NSRDirectiveInfo.BulkInsert(_nsrRepository.DumpNsrDirectiveInfo());
			foreach (NSRPolicyOutput polOut in _nsrRepository.NSRPolicyOutputs)
			{
				result = true;
				evalutePolicy(polOut);
			}
			return result;
		}

		private void evalutePolicy(NSRPolicyOutput policyOutput)
		{
			// A new serializer is built for each policy, with the converter registered so Actions
			// objects are handled by NsrPolicyJSConverter.Deserialize.
			JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
			jsSerializer.RegisterConverters(new JavaScriptConverter[] { new NsrPolicyJSConverter() });

			// All CR and LF characters are removed from the whole text, including inside string
			// values, so multi-line values arrive joined into one line.
			string policyStream = policyOutput.PolicyText.Replace("\n", "").Replace("\r", "");
			NsrPolicy nsrPolicy = jsSerializer.Deserialize<NsrPolicy>(policyStream);
			policyStream = null; // not needed anymore
			// A null policy writes no rows and uses no ids.
			if (nsrPolicy == null)
				return;

			TimeLogger.LogDebug("PolicyEvaluation.evalutePolicy: Loading policy \"{0}\"", nsrPolicy.policyName);

			// Each id takes the repository counter's current value and then advances it, so later
			// policies, workflows and actions keep numbering on from this one.
			NSRPolicy thePolicy = new NSRPolicy() { PolicyId = _nsrRepository.NextPolicyId++, PolicyName = nsrPolicy.policyName, PolicyComment = nsrPolicy.policyComment };
			List<NSRPolicyWorkflow> policyWorkflows = new List<NSRPolicyWorkflow>();
			List<NSRPolicyWorkflowGroup> policyWorkflowGroups = new List<NSRPolicyWorkflowGroup>();
			// The ActionType values of these rows later form thePolicy.ActionTypes. Distinct types
			// are sorted with those containing "backup" (case-sensitive) first, then
			// alphabetically, and joined by ToSeries. For example, "clone", "backup", "clone",
			// "expire" becomes "backup, clone, expire".
			List<NSRPolicyWorkflowAction> policyWorkflowActions = new List<NSRPolicyWorkflowAction>();
			List<NSRPolicyWorkflowActionActivity> policyWorkflowActionActivities = new List<NSRPolicyWorkflowActionActivity>();

			if (nsrPolicy.policyWorkflows != null)
			{
				foreach (var policyWorkflow in nsrPolicy.policyWorkflows)
				{
					NSRPolicyWorkflow nsrPolicyWorkflow = new NSRPolicyWorkflow()
					{
						WorkflowId = _nsrRepository.NextPolicyWorkflowId++,
						PolicyId = thePolicy.PolicyId,
						WorkflowName = policyWorkflow.workflowName,
						WorkflowComment = policyWorkflow.workflowComment,
						Enabled = policyWorkflow.workflowEnabled,
						AutostartEnabled = policyWorkflow.workflowAutostartEnabled,
						StartTime = policyWorkflow.workflowStarttime,
						EndTime = policyWorkflow.workflowEndtime,
						RestartWindow = policyWorkflow.workflowRestartWindow,
						Interval = policyWorkflow.workflowInterval,
						NextStart = policyWorkflow.workflowNextstart,
					};
					policyWorkflows.Add(nsrPolicyWorkflow);

					// Each group name becomes its own row linked to the workflow by WorkflowId.
					if (policyWorkflow.workflowGroups != null)
					{
						foreach (string group in policyWorkflow.workflowGroups)
						{
							NSRPolicyWorkflowGroup workflowGroup = new NSRPolicyWorkflowGroup()
							{
								WorkflowId = nsrPolicyWorkflow.WorkflowId,
								GroupName = group
							};
							policyWorkflowGroups.Add(workflowGroup);
						}
					}

					if (policyWorkflow.workflowActions != null)
					{
						foreach (var workflowAction in policyWorkflow.workflowActions)
						{
							string actionType = null;
							string actionRetenationPeriod = null;
							string actionDestinationStorageNode = null;
							Boolean actionOverrideRetentionPeriod = false;
							Boolean actionOverrideBackupSchedule = false;
							// Without specifics the action is still stored, with null type,
							// retention and storage and both override flags false.
							if (workflowAction.actionSpecific != null && workflowAction.actionSpecific.actions != null)
							{
								actionType = workflowAction.actionSpecific.actions.actionType;
								actionRetenationPeriod = workflowAction.actionSpecific.actions.RetentionPeriod;
								actionDestinationStorageNode = workflowAction.actionSpecific.actions.DestinationStorageNode.ToSeries(", ");
								actionOverrideRetentionPeriod = workflowAction.actionSpecific.actions.OverrideRetentionPeriod;
								actionOverrideBackupSchedule = workflowAction.actionSpecific.actions.OverrideBackupSchedule;
							}
							NSRPolicyWorkflowAction policyWorkflowAction = new NSRPolicyWorkflowAction()
							{
								ActionId = _nsrRepository.NextPolicyActionId++,
								WorkflowId = nsrPolicyWorkflow.WorkflowId,
								ActionName = workflowAction.actionName,
								ActionSchedulePeriod = workflowAction.actionSchedulePeriod,
								ActionType = actionType,
								RetentionPeriod = actionRetenationPeriod,
								DestinationStorage = actionDestinationStorageNode,
								ActionEnabled = workflowAction.actionEnabled,
								OverrideRetentionPeriod = actionOverrideRetentionPeriod,
								OverrideBackupSchedule = actionOverrideBackupSchedule,
							};
							policyWorkflowActions.Add(policyWorkflowAction);

							// Days are numbered per action from 1 in list order, so the third
							// activity gets ActionDay 3. An activity of "1" is stored as "cum_inc"
							// and any other value is kept as given.
							int activityDay = 1;
							if (workflowAction.actionScheduleActivity != null)
							{
								foreach (string activity in workflowAction.actionScheduleActivity)
								{
									NSRPolicyWorkflowActionActivity workflowActionActivity = new NSRPolicyWorkflowActionActivity()
									{
										ActionId = policyWorkflowAction.ActionId,
										ActionDay = activityDay++,
										ActionType = (activity == "1") ? "cum_inc" : activity,
									};
									policyWorkflowActionActivities.Add(workflowActionActivity);
								}
							}
						}
					}
				}
			}

			// build up a unique list of action types for this policy (page display optimization
			thePolicy.ActionTypes = policyWorkflowActions.Select(act => act.ActionType)
				.GroupBy(at => at).Select(at => at.Key).OrderBy(at => (at != null && at.Contains("backup")) ? 0 : 1).ThenBy(at => at).ToSeries(", "); // "cum_inc, full, clone";

			// Rows are built entirely in memory and inserted only after the whole policy has been
			// walked, parent table first. An exception while building therefore writes nothing for
			// this policy, though the id counters have already advanced.
			_nsrRepository.NSRPolicies.BulkInsert(new NSRPolicy[] { thePolicy });
			_nsrRepository.NSRPolicyWorkflows.BulkInsert(policyWorkflows);
			_nsrRepository.NSRPolicyWorkflowGroups.BulkInsert(policyWorkflowGroups);
			_nsrRepository.NSRPolicyWorkflowActions.BulkInsert(policyWorkflowActions);
			_nsrRepository.NSRPolicyWorkflowActionActivities.BulkInsert(policyWorkflowActionActivities);
		}

	} // class
} // ns
