// The web UI's own client script: what the pages and controls call from their code-behind (startup scripts, onload and
// onclick attributes), over the site's web methods (SelrifenUI.asmx/<method>) and its postbacks. Libraries from npm
// (package.json): jQuery ($), Vue (SelrifenApp's containers), free-jqgrid (report grids), Highcharts, jQuery UI.
// The main page (Default.aspx) shows one view at a time in its update panel; a wizard opens in a pop-up frame
// (FramePage.aspx) over it and returns to that view when it closes.
var Selrifen = window.Selrifen || {};
var SelrifenJS = Selrifen;

// The views' layout calls ($(...).layout) find no panes in the site's plain markup: they lay nothing out, without an alert.
$.layout.defaults.showErrorMessages = false;

// Microsoft Ajax's script loader (the one Mono serves), which loads the script files a partial update names, takes
// Chromium for Safari: a file that reports itself loaded (ScriptResource.axd, notifyScriptLoaded) was then handled twice,
// from that report and from its element's load event, and the second found the loader's task gone ("Cannot read
// properties of null (reading '_notified')"); a file that doesn't report itself (WebResource.axd) counted as failed. Its
// load event now counts once, unless the file's report came first.
Sys._ScriptLoaderTask.prototype._scriptLoadHandler = function () {
    var task = this, element = this.get_scriptElement();
    if (this._disposed || (element.readyState !== 'loaded' && element.readyState !== 'complete')) return;
    window.setTimeout(function () {
        if (task._disposed) return;
        task._notified = task._notified || 1;
        task._completedCallback(element, true);
    }, 0);
};

$.xhrPool = {
    // A browser window's GUID: the server keeps each window's views and report criteria under it; a wizard's frame
    // shares its opener's.
    windowGuid: new URLSearchParams(location.search).get('windowGuid') ||
        'xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx'.replace(/[xy]/g, function (c) {
            var r = Math.random() * 16 | 0;
            return (c === 'x' ? r : (r & 3 | 8)).toString(16);
        })
};

/** A web method of the site: its arguments by name; a promise of its result. */
Selrifen.Call = function (method, args) {
    return $.ajax({
        type: 'POST', url: 'SelrifenUI.asmx/' + method, contentType: 'application/json; charset=utf-8',
        data: JSON.stringify(args || {}), dataType: 'json'
    }).then(function (response) { return response.d; });
};

// ---- Vue containers: SelrifenApp('<container client ID>') mounts the app named by the container's server ID ----

Selrifen.Apps = {};

function SelrifenApp(containerId) {
    var element = document.getElementById(containerId);
    if (!element || $(element).data('vue')) return;
    var name = containerId.split('_').pop(), app = Selrifen.Apps[name];
    $(element).attr('data-id', name);
    if (app) $(element).data('vue', Vue.createApp(app).mount(element));
}

Selrifen.Apps.LeftNavContainer = {
    data: function () { return { spaces: [] }; },
    mounted: function () { var vm = this; Selrifen.Call('GetNavigationMenu').then(function (menu) { vm.spaces = menu; }); },
    template: '<nav class="selrifen-menu"><div v-for="space in spaces"><b>{{ space.Title }}</b><ul>' +
        '<li v-for="link in space.Links"><a :href="link.Url" :title="link.Description">{{ link.Title }}</a></li></ul></div></nav>'
};

Selrifen.Apps.TopRightMenuContainer = {
    data: function () { return { menu: {} }; },
    mounted: function () { var vm = this; Selrifen.Call('GetTopRightMenuData').then(function (menu) { vm.menu = menu; }); },
    components: { 'licenses-modal': {
        data: function () { return { shown: false, key: '', rows: [], status: '', error: '' }; },
        methods: {
            open: function () { this.shown = true; this.load(); },
            load: function () {
                var vm = this;
                Selrifen.Call('GetLicenseData').then(function (data) { vm.rows = data.LicenseGridRows; vm.status = data.LicenseStatusMessage; });
            },
            add: function () {
                var vm = this;
                Selrifen.Call('AddProductKey', { key: vm.key }).then(function (result) {
                    vm.error = result.ErrorMessage || result.WarningMessage;
                    if (!result.ErrorMessage) vm.key = '';
                    vm.load();
                });
            }
        },
        template: '<div v-if="shown" class="selrifen-modal licenses"><h3>Licenses</h3><p class="status">{{ status }}</p>' +
            '<table><tr v-for="row in rows"><td>{{ row.Key }}</td><td>{{ row.Status }}</td><td>{{ row.Units }}</td><td>{{ row.Expiration }}</td></tr></table>' +
            '<input v-model="key" class="license-key" placeholder="Product key" /> <button type="button" class="add-key" @click="add">Add</button>' +
            '<p class="error">{{ error }}</p><button type="button" @click="shown = false">Close</button></div>'
    } },
    template: '<div class="selrifen-top-menu">{{ menu.UserName }} <a href="#" class="manage-licenses" ' +
        '@click.prevent="$refs.selrifenManageLicensesModal.open()">Licenses</a> <a href="Logout.aspx">Log out</a>' +
        '<licenses-modal ref="selrifenManageLicensesModal"></licenses-modal></div>'
};

/**
 * A dashboard: the user's default customized dashboard, each tile its saved report's chart (Highcharts options).
 * Customize (once the dashboard is read) lists its tiles, each to be removed, and the saved reports it may add as tiles
 * (those its report types offer); Save stores the tiles (SetDashboardCustomization) and the dashboard is read and drawn again.
 * The page's address may name the dashboard (idDashboard) and an e-mail bloc whose zones the tiles show (idEmailBloc);
 * with export=yes (the server's export of a scheduled dashboard) its buttons put it, as a PDF and an image, into text boxes.
 */
Selrifen.Apps.NewDashboardContainer = {
    data: function () { return { dashboard: null, loading: false, reportTypes: null, added: '', state: Selrifen.DashboardExport.State(), pdf: '', image: '' }; },
    mounted: function () { this.load(); },
    methods: {
        load: function () {
            var vm = this;
            vm.loading = true;
            Selrifen.Call('GetAllDashboardsCustomizationWithDefaultDefinition').then(function (list) {
                var id = +vm.state.idDashboard || list.IdDashboardDefault || (list.Dashboards[0] || {}).DashboardSettingsId;
                return id ? Selrifen.Call('GetDashboardCustomizationDTO', { id: id }) : null;
            }).then(function (dashboard) {
                vm.dashboard = dashboard;
                vm.loading = false;
                vm.$nextTick(function () {
                    $.each(dashboard ? dashboard.Reports : [], function (i, tile) {
                        Selrifen.Call('GetDashboardCustomizationReportData', { savedReportId: tile.SavedreportId, allowCache: true, zones: [], idEmailBloc: +vm.state.idEmailBloc || 0 })
                            .then(function (options) {
                                var chart = new Function('return ' + options)(), element = vm.$el.querySelector('[data-tile="' + tile.TileNum + '"]');
                                if (chart.success === false) $(element).text(chart.message);
                                else Highcharts.chart(element, chart);
                            });
                    });
                });
            });
        },
        customize: function () {
            var vm = this;
            Selrifen.Call('GetDashboardCustomizationsReportTypesWithSavedReportsRelated', { idDashboard: vm.dashboard.Dashboard.DashboardSettingsId })
                .then(function (types) { vm.reportTypes = types; });
        },
        addTile: function () {
            var vm = this;
            $.each(vm.reportTypes, function (i, type) {
                $.each(type.SavedReports, function (j, saved) {
                    if (saved.SavedReportId === +vm.added)
                        vm.dashboard.Reports.push({ SavedreportId: saved.SavedReportId, Name: saved.SavedReportName, TileControl: 0, IsStorageReport: type.IsStorageReport });
                });
            });
        },
        exportAs: function (kind) {
            var vm = this;
            Selrifen.DashboardExport(vm.$el).then(function (exported) { vm[kind] = exported[kind]; });
        },
        save: function () {
            var vm = this;
            $.each(vm.dashboard.Reports, function (i, tile) { tile.TileNum = i + 1; });
            Selrifen.Call('SetDashboardCustomization', { dashboardDTO: vm.dashboard }).then(function () { vm.reportTypes = null; vm.load(); });
        }
    },
    template: '<div v-if="dashboard" class="selrifen-dashboard"><h2>{{ dashboard.Dashboard.DashboardName }}</h2>' +
        '<button type="button" class="customize-dashboard" v-if="!reportTypes && !loading" @click="customize">Customize</button>' +
        '<div v-if="reportTypes" class="dashboard-customization"><ul><li v-for="(tile, i) in dashboard.Reports" :data-tile-name="tile.Name">{{ tile.Name }} ' +
        '<button type="button" class="remove-tile" @click="dashboard.Reports.splice(i, 1)">Remove</button></li></ul>' +
        '<select v-model="added" class="tile-report"><optgroup v-for="type in reportTypes" :label="type.ReportName">' +
        '<option v-for="saved in type.SavedReports" :value="saved.SavedReportId">{{ saved.SavedReportName }}</option></optgroup></select> ' +
        '<button type="button" class="add-tile" @click="addTile">Add tile</button> <button type="button" class="save-dashboard" @click="save">Save</button></div>' +
        '<div v-if="state.export === \'yes\'" class="dashboard-export"><button type="button" id="pdf_button" @click="exportAs(\'pdf\')">PDF</button>' +
        '<input id="pdf_textbox" :value="pdf" readonly /> <button type="button" id="image_button" @click="exportAs(\'image\')">Image</button>' +
        '<input id="image_textbox" :value="image" readonly /></div>' +
        '<div v-for="tile in (reportTypes ? [] : dashboard.Reports)" class="tile"><h3>{{ tile.Name }}</h3><div :data-tile="tile.TileNum"></div></div></div>'
};

