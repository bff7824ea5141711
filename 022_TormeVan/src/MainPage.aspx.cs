using Common;
using System;
using System.ServiceModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Factories;
using TormeVan.CommonUI;
using TormeVan.Base;
using System.Text.RegularExpressions;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using System.Security;
using TormeVan.Common.SessionHelper;

namespace TormeVan
{
    public partial class MainPage : BasePage
    {
        #region PageControls
        /// <summary>
        /// Configuration loaded in OnInit, so it is already set when CreateControl looks up views
        /// later in the page cycle.
        /// </summary>
        protected UMPConfig aUMPConfig;
        protected Action _action;
        public string selKeys;
        private const string InitClientObjectModelScript = "InitClientObjectModelScript";

        #endregion

        /// <summary>
        /// Comes from the master page, so the page only works under MainMaster; navigation stack
        /// and register are keyed by this value per browser window.
        /// </summary>
        public Guid WindowGuid
        {
            get
            {
                return ((MainMaster)Master).WindowGuid;
            }
        }

        #region EventHandling

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Every handler starts a timer on entry and stops it before returning, so each stage
            // of the page cycle is logged with its duration.
            var p = Logger.Instance.StartTimer("default.aspx OnInit");
            base.OnInit(e);
            aUMPConfig = UserConfig.Current.Configuration;
            p.Stop();
        }

        /// <summary>
        /// OnInitComplete
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitComplete(EventArgs e)
        {
            var p = Logger.Instance.StartTimer("default.aspx OnInitComplete");
            base.OnInitComplete(e);
            // A first GET starts a fresh session of navigation for this window; postbacks keep the
            // stack so back navigation still works.
            if (!IsPostBack)
            {
                // we are starting the application fresh, so lets clear the UserActionStack and preceding data
                UserNavigationStack.ClearStack(WindowGuid);
            }
            p.Stop();
        }

        protected override void OnPreLoad(EventArgs e)
        {
            var p = Logger.Instance.StartTimer("default.aspx OnPreLoad");
            base.OnPreLoad(e);

            // The hidden fields carry the current action and its keys across postbacks; selKeys is
            // URL-decoded here because CreateControl stores it URL-encoded.
            _action = UMPConfigurationManager.DeserializeAnAction(hdnAction.Value);
            selKeys = Server.UrlDecode(hdnId.Value);
            p.Stop();
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            var p = Logger.Instance.StartTimer("default.aspx OnPreRender");

            base.OnPreRender(e);

            // clear SessionContainer flag upon exit the Wizard
            SessionContainer.ReturnFromWizard = null;
            p.Stop();
        }

        protected override void OnLoad(EventArgs e)
        {
            var p = Logger.Instance.StartTimer("default.aspx OnLoad");
            base.OnLoad(e);

            // Stored on every load, so the session always holds the value last posted by the
            // client.
            Session["ScreenResolution"] = screenresolution.Value;

            // SessionExceptionContainer is used to hold exception happened during page loading
            // in some cases, once page is loaded, we can not display error message immediately.
            // we need to parse html tag out in between: for example: Session_Destroy.aspx flush
            // OutputStream to clean all view content, then redirect to main.aspx
            var sessionContainer = SessionContainer;
            // When an exception is pending, the client object model script is not registered and
            // the timer is not stopped on this path.
            if (sessionContainer != null && sessionContainer.SessionExceptionContainer != null &&
                sessionContainer.SessionExceptionContainer.HasException)
            {
                // Clearing right after publishing makes the message show once only; a later load
                // takes the else branch.
                PublishGeneralException(SessionContainer.SessionExceptionContainer.ExceptionMessage);
                // mark message has been displayed, so it only display once for User.
                SessionContainer.SessionExceptionContainer.Clear();
            }
            else
            {
                InitClientObjectModel();
                p.Stop();
            }
        }

