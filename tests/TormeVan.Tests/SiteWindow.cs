using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace TormeVan.Tests
{
    /// <summary>
    /// A browser window of the signed-in site as its client script drives it: the main page (Default.aspx) under one
    /// window GUID, the views it opens by partial postbacks (history navigation, or an action posted back in hdnAction),
    /// and a wizard in its pop-up frame (FramePage.aspx).
    /// </summary>
    public sealed class SiteWindow
    {
        private const string Panel = "ctl00$ContentPlaceHolder$updatePanel";
        private readonly SiteFixture _site;
        private string _viewState, _history = "";

        public SiteWindow(SiteFixture site)
        {
            _site = site;
            _viewState = Inputs(site.Get("Default.aspx").Body)["__VIEWSTATE"];
        }

        public Guid Guid { get; } = Guid.NewGuid();

        /// <summary>The menu's dashboard, the view a sign-in opens (#&amp;&amp;TargetView=NewDashboard).</summary>
        public const string DashboardAction = "<Action Name=\"NewDashboard\" Title=\"Dashboard\" Command=\"ShowView\" ViewName=\"NewDashboard\" Group=\"\">" +
            "<Params><Param Name=\"DefaultReport\" Value=\"true\" /></Params></Action>";

        /// <summary>The action of a wizard (a view of the menu's metadata) with its Intent (Add, Edit).</summary>
        public static string WizardAction(string name, string view, string intent) =>
            "<Action Name=\"" + name + "\" Title=\"" + name + "\" Command=\"ShowWizard\" ViewName=\"" + view + "\" Group=\"\">" +
            "<Params><Param Name=\"Intent\" Value=\"" + intent + "\" /></Params></Action>";

        /// <summary>A history navigation: the postback the client sends when the URL's fragment holds server state (#&amp;&amp;TargetView=...).</summary>
        public Delta Navigate(string state) => PostBack("ctl00$ScriptManager1", state, "", "");

        /// <summary>Opens an action's view: the serialized action posted back, with the selected rows (Rows XML) as its params.</summary>
        public Delta Open(string action, string rows = "") => PostBack("", "", action, rows);

        private Delta PostBack(string target, string argument, string action, string rows)
        {
            SiteFixture.Response response = _site.PostForm("Default.aspx", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = _viewState,
                ["__EVENTTARGET"] = target,
                ["__EVENTARGUMENT"] = argument,
                ["__SCRIPTMANAGERHISTORY"] = _history,
                ["ctl00$ScriptManager1"] = Panel + "|" + target,
                ["ctl00$WindowGuidInputMaster"] = Guid.ToString(),
                ["ctl00$ContentPlaceHolder$hdnAction"] = Uri.EscapeDataString(action),
                ["ctl00$ContentPlaceHolder$hdnId"] = Uri.EscapeDataString(rows),
                ["ctl00$ContentPlaceHolder$hdnActiveSpaceId"] = "",
                ["ctl00$ContentPlaceHolder$hdnReference"] = "",
                ["ctl00$ContentPlaceHolder$screenresolution"] = "1280x1024",
            }, new Dictionary<string, string> { ["X-MicrosoftAjax"] = "Delta=true" });
            if (response.Status != HttpStatusCode.OK) throw new InvalidOperationException("Default.aspx: HTTP " + (int)response.Status + " " + response.Body);
            var delta = new Delta(response.Body);
            _viewState = delta.Get("hiddenField", "__VIEWSTATE") ?? _viewState;
            _history = delta.Get("hiddenField", "__SCRIPTMANAGERHISTORY") ?? _history;
            return delta;
        }

        /// <summary>
        /// The wizard of an action this window has opened, in its pop-up frame: the frame's first postback builds it, then its
        /// step's text boxes (by control ID) are filled and Finish pressed. Returns the frame's last answer.
        /// </summary>
        public SiteFixture.Response FinishWizard(string action, string rows, IDictionary<string, string> step, string reference = "")
        {
            string path = FramePath(action, rows, reference);
            return PostWizard(path, OpenWizard(path, action), step, "wibtnFinish");
        }

        /// <summary>The pop-up frame of an action's wizard; reference: the reports the wizard opens on (",report GUID").</summary>
        public string FramePath(string action, string rows, string reference = "") =>
            "FramePage.aspx?action=" + Uri.EscapeDataString(Uri.EscapeDataString(action)) + "&params=" +
            Uri.EscapeDataString(Uri.EscapeDataString(rows)) + "&reference=" + Uri.EscapeDataString(Uri.EscapeDataString(reference)) + "&windowGuid=" + Guid;

        /// <summary>The frame's first postback, which builds the wizard.</summary>
        public SiteFixture.Response OpenWizard(string path, string action)
        {
            Dictionary<string, string> form = Inputs(_site.Get(path).Body);
            form["__EVENTTARGET"] = "btSendRequest";
            // The window's GUID in the wizard's WindowGuidInput (the wizard control's ID is the action's name), where the
            // client script keeps it; a step may read it as it first opens.
            form[Regex.Match(action, "Name=\"([^\"]*)\"").Groups[1].Value + "$WindowGuidInput"] = Guid.ToString();
            SiteFixture.Response frame = _site.PostForm(path, form);
            if (!Regex.IsMatch(frame.Body, "name=\"([^\"]*\\$wibtnFinish)\"")) throw new InvalidOperationException("The wizard did not open:\n" + frame.Body);
            return frame;
        }

        /// <summary>
        /// The wizard's frame posted back as its last answer shows it, the given fields changed (by control ID, or a full
        /// name such as a checkbox's) and a button (by control ID) pressed.
        /// </summary>
        public SiteFixture.Response PostWizard(string path, SiteFixture.Response frame, IDictionary<string, string> fields, string button)
        {
            Dictionary<string, string> form = Inputs(frame.Body);
            foreach (var field in fields) form[form.Keys.SingleOrDefault(n => n.EndsWith("$" + field.Key)) ?? field.Key] = field.Value;
            form[Regex.Match(frame.Body, "name=\"([^\"]*\\$" + button + ")\"").Groups[1].Value] = button;
            return _site.PostForm(path, form);
        }

        /// <summary>
        /// The page's inputs by name with their values as a browser posts them: buttons and unchecked boxes left out (a checked one without a value "on") (a
        /// postback names only the button pressed), a list's selected option (else its first).
        /// </summary>
        private static Dictionary<string, string> Inputs(string html)
        {
            var inputs = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
                bool box = type == "checkbox" || type == "radio";
                if (name != null && type != "submit" && (!box || Attribute(input.Value, "checked") != null)) inputs[name] = Attribute(input.Value, "value") ?? (box ? "on" : "");
            }
            foreach (Match list in Regex.Matches(html, "<select[^>]*>.*?</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(list.Value, "<option[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                string option = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (option != null) inputs[Attribute(list.Value, "name")] = Attribute(option, "value");
            }
            return inputs;
        }

        private static string Attribute(string tag, string name)
        {
            // Attribute names are case-insensitive, as a browser reads them (a password box's mask is rendered as Value).
            Match match = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }

        /// <summary>A partial postback's answer: length|type|id|content| entries.</summary>
        public sealed class Delta
        {
            private readonly List<string[]> _entries = new List<string[]>();

            public Delta(string body)
            {
                Body = body;
                for (int at = 0; at < body.Length;)
                {
                    int bar = body.IndexOf('|', at);
                    int length = int.Parse(body.Substring(at, bar - at));
                    string[] typeAndId = body.Substring(bar + 1).Split(new[] { '|' }, 3);
                    int content = bar + 1 + typeAndId[0].Length + 1 + typeAndId[1].Length + 1;
                    _entries.Add(new[] { typeAndId[0], typeAndId[1], body.Substring(content, length) });
                    at = content + length + 1;
                }
            }

            public string Body { get; }

            public string Get(string type, string id = "") => _entries.FirstOrDefault(e => e[0] == type && e[1] == id)?[2];

            public string Error => Get("error", "500");

            public string Title => Get("pageTitle");
        }
    }
}