Selrifen.Apps.FavoritesStarDiv = {
    data: function () { return { favorite: false, id: 0 }; },
    mounted: function () {
        var vm = this, saved = $('#' + vm.$el.parentNode.id.replace(/FavoritesStarDiv$/, 'CurrentSavedReport')).text();
        vm.id = saved ? JSON.parse(saved).savedreport_id || 0 : 0;
        if (vm.id) Selrifen.Call('IsSavedReportFavorite', { savedReportId: vm.id }).then(function (f) { vm.favorite = f; });
    },
    methods: {
        toggle: function () {
            this.favorite = !this.favorite;
            Selrifen.Call(this.favorite ? 'AddSavedReportToFavorites' : 'RemoveSavedReportFromFavorites', { savedReportId: this.id });
        }
    },
    template: '<a v-if="id" href="#" class="favorite" @click.prevent="toggle">{{ favorite ? "\u2605" : "\u2606" }}</a>'
};

/** The report a criteria holder's CurrentSavedReport element holds (its JSON: reportderivedtype_guid, savedreport_id...). */
Selrifen.ShownReport = function (element) {
    var saved = $(element).text();
    return saved ? JSON.parse(saved) : {};
};

/**
 * The report screen's toolbar: the view's action menu (GetActionMenuVueItems, with its ActionMenu-<view> parameter on),
 * Standalone actions as buttons, a Menu/Menu2 group as a button listing its actions. An action whose view is a toolbar
 * dialog (Selrifen.ToolbarDialogs) opens it on the report shown; any other opens as its toolbar button does.
 */
Selrifen.Apps.TopToolbarContainer = {
    data: function () { return { items: [], open: null, report: '' }; },
    mounted: function () {
        var vm = this, action = Selrifen.DecodeAction($('[id$=_hdnAction]').val());
        vm.report = Selrifen.ShownReport(document.getElementById(vm.$el.parentNode.id.replace(/TopToolbarContainer$/, 'CurrentSavedReport'))).reportderivedtype_guid;
        if (vm.report) Selrifen.Call('GetActionMenuVueItems', { viewName: (/ViewName="([^"]*)"/.exec(action) || [])[1], derivedReportGuid: vm.report })
            .then(function (items) { vm.items = items; });
    },
    methods: {
        /** The grid whose chosen rows the action takes (Function[0]: its params' ViewFields), if any. */
        rows: function (item) { return /[^,]/.test((item.Function || [])[0] || '') ? 'MasterTable' : null; },
        run: function (item, event) {
            var view = (/ViewName="([^"]*)"/.exec(Selrifen.DecodeAction(item.Function[2])) || [])[1];
            if (event && $(event.currentTarget).is('[disabled]')) return;
            this.open = null;
            if (Selrifen.ToolbarDialogs[view]) Selrifen.ToolbarDialogsHolder.show(view, this.report);
            else ToolbarButtonClick('', item.Function[1], item.Function[2], null, item.Function[4], item.Function[5]);
        }
    },
    // An action whose params take the grid's rows (Function[0]: their ViewFields) is enabled while rows are ticked.
    updated: function () { Selrifen.MasterDetailJqGrid.EnableActions(); },
    template: '<div class="selrifen-toolbar"><span v-for="item in items" class="toolbar-item">' +
        '<button type="button" :data-action="item.Name || item.Title" :data-rows="rows(item)" @click="item.SubMenus ? (open = open === item ? null : item) : run(item)">{{ item.Title }}</button>' +
        '<ul v-if="open === item"><li v-for="sub in item.SubMenus"><a href="#" :data-action="sub.Name" :data-rows="rows(sub)" @click.prevent="run(sub, $event)">{{ sub.Title }}</a></li></ul>' +
        '</span></div>'
};

/** A serialized action (UMPConfigurationManager.SerializeAnAction: URL-encoded XML) as its XML. */
Selrifen.DecodeAction = function (action) { return decodeURIComponent((action || '').replace(/\+/g, ' ')); };

/** The date range of a report's tile (the criteria holder's TileDateRange text). */
Selrifen.Apps.TileDateRangeContainer = {
    data: function () { return { text: '' }; },
    mounted: function () { this.text = $('#' + this.$el.parentNode.id.replace(/TileDateRangeContainer$/, 'TileDateRange')).hide().text(); },
    template: '<span class="tile-date-range">{{ text }}</span>'
};

/**
 * The toolbar's dialogs, by the view name of the action that opens them: each gets the GUID of the report shown (report)
 * and closes by emitting close. The report is the one the window's grid shows (its criteria and its cache).
 */