        /// <summary>
        /// A null action means the action is read again from the hidden field, so the caller can
        /// re-run the current view.
        /// </summary>
        public void LoadPage(Action action)
        {
            var p = Logger.Instance.StartTimer("default.aspx LoadPage");
            if (action == null)
            {
                _action = UMPConfigurationManager.DeserializeAnAction(hdnAction.Value);
            }
            else
            {
                _action = action;
            }

            // Nothing is pushed to history unless the view was created and validated.
            if (_action != null && _action.Enabled == true)
            {
                ActionStack action1 = new ActionStack(_action, selKeys);
                bool currentContainsView = _action.ViewName != null;
                bool valid = CreateControl(action1, false);
                // Marks the first load of this entry; an existing key is left alone, so a repeat
                // call does not throw on a duplicate key.
                if (valid && action1 != null && !action1.Buffer.ContainsKey("isFirst"))
                    action1.Buffer.Add("isFirst", true);
                // Only a real change of view is recorded; reloading the same action with equal
                // command, group, title, view name and params adds no duplicate history entry.
                if (currentContainsView && valid && !CompareActions(_action, UserNavigationRegister.GetAction(WindowGuid).Action))
                {
                    // The previous register entry goes on the stack before the new one replaces
                    // it, so a later pop returns the page the user came from.
                    UserNavigationStack.PushActionIntoStack(WindowGuid, UserNavigationRegister.GetAction(WindowGuid));
                    UserNavigationRegister.SetAction(WindowGuid, action1);
                }

            }

            ScriptManager sm = ScriptManager.GetCurrent(Page);
            // History points are added only for partial postbacks the page started itself; during
            // browser history navigation adding one would create a new entry for the step being
            // replayed.
            if (sm != null && sm.IsInAsyncPostBack && !sm.IsNavigating)
            {
                var newAction = UserNavigationRegister.GetAction(WindowGuid).Action;
                // A view opened from another (an action posted back) is no report link's: the link's ticket, which
                // names the saved report its own view shows, goes with the view it came with.
                if (System.Web.HttpUtility.ParseQueryString(sm.GetStateString())["TargetView"] != newAction.Name)
                    sm.AddHistoryPoint("Ticket", null, null);
                sm.AddHistoryPoint("TargetView", newAction.Name,
                                    String.Format("{0} - {1}", newAction.Title, ModuleLicenseUtil.GetProductName
                                    ()));
            }
            p.Stop();
        }

        public void RefreshPane()
        {
            var p = Logger.Instance.StartTimer("default.aspx RefreshPane");
            updatePanel.Update();
            p.Stop();
        }

        private void InitClientObjectModel()
        {
            var p = Logger.Instance.StartTimer("default.aspx InitClientObjectModel");

            // Registered once per request under a fixed key, so repeated calls do not emit the
            // script twice.
            if (!ClientScript.IsStartupScriptRegistered(InitClientObjectModelScript))
            {
                var buffer = new System.Text.StringBuilder();
                buffer.Append("Selrifen.NavigationButtons.Initialize('wibtnFinish', 'wibtnPrevious', 'wibtnNext', 'wibtnCancel');");
                ClientScript.RegisterStartupScript(GetType(), InitClientObjectModelScript, buffer.ToString(), true);
            }
            p.Stop();
        }

        /// <summary>
        /// OnUnload
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnload(EventArgs e)
        {
            var p = Logger.Instance.StartTimer("default.aspx OnUnload");

            base.OnUnload(e);

            // Closes the service connection once the page has finished with it, after base unload
            // handlers have run.
            ClientExecutorHolder.Holder.CloseConnection();
            p.Stop();
        }

        /// <summary>
        /// ResetActiveView
        /// </summary>
        public void ResetActiveView()
        {
            var p = Logger.Instance.StartTimer("default.aspx ResetActiveView");

            ActionStack action = UserNavigationRegister.GetAction(WindowGuid);

            // A missing or disabled action clears the hidden field, so the next postback
            // deserializes no action.
            if (action != null && action.Action != null && action.Action.Enabled == true)
            {
                hdnAction.Value = UMPConfigurationManager.SerializeAnAction(action.Action);
                CreateControl(action, true);
            }
            else
                hdnAction.Value = "";
            p.Stop();
        }

