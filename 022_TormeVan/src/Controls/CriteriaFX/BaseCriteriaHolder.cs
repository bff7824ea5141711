/*
 * Builds a page's criteria inputs from the XML criteria schema of a derived report and caches that
 * report's saved report in the session, keyed by window and report key. Each load method clears
 * the holder, wraps every created criteria control in a header-and-content span, and records the
 * control in CriteriaControlsList. CollectCriteria later reads values back from that list and
 * compares them with the cached saved report's criteria. If they differ, a CriteriaHolder instance
 * clears its saved report id and sets a changed flag. DerivedReport must be set before the schema
 * or an empty saved report is needed, and setting it drops the parsed schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Web.UI.HtmlControls;
using Common;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaFX
{
    public abstract class BaseCriteriaHolder : TormeVan.Base.SelrifenBaseViewControl
    {
        /// <summary>
        /// Filled by ConstructCriteriaItemLayout in schema order, hidden controls included, and
        /// replaced with a new list on each load; CollectCriteria reads only this list.
        /// </summary>
        public List<BaseCriteriaControl> CriteriaControlsList = new List<BaseCriteriaControl>();
        /// <summary>
        /// Lazily parsed from DerivedReport's metadata and reset to null whenever DerivedReport is
        /// assigned.
        /// </summary>
        private List<CriteriaControl> criteriaSchema = null;
        /// <summary>
        /// Keys skipped by CheckCriteriaSetContainsCriteriaSet, so a change in only these keys does
        /// not count as a criteria change.
        /// </summary>
        private static List<string> CRITERIA_ITEM_IGNORED_DURING_COMPARISON = new List<string>() { "ViewState", "FromDatetime", "ToDatetime" };

        protected abstract Control CriteriaControlsHolder { get; }
        protected abstract string UpdateCriteriaPanelID { get; }
        private global::Entities.Reports.Report _derivedReport;

        /// <summary>
        /// Session key for the cached saved report; by default it follows DerivedReportGUID, so
        /// changing that GUID also changes which cache entry is read.
        /// </summary>
        protected virtual Guid ReportCacheKey
        {
            get
            {
                return DerivedReportGUID;
            }
        }

        public virtual Guid DerivedReportGUID { get; set; }
        public bool IsTemplate { get; set; }

        /// <summary>
        /// Yields 0 when no cached report exists; reading it can fill the session cache as a side
        /// effect through GetCachedReport.
        /// </summary>
        protected virtual int SavedReportID
        {
            get
            {
                SavedReport cachedReport = GetCachedReport();
                if (cachedReport == null)
                {
                    return 0;
                }
                else
                {
                    return cachedReport.savedreport_id;
                }
            }
        }

        protected virtual SavedReport GetCachedReport()
        {
            return GetCachedReport(String.Empty);
        }

        /// <summary>
        /// While the wizard return buffer holds a SavedReportID, every call reloads that report by
        /// id and overwrites the cache entry. Otherwise the default report for the type, or a new
        /// empty one, is stored only when the entry is absent or null. The result is always read
        /// back from the session.
        /// </summary>
        protected SavedReport GetCachedReport(string instanceId)
        {
            if (SessionContainer.ReturnFromWizard != null && SessionContainer.ReturnFromWizard.Buffer.ContainsKey("SavedReportID"))
            {
                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, ReportCacheKey, GetSavedReportByID((int)SessionContainer.ReturnFromWizard.Buffer["SavedReportID"]), instanceId);
            }
            
            if (!SessionContainer.ContainsSavedReport(CurrentWindowGuid, ReportCacheKey, instanceId) || SessionContainer.GetSavedReport(CurrentWindowGuid, ReportCacheKey, instanceId) == null)
            {
                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, ReportCacheKey, GetSavedReport(), instanceId);
            }

            return SessionContainer.GetSavedReport(CurrentWindowGuid, ReportCacheKey, instanceId);
        }

        /// <summary>
        /// Reads the current cached report and stores it again after flushing the entry under
        /// DerivedReportGUID.
        /// </summary>
        public void RecacheSavedReport()
        {
            SavedReport savedRep = GetCachedReport();
            CacheSavedReport(savedRep, DerivedReportGUID, true);
        }

        protected virtual void CacheSavedReport(SavedReport savedReport, Guid derivedReportGUID, bool flushExisting)
        {
            // DerivedReportGUID is set before caching so the default ReportCacheKey points at the
            // new GUID when AddUpdateSavedReport runs.
            DerivedReportGUID = derivedReportGUID;
            IsTemplate = savedReport.isTemplate;

            if (flushExisting)
            {
                FlushCachedSavedReport(derivedReportGUID);
            }
            // Stored without an instance id, unlike GetCachedReport(instanceId).
            SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, ReportCacheKey, savedReport);
        }

        protected virtual bool FlushCachedSavedReport(Guid cacheKey)
        {
            return SessionContainer.RemoveSavedReport(CurrentWindowGuid, cacheKey);
        }

        /// <summary>
        /// The schema is built only once per DerivedReport, from each CriteriaControl node under
        /// CriteriaShema in SharedMetadataXml, and yields null while DerivedReport is null.
        /// </summary>
        protected List<CriteriaControl> CriteriaSchema
        {
            get
            {
                if (criteriaSchema == null && DerivedReport != null)
                {
                    criteriaSchema = new List<CriteriaControl>();

                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml(DerivedReport.SharedMetadataXml);

                    foreach (XmlNode xNode in xDoc.SelectNodes("//CriteriaShema/CriteriaControl"))
                    {
                        // Going through the property here is safe because the field already holds
                        // the new list, so the getter returns it instead of reparsing.
                        CriteriaSchema.Add(new CriteriaControl(xNode));
                    }
                }

                return criteriaSchema;
            }
            set
            {
                criteriaSchema = value;
            } 
        }

        public virtual Report DerivedReport
        {
            get
            {
                return _derivedReport;
            }
            set
            {
                _derivedReport = value;
                // Forces the next CriteriaSchema read to parse the new report's metadata.
                CriteriaSchema = null;
            }
        }

        /// <summary>
        /// savedCr supplies the saved values each created control starts from; if no schema is
        /// available the holder is left empty.
        /// </summary>
        public virtual void LoadCriteriaControlsByCriteriaSchema(Dictionary<string, QueryCriteriaItem> savedCr)
        {
            CriteriaControlsHolder.Controls.Clear();
            CriteriaControlsList = new List<BaseCriteriaControl>();

            if (CriteriaSchema == null)
            {
                return;
            }

            foreach (CriteriaControl critControl in CriteriaSchema)
            {
                BaseCriteriaControl bCrit = null;
                HtmlGenericControl critItem = ConstructCriteriaItemLayout(critControl, savedCr, out bCrit);

                if (bCrit == null)
                {
                    continue; // fool-proof
                }
                // The current child count makes IDs unique within one load; for example the first
                // item for a control named Foo gets "Foo0" followed by the GUID as 32 hex digits
                // without hyphens.
                bCrit.ID = critControl.ControlName + CriteriaControlsHolder.Controls.Count.ToString() + DerivedReportGUID.ToString("N");
                bCrit.UpdateCriteriaPanelID = UpdateCriteriaPanelID;
                // Binding happens after the ID and panel ID are set, and the wrapper then takes
                // the control's visibility.
                bCrit.BindCriteria();

                critItem.Visible = bCrit.Visible;
                CriteriaControlsHolder.Controls.Add(critItem);
            }
        }

        public virtual void LoadCustomReportCriteriaControlsByCriteriaSchema(Report savedReport)
        {
            // The config flag counts as enabled only when it equals TRUE, ignoring case; the
            // report interface text then goes through ProcessDollarValue before criteria names are
            // parsed from it.
            bool hasDollarValue = string.Equals(ClientExecutorHolder.Holder.Client.GetConfigParam("Support$InCustomReports", false), "TRUE", StringComparison.OrdinalIgnoreCase);
            var inputString = hasDollarValue ? CustomReportUtil.ProcessDollarValue(savedReport.ReportInterface) : savedReport.ReportInterface;
            var criterias = CustomReportUtil.GetCriteriaNames(inputString);
            QueryCriteriaItem critItem = new QueryCriteriaItem();
            Dictionary<string, QueryCriteriaItem> savedCr = new Dictionary<string, QueryCriteriaItem>();

            foreach (var criteria in criterias)
            {
                // Each parsed name becomes an empty criteria item, so the dictionary records only
                // which criteria the custom report uses; a repeated name makes Add throw.
                critItem = new QueryCriteriaItem();
                critItem.Name = criteria;
                savedCr.Add(criteria, critItem);
            }

            CriteriaControlsHolder.Controls.Clear();
            CriteriaControlsList = new List<BaseCriteriaControl>();

            if (CriteriaSchema == null)
            {
                return;
            }

            foreach (CriteriaControl critControl in CriteriaSchema)
            {
                // Date-time pickers are hidden whenever the custom report has no FromDatetime
                // criterion.
                if (critControl.ControlName.Contains("DateTimePicker") && !savedCr.ContainsKey("FromDatetime"))
                {
                    critControl.IsHidden = true;
                    continue;
                }
                else
                {
                    // The last matching pair decides the outcome. For pairs (Value, A) then
                    // (Other, B) with only B present, the first pair hides the control and the
                    // second shows it again. IsHidden is written onto the cached schema objects,
                    // so it persists into later loads.
                    foreach (KeyValuePair<string, string> criteria in critControl.CriteriaKeyNamePairs)
                    {
                        if (savedCr.ContainsKey(criteria.Value))
                        {
                            critControl.IsHidden = false;
                        }
                        else if (criteria.Key == "Value" && !savedCr.ContainsKey(criteria.Value))
                        {
                            critControl.IsHidden = true;
                        }
                    }
                }

                if (!critControl.IsHidden)
                {
                    BaseCriteriaControl bCrit = null;
                    HtmlGenericControl critItemControl = new HtmlGenericControl();
                    // Custom-report mode is chosen only when the report's base type GUID equals
                    // this fixed GUID.
                    bool isCustomReport = ClientExecutorHolder.Holder.Client.GetReportBaseTypeById(savedReport.ReportBaseTypeId).GUID.CompareTo(Guid.Parse("70990690-3B50-478E-AF4C-DD7E5E390E3B")) == 0;
                    critItemControl = ConstructCriteriaItemLayout(critControl, savedCr, out bCrit, isCustomReport);
                    if (bCrit == null)
                    {
                        continue; // fool-proof
                    }
                    // Unlike the non-custom path, the GUID is appended in its hyphenated form, and
                    // the count covers only controls actually added.
                    bCrit.ID = critControl.ControlName + CriteriaControlsHolder.Controls.Count.ToString() + DerivedReportGUID.ToString();
                    bCrit.UpdateCriteriaPanelID = UpdateCriteriaPanelID;
                    bCrit.BindCriteria();

                    critItemControl.Visible = bCrit.Visible;
                    CriteriaControlsHolder.Controls.Add(critItemControl);
                }
            }
        }

        private HtmlGenericControl ConstructCriteriaItemLayout(CriteriaControl criteriaControl, Dictionary<string, QueryCriteriaItem> savedReportCriteria, out BaseCriteriaControl critControl, bool isCustomReport = false)
        {
            // Criteria control generation

            BaseCriteriaControl control = criteriaControl.CreateBaseCriteriaControl(savedReportCriteria, this.Page, isCustomReport);

            // Criteria item generation

            HtmlGenericControl wrapperSection = new HtmlGenericControl("SPAN");
            HtmlGenericControl headerSection = new HtmlGenericControl("DIV");
            HtmlGenericControl contentSection = new HtmlGenericControl("DIV");

            wrapperSection.Controls.Add(headerSection);
            wrapperSection.Controls.Add(contentSection);

            headerSection.InnerText = control.DisplayTitle;
            contentSection.Controls.Add(control);

            // Restricted users see only criteria whose ControlTitle matches one of these titles,
            // ignoring case.
            string[] visibleToRestrictedUser = { "Date Range", "Backup Clients", "Backup Client", "Backup Client Filter", "Zones", "Edit SQL", "Include Templates" };

            ERole rolePrivilege = ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
            
            if (criteriaControl.IsHidden ||
                ((rolePrivilege == ERole.RestrictedUser) &&
                 !Array.Exists(visibleToRestrictedUser, x => String.Equals(x, criteriaControl.ControlTitle, StringComparison.OrdinalIgnoreCase))))
            {
                // Hidden items are still rendered and added to the list, so their values are still
                // collected, but CSS hides them and absolute positioning keeps them out of the
                // layout.
                wrapperSection.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                wrapperSection.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            }
            else
            {
                headerSection.Attributes.Add("class", "CriteriaFXItemHeader");
                contentSection.Attributes.Add("class", "CriteriaFXItemContent");
                wrapperSection.Attributes.Add("class", "CriteriaFXItemContainer");
            }
            // The list and the out parameter both receive the control so the callers can give it
            // an ID and bind it.
            CriteriaControlsList.Add(control);
            critControl = control;
            return wrapperSection;
        }

        public virtual Dictionary<string, QueryCriteriaItem> CollectCriteria()
        {
            return CollectCriteria(false);
        }

        /// <summary>
        /// Each control is asked to validate and repopulate its items; only valid controls with
        /// items contribute. When two controls yield the same key, the later control in the list
        /// wins.
        /// </summary>
        public virtual Dictionary<string, QueryCriteriaItem> CollectCriteria(bool openSavedReport)
        {
            Dictionary<string, QueryCriteriaItem> criteria = new Dictionary<string, QueryCriteriaItem>();

            foreach (BaseCriteriaControl critControl in CriteriaControlsList)
            {                
                critControl.ValidateCriterion = true;
                critControl.PopulateCriteriaItems(openSavedReport);

                if (critControl.isValid && critControl.CriteriaItems != null)
                {
                    foreach (KeyValuePair<string, QueryCriteriaItem> item in critControl.CriteriaItems)
                    {
                        if (criteria.ContainsKey(item.Key))
                        {
                            criteria[item.Key] = item.Value;
                        }
                        else
                        {
                            criteria.Add(item.Key, item.Value);
                        }
                    }
                }         
            }

            // Reading the cached report can load a default one. When the collected set differs
            // from the cached criteria, a CriteriaHolder stops referring to the saved report and
            // marks the criteria as changed.
            if (!CompareCriteriaSets(GetCachedReport().criteria, criteria) && this is CriteriaFX.CriteriaHolder)
            {
                CriteriaHolder c = (this as CriteriaHolder);
                c.ClearSavedReportId();
                c.setCriteriaChangedFlagValue("1");
            }
            return criteria;
        }

        /// <summary>
        /// Falls back to a new empty saved report for the derived report when the service has no
        /// default one for DerivedReportGUID.
        /// </summary>
        protected virtual SavedReport GetSavedReport()
        {
            SavedReport savedReport = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(DerivedReportGUID);

            if (savedReport == null)
            {
                savedReport = CreateEmptySavedReport(null);
            }

            return savedReport;
        }

        protected virtual SavedReport GetSavedReportByID(int id)
        {
            return ClientExecutorHolder.Holder.Client.GetSavedReportById(id);
        }

        /// <summary>
        /// Needs DerivedReport to be set, because its Id and GUID are copied into the new report,
        /// which gets a fresh GUID and normal priority.
        /// </summary>
        protected SavedReport CreateEmptySavedReport(Dictionary<string, QueryCriteriaItem> criteria)
        {
            SavedReport savedReport = new SavedReport()
            {
                savedreport_guid = Guid.NewGuid(),
                ScheduleGroupId = 0,
                IsScheduleEnabled = true,
                SchedulePriority = ESchedulePriority.Normal,
                reportderivedtype_id = DerivedReport.Id,
                reportderivedtype_guid = DerivedReport.GUID,
                criteria = criteria,
            };
            
            return savedReport;
        }

        /// <summary>
        /// Null on either side counts as different. Sets whose counts differ by more than one fail
        /// early; a difference of one can still pass when the extra key is an ignored one, for
        /// example {A, ViewState} against {A}. Containment is then checked in both directions.
        /// </summary>
        public static bool CompareCriteriaSets(Dictionary<string, QueryCriteriaItem> criteriaSet1, Dictionary<string, QueryCriteriaItem> criteriaSet2)
        {
            if (criteriaSet1 == null || criteriaSet2 == null)
            {
                return false;
            }

            if (Math.Abs(criteriaSet1.Count - criteriaSet2.Count) > 1)
            {
                return false;
            }

            if (!CheckCriteriaSetContainsCriteriaSet(criteriaSet1, criteriaSet2))
            {
                return false;
            }
            if (!CheckCriteriaSetContainsCriteriaSet(criteriaSet2, criteriaSet1))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For each key in the first set, apart from ignored keys, the second set must have the
        /// key, and every value in the first set must appear in the second by string form. The
        /// check ignores order and repeats, so [1, 1] is contained in [1, 2].
        /// </summary>
        public static bool CheckCriteriaSetContainsCriteriaSet(Dictionary<string, QueryCriteriaItem> criteriaSet1, Dictionary<string, QueryCriteriaItem> criteriaSet2)
        {
            foreach (KeyValuePair<string, QueryCriteriaItem> item in criteriaSet1)
            {
                if (CRITERIA_ITEM_IGNORED_DURING_COMPARISON.Contains(item.Key))
                    continue;

                if (!criteriaSet2.ContainsKey(item.Key))
                {
                    return false;
                }
                object[] vals1 = criteriaSet1[item.Key].Values.ToArray();
                object[] vals2 = criteriaSet2[item.Key].Values.ToArray();

                if (vals1 == null && vals2 != null || vals2 == null && vals1 != null) 
                {
                    return false;
                }

                if (vals1 == null && vals2 == null)
                {
                    continue;
                }

                foreach (object v1 in vals1)
                {
                    bool foundMatch = false;
                    foreach (object v2 in vals2)
                    {
                        if (v1.ToString() == v2.ToString())
                        {
                            foundMatch = true;
                            break;
                        }
                    }
                    if (!foundMatch)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