Selrifen.ToolbarDialogs = {
    /** Export (ExportReport): the report shown, as a file of the type chosen, downloaded. */
    ExportReportDialog: {
        props: ['report'],
        data: function () { return { fileType: 'csv' }; },
        methods: {
            exportReport: function () {
                var form = $('<form method="post" action="SelrifenUI.asmx/ExportReport">').appendTo('body'), vm = this;
                $.each({ windowGuid: $.xhrPool.windowGuid, derivedReportGuid: vm.report, cacheGuid: Selrifen.MasterDetailJqGrid.grids[vm.report].cacheGuid, instanceID: 'MasterTable', fileType: vm.fileType },
                    function (name, value) { $('<input type="hidden">').attr('name', name).val(value).appendTo(form); });
                form.submit().remove();
                vm.$emit('close');
            }
        },
        template: '<div class="selrifen-modal export-report"><h3>Export</h3><select v-model="fileType" class="file-type">' +
            '<option value="csv">CSV</option><option value="xlsx">XLSX</option><option value="pdf">PDF</option></select> ' +
            '<button type="button" class="export" @click="exportReport">Export</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
    },
    /**
     * E-mail (SendReportByMail): the report shown, attached as the file type chosen, to the addresses typed; the message
     * body is "<link>|<text>", the server adding the saved report's ticket to the link (DeepLink.aspx opens it).
     */
    EmailReportDialog: {
        props: ['report'],
        data: function () { return { addresses: '', subject: '', message: '', fileType: 'pdf', error: '' }; },
        methods: {
            send: function () {
                var vm = this;
                Selrifen.Call('SendReportByMail', {
                    windowGuid: $.xhrPool.windowGuid, derivedReportGuids: [vm.report], instanceID: 'MasterTable', includeCriteria: false,
                    includeReportDescription: false, fileTypes: vm.fileType, subject: vm.subject,
                    messageBody: location.href.split(/[?#]/)[0].replace(/[^\/]*$/, 'DeepLink.aspx?TargetView=CustomReportViewAction|') + vm.message, addresses: vm.addresses,
                    tileInstanceIDs: null, reportDetailGuid: '00000000-0000-0000-0000-000000000000', includeDetailReport: 0, zipFilesWhenSizeOver: 'Never'
                }).then(function () { vm.$emit('close'); }, function (xhr) { vm.error = (xhr.responseJSON || {}).Message || xhr.statusText; });
            }
        },
        template: '<div class="selrifen-modal email-report"><h3>E-mail</h3>' +
            '<label>To <input v-model="addresses" class="addresses" /></label> <label>Subject <input v-model="subject" class="subject" /></label>' +
            '<label>Message <textarea v-model="message" class="message"></textarea></label> <select v-model="fileType" class="file-type">' +
            '<option value="csv">CSV</option><option value="xlsx">XLSX</option><option value="pdf">PDF</option></select> ' +
            '<button type="button" class="send" @click="send">Send</button> <button type="button" @click="$emit(\'close\')">Cancel</button>' +
            '<p class="error">{{ error }}</p></div>'
    }
};

/** The dashboard's holder of the toolbar's dialogs (Selrifen.ToolbarDialogsHolder, once mounted): shows one at a time. */
Selrifen.Apps.ToolbarDialogsHolder = {
    data: function () { return { dialog: null, report: '', action: '' }; },
    mounted: function () { Selrifen.ToolbarDialogsHolder = this; },
    methods: { show: function (dialog, report, action) { this.report = report; this.action = action; this.dialog = dialog; } },
    components: Selrifen.ToolbarDialogs,
    template: '<div class="toolbar-dialogs"><component v-if="dialog" :is="dialog" :report="report" :action="action" @close="dialog = null"></component></div>'
};

/**
 * Global Settings in the new design (ProductRegistration's NewGeneralSettingsContainer): the e-mail settings (a test
 * message sent with them as typed) and the report settings, each read and saved through its web methods.
 */
Selrifen.Apps.NewGeneralSettingsContainer = {
    data: function () {
        return {
            email: null, report: null, emailStatus: '', reportStatus: '',
            emailFields: [['Server', 'SMTP server'], ['Port', 'Port', 'number'], ['SendAnon', 'Send anonymously', 'checkbox'],
                ['AccountName', 'Account name'], ['Password', 'Password', 'password'], ['SenderEmail', 'Sender e-mail'], ['SenderName', 'Sender name'],
                ['RequireSSL', 'Require SSL', 'checkbox'], ['UseStartTLS', 'Use STARTTLS', 'checkbox'], ['UseReportUrl', 'Link to the report', 'checkbox'],
                ['ReportUrl', 'Report URL'], ['TestEmailRecipient', 'Test e-mail recipient']]
        };
    },
    mounted: function () {
        var vm = this;
        Selrifen.Call('GetEmailGeneralSettings').then(function (settings) { vm.email = settings; });
        Selrifen.Call('GetReportGeneralSettings').then(function (settings) { vm.report = settings; });
    },
    methods: {
        saveEmail: function () {
            var vm = this;
            Selrifen.Call('SaveEmailGeneralSettings', { settings: vm.email }).then(function () { vm.emailStatus = 'Saved.'; });
        },
        testEmail: function () {
            var vm = this;
            Selrifen.Call('SendTestEmailMessage', { settings: vm.email }).then(function (result) { vm.emailStatus = result.Message; });
        },
        saveReport: function () {
            var vm = this;
            Selrifen.Call('SaveReportGeneralSettings', { settings: vm.report }).then(function () { vm.reportStatus = 'Saved.'; });
        }
    },
    template: '<div class="general-settings">' +
        '<fieldset v-if="email" class="email-settings"><legend>E-mail</legend>' +
        '<label v-for="field in emailFields" style="display:block">{{ field[1] }} <input :type="field[2] || \'text\'" :name="field[0]" v-model="email[field[0]]" /></label>' +
        '<button type="button" class="save-email" @click="saveEmail">Save</button> <button type="button" class="test-email" @click="testEmail">Send test e-mail</button>' +
        '<p class="status">{{ emailStatus }}</p></fieldset>' +
        '<fieldset v-if="report" class="report-settings"><legend>Reports</legend>' +
        '<label style="display:block">Time zone <select name="TimeZoneId" v-model="report.TimeZoneId"><option v-for="zone in report.TimeZones" :value="zone.Id">{{ zone.Name }}</option></select></label>' +
        '<label style="display:block">Backup day starts <select name="BackupDayIndex" v-model="report.BackupDayIndex"><option v-for="(day, i) in report.BackupDayNames" :value="i">{{ day }}</option></select></label>' +
        '<label style="display:block">Inactive after (days) <input type="number" name="InactiveDays" v-model="report.InactiveDays" /></label>' +
        '<label style="display:block">Zone enforcement <select name="ZoneEnforcementLevel" v-model="report.ZoneEnforcementLevel"><option v-for="level in report.ZoneEnforcementLevels" :value="level">{{ level }}</option></select></label>' +
        '<label style="display:block">Date format <select name="DateFormat" v-model="report.DateFormat"><option v-for="format in report.DateFormats" :value="format">{{ format }}</option></select></label>' +
        '<label style="display:block">Zone by time zone <input type="checkbox" name="TimeZoneAutoZoningEnabled" v-model="report.TimeZoneAutoZoningEnabled" /></label>' +
        '<label style="display:block">Load reports at once <input type="checkbox" name="AutoLoadReportEnabled" v-model="report.AutoLoadReportEnabled" /></label>' +
        '<label style="display:block">Reporting view <input name="CustomView" v-model="report.CustomView" /></label>' +
        '<label style="display:block">New look in e-mails and exports <input type="checkbox" name="UseNewLookInEmailAndExports" v-model="report.UseNewLookInEmailAndExports" /></label>' +
        '<button type="button" class="save-report" @click="saveReport">Save</button><p class="status">{{ reportStatus }}</p></fieldset></div>'
};

/** Tag management (ProductRegistration's TagAdminContainer, the view TagAdmin): the tag keys; one typed in is added, those ticked deleted. */
Selrifen.Apps.TagAdminContainer = {
    data: function () { return { tags: [], key: '', chosen: [] }; },
    mounted: function () { this.load(); },
    methods: {
        load: function () {
            var vm = this;
            Selrifen.Call('GetAdminTagReport').then(function (report) { vm.tags = report.tagKeys; vm.chosen = []; });
        },
        add: function () {
            var vm = this;
            Selrifen.Call('AddManualTag', { tag: { TagKey: vm.key } }).then(function () { vm.key = ''; vm.load(); });
        },
        remove: function () {
            var vm = this;
            Selrifen.Call('DeleteTags', { tagsToDelete: vm.chosen }).then(function () { vm.load(); });
        }
    },
    template: '<div class="tag-admin"><table class="tags"><tr><th></th><th>Tag</th><th>Zone type</th><th>Source</th></tr>' +
        '<tr v-for="tag in tags" :data-tag="tag.TagKey"><td><input type="checkbox" :value="tag.TagKeyID" v-model="chosen" /></td>' +
        '<td>{{ tag.TagKey }}</td><td>{{ tag.ZoneType_Name }}</td><td>{{ tag.Source }}</td></tr></table>' +
        '<input v-model="key" class="tag-key" placeholder="Tag key" /> <button type="button" class="add-tag" @click="add">Add</button> ' +
        '<button type="button" class="delete-tags" :disabled="!chosen.length" @click="remove">Delete</button></div>'
};

/**
 * Add Backup Servers (the backup servers' toolbar's AddServer): the names typed in (one a line) with the chosen product's
 * properties are saved (SaveServerProperties), then the action's wizard (AddServerWizard) opens on the servers saved, one
 * ServerId row each, to finish adding them.
 */
Selrifen.ToolbarDialogs.AddServer = {
    // The dialog saves new servers: its action's ServerId rows are those it saves, not the grid's.
    rows: false,
    props: ['report', 'action'],
    data: function () { return { products: [], productId: null, properties: null, names: '', error: '' }; },
    mounted: function () {
        var vm = this;
        Selrifen.Call('GetBackupProductList').then(function (products) { vm.products = products; });
    },
    methods: {
        choose: function () {
            var vm = this;
            Selrifen.Call('GetServerPropertiesByProductId', { productId: vm.productId }).then(function (properties) { vm.properties = properties; });
        },
        save: function () {
            var vm = this, properties = vm.properties;
            properties.Servers.serverNames = vm.names;
            // A new server's settings as the wizard's settings step starts them (EditServerSettings), which it then changes.
            $.extend(properties, { hostnode_id: properties.hostnode_dict.Servers, updatedays: 3, servergroup_id: 0, debuglevel: 0,
                run_in_progress_with_backup: 1, disable_all_collections: 0 });
            Selrifen.Call('SaveServerProperties', { serverProperties: properties }).then(function (ids) {
                Selrifen.Actions.Open(vm.action, '<Rows>' + $.map(ids, function (id) { return '<Row><Param ID="ServerId" Value="' + id + '" /></Row>'; }).join('') + '</Rows>');
                vm.$emit('close');
            }, function (response) { vm.error = (response.responseJSON || {}).Message || response.statusText; });
        }
    },
    template: '<div class="selrifen-modal add-servers"><h3>Add Backup Servers</h3>' +
        '<select v-model="productId" class="backup-product" @change="choose"><option v-for="product in products" :value="product.ProductId">{{ product.DisplayName }}</option></select>' +
        '<textarea v-model="names" class="server-names" rows="5"></textarea>' +
        '<table v-if="properties"><tr v-for="control in properties.Servers.serverPropertyControls" :data-property="control.PropertyId"><td>{{ control.PropertyName }}</td><td>' +
        '<select v-if="control.ControlType === \'DropDown\'" v-model="control.Value"><option v-for="item in control.DropDownItems">{{ item }}</option></select>' +
        '<textarea v-else-if="control.ControlType === \'TextArea\'" v-model="control.Value"></textarea>' +
        '<input v-else :type="control.IsPassword ? \'password\' : \'text\'" v-model="control.Value" /></td></tr></table>' +
        '<p class="error">{{ error }}</p><button type="button" class="save-servers" :disabled="!properties" @click="save">Save</button> ' +
        '<button type="button" @click="$emit(\'close\')">Cancel</button></div>'
};

// ---- the main page: views, history and actions ----

Selrifen.Actions = {
    lastView: '',

    /** Body onload: opens the view the URL's fragment names, else the user's start view. */
    LoadMainMaster: function () {
        Sys.WebForms.PageRequestManager.getInstance().add_endRequest(Selrifen.Actions.ViewLoaded);
        // A partial postback's error (the server's message, MainMaster's AsyncPostBackErrorMessage) shows where the page shows its
        // errors; one that ends without error clears it (a message the page itself loaded with stays).
        var shown = false;
        Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function (sender, args) {
            var error = args.get_error();
            if (error || shown) $('[id$=_exceptionHolder]').toggleClass('Enabled', !!error).children().text(error ? 'ERROR: ' + error.message.replace(error.name + ': ', '') : '');
            shown = !!error;
            if (error) args.set_errorHandled(true);
        });
        if (!location.hash.replace(/[#&]/g, '') && window.DefaultViewName) location.hash = '&&TargetView=' + window.DefaultViewName;
    },

    /**
     * After each partial postback: a wizard (a view with a Finish button) opens in its frame; another view is the one a wizard
     * returns to. A postback aborted by the next one (an action opened while a view loads) loaded no view: its field holds
     * the next action, its panel the last view.
     */
    ViewLoaded: function (sender, args) {
        var field = $('[id$=_hdnAction]');
        if (args.get_error() || args.get_response().get_aborted() || !field.val()) return;
        if (field.closest('[id$=_updatePanel]').find('[id$=_wibtnFinish]').length) Selrifen.Popup.Open(field.val(), $('[id$=_hdnId]').val());
        else {
            Selrifen.Actions.lastView = field.val();
            Selrifen.Actions.reference = ',' + (Selrifen.ShownReport($('[id$=_CurrentSavedReport]')[0]).reportderivedtype_guid || '');
        }
    },

    /** The reports the view shows, as a wizard opened over it takes them (FramePage's reference: ",<report GUID>"). */
    reference: '',

    /**
     * Opens an action (serialized, URL-encoded) on the main page, with the selected rows (Rows XML) as its params; after
     * the open pop-up's frame's own postback, when one is under way (a criteria button's step posting its values). The
     * postback's target is the action's field, a partial postback; an update panel of the view (its client ID) is named
     * after it, where the view's controls read the target (it holds no control of its own).
     */
    Open: function (action, rows, updatePanelId) {
        var frame = $('#SelrifenPopup:visible iframe')[0], manager = frame && frame.contentWindow && frame.contentWindow.Sys &&
            frame.contentWindow.Sys.WebForms && frame.contentWindow.Sys.WebForms.PageRequestManager.getInstance();
        if (manager && manager.get_isInAsyncPostBack()) {
            var then = function () { manager.remove_endRequest(then); Selrifen.Actions.Open(action, rows, updatePanelId); };
            return manager.add_endRequest(then);
        }
        // An action already being opened isn't posted again (a second postback would abort the first).
        if (Sys.WebForms.PageRequestManager.getInstance().get_isInAsyncPostBack() && $('[id$=_hdnAction]').val() === action) return;
        $('[id$=_hdnAction]').val(action);
        $('[id$=_hdnId]').val(encodeURIComponent(rows || ''));
        __doPostBack($('[id$=_hdnAction]').attr('name') + (updatePanelId ? '$' + updatePanelId : ''), '');
    }
};

/**
 * A toolbar or criteria button (ToolbarButton, ListCriteriaControl): opens its action on the main page with the rows chosen
 * in its grid (gridId); an action that has a dialog (Selrifen.ToolbarDialogs) opens it instead. An action on the grid's
 * rows with none chosen (its button disabled) isn't opened, nor its dialog, unless that takes no rows (rows: false).
 */
function ToolbarButtonClick(gridId, actionName, action, selection, isCriteria, renameAutosave) {
    if (Selrifen.Schedules.Run(actionName, action)) return;
    var dialog = Selrifen.ToolbarDialogs[actionName], rows = selection || Selrifen.MasterDetailJqGrid.Selection(gridId, action);
    if (rows === '<Rows></Rows>' && !(dialog && dialog.rows === false)) return;
    if (dialog) Selrifen.ToolbarDialogsHolder.show(actionName, '', action);
    else Selrifen.Actions.Open(action, rows || Selrifen.MasterDetailJqGrid.SelectionState(action));
}

Selrifen.NavigationButtons = {
    names: [],
    /** The wizard's buttons (server IDs) the pop-up's own buttons press in its frame. */
    Initialize: function () { Selrifen.NavigationButtons.names = [].slice.call(arguments); },
    /** The frame's wizard buttons' state (NavigationButtonsSection): shown only while the wizard shows its buttons. */
    LoadState: function (state) { $('#SelrifenPopup .wizard-buttons').toggle(state.Visible !== false); },
    /**
     * The user's last change in the frame posts back first: the pop-up's button taking the focus ends the frame's field
     * with its change event, which queues that field's postback in the frame (setTimeout), and a postback started after
     * it would be aborted by it. So the press is queued behind it in the frame, and waits for the frame's postback to end.
     */
    Press: function (name) {
        var frame = $('#SelrifenPopup iframe')[0].contentWindow;
        frame.setTimeout(function () {
            var manager = frame.Sys.WebForms.PageRequestManager.getInstance(), press = function () { frame.$('[id$=_' + name + ']').click(); };
            if (!manager.get_isInAsyncPostBack()) press();
            else manager.add_endRequest(function ended() { manager.remove_endRequest(ended); press(); });
        }, 0);
    }
};

Selrifen.Popup = {
    /** Shows the wizard of an action (serialized, URL-encoded) in the pop-up frame (FramePage.aspx). */
    Open: function (action, rows) {
        var popup = $('#SelrifenPopup');
        if (!popup.length) {
            popup = $('<div id="SelrifenPopup" class="selrifen-popup"><ul class="wizard-steps"></ul><div class="wizard-buttons"></div><button type="button" class="close-popup">Close</button></div>').appendTo('body')
                .css({ position: 'fixed', top: '5%', left: '10%', width: '80%', maxHeight: '90%', overflowY: 'auto', background: '#fff', border: '1px solid #888', zIndex: 1000 });
            popup.prepend($('[id$=_ifPopup]').css({ width: '100%', height: '480px', border: 0 }).show());
            popup.find('.close-popup').on('click', Selrifen.Popup.CloseWizard);
            $.each(Selrifen.NavigationButtons.names, function (i, name) {
                $('<button type="button">').text(name.replace('wibtn', '')).attr('data-button', name)
                    .on('click', function () { Selrifen.NavigationButtons.Press(name); }).appendTo(popup.find('.wizard-buttons'));
            });
        }
        popup.find('.wizard-steps').empty();
        popup.find('iframe').attr('src', 'FramePage.aspx?action=' + encodeURIComponent(action) + '&params=' + encodeURIComponent(rows || '') +
            '&reference=' + encodeURIComponent(Selrifen.Actions.reference) + '&windowGuid=' + $.xhrPool.windowGuid);
        popup.show();
    },
    /**
     * Hides the pop-up and empties its frame. A wizard's Finish closes it from its answer's startup script, while the
     * frame's postback still runs the answer's other scripts and, last, its endRequest (which returns the window to
     * its view): the frame is emptied once that postback has ended, or its end would never come.
     */
    Close: function () {
        var frame = $('#SelrifenPopup').hide().find('iframe'), sys = frame.length && frame[0].contentWindow.Sys;
        var empty = function () { frame.attr('src', 'about:blank'); }, manager = sys && sys.WebForms && sys.WebForms.PageRequestManager.getInstance();
        if (manager && manager.get_isInAsyncPostBack()) manager.add_endRequest(function ended() { manager.remove_endRequest(ended); empty(); });
        else empty();
    },
    /** The pop-up's Close: a wizard is cancelled (its Cancel drops what it holds, then closes it), anything else closes. */
    CloseWizard: function () {
        var frame = $('#SelrifenPopup iframe')[0].contentWindow.$;
        if (frame && frame('[id$=_wibtnCancel]').length) Selrifen.NavigationButtons.Press('wibtnCancel');
        else Selrifen.Popup.Close();
    },
    /** After each answer of the frame: the pop-up shows the buttons its wizard has. */
    Refresh: function () {
        var frame = $('#SelrifenPopup iframe')[0].contentWindow.$;
        $('#SelrifenPopup [data-button]').each(function () { $(this).toggle(!!frame && frame('[id$=_' + $(this).attr('data-button') + ']').length > 0); });
        // The wizard's steps (the frame's hdnSteps, shown when hdnStepsVisible), each a link to its step (GoToStep).
        $('#SelrifenPopup .wizard-steps').html(frame && frame('#hdnStepsVisible').val() === 'true' ? frame('#hdnSteps').val() : '')
            .find('a').on('click', function (e) { e.preventDefault(); });
    }
};

/** A wizard's step link in the pop-up: the frame's wizard goes to that step (its hdnGotoStep, then its wibtnGotoStep). */
function GoToStep(index) {
    var frame = $('#SelrifenPopup iframe')[0].contentWindow.$;
    frame('[id$=_hdnGotoStep]').val(index);
    frame('[id$=_wibtnGotoStep]').click();
}

/** The wizard closed; with updateView, or when the window holds only the wizard's place (it took the view's), its window's view is shown again. */
function ClosePopupDialog(updateView) {
    Selrifen.Popup.Close();
    if (String(updateView).split(',')[0] === 'true' || $('[id$=_updatePanel] [id$=_wibtnFinish]').length) ClosePopupDialogAndResetView('');
}

/** The wizard saved: the view it was opened from is shown again, the update panel it names (a criteria holder's, which then collects its criteria) as the postback's target. */
function ClosePopupDialogAndResetView(updatePanelId) {
    Selrifen.Popup.Close();
    if (Selrifen.Actions.lastView) Selrifen.Actions.Open(Selrifen.Actions.lastView, '', updatePanelId);
}

function EnableFinishButton(enabled) {
    $('#SelrifenPopup [data-button=wibtnFinish]').prop('disabled', !enabled);
}

// ---- the wizard's frame (FramePage.aspx) ----

/**
 * The frame's first postback, which builds the wizard (FramePage's btSendRequest); the window's GUID goes with it in the
 * wizard's WindowGuidInput (the wizard control's ID is its action's name), where a step may read it as it first opens.
 */
function SendRequestFrame() {
    var button = $('#btSendRequest'), name = /Name="([^"]*)"/.exec($('#hdnAction').val());
    var guid = $('<input type="hidden">').attr('name', (name ? name[1].replace(/ /g, '_') : '') + '$WindowGuidInput').val($.xhrPool.windowGuid).appendTo(theForm);
    Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function (sender, args) {
        guid.remove();
        var items = args.get_dataItems(), reset = items.btResetView, state = items.__Page;
        if (state) window.parent.SelrifenJS.NavigationButtons.LoadState(Sys.Serialization.JavaScriptSerializer.deserialize(state));
        if (reset === 'CloseWindow' || reset === 'CloseWindowAndUpadateView') window.parent.ClosePopupDialog(reset !== 'CloseWindow');
        else if (reset) window.parent.ClosePopupDialogAndResetView(reset.split('|')[1]);
        window.parent.SelrifenJS.Popup.Refresh();
    });
    eval(button.attr('clientFunction'));
}

/**
 * Whether the page's validators all hold (Microsoft's validation script keeps it as Page_IsValid, which the steps' scripts
 * read); Mono's keeps each validator's state only.
 */
if (!('Page_IsValid' in window)) Object.defineProperty(window, 'Page_IsValid', {
    get: function () { return !window.Page_Validators || Page_Validators.every(function (validator) { return validator._isvalid !== false; }); }
});

/** Before a criteria button in a wizard opens another: the step's values go with the postback as they are. */
function SaveControlValues() { }

// ---- reports: grids, charts, criteria ----

Selrifen.NewGuid = function () {
    return 'xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx'.replace(/[xy]/g, function (c) {
        var r = Math.random() * 16 | 0;
        return (c === 'x' ? r : (r & 3 | 8)).toString(16);
    });
};

/** A grid's column model by its name (the object the grid edits with): its edit form can be changed through it. */
$.jgrid.extend({ getColByName: function (name) { return $.grep(this.jqGrid('getGridParam', 'colModel'), function (c) { return c.name === name; })[0]; } });

Selrifen.MasterDetailJqGrid = {
    grids: {},

    /**
     * A report's grid: the report is run for this window (GetReport, with the criteria the screen keeps for it) and its
     * rows read page by page (GetReportData) into the table masterId (made inside the area areaId when missing); the
     * columns are those the report's select names, labelled and hidden as its ColumnsSettings say. masterId is the
     * grid's instance of the report (its rows cached for the window under it). A report whose ColumnsSettings name an
     * editurl (a web method over the cached rows, such as ProcessIgnoreRanges) gets an Add button: a form of its
     * editable columns (a checkbox column takes Yes/No), posted with the row's id and oper and the grid's window, report
     * and instance (as JSON, or as form fields where the ColumnsSettings say editform="true": an HtmlMethod such as
     * ProcessTargetRenaming); the grid is read again after it.
     */
    StartupScript: function (reportGuid, masterId, detailId, areaId, options) {
        var table = $('#' + masterId).length ? $('#' + masterId) : $('<table>').attr('id', masterId).appendTo('#' + areaId);
        // A dashboard tile's grid is its tile's instance (TileMonitor's TileInstanceID), under which the tile keeps its report.
        var instanceID = table.closest('.DashboardItemContainer').find('[id$=_TileInstanceID]').val() || masterId;
        var grid = Selrifen.MasterDetailJqGrid.grids[reportGuid] = { table: table, instanceID: instanceID, cacheGuid: (options && options.cacheGuid) || Selrifen.NewGuid() };
        var request = function (page, rows) {
            return { windowGuid: $.xhrPool.windowGuid, reportGuid: reportGuid, instanceID: instanceID, cacheGuid: grid.cacheGuid, page: page, rows: rows };
        }, settings, editurl, editform, inPage = function () { return $.contains(document.documentElement, table[0]); };
        // Its rows are read only while the grid is in the page (see loadComplete).
        Selrifen.MasterDetailJqGrid.Run(reportGuid).then(function (report) {
            settings = $($.parseXML(report.SharedMetadataXml || '<x/>')).find('ColumnsSettings > Column');
            editurl = $($.parseXML(report.SharedMetadataXml || '<x/>')).find('ColumnsSettings').attr('editurl');
            editform = $($.parseXML(report.SharedMetadataXml || '<x/>')).find('ColumnsSettings').attr('editform') === 'true';
            return inPage() ? Selrifen.Call('GetReportData', request(1, 1)) : $.Deferred().promise();
        }).then(function (first) {
            grid.selectQuery = first.UserData.__selectQuery;

            if (!inPage()) return;
            var names = ((first.UserData.__selectQuery || '').match(/AS \[[^\]]+\]/g) || []).map(function (name) { return name.slice(4, -1); });
            var pager = editurl ? $('<div>').attr('id', masterId + '_pager').insertAfter(table) : $();
            table.jqGrid({
                url: 'SelrifenUI.asmx/GetReportData', mtype: 'POST', datatype: 'json', rowNum: 50, viewrecords: true, autowidth: true, height: 'auto',
                pager: pager.length ? '#' + pager.attr('id') : '', editurl: editurl,
                ajaxGridOptions: { contentType: 'application/json; charset=utf-8' },
                serializeGridData: function (data) { return JSON.stringify(request(data.page, data.rows)); },
                // A row's id under a name no report's column has (jqGrid takes a column of the id's name as the id).
                jsonReader: {
                    root: function (data) { return $.map(data.d.Rows, function (row) { return { __rowId: row.d.Id, Cell: row.Cell }; }); },
                    page: function (data) { return data.d.Page; },
                    total: function (data) { return data.d.Total; }, records: function (data) { return data.d.Records; }, cell: 'Cell', id: '__rowId', repeatitems: true
                },
                // A report still being read (status 0) is asked for again while its grid is in the page (a view that
                // took its place, such as a wizard's, doesn't read it: the Rules report's read drops the rule wizards' criteria).
                loadComplete: function (data) {
                    if (data && data.d && data.d.UserData.__reportStatus === 0) setTimeout(function () { if (inPage()) table.trigger('reloadGrid'); }, 1000);
                    // A grid of queued requests (a server wizard's test connection) is run again while one waits or runs.
                    else if (data && data.d && names.indexOf('request_id') >= 0 && $.grep(data.d.Rows, function (row) {
                        return /^(Pending|InProgress)$/.test(row.Cell[names.indexOf('Status')]); }).length)
                        setTimeout(function () { if (inPage()) Selrifen.MasterDetailJqGrid.Refresh(reportGuid); }, 2000);
                    Selrifen.MasterDetailJqGrid.EnableActions();
                },
                // Rows chosen are kept as the window's selection of the report (SetSelection), which its toolbar's actions read.
                multiselect: true,
                onSelectRow: function (id, selected) {
                    Selrifen.MasterDetailJqGrid.Select(reportGuid, selected ? { selRecordIds: [id] } : { unselRecordIds: [id] });
                    Selrifen.MasterDetailJqGrid.EnableActions();
                },
                onSelectAll: function (ids, selected) {
                    Selrifen.MasterDetailJqGrid.Select(reportGuid, selected ? { selectAll: true } : { deSelectAll: true });
                    Selrifen.MasterDetailJqGrid.EnableActions();
                },
                colModel: (names.length ? names : [' ']).map(function (name) {
                    var column = settings.filter(function () { return $(this).attr('name') === name; });
                    return { name: name, label: column.attr('label') || name, hidden: column.attr('hidden') === 'true', sortable: false,
                        editable: column.attr('editable') === 'true', edittype: column.attr('edittype') || 'text',
                        editoptions: column.attr('edittype') === 'checkbox' ? { value: 'Yes:No' } : {},
                        // A column with a link (its row's fields in braces, e.g. a saved report's ticket) shows its text as that link.
                        formatter: column.attr('link') ? function (value, options, row) {
                            var cells = row.Cell || row;
                            return $('<a>').attr('href', column.attr('link').replace(/\{(\w+)\}/g, function (all, field) { return cells[names.indexOf(field)]; }))
                                .text(value).prop('outerHTML');
                        } : undefined };
                })
            });
            // The step that draws the grid may set its columns' edit forms (options.gridCreate, e.g. TargetRenaming's selects).
            if (options && options.gridCreate) options.gridCreate(masterId);
            if (editurl) table.jqGrid('navGrid', '#' + pager.attr('id'), { add: true, addtext: 'Add', edit: false, del: false, search: false, refresh: false }, {}, {
                closeAfterAdd: true, reloadAfterSubmit: true, overlay: 0,
                ajaxEditOptions: editform ? {} : { contentType: 'application/json; charset=utf-8' },
                serializeEditData: function (data) {
                    var posted = { id: data.id, oper: data.oper, windowGuid: $.xhrPool.windowGuid, reportGuid: reportGuid, instanceID: instanceID };
                    settings.filter('[editable=true]').each(function () { posted[$(this).attr('name')] = data[$(this).attr('name')]; });
                    return editform ? $.param(posted) : JSON.stringify(posted);
                }
            });
        });
    },

    /** Runs the report again under a new cache (its criteria as the window now holds them); resolves to the report. */
    Run: function (reportGuid) {
        var grid = Selrifen.MasterDetailJqGrid.grids[reportGuid];
        grid.cacheGuid = Selrifen.NewGuid();
        return Selrifen.Call('GetReport', { windowGuid: $.xhrPool.windowGuid, derivedReportGuid: reportGuid, instanceID: grid.instanceID, cacheGuid: grid.cacheGuid, lastQueued: '' });
    },

    /** The grid's state as the web methods over its selected rows take it (GridState), for the grid the page shows. */
    State: function () {
        var found = null;
        $.each(Selrifen.MasterDetailJqGrid.grids, function (reportGuid, grid) {
            if ($.contains(document, grid.table[0])) found = { windowGuid: $.xhrPool.windowGuid, reportGuid: reportGuid, instanceID: grid.instanceID, cacheGuid: grid.cacheGuid };
        });
        return found;
    },

    /** An action whose params are the selected rows' fields (ViewField) gets the grid's state: the server reads the rows. */
    SelectionState: function (action) {
        var state = Selrifen.MasterDetailJqGrid.State();
        return state && /ViewField=/.test(Selrifen.ParseAction(action).prop('outerHTML')) ? JSON.stringify(state) : '';
    },

    /** Marks rows chosen or no longer chosen (SetSelection); the grid's actions wait for it. */
    Select: function (reportGuid, selection) {
        var grid = Selrifen.MasterDetailJqGrid.grids[reportGuid];
        grid.selecting = $.when(grid.selecting).then(function () {
            return Selrifen.Call('SetSelection', { windowGuid: $.xhrPool.windowGuid, reportGuid: reportGuid, instanceID: grid.instanceID, cacheGuid: grid.cacheGuid,
                selectQuery: grid.selectQuery, selection: selection });
        });
    },

    /**
     * The grid read again under a new cache, after a load under way (jqGrid drops a reload asked for meanwhile); resolves
     * once it shows the new cache's rows.
     */
    Refresh: function (reportGuid) {
        return Selrifen.MasterDetailJqGrid.Run(reportGuid).then(function () {
            var table = Selrifen.MasterDetailJqGrid.grids[reportGuid].table, loaded = $.Deferred(), reload = function () {
                table.one('jqGridAfterLoadComplete', function () { loaded.resolve(); }).trigger('reloadGrid');
            };
            if (table[0].grid && table[0].grid.hDiv.loading) table.one('jqGridAfterLoadComplete', function () { setTimeout(reload, 0); });
            else reload();
            return loaded;
        });
    },

    /**
     * The toolbar's actions on a grid's chosen rows (data-rows: the grid's ID, ToolbarButton) are enabled only while rows
     * of that grid are ticked, as Tags' Delete is, a dialog's too (Selrifen.ToolbarDialogs), unless it takes none (rows: false).
     */
    EnableActions: function () {
        $('[data-rows]').not(function () { return (Selrifen.ToolbarDialogs[$(this).attr('data-action')] || {}).rows === false; }).each(function () {
            var table = $('#' + $(this).attr('data-rows'));
            $(this).attr('disabled', table.length && table[0].grid && table.jqGrid('getGridParam', 'selarrrow').length ? null : 'disabled');
        });
    },

    /**
     * The rows chosen in a grid as an action's params (Rows XML): each row a Row of the action's params, a param with a
     * ViewField taking the row's value of that column, the others their Value; none for an action without ViewField params
     * (no Row while the grid isn't drawn yet).
     */
    Selection: function (gridId, action) {
        var table = $(gridId ? '#' + gridId : []), params = $($.parseXML(decodeURIComponent(action.replace(/\+/g, ' ')))).find('Action > Params > Param');
        if (!table.length || !params.filter('[ViewField]').length) return '';
        var xml = function (text) { return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/"/g, '&quot;'); };
        return '<Rows>' + $.map(table[0].grid ? table.jqGrid('getGridParam', 'selarrrow') : [], function (id) {
            var row = table.jqGrid('getRowData', id);
            return '<Row>' + params.map(function () {
                var field = $(this).attr('ViewField');
                return '<Param ID="' + xml($(this).attr('Name')) + '" Value="' + xml(field ? row[field] : $(this).attr('Value')) + '" />';
            }).get().join('') + '</Row>';
        }).join('') + '</Rows>';
    }
};

/**
 * A report's criteria panel (the criteria holder's new design): each list criterion of the report's CriteriaShema with
 * its choices (GetCriteriaLookupItems); Apply keeps the ones ticked as the window's criteria for the report's grid
 * (SetWindowReportCriteria) and runs it again.
 */
Selrifen.Apps.SelrifenAppFeature = {
    data: function () { return { report: null, lists: [] }; },
    mounted: function () {
        var vm = this, saved = $('#' + vm.$el.parentNode.id.replace(/SelrifenAppFeature$/, 'CurrentSavedReport')).text();
        vm.report = saved ? JSON.parse(saved).reportderivedtype_guid : null;
        if (!vm.report) return;
        Selrifen.Call('GetReport', { windowGuid: $.xhrPool.windowGuid, derivedReportGuid: vm.report, instanceID: 'Criteria', cacheGuid: '00000000-0000-0000-0000-000000000000', lastQueued: '' })
            .then(function (report) {
                $($.parseXML(report.SharedMetadataXml)).find('CriteriaShema > CriteriaControl[ControlName=ListCriteriaControl]').each(function () {
                    vm.lists.push({ title: $(this).attr('Title'), name: $(this).find('Criteria').attr('CriteriaName'), items: [] });
                    var list = vm.lists[vm.lists.length - 1];
                    Selrifen.Call('GetCriteriaLookupItems', { criteriaName: list.name, qualifier: '', filter: '', scopingCriteria: {} }).then(function (items) {
                        list.items = items.map(function (item) { return { key: item.Key, value: item.Value, checked: false }; });
                    });
                });
            });
    },
    methods: {
        apply: function () {
            var vm = this, criteria = {};
            $.each(vm.lists, function (i, list) {
                var chosen = list.items.filter(function (item) { return item.checked; });
                if (chosen.length) criteria[list.name] = { Name: list.name, Values: chosen.map(function (item) { return item.key; }), DisplayValues: chosen.map(function (item) { return item.value; }) };
            });
            Selrifen.Call('SetWindowReportCriteria', { windowGuid: $.xhrPool.windowGuid, derivedReportGuid: vm.report, instanceID: 'MasterTable', criteria: criteria })
                .then(function () { Selrifen.MasterDetailJqGrid.Refresh(vm.report); });
        }
    },
    template: '<div class="criteria-panel"><fieldset v-for="list in lists" :data-criteria="list.name"><legend>{{ list.title }}</legend>' +
        '<label v-for="item in list.items"><input type="checkbox" v-model="item.checked" :value="item.key" /> {{ item.value }}</label></fieldset>' +
        '<button type="button" class="apply-criteria" v-if="lists.length" @click="apply">Apply</button></div>'
};

Selrifen.ReportEvents = {
    /** A chart control's chart: drawn on the server from the report's rows (GetChart) into its container. */
    ChartStartupScript: function (reportGuid, cacheGuid, parentId, updateButtonId, containerId, type, height, width, dpi, tooltip, yAxisFormat, labelFormat, colorMapping, styleMapping, hasDrilldown) {
        Selrifen.Call('GetChart', {
            windowGuid: $.xhrPool.windowGuid, derivedReportGuid: reportGuid, instanceID: 'Chart', cacheGuid: cacheGuid, readAllRowsBeforeRendering: true,
            type: type, height: +height, width: +width, dpi: +dpi, tooltipText: tooltip, yAxisFormat: yAxisFormat, labelText: labelFormat,
            colorMapping: colorMapping, styleMapping: styleMapping || '', hasDrilldown: hasDrilldown === 'True', chartContainerID: containerId, isResizeEvent: false
        }).then(function (html) { $('#' + containerId).html(html); });
    }
};

Selrifen.HighCharts = {
    /** A chart drawn in the browser: Highcharts options for the report (GetHighChartsData) drawn into selector. */
    StartupScript: function (reportGuid, a, b, selector) {
        Selrifen.Call('GetHighChartsData', { windowGuid: $.xhrPool.windowGuid, derivedReportGuid: reportGuid, instanceID: 'Chart' })
            .then(function (options) { $(selector).each(function () { Highcharts.chart(this, JSON.parse(options)); }); });
    }
};

/**
 * The screen's size, which the main page keeps (its field screenresolution) to size the reports' charts by: filled as the
 * page loads, before its first (history) postback, and again after each partial postback, whose answer draws the field anew.
 */
Sys.Application.add_load(function () { $('[id$=screenresolution]').val(screen.width + 'x' + screen.height); });

/** A chart's drill-down (GetChart's image): the chart's report opens with the criteria of the part clicked. */
function DoGotoDrillDown(containerId) { $('#' + containerId).closest('form').find('[id$=_NewDrilldownExecute]').click(); }

/** Shows (hide false) or hides a report's criteria behind their link (ShowHideLink); without the link they stay shown. */
function ShowHideCriteria(hide, link) {
    if (!link) return;
    $('.CriteriaFXItemContainer').toggle(!hide);
    $(link).text(hide ? 'Show criteria' : 'Hide criteria');
}

function ExpandWidget(link) { ShowHideCriteria(false, link && link[0]); }

/** A performance metric criterion needs a metric: Run is enabled only when one is chosen (its names those of its group). */
function MetricValidation() { MetricNames(); return GroupValidation('[id*=PerformanceMetric]'); }

/** A group-by criterion needs a column to group by. */
function GroupByValidation() { return GroupValidation('[id*=GroupBy]'); }

function GroupValidation(selector) {
    var valid = $(selector).find('input:checked, option:selected').filter(function () { return this.value; }).length > 0 || !$(selector).length;
    $('[id$=_RunReportButton]').prop('disabled', !valid);
    return valid;
}

/** The date range criterion: the from/to dates are typed only with "from-to" chosen, the day and hour counts with theirs. */
function InitDateOptions() {
    var update = function () {
        $('[id$=startDate], [id$=endDate]').prop('disabled', !$('[id$=rbFromTo]').is(':checked'));
        $('[id$=tbLastDays]').prop('disabled', !$('[id$=rbLastDays]').is(':checked'));
        $('[id$=tbLastHours]').prop('disabled', !$('[id$=rbLastHours]').is(':checked'));
    };
    $('[id$=rbFromTo], [id$=rbLastDays], [id$=rbLastHours]').on('change', update);
    update();
}

// ---- wizards' steps ----

/** A schedule's frequency: its panel (Minutes, Daily, Weekly, Monthly) shows, the others hide. */
function ChangeView(frequency) {
    $.each(['Minutes', 'Daily', 'Weekly', 'Monthly'], function (i, name) {
        $('[id$=_' + name + ']').toggleClass('Unvisible', name !== frequency).toggle(name === frequency);
    });
}

/** A zones tree's check boxes post back when clicked, so the assignment follows them. */
function Role_ZoneAttachPostbackHandlerToCheckboxes(treeId) {
    $('#' + treeId + ' input[type=checkbox]').on('click', function () { __doPostBack(this.name, ''); });
}

function DashboardCustomization_ClickRadioButton(radioId) { $('#' + radioId).prop('checked', true); }

/** A dashboard tile's step: choosing its report type posts back, so the step lists that type's saved reports. */
function DashboardCustomization_AddWDDRelations(reportTypesId, savedReportsId) {
    $('#' + reportTypesId).off('change.wdd').on('change.wdd', function () { __doPostBack(this.name, ''); });
}

function DropDownListSelect(list) { $(list).addClass('changed'); }

/** A server property's box typed in (BackupProductSpecificEdit): marked as changed, as the step marks the ones it saved. */
function TextBoxChangeText(eventObject) { $(eventObject.target).addClass('Changed'); }

function SetCheckBoxListSingleSelection(box) {
    $(box).closest('table').find('input[type=checkbox]').not(box).prop('checked', false);
}

function ToggleScheduleProperties() { $('[id$=_ScheduleProperties]').toggle(); }

/** The alert wizard: Finish only with a name and, when e-mail is chosen, recipients. */
function ValidateAlertingWizard() {
    EnableFinishButton($.trim($('[id$=_txtAlertName]').val() || '') !== '');
}

Selrifen.Wizard = {
    DataCollectorSettings: {
        /** A data collector that is enabled can't be decommissioned, and the other way round. */
        chkEnabledOnClick: function () {
            var enabled = $('[id$=_chkEnabled]'), decommission = $('[id$=_chkDecommission]');
            enabled.off('click.dcs').on('click.dcs', Selrifen.Wizard.DataCollectorSettings.chkEnabledOnClick);
            decommission.prop('disabled', enabled.is(':checked'));
            if (enabled.is(':checked')) decommission.prop('checked', false);
        },
        chkDecommissionOnClick: function () {
            var enabled = $('[id$=_chkEnabled]'), decommission = $('[id$=_chkDecommission]');
            decommission.off('click.dcs').on('click.dcs', Selrifen.Wizard.DataCollectorSettings.chkDecommissionOnClick);
            if (decommission.is(':checked')) enabled.prop('checked', false);
        }
    }
};

// ---- schedules: the e-mail schedule dialog and Scheduled Report Management's toolbar ----

/** An action as the server serializes it (URL-encoded XML): its Action element. */
Selrifen.ParseAction = function (action) { return $($.parseXML(Selrifen.DecodeAction(action))).find('Action').first(); };

Selrifen.Schedules = {
    /**
     * A toolbar action the client runs itself: the e-mail schedule "wizard" (EmailScheduleWizard has no steps on the
     * server: its dialog here), the web methods over the selected rows of Scheduled Report Management, Schedules,
     * Scheduled Actions, the Alerts screen and the custom SQL reports, and the SLA profiles' recalculation request. False
     * for others.
     */
    Run: function (actionName, action) {
        var parsed = Selrifen.ParseAction(action), command = parsed.attr('Command'), state = Selrifen.MasterDetailJqGrid.State();
        if (parsed.attr('ViewName') === 'EmailScheduleWizard') {
            if (command !== 'Edit') Selrifen.Schedules.Dialog.OpenForReport();
            else if (state) Selrifen.Schedules.Selected(state, function (row) { Selrifen.Schedules.Dialog.OpenSchedule(+row.commandobject_id); });
            return true;
        }
        if (command === 'PauseResumeAllSchedules') {
            Selrifen.Call('PauseResumeAllSchedules').then(function (result) {
                $('[data-action="' + actionName + '"]').attr('data-paused', result.SchedulePaused)
                    .contents().last().replaceWith(result.SchedulePaused ? 'Resume All Schedules' : 'Pause All Schedules');
            });
            return true;
        }
        if (command === 'RunScheduledActionNow') {
            // Scheduled Actions: each chosen action queued again, with its row's last request, command and collector.
            var table = state && Selrifen.MasterDetailJqGrid.grids[state.reportGuid].table;
            if (table) $.when.apply($, $.map(table.jqGrid('getGridParam', 'selarrrow'), function (id) {
                var row = table.jqGrid('getRowData', id);
                return Selrifen.Call(command, { lastRequestId: +row.lastrequest_id, commandType: row.commandtype, commandtype_id: +row.commandtype_id,
                    opType: row.optype, serviceCode: +row.servicecode, schedulegroup_id: +row.schedule_id, dcs_name: row.dcs_name });
            })).then(function () { Selrifen.MasterDetailJqGrid.Refresh(state.reportGuid); });
            return true;
        }
        if (command === 'RunSLACalculation') { Selrifen.Call(command); return true; }
        if (command !== 'RunScheduledReports' && command !== 'DeleteScheduledReports' && command !== 'DeleteSchedules'
            && command !== 'DeleteAlerts' && command !== 'DeleteCustomReports') return false;
        if (state) $.when(Selrifen.MasterDetailJqGrid.grids[state.reportGuid].selecting).then(function () {
            return Selrifen.Call(command, { grid: state });
        }).then(function () { Selrifen.MasterDetailJqGrid.Refresh(state.reportGuid); });
        return true;
    },

    /** The first row chosen in the grid, as its columns name its cells. */
    Selected: function (state, then) {
        var table = Selrifen.MasterDetailJqGrid.grids[state.reportGuid].table, id = table.jqGrid('getGridParam', 'selarrrow')[0];
        if (id !== undefined) then(table.jqGrid('getRowData', id));
    },

    /**
     * The e-mail schedule dialog: a schedule of the report shown (its saved report's command object) or one edited, its
     * name, schedule group, recipients, subject, message and formats; Save stores it (SaveScheduleExport).
     */
    Dialog: {
        OpenForReport: function () {
            var shown = Selrifen.ShownReport($('[id$=_CurrentSavedReport]')[0]);
            Selrifen.Call('GetSavedReportByGuid', { savedReportGuid: shown.savedreport_guid }).then(function (report) {
                Selrifen.Schedules.Dialog.Show({ ReportCommandObjectId: report.commandobject_id, SavedReportGuid: report.savedreport_guid,
                    DerivedReportGuid: report.reportderivedtype_guid, EmailingScheduleName: report.savedreport_name, FileTypes: 'csv' });
            });
        },
        OpenSchedule: function (commandObjectId) {
            Selrifen.Call('GetEmailingSchedule', { commandObjectId: commandObjectId }).then(function (schedule) {
                Selrifen.Schedules.Dialog.Show({ ConfigCommandObjectId: schedule.CommandObjectId, ReportCommandObjectId: schedule.EmailedObjectCommandobjectId,
                    SavedReportGuid: (schedule.ReportDerivedTypeDetails || {}).SavedReportGuid, DerivedReportGuid: schedule.ReportDerivedTypeGuid,
                    EmailingScheduleName: schedule.EmailingScheduleName, ScheduleId: schedule.ScheduleId, EmailRecepients: schedule.Emails,
                    EmailSubject: schedule.EmailsSubject, EmailMessage: schedule.EmailsMessage, FileTypes: schedule.FileTypes });
            });
        },
        Show: function (schedule) {
            $('#SelrifenScheduleDialog').remove();
            var dialog = $('<div id="SelrifenScheduleDialog" class="selrifen-modal schedule-dialog"><h3>E-mail Schedule</h3>' +
                '<label>Name <input class="schedule-name" /></label><label>Schedule <select class="schedule-group"></select></label>' +
                '<label>Recipients <input class="schedule-recipients" /></label><label>Subject <input class="schedule-subject" /></label>' +
                '<label>Message <textarea class="schedule-message"></textarea></label><span class="schedule-formats"></span>' +
                '<p class="schedule-error"></p><button type="button" class="save-schedule">Save</button> <button type="button" class="close-schedule">Close</button></div>')
                .appendTo('body').css({ position: 'fixed', top: '10%', left: '20%', background: '#fff', border: '1px solid #888', padding: '1em', zIndex: 1001 });
            dialog.find('label').css('display', 'block');
            $.each(['csv', 'xlsx', 'pdf'], function (i, type) {
                $('<label>').append($('<input type="checkbox" class="schedule-format">').val(type)
                    .prop('checked', (' ' + (schedule.FileTypes || '') + ' ').indexOf(' ' + type + ' ') >= 0), ' ' + type.toUpperCase()).appendTo(dialog.find('.schedule-formats'));
            });
            dialog.find('.schedule-name').val(schedule.EmailingScheduleName || '');
            dialog.find('.schedule-recipients').val(schedule.EmailRecepients || '');
            dialog.find('.schedule-subject').val(schedule.EmailSubject || '');
            dialog.find('.schedule-message').val(schedule.EmailMessage || '');
            Selrifen.Call('GetScheduleGroupListForEmailingSchedule').then(function (groups) {
                $.each(groups, function (i, group) { $('<option>').val(group.Key).text(group.Value).appendTo(dialog.find('.schedule-group')); });
                if (schedule.ScheduleId) dialog.find('.schedule-group').val(schedule.ScheduleId);
                dialog.attr('data-loaded', 'true');
            });
            dialog.find('.close-schedule').on('click', function () { dialog.remove(); });
            dialog.find('.save-schedule').on('click', function () {
                Selrifen.Call('SaveScheduleExport', $.extend({}, schedule, {
                    IsReport: true, ScheduleId: +dialog.find('.schedule-group').val() || null, EmailingScheduleName: dialog.find('.schedule-name').val(),
                    EmailRecepients: dialog.find('.schedule-recipients').val(), EmailSubject: dialog.find('.schedule-subject').val(),
                    EmailMessage: dialog.find('.schedule-message').val(), EmailEnabled: true, DefaultUnc: true, SendEmptyReport: true,
                    FileTypes: dialog.find('.schedule-format:checked').map(function () { return this.value; }).get(),
                    EmailedObjectCommandobjectIds: [], EmailBlocIds: [], ZipFilesWhenSizeOverMB: -1, ReportPageUrl: location.href
                })).then(function () { dialog.remove(); }, function (xhr) {
                    dialog.find('.schedule-error').text((xhr.responseJSON || {}).Message || xhr.statusText);
                });
            });
        }
    }
};

// ---- the application's other calls ----

/** Polls a server task (GetAsyncCallbacksInfo) every interval ms until it ends; onError gets one that failed. */
function RegisterAsyncCallback(id, onError, interval) {
    var guid = id.replace(/(.{8})(.{4})(.{4})(.{4})(.{12})/, '$1-$2-$3-$4-$5');
    Selrifen.Call('GetAsyncCallbacksInfo', { guids: [guid] }).then(function (infos) {
        var info = infos && (infos[guid] || infos[id]);
        if (!info || info.State === 0) setTimeout(function () { RegisterAsyncCallback(id, onError, interval); }, interval);
        else if (info.ErrorMessage) onError(info);
    });
}

function ShowAsyncCallbacksInfoError(info) { alert(info.ErrorMessage); }

Selrifen.AwsMeterLicense = {
    /** The metering licence's expiry page: back to the site once the licence holds again. */
    CheckAwsMeterLicense: function () {
        Selrifen.Call('IsLicensed').then(function (licensed) {
            if (licensed) location.href = 'Default.aspx';
            else setTimeout(Selrifen.AwsMeterLicense.CheckAwsMeterLicense, 60000);
        });
    }
};

Selrifen.Utils = {
    /** The main page's panes: the pop-up frame stays hidden until a wizard opens. */
    CreateMainLayout: function () { $('[id$=_ifPopup]').not('#SelrifenPopup iframe').hide(); },
    /** Internet Explorer isn't supported: its users are told so. */
    ShowIENotificationBar: function () {
        if (document.documentMode) $('[id$=_unsupportedMsg]').text('This browser is not supported.').show();
    },
    /** Asks the user to rate the product (UserProvidedFeedback), or records that they declined (UserDismissedFeedback). */
    PromptUserFeedback: function () {
        var score = prompt('How likely are you to recommend Selrifen (0-10)?');
        if (score === null || score === '') Selrifen.Call('UserDismissedFeedback', { delayNextPrompt: true });
        else Selrifen.Call('UserProvidedFeedback', { score: parseInt(score, 10) || 0, feedback: '', delayNextPrompt: false });
    },
    /** A rule's criteria are kept before a criteria button opens its selector (the step's values post with it). */
    RulesDivClicked: function () { $('[id$=_btnHiddenCriteriaHolderClicker]').click(); },
    SendCursorToEnd: function (selector) {
        var box = $(selector)[0];
        if (box) { box.focus(); box.setSelectionRange(box.value.length, box.value.length); }
    },
    /** A list's scroll position is kept in hidden fields across its postbacks. */
    SetScrollPosition: function (element, positionId, elementId) {
        $('#' + positionId).val(element.scrollTop);
        $('#' + elementId).val(element.id);
    },
    ScrollToPosition: function (positionId, elementId) {
        $(function () { $('#' + ($('#' + elementId).val() || elementId)).scrollTop(+$('#' + positionId).val() || 0); });
    }
};