        /// <summary>
        /// ResetActiveView
        /// </summary>
        public void ResetActiveView(bool popFromStack)
        {
            var p = Logger.Instance.StartTimer("default.aspx ResetActiveView");

            ActionStack action = null;
            // Pop removes the entry and loads the parent page; peek reloads the last entry without
            // changing the stack.
            if (popFromStack)
            {
                // get the parent page from the stack
                action = UserNavigationStack.PopActionFromStack(WindowGuid);
            }
            else
            {
                // DE5062 Masked Cancel button
                // When we call PopActionFromStack then we remove the action from to the stack, but we do not save it to UserNavigationRegister
                // so we initialize it with the original action
                // if we call PeekActionFromStack then we just return the last action without removing it from the stack 
                action = UserNavigationStack.PeekActionFromStack(WindowGuid);
            }

            if (action != null && action.Action != null && action.Action.Enabled == true)
            {
                hdnAction.Value = UMPConfigurationManager.SerializeAnAction(action.Action);
                _action = action.Action;
                // DE5006 - update UserNavigationRegister to keep in sync with hidden fields
                UserNavigationRegister.SetAction(WindowGuid, action);
                CreateControl(action, true);
            }
            else
                hdnAction.Value = "";
            p.Stop();
        }

        public void ResetActiveView(ActionStack action)
        {
            var p = Logger.Instance.StartTimer("default.aspx ResetActiveView");

            // Here CreateControl runs first; hidden fields and register change only when the view
            // was created.
            if (action != null && action.Action != null && action.Action.Enabled == true && CreateControl(action, true))
            {
                hdnAction.Value = UMPConfigurationManager.SerializeAnAction(action.Action);
                _action = action.Action;
                hdnId.Value = Server.UrlEncode(action.Params);
                UserNavigationRegister.SetAction(WindowGuid, action);
            }
            else
                hdnAction.Value = "";
            p.Stop();
        }

        public void PublishGeneralException(Exception ex)
        {
            var p = Logger.Instance.StartTimer("default.aspx PublishGeneralException");

            PublishGeneralException(ex.Message);
            p.Stop();
        }

        private void PublishGeneralException(string message)
        {
            var p = Logger.Instance.StartTimer("default.aspx PublishGeneralException");

            // Display exception holder
            exceptionHolder.Attributes["class"] = "Enabled";
            // The message is HTML-encoded before it goes into InnerHtml, so it is shown as text.
            exceptionMessage.InnerHtml = "ERROR: " + Server.HtmlEncode(message);
            p.Stop();
        }

        #endregion

        #region models

