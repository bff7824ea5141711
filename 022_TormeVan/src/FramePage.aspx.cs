/*
 * Hosts one view control inside a frame window and keeps the window's navigation history in step
 * with the client. The first GET only copies the action, params and reference request values into
 * hidden fields and registers a startup call to SendRequestFrame. Every later postback rebuilds
 * the current view in OnInitComplete, reads the posted action in OnPreLoad, and in OnLoad swaps in
 * a new view when that action differs from the one registered for the window.
 * UserNavigationRegister holds the current action per WindowGuid and UserNavigationStack holds
 * earlier ones, which the reset and close methods pop or peek to go back.
 */
using Common;

using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

using TormeVan.CommonUI;
using TormeVan.Base;

namespace TormeVan
{
    public partial class FramePage : BasePage
    {
        /// <summary>
        /// Loaded from the user's configuration only on postbacks in OnInit, so it stays null
        /// during the first GET; view lookups in CreateControl and the reset and close methods
        /// depend on it.
        /// </summary>
        protected UMPConfig aUMPConfig = null;
        /// <summary>
        /// The action posted in hdnAction, deserialized in OnPreLoad and replaced by
        /// ResetActiveView; OnLoad compares it with the window's registered action to decide
        /// whether to switch views.
        /// </summary>
        protected Action _action = null;
        /// <summary>
        /// URL-decoded hdnId value read in OnPreLoad; OnLoad pairs it with _action as the params of
        /// a new ActionStack entry.
        /// </summary>
        public string selKeys = "";

        /// <summary>
        /// Raw hdnAction text, as posted or as last written by CreateControl or ResetActiveView
        /// during this request.
        /// </summary>
        public string SerializedAction
        {
            get
            {
                return hdnAction.Value;
            }
        }

        /// <summary>
        /// URL-decoded hdnReference value, set only on postbacks in OnPreLoad; on the first GET
        /// hdnReference is filled from the reference request value instead.
        /// </summary>
        public string reportGuidsCsv = "";

        /// <summary>
        /// Cache behind WindowGuid; it holds Guid.Empty until that property has been read with a
        /// windowGuid query value present, and code that reads this field directly sees whatever it
        /// holds at that moment.
        /// </summary>
        private Guid windowGuid = Guid.Empty;
        private const string ExceptionLoggingPrefix = "Web UI Exception: ";


        /// <summary>
        /// btResetView is the control that carries the AJAX data items for the close and reset
        /// instructions below.
        /// </summary>
        public Control ResetView
        {
            get
            {
                return btResetView;
            }
        }
        /// <summary>
        /// Parses the windowGuid query value on first use; a value that is not a GUID makes the
        /// Guid constructor throw FormatException, and when the value is absent the query string is
        /// read again on every call.
        /// </summary>
        public Guid WindowGuid
        {
            get
            {
                if (windowGuid == Guid.Empty && Request.QueryString["windowGuid"] != null)
                {
                    windowGuid = new Guid(Request.QueryString["windowGuid"].ToString());
                }
                return windowGuid;
            }
        }

        public string PopupHeader
        {
            get
            {
                return hdnHeader.Value;
            }
            set
            {
                hdnHeader.Value = value;
            }
        }

        public string PopupSteps
        {
            get
            {
                return hdnSteps.Value;
            }
            set
            {
                hdnSteps.Value = value;
            }
        }

        public string PopupStepsVisible
        {
            get
            {
                return hdnStepsVisible.Value;
            }
            set
            {
                hdnStepsVisible.Value = value;
            }
        }

        public string WarningMessage
        {
            get
            {
                return hdnWaningMessage.Value;
            }
            set
            {
                hdnWaningMessage.Value = value;
            }
        }

        /// <summary>
        /// Packs the four flags as lower-case text in the order next;previous;finish;cancel, e.g.
        /// (true, false, true, true) gives "true;false;true;true", so each flag sits at a fixed
        /// semicolon-separated position.
        /// </summary>
        public void SetWizardButtonsEnablity(bool nextEnable, bool previousEnable, bool finishEnable, bool cancelEnable)
        {
            hdnButtonsEnablity.Value = string.Format("{0};{1};{2};{3}",
                                                     nextEnable.ToString().ToLower(),
                                                     previousEnable.ToString().ToLower(),
                                                     finishEnable.ToString().ToLower(),
                                                     cancelEnable.ToString().ToLower());
        }

