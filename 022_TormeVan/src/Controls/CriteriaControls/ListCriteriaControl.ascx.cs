/*
 * Shows a list criterion as read-only HTML, grouped by qualifier, with an edit button that calls a
 * top-window toolbar action. OnInit hooks LoadData to the page's LoadComplete event. LoadData runs
 * once per instance: it may restore CriteriaItems from the hidden Buffer field as JSON, then
 * LoadCriteria rebuilds one ListCriteriaInfo per qualifier and the control registers with the
 * wizard generator. OnPreRender renders those entries and then SaveCriteriaToBuffer writes them
 * back into Buffer for the next postback. The lazy caches in the dataInfo, qualifiers and
 * dependencies fields are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.DashboardFX;
using System.Web.Script.Serialization;

namespace TormeVan.Controls.CriteriaControls
{
	public class ListCriteriaControl : BaseCriteriaControl
	{
		protected bool dataLoaded = false;
		public string Name = string.Empty;
		public const string BufferName = "CriteriaBuffer";
		public const string DependenciesAlias = "Dependencies";
		public const string QualifierAlias = "Qualifier";

		protected Page bla;

		public bool AllowEmptySelection
		{
			// True when the item is absent; otherwise the first stored value is parsed, so "False"
			// turns off empty selection.
			get { return !CriteriaItems.ContainsKey("AllowEmptySelection") || bool.Parse(CriteriaItems["AllowEmptySelection"].Values[0].ToString()); }
		}

		protected List<string> dependencies;
		public List<string> Dependencies
		{
			get
			{
				if (dependencies == null)
				{
					// Stays null when there is no Dependencies entry, so the lookup is repeated on
					// each access; "a,b" becomes ["a","b"].
					dependencies = (CriteriaKeyNamePairs != null && CriteriaKeyNamePairs.ContainsKey(DependenciesAlias))
						? CriteriaKeyNamePairs[DependenciesAlias].Split(new char[] { ',' }).ToList()
						: null;
				}
				return dependencies;
			}
		}

		protected List<string> qualifiers;
		public override List<string> Qualifiers
		{
			get
			{
				if (qualifiers == null)
				{
					qualifiers = new List<string>();

					string[] qualifierList = null;
					// Any failure from the service is swallowed, which leads to the EmptyQualifier
					// fallback below.
					try
					{
						qualifierList = ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(CriteriaName);
					}
					catch { }

					// Falls back to a single EmptyQualifier so that DataInfo and the loops keyed
					// on Qualifiers always have at least one entry.
					if (qualifierList != null && qualifierList.Length > 0)
						qualifiers.AddRange(qualifierList);
					else
						qualifiers.Add(EmptyQualifier);
				}

				return qualifiers;
			}
			set { qualifiers = value; }
		}

		#region Generic dictionary of ListCriteriaInfo by qualifier

		private Dictionary<string, ListCriteriaInfo> dataInfo;
		public Dictionary<string, ListCriteriaInfo> DataInfo
		{
			get
			{
				// Built once from Qualifiers; LoadData sets the field back to null to force a
				// rebuild. Duplicate qualifiers get one entry, and GetAvailableValues(false) is
				// called once for each.
				if (dataInfo == null)
				{
					dataInfo = new Dictionary<string, ListCriteriaInfo>(Qualifiers.Count);

					foreach (string q in Qualifiers)
					{
						if (!dataInfo.ContainsKey(q))
						{
							var info = new ListCriteriaInfo(CriteriaName, CriteriaTitle, q)
							{
								Dependencies = Dependencies,
								DisplayTitle = DisplayTitle,
								AllowEmptySelection = AllowEmptySelection,
								AvailableValues = GetAvailableValues(false),
								IsHidden = IsHidden,
								UpdateCriteriaPanelID = UpdateCriteriaPanelID
							};
							dataInfo.Add(q, info);
						}
					}
				}
				return dataInfo;
			}
		}

		#endregion

		#region ListWizardGenerator implementation

		private ListWizardGenerator _listWizardGenerator;

		private ListWizardGenerator ListWizardGenerator
		{
			// Created on first use from this control and cached for the rest of the instance's
			// life.
			get { return _listWizardGenerator ?? (_listWizardGenerator = ListWizardGenerator.GetInstance(this)); }
		}

		private Report _report;

		private Report Report
		{
			// The report is found by the GUID of the dashboard that contains this control, fetched
			// once, and cached.
			get { return _report ?? (_report = ClientExecutorHolder.Holder.Client.GetReportByGUID(DashboardFXHelper.GetDashboardGUID(this), false)); }
		}

		#endregion

		#region Event Handling

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Loading after LoadComplete means postback events have already run when the criteria
			// are read.
			this.Page.LoadComplete += LoadData;

			IsNegatedLabel.InnerText = Resources.Texts.Criteria_ListControl_NegateText;
			IsNegatedLabel.Visible = false;
			this.Name = this.CriteriaName;
		}

		protected override void OnUnload(EventArgs e)
		{
			base.OnUnload(e);
			// Detaches the handler that OnInit attached.
			this.Page.LoadComplete -= LoadData;
		}

		protected void LoadData(Object sender, EventArgs e)
		{
			// Guard so that the LoadComplete handler and PopulateCriteriaItems together load data
			// at most once.
			if (!dataLoaded)
			{
				// Forces DataInfo to be rebuilt from the current Qualifiers before the criteria
				// are loaded into it.
				dataInfo = null;
				var eventArgs = e as ReportEventArgs;
				//when openSavedReport=False, we need to load data from the buffer in order to be able to fill 
				//correctly the subreports (that depends on these filters)
				bool openSavedReport = eventArgs != null && eventArgs.openSavedReport;
				if (!openSavedReport)
				{
					LoadCriteriaFromBuffer();
				}
				LoadCriteria();

				RegisterInWizardGenerator(openSavedReport);

				dataLoaded = true;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			foreach (var dataInfoEntry in DataInfo)
			{
				var info = dataInfoEntry.Value;
				// Entries without a real qualifier get no italic header; their negation is shown
				// through IsNegatedLabel instead.
				bool hidden = string.IsNullOrEmpty(info.Qualifier) || info.Qualifier == EmptyQualifier;
				if (info.Data != null && info.Data.Count > 0)
				{
					if (!hidden)
					{
						var qualifierDiv = AddDisplayItem("<b>" + info.Qualifier + "</b>" + (info.IsNegated ? ", " + Resources.Texts.Criteria_ListControl_NegateText : string.Empty));
						qualifierDiv.Style.Add(HtmlTextWriterStyle.FontStyle, "italic");
					}
					else
						IsNegatedLabel.Visible = info.IsNegated;

					foreach (var dataItemEntry in info.Data)
					{
						// Values are indented 10px only when they sit under a qualifier header.
						var valueDiv = AddDisplayItem(dataItemEntry.Value.Html);
						if (!hidden)
							valueDiv.Style.Add(HtmlTextWriterStyle.PaddingLeft, "10px");
					}
				}
			}
			// The placeholder appears only when nothing at all has been added to the container.
			if (CriteriaControlValueContainer.Controls.Count == 0)
			{
				var emptyDiv = AddDisplayItem(Resources.Texts.Criteria_ListControl_Empty);
				emptyDiv.Style.Add(HtmlTextWriterStyle.FontStyle, "italic");
			}

			//save buffer
			SaveCriteriaToBuffer();
		}

		#endregion

		#region Base implementation

		public override void PopulateCriteriaItems(bool openSavedReport)
		{
			// A ReportEventArgs with openSavedReport true makes LoadData skip the buffer; this has
			// no effect once dataLoaded is already set.
			EventArgs ea = openSavedReport ? (EventArgs)new ReportEventArgs(true) : (EventArgs)new EventArgs();
			LoadData(this.Page, ea);

			// Rebuilt from scratch: only qualifiers with selected data get an item, keyed by the
			// full criteria name, and EmptyQualifier is stored as an empty string.
			CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
			//for each qualifier, add a separate criteria item to CriteriaItems

			foreach (string q in this.Qualifiers)
			{
				var dataInfo = this.DataInfo[q];
				var criteriaItem = new QueryCriteriaItem();
				if (dataInfo.Data.Count > 0)
				{
					criteriaItem.Values = new List<object>(dataInfo.Data.Keys.ToArray());
					criteriaItem.DisplayValues = new List<string>(dataInfo.Data.Values.Select(v => v.Html).ToArray());
					criteriaItem.IsNegated = dataInfo.IsNegated;
					criteriaItem.Name = CriteriaName;
					criteriaItem.Qualifier = q == EmptyQualifier ? string.Empty : q;

					CriteriaItems.Add(GetFullCriteriaName(q), criteriaItem);
				}
			}
		}

		public override void LoadCriteria()
		{
			// With no stored items, DataInfo is left as it was built.
			if (CriteriaItems != null && CriteriaItems.Count > 0)
			{
				foreach (string q in this.Qualifiers)
				{
					var info = DataInfo[q];
					info.ClearData();
					string fullName = GetFullCriteriaName(q);
					Dictionary<object, ListCriteriaInfo.DataItem> orderedData;
					if (CriteriaItems.ContainsKey(fullName))
					{
						var currCriteriaItem = CriteriaItems[fullName];
						if (currCriteriaItem != null)
						{
							info.IsNegated = currCriteriaItem.IsNegated;
							//getting all available lookup items.
							//there can be criteria which items only need to be shown but not stored (i.e. columns)
							//we identify the case the lookupitems are empty

							var values = currCriteriaItem.Values;

							//empty string is a special case where database return a single value empty
							//qualifiers should be displayed only.
							if (values != null && values.Count > 0 && (values.Count != 1 || ((values[0] != null) && (!string.IsNullOrEmpty(values[0].ToString())))))
							{
								var lookupItems = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(this.CriteriaName, info.Qualifier, string.Empty, null);

								bool useIds = false;
								if (lookupItems != null)
								{
									// If any lookup item has a non-zero Id, stored values are
									// matched against Ids; otherwise they are matched against
									// names.
									useIds = lookupItems.Any(elem => elem.Id != 0);
								}

								// Values that match no lookup item are dropped. With an Id match
								// the display text is the lookup Name, so a stored 5 with lookup
								// {Id 5, Name "Region"} shows "Region".
								for (int i = 0; i < values.Count; i++)
								{
									//In this case, we can use the value stored directly
									if (lookupItems == null)
										info.AddData(values[i], values[i].ToString());
									else
									{
										// If we are using Ids, we will break on the first ocurrence, otherwise can have more than one hit
										if (useIds)
										{
											if (lookupItems.Any(lookupitem => lookupitem.Id.ToString() == values[i].ToString()))
												info.AddData(values[i], lookupItems.First(lookupitem => lookupitem.Id.ToString().Equals(values[i].ToString())).Name);
										}
										else if (lookupItems.Any(lookupitem => lookupitem.Name == values[i].ToString()))
											info.AddData(values[i], values[i].ToString());
									}
								}
							}
						}
					}
					else
						info.IsNegated = false;

					//hack for sorting the data in the listboxes.
					var orderdedQuery = info.Data.OrderBy(x => x.Value.Text);

					// Entries are sorted by display text and added back in that order.
					orderedData = new Dictionary<object, ListCriteriaInfo.DataItem>();
					foreach (var item in orderdedQuery)
						orderedData.Add(item.Key, item.Value);

					info.ClearData();
					info.AddData(orderedData);

					// When an empty selection is not allowed and nothing matched, the default
					// values are used; each key is the Id if it is non-zero, otherwise the Name.
					if (!AllowEmptySelection && info.Data.Count == 0)
					{
						// Only add default values if values were not selected
						info.ClearData();
						var lookupItems = GetAvailableValues(true);

						if (lookupItems != null)
						{
							var dicItems = lookupItems.Select(item => new KeyValuePair<object, string>(item.Id != 0 ? (object)item.Id : (object)item.Name, item.Name));
							info.AddData(dicItems);
						}
					}
				}
			}
		}

		protected HtmlGenericControl AddDisplayItem(string text)
		{
			HtmlGenericControl div = new HtmlGenericControl("div");
			// Text is assigned as InnerHtml, so callers pass markup such as the bold qualifier
			// header.
			div.InnerHtml = text;
			this.CriteriaControlValueContainer.Controls.Add(div);
			return div;
		}

		protected void AddMoreDisplayItem()
		{
			// Adds a right-aligned italic "more entries" link at 92% width to the value container.
			var link = new LinkButton();
			link.Text = Resources.Texts.MoreEntriesText;
			link.Width = Unit.Percentage(92);
			link.Style.Add("text-align", "right");
			link.Style.Add("padding", "5px");
			link.Font.Italic = true;
			CriteriaControlValueContainer.Controls.Add(link);
		}

		protected void AddHeaderRow(string text)
		{
			// Adds a div styled with the header CSS classes to the value container.
			HtmlGenericControl row = new HtmlGenericControl("div");
			row.InnerHtml = text;
			row.Attributes.Add("class", "header options_header_background");
			this.CriteriaControlValueContainer.Controls.Add(row);
		}

		protected void RegisterInWizardGenerator(bool openSavedReport)
		{
			// The openSavedReport flag is passed on to the wizard step.
			if (ListWizardGenerator != null)
				ListWizardGenerator.RegisterStep(this, openSavedReport);
		}

		protected void LoadCriteriaFromBuffer()
		{
			// An empty buffer leaves CriteriaItems unchanged.
			if (!string.IsNullOrEmpty(Buffer.Value))
			{
				CriteriaItems = JsonUtils.FromJSON<Dictionary<string, QueryCriteriaItem>>(Buffer.Value);
			}
		}

		protected void SaveCriteriaToBuffer()
		{
			// Repopulates CriteriaItems from DataInfo first, so the buffer holds what was just
			// rendered.
			this.PopulateCriteriaItems(false);
			Buffer.Value = JsonUtils.ToJSON(CriteriaItems, true);
		}

		protected HtmlInputHidden Buffer;
		protected HtmlGenericControl IsNegatedLabel;
		protected LinkButton btEdit;

		protected bool actionSetPreviously = false;

		protected HtmlGenericControl CriteriaControlValueContainer;

		public void SetAction(Action action)
		{
			// Only the first call per instance sets the edit button's script.
			if (!actionSetPreviously)
			{
				var actionJSON = UMPConfigurationManager.SerializeAnAction(action);
				var defaultClientEditJavascript = string.Empty;
				// On a FramePage the client script first calls SaveControlValues().
				if (this.Page is FramePage)
					defaultClientEditJavascript = defaultClientEditJavascript + "SaveControlValues();";
				var autoSave = "Selrifen.Utils.RulesDivClicked();";
				// True when the action name contains any of the rule or alert keywords;
				// string.Format writes it as "True" or "False".
				bool renameAutosave = new[] { "RuleAdd", "RuleEdit", "AddNewAlert", "EditSavedAlert" }.Any(c => action.Name.Contains(c));
				var formatWithAutosave = defaultClientEditJavascript + autoSave + "window.top.ToolbarButtonClick(\"\", \"{0}\", \"{1}\", null, \"True\", \"{2}\"); return false;";
				// The script ends with return false, and href is set to "#", so clicking does not
				// post back.
				btEdit.OnClientClick = string.Format(formatWithAutosave, action.Name, actionJSON, renameAutosave);
				btEdit.Attributes["href"] = "#";
				if (this.Page is FramePage)
					this.ViewState["Action"] = action;
				this.actionSetPreviously = true;
			}
		}

		#endregion

		LookupItem[] GetAvailableValues(bool onlyDefault)
		{
			List<LookupItem> ret = new List<LookupItem>();
			// Only the "Columns" criterion has available values; every other criterion gets null.
			if (this.CriteriaName == "Columns")
			{
				// Only Report and Column Definition instances can provide columns, exit if nothing was found
				if (this.Report == null)
					return null;

				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml(this.Report.ReportInterfaceMetadataXml);

				// With onlyDefault only Visible columns are taken; otherwise Hidden columns are
				// included too.
				var retrievalPath = $"//Column[@State='Visible'{(onlyDefault ? "" : "or @State='Hidden'")}]";
				System.Xml.XmlNodeList nodes = doc.SelectNodes(retrievalPath);
				if (nodes != null && nodes.Count > 0)
				{
					// Columns are sorted by their Name attribute and become lookup items with only
					// Name set, so the default-value key above falls back to the name.
					ret.AddRange(nodes.Cast<System.Xml.XmlNode>().OrderBy(node => node.Attributes["Name"].Value).Select(node => new LookupItem() { Name = node.Attributes["Name"].Value }));
				}
				else
					return null;
			}
			else
				return null;

			return ret.ToArray();
		}

		public override void BindCriteria()
		{
			//setting stored values
			LoadCriteria();
		}
	}
}
