using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TormeVan.CommonUI;
using System.Resources;
using Common;


namespace TormeVan.Base
{
    public class SelrifenBaseViewControl : UserControl, IDataList
    {
        #region Fields and properties
        //needed for frameworking
        public string viewName;
        protected string viewTitle;
        protected string viewDataDonor;

        protected HiddenField clientDataContainer = new HiddenField();
        protected Dictionary<string, object> clientData = new Dictionary<string, object>();
        protected Action action;

        //contains parameters of action
        protected List<SelrifenEventParam> parameters;

        //data passed to new view
        protected Dictionary<string, object> buffer;

        //actions

        //COMMON ACTIONS
        protected Dictionary<string, string> availableClientActionControls = new Dictionary<string, string>();
        protected HtmlGenericControl actionsHolder = new HtmlGenericControl();
        protected HtmlGenericControl contextActionsHolder = new HtmlGenericControl();
        protected HtmlGenericControl commonActionsHolder = new HtmlGenericControl();

        private UMPConfig _aUMPConfig;
        protected virtual UMPConfig aUMPConfig
        {
            get
            {
                if (_aUMPConfig == null)
                {
                    _aUMPConfig = UserConfig.Current.Configuration;
                }
                return _aUMPConfig;
            }
        }

        protected Guid CurrentWindowGuid
        {
            get
            {
                var frameMaster = Page as FramePage;
                return (frameMaster != null ? frameMaster.WindowGuid : ((MainPage)(Page)).WindowGuid);
            }
        }

        #endregion

        protected SelrifenBaseViewControl()
        {
        }

        #region Overrides

        /// <summary>
        /// Loads values from given action. Sets view name, view title and parameters. Also sets values to given buffer.
        /// </summary>
        public void LoadData(ActionStack actionStack, bool restore)
        {
            var logger = Logger.Instance;
            action = actionStack.Action;
            buffer = actionStack.Buffer;

            logger.TimeAction("SelrifenBaseViewControl.LoadData => OnClearParams", OnClearParams);
            logger.TimeAction("SelrifenBaseViewControl.LoadData => ParseRealParams",
                () => ParseRealParams(actionStack.Params));
            logger.TimeAction("SelrifenBaseViewControl.LoadData => FillClientActions", () => FillClientActions(null));
            logger.TimeAction("SelrifenBaseViewControl.LoadData => LoadActions", LoadActions);
            logger.TimeAction("SelrifenBaseViewControl.LoadData => OnLoadImpl", OnLoadImpl);

            if (restore)
            {
                logger.TimeAction("SelrifenBaseViewControl.LoadData => RestoreValues", RestoreValues);
            }

            logger.TimeAction("SelrifenBaseViewControl.LoadData => CreateAdditionalControls", CreateAdditionalControls);
        }

        public virtual void SetViewName(string name)
        {
            viewName = name;
        }

        public virtual void SetViewTitle(string title)
        {
            viewTitle = title;
        }

        public virtual void SetDataDonor(string name)
        {
            viewDataDonor = name;
        }
        
        /// <summary>
        /// Loads a view's parameter values that were passed to the view from a previous view. By default does nothing.
        /// </summary>
        /// <param name="inParameters">All parameters that were passed to the view from a previous view.</param>
        public virtual void LoadViewParams(Param[] inParameters)
        {

        }

        /// <summary>
        /// Get view's parameter by its name. Handles null parameters listing and therefor prevents NullReferenceExceptions
        /// </summary>
        /// <param name="name"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public Param GetParameterByName(string name, string viewName)
        {
            View view = UMPConfigurationManager.GetViewByName(viewName, aUMPConfig);

            List<Param> paramlist = new List<Param>();

            if (view.Params != null && view.Params.Any())
                paramlist = new List<Param>(view.Params);

            return paramlist.Find(item => item.Name == name);
        }

        public virtual bool IsEmpty
        {
            get { return true; }
        }

        public virtual string RECID
        {
            get { return String.Empty; }
        }

        #endregion

        #region Create view

        protected virtual void OnLoadImpl()
        {
            
        }

        protected virtual void FillClientActions(Dictionary<string, string> childClientActions)
        {
            if (childClientActions != null)
            {
                availableClientActionControls = childClientActions;
            }
        }

        /// <summary>
        /// Fill array of available actions. Every action button has corresponding server action that starts after click on button. Also it create new view.
        /// </summary>
        protected virtual void LoadActions()
        {
            var logger = Logger.Instance;
            if (action == null)
                return;
            var view = logger.TimeFunction("SelrifenBaseViewControl.LoadActions => UMPConfigurationManager.GetViewByName", () => UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig));
            if (view.Actions == null || view.Actions.Length == 0 || actionsHolder == null)
                return;

            using (logger.StartTimer("SelrifenBaseViewControl.LoadActions => foreach actionInNewView in view.Actions"))
            {
                foreach (Action actionInNewView in view.Actions)
                {
                    if (!UtilsWebUI.IsActionButtonVisible(actionInNewView))
                        continue;

                    if (availableClientActionControls != null && availableClientActionControls.ContainsKey(actionInNewView.Command))
                    {
                        actionsHolder.InnerHtml += availableClientActionControls[actionInNewView.Command];
                        continue;
                    }

                    if (actionInNewView.Name == "Separator")
                    {
                        actionsHolder.InnerHtml += "<hr />";
                        continue;
                    }

                    ToolbarButton.CreateButtonFromServerAction(this.Page, aUMPConfig, actionInNewView, actionsHolder, contextActionsHolder,commonActionsHolder, EButtonType.Vertical);
                }
            }
        }

