// Client half of the ScriptManager history stand-in (ScriptManagerHistory.cs), for Mono's client framework, whose
// Sys.Application has no browser history. The URL fragment holds the server's history state (#&&TargetView=...&&Ticket=...):
// when it changes (a link, a typed fragment, Back) or holds state as the page loads, the page is posted back partially
// to the ScriptManager (__EVENTTARGET its unique ID, __EVENTARGUMENT the state) together with the page's first update
// panel; the state a postback adds as a history point (the hidden field __SCRIPTMANAGERHISTORY) becomes the fragment.
// Mono's ScriptManager also lists the update panels nested in a panel it refreshes among the panels to refresh, which
// the client framework wants on the page before the update: such panels are left to their parent's refresh.
// ScriptManagerHistory.start(uniqueId) runs from the page's startup script, once the client framework has loaded.
var ScriptManagerHistory = (function () {
    var serverId = null, current = null;

    function normalize(state) {
        return (state || '').replace(/^#/, '').split('&').filter(function (pair) { return pair; }).join('&');
    }

    function navigate() {
        var state = normalize(location.hash);
        if (state === current) return;
        current = state;
        var prm = Sys.WebForms.PageRequestManager.getInstance(), form = prm._form;
        prm._postBackSettings = prm._createPostBackSettings(true, (prm._updatePanelIDs[0] || serverId) + '|' + serverId, null);
        form.__EVENTTARGET.value = serverId;
        form.__EVENTARGUMENT.value = state;
        prm._onFormSubmit();
    }

    function start(uniqueId) {
        serverId = uniqueId;
        var field = document.getElementById('__SCRIPTMANAGERHISTORY');
        current = normalize(field && field.value);
        window.addEventListener('hashchange', navigate);
        Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function () {
            var field = document.getElementById('__SCRIPTMANAGERHISTORY');
            if (field && normalize(field.value) !== current) {
                current = normalize(field.value);
                location.hash = '&&' + current.replace(/&/g, '&&');
            }
        });
        Sys.Application.add_load(function load() {
            Sys.Application.remove_load(load);
            navigate();
        });
        Sys.Net.WebRequestManager.add_completedRequest(dropNestedPanels);
    }

    function dropNestedPanels(executor) {
        // A request aborted (a postback started while another was under way) or timed out has no response to read.
        if (!executor.get_responseAvailable()) return;
        var data = executor.get_responseData(), out = '', at = 0;
        if (executor.get_webRequest().get_headers()['X-MicrosoftAjax'] !== 'Delta=true' || data.indexOf('|panelsToRefreshIDs|') < 0) return;
        while (at < data.length) {
            var bar = data.indexOf('|', at), length = parseInt(data.substring(at, bar), 10);
            var type = data.substring(bar + 1, data.indexOf('|', bar + 1)), idEnd = data.indexOf('|', bar + type.length + 2);
            var id = data.substring(bar + type.length + 2, idEnd), content = data.substr(idEnd + 1, length);
            if (type === 'panelsToRefreshIDs')
                content = content.split(',').filter(function (panel) { return document.getElementById(panel.replace(/\$/g, '_')); }).join(',');
            out += content.length + '|' + type + '|' + id + '|' + content + '|';
            at = idEnd + 1 + length + 1;
        }
        executor.get_responseData = function () { return out; };
    }

    return { start: start };
})();