        /// <summary>
        /// Same packing and order as SetWizardButtonsEnablity, written to hdnButtonsVisibility
        /// instead.
        /// </summary>
        public void SetWizardButtonsVisibility(bool nextEnable, bool previousEnable, bool finishEnable, bool cancelEnable)
        {
            hdnButtonsVisibility.Value = string.Format("{0};{1};{2};{3}",
                                                             nextEnable.ToString().ToLower(),
                                                             previousEnable.ToString().ToLower(),
                                                             finishEnable.ToString().ToLower(),
                                                             cancelEnable.ToString().ToLower());
        }

        /// <summary>
        /// Closes the popup window on the client unless the view for the entry at the top of the
        /// navigation stack is itself a popup, in which case that entry is popped and rebuilt
        /// instead.
        /// </summary>
        public void RegisterCloseWindowClientReference(bool updateView)
        {
            // Registered before either branch is taken, turning back on the client context menu
            // that OnPreRender turned off on the first GET.
            ClientScript.RegisterStartupScript(GetType(), "EnableContextMenu", "_isContextMenuEnabled = true;", true);

            // Restore the action stack that was active in the frame
            ActionStack currentAction = UserNavigationStack.PeekActionFromStack(windowGuid);
            View viewToCreate = null;
            Control baseViewControl = null;
            if (currentAction != null)
            {
                viewToCreate = UMPConfigurationManager.GetViewByAction(currentAction.Action, aUMPConfig);
                // Instantiated only to read IsPopup; the control is not added to the page here.
                baseViewControl = Factories.SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(this.Page, viewToCreate);
            }
            // The cast throws if the factory returns a control that is not a
            // SelrifenBaseViewControl.
            if (baseViewControl != null && ((SelrifenBaseViewControl)baseViewControl).IsPopup)
            {
                ResetActiveView(true);
                return;
            }

            // The peeked entry, or null when the stack is empty, becomes the window's current
            // action before the client is told to close.
            UserNavigationRegister.SetAction(WindowGuid, currentAction);
            
            ScriptManager sm = ScriptManager.GetCurrent(this.Page);
            if (sm != null && sm.IsInAsyncPostBack) // scriptManager.IsInAsyncPostBack is used to check if the current request is AJAX request
            {
                // On a partial postback the instruction rides back as a data item on btResetView:
                // CloseWindowAndUpadateView when updateView is true, CloseWindow otherwise.
                sm.RegisterDataItem(((FramePage)(this.Page)).ResetView, updateView ? "CloseWindowAndUpadateView" : "CloseWindow");   // This data will be sent as a response of the AJAX request
            }
            else
            {
                // On a full request the script is registered once under the CloseWindow key, so a
                // second call in the same request adds nothing.
                if (!ClientScript.IsStartupScriptRegistered(this.GetType(), "CloseWindow"))
                {
                    string scriptText = string.Format("window.parent.ClosePopupDialog('{0}, {1}');", updateView.ToString().ToLowerInvariant(), false.ToString().ToLowerInvariant());
                    ClientScript.RegisterStartupScript(GetType(), "CloseWindow", scriptText, true);
                }
            }

        }

        /// <summary>
        /// Same popup check as RegisterCloseWindowClientReference, but asks the parent to reset its
        /// view and passes the update panel to refresh.
        /// </summary>
        public void RegisterResetViewClientReference(string updatePanelID)
        {
            // Restore the action stack that was active in the frame
            ActionStack currentAction = UserNavigationStack.PeekActionFromStack(windowGuid);
            View viewToCreate = null;
            Control baseViewControl = null;
            if (currentAction != null)
            {
                viewToCreate = UMPConfigurationManager.GetViewByAction(currentAction.Action, aUMPConfig);
                baseViewControl = Factories.SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(this.Page, viewToCreate);
            }
            if (baseViewControl != null && ((SelrifenBaseViewControl)baseViewControl).IsPopup)
            {
                ResetActiveView(true);
                return;
            }


            UserNavigationRegister.SetAction(WindowGuid, currentAction);
            ScriptManager sm = ScriptManager.GetCurrent(this.Page);
            if (sm != null && sm.IsInAsyncPostBack) // scriptManager.IsInAsyncPostBack is used to check if the current request is AJAX request
            {
                // The update panel ID follows a pipe, e.g. "up1" gives "ResetActiveView|up1", and
                // null or empty gives "ResetActiveView|".
                sm.RegisterDataItem(((FramePage)(this.Page)).ResetView, string.Format("ResetActiveView|{0}", string.IsNullOrEmpty(updatePanelID) ? string.Empty : updatePanelID));   // This data will be sent as a response of the AJAX request
            }
            else
            {
                if (!ClientScript.IsStartupScriptRegistered(this.GetType(), "ResetActiveView"))
                {
                    // string.Format writes a null updatePanelID as an empty quoted string.
                    string scriptText = string.Format("window.parent.ClosePopupDialogAndResetView('{0}');", updatePanelID);
                    ClientScript.RegisterStartupScript(GetType(), "ResetActiveView", scriptText, true);
                }
            }
        }

