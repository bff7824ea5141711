/*
 * Gives callers of the Server1 service contract a task-based client in which each operation is a
 * call on the channel held by ClientBase<Server1>. Most operations come as a pair. An explicit
 * Server1 member takes a request message object and hands it straight to base.Channel. A public
 * overload takes plain arguments, fills a new request object with them, and calls the explicit
 * member through a cast of this to Server1. A few operations skip the request object, pass their
 * arguments to the channel directly and return a plain Task. Nothing here validates, transforms or
 * caches data, so results, nulls and errors are whatever the channel and the service produce.
 */
namespace AppServerReference {
    using System;
    
    public partial class ServerClient : System.ServiceModel.ClientBase<Server1>, Server1 {

        /// <summary>
        /// Builds a GetSupportTicketByIdRequest that carries only the ticket id and sends it
        /// through the Server1 view of this client. The int is copied unchanged, so zero or
        /// negative ids are not rejected here and their meaning is left to the service.
        /// </summary>
        public System.Threading.Tasks.Task<GetSupportTicketByIdResponse> GetSupportTicketByIdAsync(int supportTicketId) {
            GetSupportTicketByIdRequest inValue = new GetSupportTicketByIdRequest();
            inValue.supportTicketId = supportTicketId;
            // Casting to Server1 makes the call bind to the contract member that takes the request
            // object rather than to this int overload.
            return ((Server1)(this)).GetSupportTicketByIdAsync(inValue);
        }

        /// <summary>
        /// The attribute asks editors that honour EditorBrowsableState.Advanced to hide this member
        /// from ordinary completion lists, which points callers to the argument-based overload. It
        /// has no effect at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAdminTagReportResponse> Server1.GetAdminTagReportAsync(GetAdminTagReportRequest request) {
            // The request goes to the channel as is, and the channel's task is returned without
            // being awaited. The response therefore arrives through that task, and this method
            // adds no handling of its own.
            return base.Channel.GetAdminTagReportAsync(request);
        }
        