        /// <summary>
        /// Deletes previous informations from buffer.
        /// </summary>
        protected virtual void OnClearParams()
        { 
        }


        protected virtual SelrifenEventParam OnParseParam(XmlNode node)
        {
            return new SelrifenEventParam(node);
        }


        /// <summary>
        /// Restores values from previuos view with the same view name. Else gets data from ASP controls.
        /// </summary>
        public virtual void RestoreValues()
        {
        }
        

        /// <summary>
        /// Create additional Controls on UserControl if needed.
        /// </summary>
        protected virtual void CreateAdditionalControls()
        {

        }

        /// <summary>
        /// Validate received view params of action if there are no mandatory parameters missing and so.
        /// </summary>
        /// <returns>True when params are found false when there isn't.</returns>
        public virtual bool ValidateParams(Action action, string keyValues)
        {
            return true;
        }

        public virtual bool IsPopup
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsActionGroupEnable(Action action) { return true; }
        #endregion


        protected override void OnInit(EventArgs e)
        {
            clientDataContainer.ID = "clientData";
            this.Controls.Add(clientDataContainer);
            string requestedClientData = Page.Request.Params[clientDataContainer.UniqueID];

            // Signed and encrypted with the machine key (MachineKey), not by a LosFormatter key modifier: Mono's
            // LosFormatter(true, modifier) writes the modifier into the application's machineKey section, after which
            // every forms ticket and session the site issued is refused.
            if (! String.IsNullOrEmpty(requestedClientData))
            {
                LosFormatter os = new LosFormatter();
                this.clientData = os.Deserialize(System.Text.Encoding.UTF8.GetString(System.Web.Security.MachineKey.Decode(requestedClientData, System.Web.Security.MachineKeyProtection.All))) as System.Collections.Generic.Dictionary<string, object>;
            }
            base.OnInit(e);
        }


        protected void OnPreRenderSelrifenBaseReport(EventArgs e)
        {
            if (this.clientData.Count > 0)
            {
                LosFormatter os = new LosFormatter();
                using (StringWriter writer = new StringWriter())
                {
                    os.Serialize(writer, this.clientData);
                    this.clientDataContainer.Value = System.Web.Security.MachineKey.Encode(System.Text.Encoding.UTF8.GetBytes(writer.ToString()), System.Web.Security.MachineKeyProtection.All);
                }
            }
            base.OnPreRender(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            OnPreRenderSelrifenBaseReport(e);
        }


        #region UtilFunctions

        protected virtual void ReloadActions()
        {
            if (action == null) return;
            actionsHolder.Controls.Clear();
            contextActionsHolder.Controls.Clear();
            commonActionsHolder.Controls.Clear();
            View view = UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig);
            if (view.Actions == null || view.Actions.Length == 0 || actionsHolder == null)
                return;
            foreach (Action actionInNewView in view.Actions)
            {
                bool ok = true;
                if (!string.IsNullOrEmpty(actionInNewView.Group))
                {
                    ok = IsActionGroupEnable(actionInNewView);
                }
                if (!ok) continue;
                if (availableClientActionControls != null && availableClientActionControls.ContainsKey(actionInNewView.Command))
                {
                    actionsHolder.InnerHtml += availableClientActionControls[actionInNewView.Command];
                    continue;
                }
                ToolbarButton.CreateButtonFromServerAction(this.Page, aUMPConfig, actionInNewView, actionsHolder, contextActionsHolder, commonActionsHolder, EButtonType.Vertical);
            }

        }
        /// <summary>
        /// Parses event params
        /// </summary>
        void ParseRealParams(string keyValues)
        {
            parameters = SelrifenUI.ParseActionParams(action, keyValues, OnParseParam);
        }

        /// <summary>
        /// Obtains specific value from the given buffer.
        /// </summary>
        /// <param name="key">Search key.</param>
        /// <returns>Bufferd value.</returns>
        public object GetValueFromBuffer(string key)
        {
            if (buffer != null && buffer.ContainsKey(key))
            {
                return buffer[key];
            }
            return null;
        }

        /// <summary>
        /// Set specific value to the given buffer.
        /// </summary>
        /// <param name="key">Object key.</param>
        /// <param name="value">Object value.</param>
        protected void SetValueToBuffer(string key, object value)
        {
            if (buffer != null)
            {
                if (buffer.ContainsKey(key))
                {
                    buffer[key] = value;
                }
                else
                {
                    buffer.Add(key, value);
                }
            }
        }


        protected void ClearBuffer()
        {
            if (buffer != null)
            {
                buffer.Clear();
            }
        }


        #endregion

        
        public TormeVan.Common.SessionHelper.SavedReportsContainer SessionContainer
        {
            get
            {
                return TormeVan.Common.SessionHelper.SessionHelper.Container;
            }
        }


    }
}