        public string CurrentBrowserCssClass
        {
            get
            {
                // Comes from application configuration, not from the request's user agent.
                return ApplicationConfiguration.Instance.BrowserName; 
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // With debugging enabled, minified script references are swapped for their full
            // versions before base.OnInit, e.g. ~/Scripts/frame.min.js becomes ~/Scripts/frame.js;
            // Replace changes every occurrence of .min.js in the path.
            if(this.Context != null && this.Context.IsDebuggingEnabled)
                if (this.ScriptManager1 != null && this.ScriptManager1.Scripts != null)
                {
                    foreach (ScriptReference reference in this.ScriptManager1.Scripts)
                    {
                        if (reference != null && reference.Path != null && reference.Path.Contains(".min.js"))
                        {
                            reference.Path = reference.Path.Replace(".min.js", ".js");
                        }
                    }
                }

            base.OnInit(e);

            // The first GET stops here, so aUMPConfig stays null and neither the send button's
            // click handler nor the async error handler is attached on that request.
            if (!this.IsPostBack) return;

            aUMPConfig = UserConfig.Current.Configuration;

            btSendRequest.Click += new EventHandler(btSendRequest_Click);

            ScriptManager1.AsyncPostBackError += new EventHandler<AsyncPostBackErrorEventArgs>(ScriptManager1_AsyncPostBackError);
        }

        /// <summary>
        /// Turns an exception in a partial postback into the message sent to the client, after
        /// marking it with Global and tracing it with UNKNOWN in place of an empty message or stack
        /// trace.
        /// </summary>
        void ScriptManager1_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            if (e != null && e.Exception != null)
            {
                Global.RegisterIgnoredException(e.Exception);

                this.ScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message;
                System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " - " + (String.IsNullOrEmpty(e.Exception.Message) ? "UNKNOWN" : e.Exception.Message) + " at:\n" + (String.IsNullOrEmpty(e.Exception.StackTrace) ? "UNKNOWN" : e.Exception.StackTrace));
            }
            else
            {
                // With no exception to report, the client gets the generic unknown-exception
                // resource text.
                this.ScriptManager1.AsyncPostBackErrorMessage = Resources.Exceptions.UnknownException;
            }
        }

        protected override void OnInitComplete(EventArgs e)
        {
            base.OnInitComplete(e);

            if (!this.IsPostBack) return;

            if (this.IsPostBack)
            {
                // Recreates the window's registered view here because view state and posted values
                // are loaded after InitComplete, so the dynamic control and its children get their
                // state back.
                CreateControl(UserNavigationRegister.GetAction(WindowGuid), false);
            }
        }

        private void btSendRequest_Click(object sender, EventArgs e)
        {
            
        }