        public bool IsActiveViewReseted { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Wraps the real work in a named timer and returns its result: true only when the view was
        /// added and loaded, or when it is a popup.
        /// </summary>
        private bool CreateControl(ActionStack actionLoadData, bool back)
        {
            return Logger.Instance.TimeFunction("default.aspx CreateControl", () => CreateControlTimed(actionLoadData, back));
        }

        private bool CreateControlTimed(ActionStack actionLoadData, bool back)
        {
            var logger = Logger.Instance;

            // An action with no view of its own reuses the view of the current register entry, for
            // example a command acting on the view already open.
            var sourceAction = actionLoadData.Action.ViewName != null ? actionLoadData.Action : UserNavigationRegister.GetAction(WindowGuid).Action;
            var view = UMPConfigurationManager.GetViewByAction(sourceAction, aUMPConfig);

            // Actions marked TranslateParams take their params from the current register entry,
            // overwriting their own.
            if (actionLoadData.Action.TranslateParams)
                actionLoadData.Action.Params = UserNavigationRegister.GetAction(WindowGuid).Action.Params;

            if (actionLoadData.Action.ViewName == null)
                actionLoadData.Action.ViewName = sourceAction.ViewName;

            var control = logger.TimeFunction("default.aspx CreateControlTimed => SelrifenFactoriesHolder.CreateInstance", () =>
                SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(this, view));

            using (logger.StartTimer("default.aspx CreateControlTimed => if ctrl is SelrifenBaseViewControl"))
            {
                SelrifenBaseViewControl bctrl = control as SelrifenBaseViewControl;
                // A control that is not a SelrifenBaseViewControl, or whose params fail validation,
                // leaves the placeholder untouched and returns false.
                if (bctrl != null && bctrl.ValidateParams(actionLoadData.Action, actionLoadData.Params))
                {
                    if (actionLoadData.Action != null && actionLoadData.Action.Enabled == true)
                    {
                        hdnAction.Value = logger.TimeFunction("default.aspx CreateControlTimed => UMPConfigurationManager.SerializeAnAction", () =>
                            UMPConfigurationManager.SerializeAnAction(actionLoadData.Action));
                        hdnId.Value = Server.UrlEncode(actionLoadData.Params);
                    }

                    // Only one view at a time lives in the placeholder; the ID drops spaces so it
                    // is a valid control ID.
                    // A view that takes the place of the window's last one (an action the client posted) starts without
                    // that one's state, which the page keeps for this place: a stand-in added first takes it.
                    if (!CompareActions(actionLoadData.Action, UserNavigationRegister.GetAction(WindowGuid).Action))
                        MainPlaceHolder.Controls.Add(new PlaceHolder());
                    MainPlaceHolder.Controls.Clear();
                    bctrl.ID = actionLoadData.Action.Name.Replace(" ", "_");
                    MainPlaceHolder.Controls.Add(bctrl);
                    try
                    {
                        // Popups skip LoadData and RestoreValues but still count as created.
                        if (bctrl.IsPopup)
                            return true;

                        logger.TimeAction("default.aspx CreateControlTimed => bctrl.LoadData", () => bctrl.LoadData(actionLoadData, back));

                        // Saved values are restored only on the first GET; on postbacks the posted
                        // state wins.
                        if (!IsPostBack)
                            bctrl.RestoreValues();
                    }
                    catch (SecurityAccessDeniedException exceptionMessage)
                    {
                        SecurityAccessDeniedException ex =
                                new SecurityAccessDeniedException(
                                        String.Format(Resources.SharedResources.ExclusiveName_ErrorMessage_NotAuthorized, System.Web.HttpContext.Current.User.Identity.Name, "GetDatabaseOperationList")
                                        , exceptionMessage);
                        this.PublishGeneralException(ex.Message);
                        return false;
                    }
                    catch (Exception e)
                    {
                        // Server-unavailable errors go up to Application_Error, which redirects to
                        // the unavailable page; other errors hide the view and show the message.
                        if (ExceptionHelper.IsServerUnavailableException(e))
                            throw;
                        MainPlaceHolder.Visible = false;
                        PublishGeneralException(e);
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Two null actions count as equal; params are compared in order by name, value and view
        /// field, so the same params in another order are different.
        /// </summary>
        private bool CompareActions(Action action1, Action action2)
        {
            if ((action1 == null && action2 != null) || (action1 != null && action2 == null))
                return false;
            if (action1 != null)
            {
                if (action1.Command != action2.Command ||
                    action1.Group != action2.Group ||
                    action1.Title != action2.Title ||
                    action1.ViewName != action2.ViewName)
                    return false;
                if ((action1.Params == null && action2.Params != null) ||
                    (action1.Params != null && action2.Params == null))
                    return false;
                if (action1.Params != null)
                {
                    if (action1.Params.Length != action2.Params.Length)
                        return false;
                    for (int i = 0; i < action1.Params.Length; i++)
                    {
                        if (action1.Params[i].Name != action2.Params[i].Name ||
                            action1.Params[i].Value != action2.Params[i].Value ||
                            action1.Params[i].ViewField != action2.Params[i].ViewField)
                            return false;
                    }
                }
            }
            return true;
        }

        #endregion

    }
}
