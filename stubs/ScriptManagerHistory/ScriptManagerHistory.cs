// Stand-in for the browser history of ASP.NET's ScriptManager (EnableHistory, the Navigate event with its
// HistoryEventArgs, IsNavigating, AddHistoryPoint, GetStateString), which Mono's System.Web.Extensions doesn't have.
// The history state is key=value pairs. A history navigation is the postback ASP.NET's client script sends when the
// page's URL fragment holds server state (#&&TargetView=...): __EVENTTARGET the ScriptManager, __EVENTARGUMENT the
// state; a HistoryScriptManager (the page's <asp:ScriptManager> with EnableHistory) raises Navigate for it, and
// IsNavigating is true for that request. The state a page adds with AddHistoryPoint travels with the page's next
// postbacks in a hidden field (__SCRIPTMANAGERHISTORY); GetStateString returns it as ASP.NET does without secure
// history state: the pairs URL-encoded, key=value joined with '&'. The client half (ScriptManagerHistory.js, a web resource
// the HistoryScriptManager registers on the page) sends those postbacks and keeps the URL fragment.
using System.Collections.Specialized;
using System.Linq;
using System.Web;

[assembly: System.Web.UI.WebResource("ScriptManagerHistory.js", "text/javascript")]

namespace System.Web.UI
{
    public class HistoryEventArgs : EventArgs
    {
        public HistoryEventArgs(NameValueCollection state)
        {
            State = state;
        }

        public NameValueCollection State { get; }
    }

    /// <summary>A ScriptManager with browser history: in markup in place of asp:ScriptManager.</summary>
    public class HistoryScriptManager : ScriptManager, IPostBackEventHandler
    {
        public bool EnableHistory { get; set; }

        public event EventHandler<HistoryEventArgs> Navigate;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (EnableHistory && !IsInAsyncPostBack)
            {
                Page.ClientScript.RegisterClientScriptResource(typeof(HistoryScriptManager), "ScriptManagerHistory.js");
                Page.ClientScript.RegisterStartupScript(typeof(HistoryScriptManager), "History",
                    "ScriptManagerHistory.start('" + UniqueID + "');", true);
            }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (this.IsNavigating)
                Navigate?.Invoke(this, new HistoryEventArgs(ScriptManagerHistory.State(this)));
        }
    }

    public static class ScriptManagerHistory
    {
        private const string FieldName = "__SCRIPTMANAGERHISTORY";

        extension(ScriptManager manager)
        {
            public bool IsNavigating =>
                manager is HistoryScriptManager history && history.EnableHistory && manager.Page.IsPostBack
                && HttpContext.Current.Request.Form["__EVENTTARGET"] == manager.UniqueID;

            public void AddHistoryPoint(string key, string value, string title)
            {
                NameValueCollection state = State(manager);
                if (value == null) state.Remove(key);
                else state[key] = value;
                if (title != null) manager.Page.Title = title;
            }

            public string GetStateString()
            {
                NameValueCollection state = State(manager);
                return string.Join("&", state.AllKeys.Select(key => HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(state[key])));
            }
        }

        /// <summary>
        /// This request's state: the one navigated to, else the one posted back; written into the page when it renders.
        /// </summary>
        internal static NameValueCollection State(ScriptManager manager)
        {
            HttpContext context = HttpContext.Current;
            var state = (NameValueCollection)context.Items[FieldName];
            if (state == null)
            {
                string posted = manager.IsNavigating ? context.Request.Form["__EVENTARGUMENT"] : context.Request.Form[FieldName];
                state = HttpUtility.ParseQueryString(posted ?? "");
                state.Remove(null);
                context.Items[FieldName] = state;
                Page page = manager.Page;
                page.PreRenderComplete += (sender, e) => ScriptManager.RegisterHiddenField(page, FieldName, manager.GetStateString());
            }
            return state;
        }
    }
}