        protected override void OnPreLoad(EventArgs e)
        {
            base.OnPreLoad(e);

            if (!this.IsPostBack) return;

            // _action may still be replaced later in this request by ResetActiveView.
            _action = UMPConfigurationManager.DeserializeAnAction(hdnAction.Value);

            // hdnId is URL-encoded when CreateControl or ResetActiveView writes it, so it is
            // decoded here.
            selKeys = Server.UrlDecode(hdnId.Value);
            reportGuidsCsv = Server.UrlDecode(hdnReference.Value);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!this.IsPostBack)
            {
                // Only the first GET reaches this block: it stores the send button's postback
                // reference in a clientFunction attribute and queues SendRequestFrame; no view is
                // created on this request, views are built only on postbacks.
                String sendRequestClientFunction = ClientScript.GetPostBackEventReference(this.btSendRequest, string.Empty);
                btSendRequest.Attributes.Add("clientFunction", sendRequestClientFunction);
                // Request[...] searches query string, form, cookies and server variables; action
                // and reference are URL-decoded once more on top of that.
                hdnAction.Value = System.Web.HttpUtility.UrlDecode(Request["action"]);
                hdnId.Value = Request["params"];
                hdnReference.Value = System.Web.HttpUtility.UrlDecode(Request["reference"]);
                ClientScript.RegisterStartupScript(GetType(), "startscript", "SendRequestFrame();", true);
                // Stays off until RegisterCloseWindowClientReference turns it back on.
                ClientScript.RegisterStartupScript(GetType(), "DisableContextMenu", "_isContextMenuEnabled = false;", true);
            }
        }

        /// <summary>
        /// A partial update sends only what was registered with the ScriptManager, while Mono's controls (its TreeView
        /// among them) register their scripts, script files, hidden fields and arrays with the page's ClientScript, which
        /// only a full page writes. Those are handed to the ScriptManager, so each partial update of the frame brings its
        /// controls their scripts as a full page would.
        /// </summary>
        protected override void OnPreRenderComplete(EventArgs e)
        {
            base.OnPreRenderComplete(e);
            // Full requests write the ClientScript registrations themselves, so only partial
            // updates need this copy.
            if (!ScriptManager1.IsInAsyncPostBack) return;

            // ClientScriptManager keeps them in private fields; its script lists are chains of entries (Type, Key,
            // Script, Format: 0 script, 1 script to put in tags, 2 file; Next).
            Func<object, string, object> field = (owner, name) =>
                owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
            // The field helper reads a private field by name; a field missing from the running
            // ClientScriptManager makes GetField return null and the lookup throw
            // NullReferenceException. Each list is walked through its Next links, and a null head
            // means nothing was registered in it.
            foreach (string list in new[] { "clientScriptBlocks", "startupScriptBlocks", "submitStatements" })
            {
                for (object entry = field(ClientScript, list); entry != null; entry = field(entry, "Next"))
                {
                    Type type = (Type)field(entry, "Type");
                    string key = (string)field(entry, "Key"), script = (string)field(entry, "Script");
                    int format = Convert.ToInt32(field(entry, "Format"));
                    // Submit statements are copied whatever their format; otherwise format 2
                    // becomes an include with the script text as its URL, and format 1 sets
                    // addScriptTags for blocks and startup scripts.
                    if (list == "submitStatements") ScriptManager.RegisterOnSubmitStatement(updatePanel, type, key, script);
                    else if (format == 2) ScriptManager.RegisterClientScriptInclude(updatePanel, type, key, script);
                    else if (list == "clientScriptBlocks") ScriptManager.RegisterClientScriptBlock(updatePanel, type, key, script, format == 1);
                    else ScriptManager.RegisterStartupScript(updatePanel, type, key, script, format == 1);
                }
            }
            // A null table is swapped for an empty one so a page with nothing registered skips the
            // loop; every copy is tied to updatePanel.
            foreach (DictionaryEntry hidden in (Hashtable)field(ClientScript, "hiddenFields") ?? new Hashtable())
                ScriptManager.RegisterHiddenField(updatePanel, (string)hidden.Key, (string)hidden.Value);
            // Each array value is registered on its own under the array's name, e.g. a name arr
            // holding "1" and "2" gives two RegisterArrayDeclaration calls.
            foreach (DictionaryEntry array in (Hashtable)field(ClientScript, "registeredArrayDeclares") ?? new Hashtable())
                foreach (string value in (ArrayList)array.Value)
                    ScriptManager.RegisterArrayDeclaration(updatePanel, (string)array.Key, value);
            // Expando attributes are kept as registered (escaped when asked).
            foreach (DictionaryEntry control in (Hashtable)field(ClientScript, "expandoAttributes") ?? new Hashtable())
                foreach (DictionaryEntry attribute in (ListDictionary)control.Value)
                    ScriptManager.RegisterExpandoAttribute(updatePanel, (string)control.Key, (string)attribute.Key, (string)attribute.Value, false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.IsPostBack) return;
           
            // A posted action equal to the registered one means the view rebuilt in OnInitComplete
            // already matches, so nothing changes.
            if (!CompareActions(_action, UserNavigationRegister.GetAction(WindowGuid).Action))
            {
                ActionStack currentAction = new ActionStack(_action, selKeys);
                if (_action != null)
                {
                    // Captured before CreateControl, which fills a null ViewName from the
                    // registered action, so only actions that named a view get pushed into
                    // history.
                    bool viewNameHasValue = _action.ViewName != null;
                    bool controlIsCreated = CreateControl(currentAction, false);
                    // The register is read again after CreateControl; when it still differs, the
                    // old current action is pushed onto the stack and the new entry becomes
                    // current.
                    if (viewNameHasValue && controlIsCreated && !CompareActions(_action, UserNavigationRegister.GetAction(WindowGuid).Action))
                    {
                        UserNavigationStack.PushActionIntoStack(windowGuid, UserNavigationRegister.GetAction(WindowGuid));
                        UserNavigationRegister.SetAction(WindowGuid, currentAction);
                    }
                }
            }
        }

        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
            // Closes the shared client connection at the end of each request to this page,
            // including the first GET.
            ClientExecutorHolder.Holder.CloseConnection();
        }

        protected override void OnError(EventArgs e)
        {
            // A postback whose view state cannot be loaded is dropped without the page's error
            // handling; any other error goes on to base.OnError.
            if (System.Web.HttpContext.Current.Error is System.Web.HttpException &&
                System.Web.HttpContext.Current.Error.Message.Contains("Failed to load viewstate"))
            {
                System.Web.HttpContext.Current.ClearError();
                return;
            }

            base.OnError(e);
        }

        public void ResetActiveView(ActionStack action)
        {
            // Switches only when the entry is enabled and CreateControl accepts it; the previous
            // current action is pushed so the switch can be undone, and on refusal hdnAction is
            // emptied.
            if (action != null && action.Action != null && action.Action.Enabled && CreateControl(action, true))
            {
                UserNavigationStack.PushActionIntoStack(windowGuid, UserNavigationRegister.GetAction(WindowGuid));
                hdnAction.Value = UMPConfigurationManager.SerializeAnAction(action.Action);
                _action = action.Action;
                // Encoded to match what OnPreLoad decodes on the next postback.
                hdnId.Value = Server.UrlEncode(action.Params);
                UserNavigationRegister.SetAction(WindowGuid, action);
            }
            else
            {
                hdnAction.Value = string.Empty;
            }
        }

        public void ResetActiveView(bool popFromStack)
        {
            ActionStack action = null;
            // Pop moves back one step in history; peek rebuilds the top entry and leaves it on the
            // stack.
            if (popFromStack)
            {
                action = UserNavigationStack.PopActionFromStack(windowGuid);
            }
            else
            {
                action = UserNavigationStack.PeekActionFromStack(windowGuid);
            }
            if (action != null && action.Action != null && action.Action.Enabled)
            {
                hdnAction.Value = UMPConfigurationManager.SerializeAnAction(action.Action);
                _action = action.Action;
                // Set before CreateControl, whose fallback for a missing ViewName reads the
                // register, so it resolves against this entry; CreateControl's result is not
                // checked here.
                UserNavigationRegister.SetAction(WindowGuid, action);
                CreateControl(action, true);
            }
            else
            {
                hdnAction.Value = string.Empty;
            }
        }

        public void PublishGeneralException(Exception ex)
        {
            // Both overloads log at error level behind the same Web UI Exception prefix.
            global::Common.Log.Error(ExceptionLoggingPrefix + ex.ToString());
        }

        public void PublishGeneralException(string message)
        {
            global::Common.Log.Error(ExceptionLoggingPrefix + message);
        }

        /// <summary>
        /// Builds the view for an entry into MainPlaceHolder and returns true when the factory gave
        /// a base view control whose ValidateParams accepted the action and params; otherwise
        /// returns false with the placeholder untouched.
        /// </summary>
        private bool CreateControl(ActionStack actionLoadData, bool back)
        {
            // If this refresh just moves to view in the actions stack, load this view.
            Action currentActionTag = actionLoadData.Action.ViewName != null ? actionLoadData.Action : UserNavigationRegister.GetAction(WindowGuid).Action;
            // An action without a ViewName borrows the registered action's view, so it acts on the
            // current view instead of opening another.
            View view = UMPConfigurationManager.GetViewByAction(currentActionTag, aUMPConfig);
            // TranslateParams copies the registered action's Params into this action before
            // validation.
            if (actionLoadData.Action.TranslateParams)
            {
                actionLoadData.Action.Params = UserNavigationRegister.GetAction(WindowGuid).Action.Params;
            }

            // Filling ViewName here means later comparisons and serialization see the borrowed
            // view name.
            if (actionLoadData.Action.ViewName == null)
                actionLoadData.Action.ViewName = currentActionTag.ViewName;

            Control baseViewControl = Factories.SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(this, view);
            if (baseViewControl is SelrifenBaseViewControl)
            {
                if (((SelrifenBaseViewControl)baseViewControl).ValidateParams(actionLoadData.Action, actionLoadData.Params))
                {
                    // A disabled action leaves hdnAction and hdnId as they were, but its view is
                    // still placed.
                    if (actionLoadData != null && actionLoadData.Action != null && actionLoadData.Action.Enabled)
                    {
                        hdnAction.Value = UMPConfigurationManager.SerializeAnAction(actionLoadData.Action);
                        hdnId.Value = Server.UrlEncode(actionLoadData.Params);
                    }

                    // Clear the place holder and add the ui control.
                    MainPlaceHolder.Controls.Clear();
                    if (baseViewControl != null)
                    {
                        if (actionLoadData != null && actionLoadData.Action != null && !string.IsNullOrEmpty(actionLoadData.Action.Name))
                        {
                            // Spaces become underscores, e.g. an action named Edit Report gives
                            // the ID Edit_Report; the same ID on each rebuild lets view state and
                            // posted data match the control across requests.
                            baseViewControl.ID = actionLoadData.Action.Name.Replace(" ", "_");
                        }
                        MainPlaceHolder.Controls.Add(baseViewControl);
                    }

                    // Load data in view.
                    if (actionLoadData != null)
                    {
                        try
                        {
                            SelrifenBaseViewControl baseView = baseViewControl as SelrifenBaseViewControl;

                            // A view whose IsPopup is false returns here, before LoadData and
                            // RestoreValues.
                            if (!baseView.IsPopup) return true;
                            baseView.LoadData(actionLoadData, back);
                            
                            // RestoreValues is skipped on postbacks.
                            if (!IsPostBack)
                            {
                                baseView.RestoreValues(); 
                            }
                        }
                        catch (global::Common.SecurityAccessDeniedException notAuthorizedEx)
                        {
                            // The access-denied case is logged with a wrapper message naming the
                            // current user, then the original exception is rethrown.
                            global::Common.SecurityAccessDeniedException notAuthorizedExWrapper = new global::Common.SecurityAccessDeniedException(string.Format(Resources.SharedResources.ExclusiveName_ErrorMessage_NotAuthorized, System.Web.HttpContext.Current.User.Identity.Name, "GetDatabaseOperationList"), notAuthorizedEx);
                            PublishGeneralException(notAuthorizedExWrapper.Message);
                            throw;
                        }
                        catch (Exception ex)
                        {
                            // Server-unavailable errors are rethrown without logging; all others
                            // are logged with their full text first.
                            if (ExceptionHelper.IsServerUnavailableException(ex))
                            {
                                throw ex;
                            }
                            PublishGeneralException(ex);
                            throw;
                        }
                    }
                    return true;


                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Two nulls count as equal and one null as different; otherwise Command, Group, Title and
        /// ViewName are compared, then Params position by position on Name, Value and ViewField.
        /// The same params in another order count as different, and Name and Enabled are not
        /// compared.
        /// </summary>
        private bool CompareActions(Action action1, Action action2)
        {
            if ((action1 == null && action2 != null) || (action1 != null && action2 == null))
                return false;
            else if (action1 != null)
            {
                if (action1.Command != action2.Command || action1.Group != action2.Group ||
                    action1.Title != action2.Title || action1.ViewName != action2.ViewName)
                    return false;                              

                else if ((action1.Params == null && action2.Params != null) || (action1.Params != null && action2.Params == null))
                    return false;
                else if (action1.Params != null)
                {
                    // Example: params [a=1] against [a=1, b=2] stop at this length check with
                    // false.
                    if (action1.Params.Length != action2.Params.Length)
                        return false;
                    for (int param_index = 0; param_index < action1.Params.Length; param_index++)
                        if (action1.Params[param_index].Name != action2.Params[param_index].Name
                            || action1.Params[param_index].Value != action2.Params[param_index].Value 
                            || action1.Params[param_index].ViewField != action2.Params[param_index].ViewField)
                            return false;
                }
            }
            return true;
        }
    }
}