        /// <summary>
        /// No field of the request is set, so every call sends an equivalent empty request and the
        /// report depends only on the service side.
        /// </summary>
        public System.Threading.Tasks.Task<GetAdminTagReportResponse> GetAdminTagReportAsync() {
            GetAdminTagReportRequest inValue = new GetAdminTagReportRequest();
            // The explicit member above is an explicit interface implementation, so it cannot be
            // called by name on a ServerClient-typed expression. The cast to Server1 is what
            // reaches it.
            return ((Server1)(this)).GetAdminTagReportAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTagByIdResponse> Server1.GetTagByIdAsync(GetTagByIdRequest request) {
            return base.Channel.GetTagByIdAsync(request);
        }
        
        /// <summary>
        /// The id is a long here and is copied into the request's id field. As with every overload
        /// of this shape, the network call itself happens in the explicit member above, not in this
        /// method.
        /// </summary>
        public System.Threading.Tasks.Task<GetTagByIdResponse> GetTagByIdAsync(long id) {
            GetTagByIdRequest inValue = new GetTagByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetTagByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTagByKeyResponse> Server1.GetTagByKeyAsync(GetTagByKeyRequest request) {
            return base.Channel.GetTagByKeyAsync(request);
        }
        
        /// <summary>
        /// A null or empty key is passed along as is. Whether it matches anything is decided by the
        /// service, not by this client.
        /// </summary>
        public System.Threading.Tasks.Task<GetTagByKeyResponse> GetTagByKeyAsync(string key) {
            GetTagByKeyRequest inValue = new GetTagByKeyRequest();
            inValue.key = key;
            return ((Server1)(this)).GetTagByKeyAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddManualTagResponse> Server1.AddManualTagAsync(AddManualTagRequest request) {
            return base.Channel.AddManualTagAsync(request);
        }
        
        /// <summary>
        /// The Tag is placed in the request without any checks, so a null tag reaches the channel
        /// as a null field.
        /// </summary>
        public System.Threading.Tasks.Task<AddManualTagResponse> AddManualTagAsync(Tag tag) {
            AddManualTagRequest inValue = new AddManualTagRequest();
            inValue.tag = tag;
            return ((Server1)(this)).AddManualTagAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteTagsResponse> Server1.DeleteTagsAsync(DeleteTagsRequest request) {
            return base.Channel.DeleteTagsAsync(request);
        }
        
        /// <summary>
        /// For example, DeleteTagsAsync(new[] { 3, 7 }) produces a DeleteTagsRequest whose
        /// tagsToDelete holds 3 and 7, which the explicit member then sends on the channel. An
        /// empty or null array is forwarded the same way, with no local short-circuit.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteTagsResponse> DeleteTagsAsync(int[] tagsToDelete) {
            DeleteTagsRequest inValue = new DeleteTagsRequest();
            inValue.tagsToDelete = tagsToDelete;
            // The channel's task is returned directly, so only awaiting it observes when the
            // delete call has finished.
            return ((Server1)(this)).DeleteTagsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateTagZoningResponse> Server1.UpdateTagZoningAsync(UpdateTagZoningRequest request) {
            return base.Channel.UpdateTagZoningAsync(request);
        }
        
        /// <summary>
        /// Has the same shape as AddManualTagAsync, but wraps the Tag in an UpdateTagZoningRequest.
        /// The two calls therefore go to different channel operations, even though both carry only
        /// a Tag.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateTagZoningResponse> UpdateTagZoningAsync(Tag tag) {
            UpdateTagZoningRequest inValue = new UpdateTagZoningRequest();
            inValue.tag = tag;
            return ((Server1)(this)).UpdateTagZoningAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddAuditLogEntryResponse> Server1.AddAuditLogEntryAsync(AddAuditLogEntryRequest request) {
            return base.Channel.AddAuditLogEntryAsync(request);
        }
        
        /// <summary>
        /// The four arguments map one-to-one onto request fields of the same names. The order of
        /// the assignments has no effect, since each one only sets a field before the single send
        /// at the end.
        /// </summary>
        public System.Threading.Tasks.Task<AddAuditLogEntryResponse> AddAuditLogEntryAsync(EAuditLogActionType actionType, EAuditLogEntityType entityType, System.Nullable<int> entityId, AuditLogChange[] auditLogChanges) {
            AddAuditLogEntryRequest inValue = new AddAuditLogEntryRequest();
            inValue.actionType = actionType;
            inValue.entityType = entityType;
            // entityId is a Nullable<int>. An entry with no entity is expressed by passing null,
            // which is carried into the request as null rather than turned into zero.
            inValue.entityId = entityId;
            inValue.auditLogChanges = auditLogChanges;
            return ((Server1)(this)).AddAuditLogEntryAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MLSaveUserFeedbacksResponse> Server1.MLSaveUserFeedbacksAsync(MLSaveUserFeedbacksRequest request) {
            return base.Channel.MLSaveUserFeedbacksAsync(request);
        }
        
        /// <summary>
        /// The feedback array and the type string travel together in one request, so a whole batch
        /// goes out in a single call. MLSaveUserFeedbackAsync below instead takes the fields of one
        /// feedback as separate arguments.
        /// </summary>
        public System.Threading.Tasks.Task<MLSaveUserFeedbacksResponse> MLSaveUserFeedbacksAsync(UserFeedbackEntity[] feedbacks, string type) {
            MLSaveUserFeedbacksRequest inValue = new MLSaveUserFeedbacksRequest();
            inValue.feedbacks = feedbacks;
            inValue.type = type;
            return ((Server1)(this)).MLSaveUserFeedbacksAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MLSaveUserFeedbackResponse> Server1.MLSaveUserFeedbackAsync(MLSaveUserFeedbackRequest request) {
            return base.Channel.MLSaveUserFeedbackAsync(request);
        }
        
        /// <summary>
        /// Each argument is written to the request field with the identical name, including the
        /// capitalised ones. ConfidenceLevel is a bool and is sent exactly as given.
        /// </summary>
        public System.Threading.Tasks.Task<MLSaveUserFeedbackResponse> MLSaveUserFeedbackAsync(System.DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type) {
            MLSaveUserFeedbackRequest inValue = new MLSaveUserFeedbackRequest();
            inValue.JobLocalDatetime = JobLocalDatetime;
            inValue.TargetId = TargetId;
            inValue.LevelId = LevelId;
            inValue.BackupPolicyId = BackupPolicyId;
            inValue.ConfidenceLevel = ConfidenceLevel;
            inValue.type = type;
            return ((Server1)(this)).MLSaveUserFeedbackAsync(inValue);
        }
        
        /// <summary>
        /// This operation has no request wrapper: the two arguments go straight to the channel. The
        /// returned Task carries no result value, only completion or failure.
        /// </summary>
        public System.Threading.Tasks.Task MLUpdateMissedBackupPredictionAsync(long predictionId, System.DateTime feedbackDate) {
            return base.Channel.MLUpdateMissedBackupPredictionAsync(predictionId, feedbackDate);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AITrainingModelsResponse> Server1.AITrainingModelsAsync(AITrainingModelsRequest request) {
            return base.Channel.AITrainingModelsAsync(request);
        }
        
        /// <summary>
        /// Sends requestId and serviceName and returns the response task. AIBackupPredictionsAsync
        /// below takes the same two arguments, so the operation called, not the data, is what
        /// differs between the two.
        /// </summary>
        public System.Threading.Tasks.Task<AITrainingModelsResponse> AITrainingModelsAsync(int requestId, string serviceName) {
            AITrainingModelsRequest inValue = new AITrainingModelsRequest();
            inValue.requestId = requestId;
            inValue.serviceName = serviceName;
            return ((Server1)(this)).AITrainingModelsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AIBackupPredictionsResponse> Server1.AIBackupPredictionsAsync(AIBackupPredictionsRequest request) {
            return base.Channel.AIBackupPredictionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AIBackupPredictionsResponse> AIBackupPredictionsAsync(int requestId, string serviceName) {
            AIBackupPredictionsRequest inValue = new AIBackupPredictionsRequest();
            inValue.requestId = requestId;
            inValue.serviceName = serviceName;
            return ((Server1)(this)).AIBackupPredictionsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocksServerByIdResponse> Server1.GetSocksServerByIdAsync(GetSocksServerByIdRequest request) {
            return base.Channel.GetSocksServerByIdAsync(request);
        }
        
        /// <summary>
        /// Wraps the int id in a GetSocksServerByIdRequest before delegating, the same two-step
        /// shape used by each by-id lookup in this class.
        /// </summary>
        public System.Threading.Tasks.Task<GetSocksServerByIdResponse> GetSocksServerByIdAsync(int id) {
            GetSocksServerByIdRequest inValue = new GetSocksServerByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetSocksServerByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocksServerListResponse> Server1.GetSocksServerListAsync(GetSocksServerListRequest request) {
            return base.Channel.GetSocksServerListAsync(request);
        }
        
        /// <summary>
        /// Like the other list calls, this sends an empty request object, so there is no paging or
        /// filtering argument to supply from this side.
        /// </summary>
        public System.Threading.Tasks.Task<GetSocksServerListResponse> GetSocksServerListAsync() {
            GetSocksServerListRequest inValue = new GetSocksServerListRequest();
            return ((Server1)(this)).GetSocksServerListAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteSocksServersResponse> Server1.DeleteSocksServersAsync(DeleteSocksServersRequest request) {
            return base.Channel.DeleteSocksServersAsync(request);
        }
        
        /// <summary>
        /// The parameter is named id but holds an array, and all of its elements go out in one
        /// DeleteSocksServersRequest. For example, DeleteSocksServersAsync(new[] { 5 }) sends a
        /// batch of one.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteSocksServersResponse> DeleteSocksServersAsync(int[] id) {
            DeleteSocksServersRequest inValue = new DeleteSocksServersRequest();
            inValue.id = id;
            return ((Server1)(this)).DeleteSocksServersAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddSocksRuleResponse> Server1.AddSocksRuleAsync(AddSocksRuleRequest request) {
            return base.Channel.AddSocksRuleAsync(request);
        }
        
        /// <summary>
        /// Adding and updating a SocksRule both carry the whole SocksRule object. They differ only
        /// in the request type, which selects the channel operation.
        /// </summary>
        public System.Threading.Tasks.Task<AddSocksRuleResponse> AddSocksRuleAsync(SocksRule socksRule) {
            AddSocksRuleRequest inValue = new AddSocksRuleRequest();
            inValue.socksRule = socksRule;
            return ((Server1)(this)).AddSocksRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateSocksRuleResponse> Server1.UpdateSocksRuleAsync(UpdateSocksRuleRequest request) {
            return base.Channel.UpdateSocksRuleAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateSocksRuleResponse> UpdateSocksRuleAsync(SocksRule socksRule) {
            UpdateSocksRuleRequest inValue = new UpdateSocksRuleRequest();
            inValue.socksRule = socksRule;
            return ((Server1)(this)).UpdateSocksRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocksRuleByIdResponse> Server1.GetSocksRuleByIdAsync(GetSocksRuleByIdRequest request) {
            return base.Channel.GetSocksRuleByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSocksRuleByIdResponse> GetSocksRuleByIdAsync(int id) {
            GetSocksRuleByIdRequest inValue = new GetSocksRuleByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetSocksRuleByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteSocksRulesResponse> Server1.DeleteSocksRulesAsync(DeleteSocksRulesRequest request) {
            return base.Channel.DeleteSocksRulesAsync(request);
        }
        
        /// <summary>
        /// The ids array is forwarded in DeleteSocksRulesRequest.ids. Nothing here removes
        /// duplicates or checks for null, so the service receives exactly the array passed in.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteSocksRulesResponse> DeleteSocksRulesAsync(int[] ids) {
            DeleteSocksRulesRequest inValue = new DeleteSocksRulesRequest();
            inValue.ids = ids;
            return ((Server1)(this)).DeleteSocksRulesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddSocksRuleGroupResponse> Server1.AddSocksRuleGroupAsync(AddSocksRuleGroupRequest request) {
            return base.Channel.AddSocksRuleGroupAsync(request);
        }
        
        /// <summary>
        /// This is the group-level counterpart of AddSocksRuleAsync: the SocksRuleGroup is put in
        /// the request unchanged and sent through the explicit member.
        /// </summary>
        public System.Threading.Tasks.Task<AddSocksRuleGroupResponse> AddSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup) {
            AddSocksRuleGroupRequest inValue = new AddSocksRuleGroupRequest();
            inValue.socksRuleGroup = socksRuleGroup;
            return ((Server1)(this)).AddSocksRuleGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateSocksRuleGroupResponse> Server1.UpdateSocksRuleGroupAsync(UpdateSocksRuleGroupRequest request) {
            return base.Channel.UpdateSocksRuleGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateSocksRuleGroupResponse> UpdateSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup) {
            UpdateSocksRuleGroupRequest inValue = new UpdateSocksRuleGroupRequest();
            inValue.socksRuleGroup = socksRuleGroup;
            return ((Server1)(this)).UpdateSocksRuleGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocksRuleGroupListResponse> Server1.GetSocksRuleGroupListAsync(GetSocksRuleGroupListRequest request) {
            return base.Channel.GetSocksRuleGroupListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSocksRuleGroupListResponse> GetSocksRuleGroupListAsync() {
            GetSocksRuleGroupListRequest inValue = new GetSocksRuleGroupListRequest();
            return ((Server1)(this)).GetSocksRuleGroupListAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSocksRuleGroupByIdResponse> Server1.GetSocksRuleGroupByIdAsync(GetSocksRuleGroupByIdRequest request) {
            return base.Channel.GetSocksRuleGroupByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSocksRuleGroupByIdResponse> GetSocksRuleGroupByIdAsync(int id) {
            GetSocksRuleGroupByIdRequest inValue = new GetSocksRuleGroupByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetSocksRuleGroupByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteSocksRuleGroupsResponse> Server1.DeleteSocksRuleGroupsAsync(DeleteSocksRuleGroupsRequest request) {
            return base.Channel.DeleteSocksRuleGroupsAsync(request);
        }
        
        /// <summary>
        /// Every id goes out in one call. Splitting a selection across several calls would give the
        /// service several separate requests instead of one.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteSocksRuleGroupsResponse> DeleteSocksRuleGroupsAsync(int[] ids) {
            DeleteSocksRuleGroupsRequest inValue = new DeleteSocksRuleGroupsRequest();
            inValue.ids = ids;
            return ((Server1)(this)).DeleteSocksRuleGroupsAsync(inValue);
        }
        
        /// <summary>
        /// Takes no arguments and has no request wrapper; the channel call is returned directly.
        /// Its plain Task only signals that the operation has finished or failed.
        /// </summary>
        public System.Threading.Tasks.Task ApplyAllSocksRulesAsync() {
            return base.Channel.ApplyAllSocksRulesAsync();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEmailBlocByIdResponse> Server1.GetEmailBlocByIdAsync(GetEmailBlocByIdRequest request) {
            return base.Channel.GetEmailBlocByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEmailBlocByIdResponse> GetEmailBlocByIdAsync(int id) {
            GetEmailBlocByIdRequest inValue = new GetEmailBlocByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetEmailBlocByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetEmailBlocsListResponse> Server1.GetEmailBlocsListAsync(GetEmailBlocsListRequest request) {
            return base.Channel.GetEmailBlocsListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEmailBlocsListResponse> GetEmailBlocsListAsync() {
            GetEmailBlocsListRequest inValue = new GetEmailBlocsListRequest();
            return ((Server1)(this)).GetEmailBlocsListAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveEmailBlocResponse> Server1.SaveEmailBlocAsync(SaveEmailBlocRequest request) {
            return base.Channel.SaveEmailBlocAsync(request);
        }
        
        /// <summary>
        /// The parameter is named email but is an EmailBloc, which is placed in
        /// SaveEmailBlocRequest.email and sent. This client makes no distinction between saving a
        /// new one and changing an existing one.
        /// </summary>
        public System.Threading.Tasks.Task<SaveEmailBlocResponse> SaveEmailBlocAsync(EmailBloc email) {
            SaveEmailBlocRequest inValue = new SaveEmailBlocRequest();
            inValue.email = email;
            return ((Server1)(this)).SaveEmailBlocAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteEmailBlocsResponse> Server1.DeleteEmailBlocsAsync(DeleteEmailBlocsRequest request) {
            return base.Channel.DeleteEmailBlocsAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteEmailBlocsResponse> DeleteEmailBlocsAsync(int[] ids) {
            DeleteEmailBlocsRequest inValue = new DeleteEmailBlocsRequest();
            inValue.ids = ids;
            return ((Server1)(this)).DeleteEmailBlocsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleByIdResponse> Server1.GetRuleByIdAsync(GetRuleByIdRequest request) {
            return base.Channel.GetRuleByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRuleByIdResponse> GetRuleByIdAsync(int id) {
            GetRuleByIdRequest inValue = new GetRuleByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetRuleByIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRulesByGroupIdResponse> Server1.GetRulesByGroupIdAsync(GetRulesByGroupIdRequest request) {
            return base.Channel.GetRulesByGroupIdAsync(request);
        }
        
        /// <summary>
        /// Looks up by groupId, while GetRuleByIdAsync above takes a rule id. Both are plain ints,
        /// so passing one where the other is meant still compiles without a warning.
        /// </summary>
        public System.Threading.Tasks.Task<GetRulesByGroupIdResponse> GetRulesByGroupIdAsync(int groupId) {
            GetRulesByGroupIdRequest inValue = new GetRulesByGroupIdRequest();
            inValue.groupId = groupId;
            return ((Server1)(this)).GetRulesByGroupIdAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleRawWithCriteriaResponse> Server1.AddRuleRawWithCriteriaAsync(AddRuleRawWithCriteriaRequest request) {
            return base.Channel.AddRuleRawWithCriteriaAsync(request);
        }
        
        /// <summary>
        /// Five arguments, three of them strings, are copied into the request. criteriaXML and
        /// zoneCriteriaXML are sent as raw strings, so no XML parsing or well-formedness check
        /// happens in this client.
        /// </summary>
        public System.Threading.Tasks.Task<AddRuleRawWithCriteriaResponse> AddRuleRawWithCriteriaAsync(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId) {
            AddRuleRawWithCriteriaRequest inValue = new AddRuleRawWithCriteriaRequest();
            inValue.tenant = tenant;
            inValue.criteriaXML = criteriaXML;
            inValue.zoneCriteriaXML = zoneCriteriaXML;
            inValue.ZoneID = ZoneID;
            inValue.serverId = serverId;
            return ((Server1)(this)).AddRuleRawWithCriteriaAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleResponse> Server1.AddRuleAsync(AddRuleRequest request) {
            return base.Channel.AddRuleAsync(request);
        }
        
        /// <summary>
        /// The Rule goes into AddRuleRequest.rule as given. AddRuleRawWithCriteriaAsync above is
        /// the other way to add a rule, taking the criteria as strings instead of a Rule object.
        /// </summary>
        public System.Threading.Tasks.Task<AddRuleResponse> AddRuleAsync(Rule rule) {
            AddRuleRequest inValue = new AddRuleRequest();
            inValue.rule = rule;
            return ((Server1)(this)).AddRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateRuleResponse> Server1.UpdateRuleAsync(UpdateRuleRequest request) {
            return base.Channel.UpdateRuleAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateRuleResponse> UpdateRuleAsync(Rule rule) {
            UpdateRuleRequest inValue = new UpdateRuleRequest();
            inValue.rule = rule;
            return ((Server1)(this)).UpdateRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteRulesResponse> Server1.DeleteRulesAsync(DeleteRulesRequest request) {
            return base.Channel.DeleteRulesAsync(request);
        }
        
        /// <summary>
        /// The ruleIds array is forwarded unchanged. An empty array still costs a round trip,
        /// because nothing here checks its length.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteRulesResponse> DeleteRulesAsync(int[] ruleIds) {
            DeleteRulesRequest inValue = new DeleteRulesRequest();
            inValue.ruleIds = ruleIds;
            return ((Server1)(this)).DeleteRulesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MoveUpRuleResponse> Server1.MoveUpRuleAsync(MoveUpRuleRequest request) {
            return base.Channel.MoveUpRuleAsync(request);
        }
        
        /// <summary>
        /// MoveUpRuleAsync and MoveDownRuleAsync have the same int-array signature, so only the
        /// method name sets the direction. Swapping them at a call site would still compile.
        /// </summary>
        public System.Threading.Tasks.Task<MoveUpRuleResponse> MoveUpRuleAsync(int[] ruleIds) {
            MoveUpRuleRequest inValue = new MoveUpRuleRequest();
            inValue.ruleIds = ruleIds;
            return ((Server1)(this)).MoveUpRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MoveDownRuleResponse> Server1.MoveDownRuleAsync(MoveDownRuleRequest request) {
            return base.Channel.MoveDownRuleAsync(request);
        }
        
        public System.Threading.Tasks.Task<MoveDownRuleResponse> MoveDownRuleAsync(int[] ruleIds) {
            MoveDownRuleRequest inValue = new MoveDownRuleRequest();
            inValue.ruleIds = ruleIds;
            return ((Server1)(this)).MoveDownRuleAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MoveToRuleResponse> Server1.MoveToRuleAsync(MoveToRuleRequest request) {
            return base.Channel.MoveToRuleAsync(request);
        }
        
        /// <summary>
        /// positionEnum is a plain int, not an enum type, so the compiler cannot check it. Whatever
        /// value is passed, together with innerSelfRuleId and selGroupId, is copied into
        /// MoveToRuleRequest, and only the service interprets it.
        /// </summary>
        public System.Threading.Tasks.Task<MoveToRuleResponse> MoveToRuleAsync(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId) {
            MoveToRuleRequest inValue = new MoveToRuleRequest();
            inValue.ruleIds = ruleIds;
            inValue.positionEnum = positionEnum;
            inValue.innerSelfRuleId = innerSelfRuleId;
            inValue.selGroupId = selGroupId;
            return ((Server1)(this)).MoveToRuleAsync(inValue);
        }
        
        /// <summary>
        /// A direct channel call with a single rule id and no request wrapper. The returned Task
        /// has no result value.
        /// </summary>
        public System.Threading.Tasks.Task GenerateSearchClientPatternAsync(int ruleId) {
            return base.Channel.GenerateSearchClientPatternAsync(ruleId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ApplyRulesResponse> Server1.ApplyRulesAsync(ApplyRulesRequest request) {
            return base.Channel.ApplyRulesAsync(request);
        }
        
        /// <summary>
        /// action is a free-form string copied into the request. No set of accepted values is
        /// enforced here, so a misspelt action reaches the service unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<ApplyRulesResponse> ApplyRulesAsync(string action) {
            ApplyRulesRequest inValue = new ApplyRulesRequest();
            inValue.action = action;
            return ((Server1)(this)).ApplyRulesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ApplyRulesOnClientsResponse> Server1.ApplyRulesOnClientsAsync(ApplyRulesOnClientsRequest request) {
            return base.Channel.ApplyRulesOnClientsAsync(request);
        }
        
        /// <summary>
        /// Takes the same action string as ApplyRulesAsync plus the target client ids. Both go into
        /// one ApplyRulesOnClientsRequest and are sent together.
        /// </summary>
        public System.Threading.Tasks.Task<ApplyRulesOnClientsResponse> ApplyRulesOnClientsAsync(string action, int[] clientIds) {
            ApplyRulesOnClientsRequest inValue = new ApplyRulesOnClientsRequest();
            inValue.action = action;
            inValue.clientIds = clientIds;
            return ((Server1)(this)).ApplyRulesOnClientsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LaunchRulesForExeResponse> Server1.LaunchRulesForExeAsync(LaunchRulesForExeRequest request) {
            return base.Channel.LaunchRulesForExeAsync(request);
        }
        
        /// <summary>
        /// commandtype and requestId are copied as given. The lowercase commandtype matches this
        /// request's own field, while RunScheduledActionNowRequest uses commandType.
        /// </summary>
        public System.Threading.Tasks.Task<LaunchRulesForExeResponse> LaunchRulesForExeAsync(string commandtype, int requestId) {
            LaunchRulesForExeRequest inValue = new LaunchRulesForExeRequest();
            inValue.commandtype = commandtype;
            inValue.requestId = requestId;
            return ((Server1)(this)).LaunchRulesForExeAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RunScheduledActionNowResponse> Server1.RunScheduledActionNowAsync(RunScheduledActionNowRequest request) {
            return base.Channel.RunScheduledActionNowAsync(request);
        }
        
        /// <summary>
        /// The seven arguments map one-to-one, by name, onto the fields of
        /// RunScheduledActionNowRequest. Four of them are ints (lastRequestId, commandtype_id,
        /// serviceCode, schedulegroup_id), so passing them in the wrong order still compiles. Named
        /// arguments at call sites help keep them apart.
        /// </summary>
        public System.Threading.Tasks.Task<RunScheduledActionNowResponse> RunScheduledActionNowAsync(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name) {
            RunScheduledActionNowRequest inValue = new RunScheduledActionNowRequest();
            inValue.lastRequestId = lastRequestId;
            inValue.commandType = commandType;
            inValue.commandtype_id = commandtype_id;
            inValue.opType = opType;
            inValue.serviceCode = serviceCode;
            inValue.schedulegroup_id = schedulegroup_id;
            inValue.dcs_name = dcs_name;
            return ((Server1)(this)).RunScheduledActionNowAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleGroupsResponse> Server1.GetRuleGroupsAsync(GetRuleGroupsRequest request) {
            return base.Channel.GetRuleGroupsAsync(request);
        }
        
        /// <summary>
        /// Sends an empty GetRuleGroupsRequest, so the groups returned come entirely from the
        /// service's response object.
        /// </summary>
        public System.Threading.Tasks.Task<GetRuleGroupsResponse> GetRuleGroupsAsync() {
            GetRuleGroupsRequest inValue = new GetRuleGroupsRequest();
            return ((Server1)(this)).GetRuleGroupsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleGroupResponse> Server1.AddRuleGroupAsync(AddRuleGroupRequest request) {
            return base.Channel.AddRuleGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddRuleGroupResponse> AddRuleGroupAsync(RuleGroup ruleGroup) {
            AddRuleGroupRequest inValue = new AddRuleGroupRequest();
            inValue.ruleGroup = ruleGroup;
            return ((Server1)(this)).AddRuleGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateRuleGroupResponse> Server1.UpdateRuleGroupAsync(UpdateRuleGroupRequest request) {
            return base.Channel.UpdateRuleGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateRuleGroupResponse> UpdateRuleGroupAsync(RuleGroup ruleGroup) {
            UpdateRuleGroupRequest inValue = new UpdateRuleGroupRequest();
            inValue.ruleGroup = ruleGroup;
            return ((Server1)(this)).UpdateRuleGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteRuleGroupResponse> Server1.DeleteRuleGroupAsync(DeleteRuleGroupRequest request) {
            return base.Channel.DeleteRuleGroupAsync(request);
        }
        
        /// <summary>
        /// Takes an array of group ids, so one call can carry several groups.
        /// GetRuleGroupsByIdsAsync below uses the same array shape for lookup.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteRuleGroupResponse> DeleteRuleGroupAsync(int[] groupIds) {
            DeleteRuleGroupRequest inValue = new DeleteRuleGroupRequest();
            inValue.groupIds = groupIds;
            return ((Server1)(this)).DeleteRuleGroupAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleGroupsByIdsResponse> Server1.GetRuleGroupsByIdsAsync(GetRuleGroupsByIdsRequest request) {
            return base.Channel.GetRuleGroupsByIdsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRuleGroupsByIdsResponse> GetRuleGroupsByIdsAsync(int[] groupIds) {
            GetRuleGroupsByIdsRequest inValue = new GetRuleGroupsByIdsRequest();
            inValue.groupIds = groupIds;
            return ((Server1)(this)).GetRuleGroupsByIdsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleGroupByEvalResponse> Server1.GetRuleGroupByEvalAsync(GetRuleGroupByEvalRequest request) {
            return base.Channel.GetRuleGroupByEvalAsync(request);
        }
        
        /// <summary>
        /// evalOrder is an int copied into the request as given. It is not range-checked here, so
        /// any value, including zero or a negative one, reaches the service.
        /// </summary>
        public System.Threading.Tasks.Task<GetRuleGroupByEvalResponse> GetRuleGroupByEvalAsync(int evalOrder) {
            GetRuleGroupByEvalRequest inValue = new GetRuleGroupByEvalRequest();
            inValue.evalOrder = evalOrder;
            return ((Server1)(this)).GetRuleGroupByEvalAsync(inValue);
        }

        /// <summary>
        /// Forwards a MoveUpRuleGroupRequest to the channel. As an explicit interface member, it is
        /// called through a Server1-typed reference, such as
        /// ((Server1)client).MoveUpRuleGroupAsync(request).
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MoveUpRuleGroupResponse> Server1.MoveUpRuleGroupAsync(MoveUpRuleGroupRequest request) {
            return base.Channel.MoveUpRuleGroupAsync(request);
        }
    }
}
