// The web UI's own client script: what the pages and controls call from their code-behind (startup scripts, onload and
// onclick attributes), over the site's web methods (SelrifenUI.asmx/<method>) and its postbacks. Libraries from npm
// (package.json): jQuery ($), Vue (SelrifenApp's containers), free-jqgrid (report grids), Highcharts, jQuery UI.
// The main page (Default.aspx) shows one view at a time in its update panel; a wizard opens in a pop-up frame
// (FramePage.aspx) over it and returns to that view when it closes.
var Selrifen = window.Selrifen || {};
var SelrifenJS = Selrifen;

// The views' layout calls ($(...).layout) find no panes in the site's plain markup: they lay nothing out, without an alert.
$.layout.defaults.showErrorMessages = false;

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

/** A dashboard: the user's default customized dashboard, each tile its saved report's chart (Highcharts options). */
Selrifen.Apps.NewDashboardContainer = {
    data: function () { return { dashboard: null }; },
    mounted: function () {
        var vm = this;
        Selrifen.Call('GetAllDashboardsCustomizationWithDefaultDefinition').then(function (list) {
            var id = list.IdDashboardDefault || (list.Dashboards[0] || {}).DashboardSettingsId;
            return id ? Selrifen.Call('GetDashboardCustomizationDTO', { id: id }) : null;
        }).then(function (dashboard) {
            vm.dashboard = dashboard;
            vm.$nextTick(function () {
                $.each(dashboard ? dashboard.Reports : [], function (i, tile) {
                    Selrifen.Call('GetDashboardCustomizationReportData', { savedReportId: tile.SavedreportId, allowCache: true, zones: [], idEmailBloc: 0 })
                        .then(function (options) {
                            var chart = new Function('return ' + options)(), element = vm.$el.querySelector('[data-tile="' + tile.TileNum + '"]');
                            if (chart.success === false) $(element).text(chart.message);
                            else Highcharts.chart(element, chart);
                        });
                });
            });
        });
    },
    template: '<div v-if="dashboard" class="selrifen-dashboard"><h2>{{ dashboard.Dashboard.DashboardName }}</h2>' +
        '<div v-for="tile in dashboard.Reports" class="tile"><h3>{{ tile.Name }}</h3><div :data-tile="tile.TileNum"></div></div></div>'
};

Selrifen.Apps.FavoritesStarDiv = {
    data: function () { return { favorite: false, id: 0 }; },
    mounted: function () {
        var vm = this, saved = $(vm.$el).closest('[id$=_DFXItem]').parent().find('[id$=_CurrentSavedReport]').text();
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

/**
 * A view's toolbar dialogs (Dashboard's ToolbarDialogsHolder), each opened by its action's button (Selrifen.ToolbarDialogs).
 * Add Backup Servers: the names typed in (one a line) with the chosen product's properties are saved (SaveServerProperties),
 * then the action's wizard (AddServerWizard) opens on the servers saved, one ServerId row each, to finish adding them.
 */
Selrifen.Apps.ToolbarDialogsHolder = {
    components: { 'add-servers-dialog': {
        data: function () { return { shown: false, action: '', products: [], productId: null, properties: null, names: '', error: '' }; },
        methods: {
            open: function (action) {
                var vm = this;
                $.extend(vm, { shown: true, action: action, productId: null, properties: null, names: '', error: '' });
                Selrifen.Call('GetBackupProductList').then(function (products) { vm.products = products; });
            },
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
                    vm.shown = false;
                    Selrifen.Actions.Open(vm.action, '<Rows>' + $.map(ids, function (id) { return '<Row><Param ID="ServerId" Value="' + id + '" /></Row>'; }).join('') + '</Rows>');
                }, function (response) { vm.error = (response.responseJSON || {}).Message || response.statusText; });
            }
        },
        template: '<div v-if="shown" class="selrifen-modal add-servers"><h3>Add Backup Servers</h3>' +
            '<select v-model="productId" class="backup-product" @change="choose"><option v-for="product in products" :value="product.ProductId">{{ product.DisplayName }}</option></select>' +
            '<textarea v-model="names" class="server-names" rows="5"></textarea>' +
            '<table v-if="properties"><tr v-for="control in properties.Servers.serverPropertyControls" :data-property="control.PropertyId"><td>{{ control.PropertyName }}</td><td>' +
            '<select v-if="control.ControlType === \'DropDown\'" v-model="control.Value"><option v-for="item in control.DropDownItems">{{ item }}</option></select>' +
            '<textarea v-else-if="control.ControlType === \'TextArea\'" v-model="control.Value"></textarea>' +
            '<input v-else :type="control.IsPassword ? \'password\' : \'text\'" v-model="control.Value" /></td></tr></table>' +
            '<p class="error">{{ error }}</p><button type="button" class="save-servers" :disabled="!properties" @click="save">Save</button> ' +
            '<button type="button" @click="shown = false">Cancel</button></div>'
    } },
    template: '<div class="toolbar-dialogs"><add-servers-dialog ref="AddServer"></add-servers-dialog></div>'
};

Selrifen.ToolbarDialogs = {
    AddServer: function (action) { $('[data-id=ToolbarDialogsHolder]').data('vue').$refs.AddServer.open(action); }
};

// ---- the main page: views, history and actions ----

Selrifen.Actions = {
    lastView: '',

    /** Body onload: opens the view the URL's fragment names, else the user's start view. */
    LoadMainMaster: function () {
        Sys.WebForms.PageRequestManager.getInstance().add_endRequest(Selrifen.Actions.ViewLoaded);
        if (!location.hash.replace(/[#&]/g, '') && window.DefaultViewName) location.hash = '&&TargetView=' + window.DefaultViewName;
    },

    /** After each partial postback: a wizard (a view with a Finish button) opens in its frame; another view is the one a wizard returns to. */
    ViewLoaded: function (sender, args) {
        var field = $('[id$=_hdnAction]');
        if (args.get_error() || !field.val()) return;
        if (field.closest('[id$=_updatePanel]').find('[id$=_wibtnFinish]').length) Selrifen.Popup.Open(field.val(), $('[id$=_hdnId]').val());
        else Selrifen.Actions.lastView = field.val();
    },

    /** Opens an action (serialized, URL-encoded) on the main page, with the selected rows (Rows XML) as its params. */
    Open: function (action, rows) {
        $('[id$=_hdnAction]').val(action);
        $('[id$=_hdnId]').val(encodeURIComponent(rows || ''));
        __doPostBack($('[id$=_hdnAction]').attr('name'), '');
    }
};

/**
 * A toolbar or criteria button (ToolbarButton, ListCriteriaControl): opens its action on the main page with the rows chosen
 * in its grid (gridId); an action that has a dialog (Selrifen.ToolbarDialogs) opens it instead.
 */
function ToolbarButtonClick(gridId, actionName, action, selection, isCriteria, renameAutosave) {
    if (Selrifen.ToolbarDialogs[actionName]) Selrifen.ToolbarDialogs[actionName](action);
    else Selrifen.Actions.Open(action, selection || Selrifen.MasterDetailJqGrid.Selection(gridId, action));
}

Selrifen.NavigationButtons = {
    names: [],
    /** The wizard's buttons (server IDs) the pop-up's own buttons press in its frame. */
    Initialize: function () { Selrifen.NavigationButtons.names = [].slice.call(arguments); },
    /** The frame's wizard buttons' state (NavigationButtonsSection): shown only while the wizard shows its buttons. */
    LoadState: function (state) { $('#SelrifenPopup .wizard-buttons').toggle(state.Visible !== false); },
    Press: function (name) { $('#SelrifenPopup iframe')[0].contentWindow.$('[id$=_' + name + ']').click(); }
};

Selrifen.Popup = {
    /** Shows the wizard of an action (serialized, URL-encoded) in the pop-up frame (FramePage.aspx). */
    Open: function (action, rows) {
        var popup = $('#SelrifenPopup');
        if (!popup.length) {
            popup = $('<div id="SelrifenPopup" class="selrifen-popup"><div class="wizard-buttons"></div><button type="button" class="close-popup">Close</button></div>').appendTo('body')
                .css({ position: 'fixed', top: '5%', left: '10%', width: '80%', background: '#fff', border: '1px solid #888', zIndex: 1000 });
            popup.prepend($('[id$=_ifPopup]').css({ width: '100%', height: '480px', border: 0 }).show());
            popup.find('.close-popup').on('click', Selrifen.Popup.Close);
            $.each(Selrifen.NavigationButtons.names, function (i, name) {
                $('<button type="button">').text(name.replace('wibtn', '')).attr('data-button', name)
                    .on('click', function () { Selrifen.NavigationButtons.Press(name); }).appendTo(popup.find('.wizard-buttons'));
            });
        }
        popup.find('iframe').attr('src', 'FramePage.aspx?action=' + encodeURIComponent(action) + '&params=' + encodeURIComponent(rows || '') +
            '&reference=&windowGuid=' + $.xhrPool.windowGuid);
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
    /** After each answer of the frame: the pop-up shows the buttons its wizard has. */
    Refresh: function () {
        var frame = $('#SelrifenPopup iframe')[0].contentWindow.$;
        $('#SelrifenPopup [data-button]').each(function () { $(this).toggle(!!frame && frame('[id$=_' + $(this).attr('data-button') + ']').length > 0); });
    }
};

/** The wizard closed; with updateView its window's view is shown again. */
function ClosePopupDialog(updateView) {
    Selrifen.Popup.Close();
    if (String(updateView).split(',')[0] === 'true') ClosePopupDialogAndResetView('');
}

/** The wizard saved: the view it was opened from is shown again. */
function ClosePopupDialogAndResetView(updatePanelId) {
    Selrifen.Popup.Close();
    if (Selrifen.Actions.lastView) Selrifen.Actions.Open(Selrifen.Actions.lastView, '');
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

/** Before a criteria button in a wizard opens another: the step's values go with the postback as they are. */
function SaveControlValues() { }

// ---- reports: grids, charts, criteria ----

Selrifen.NewGuid = function () {
    return 'xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx'.replace(/[xy]/g, function (c) {
        var r = Math.random() * 16 | 0;
        return (c === 'x' ? r : (r & 3 | 8)).toString(16);
    });
};

Selrifen.MasterDetailJqGrid = {
    grids: {},

    /**
     * A report's grid: the report is run for this window (GetReport, with the criteria the screen keeps for it) and its
     * rows read page by page (GetReportData) into the table masterId (made inside the area areaId when missing); the
     * columns are those the report's select names, labelled and hidden as its ColumnsSettings say.
     */
    StartupScript: function (reportGuid, masterId, detailId, areaId, options) {
        var table = $('#' + masterId).length ? $('#' + masterId) : $('<table>').attr('id', masterId).appendTo('#' + areaId);
        var grid = Selrifen.MasterDetailJqGrid.grids[reportGuid] = { table: table, cacheGuid: (options && options.cacheGuid) || Selrifen.NewGuid() };
        var request = function (page, rows) {
            return { windowGuid: $.xhrPool.windowGuid, reportGuid: reportGuid, instanceID: 'MasterTable', cacheGuid: grid.cacheGuid, page: page, rows: rows };
        }, settings;
        Selrifen.MasterDetailJqGrid.Run(reportGuid).then(function (report) {
            settings = $($.parseXML(report.SharedMetadataXml || '<x/>')).find('ColumnsSettings > Column');
            return Selrifen.Call('GetReportData', request(1, 1));
        }).then(function (first) {
            var names = ((first.UserData.__selectQuery || '').match(/AS \[[^\]]+\]/g) || []).map(function (name) { return name.slice(4, -1); });
            table.jqGrid({
                url: 'SelrifenUI.asmx/GetReportData', mtype: 'POST', datatype: 'json', rowNum: 50, viewrecords: true, autowidth: true, height: 'auto', multiselect: true,
                ajaxGridOptions: { contentType: 'application/json; charset=utf-8' },
                serializeGridData: function (data) { return JSON.stringify(request(data.page, data.rows)); },
                jsonReader: {
                    root: function (data) { return data.d.Rows; }, page: function (data) { return data.d.Page; },
                    total: function (data) { return data.d.Total; }, records: function (data) { return data.d.Records; }, cell: 'Cell', id: 'Id', repeatitems: true
                },
                // A report still being read (status 0) is asked for again.
                loadComplete: function (data) {
                    if (data && data.d && data.d.UserData.__reportStatus === 0) setTimeout(function () { table.trigger('reloadGrid'); }, 1000);
                },
                colModel: (names.length ? names : [' ']).map(function (name) {
                    var column = settings.filter(function () { return $(this).attr('name') === name; });
                    return { name: name, label: column.attr('label') || name, hidden: column.attr('hidden') === 'true', sortable: false };
                })
            });
        });
    },

    /** Runs the report again under a new cache (its criteria as the window now holds them); resolves to the report. */
    Run: function (reportGuid) {
        var grid = Selrifen.MasterDetailJqGrid.grids[reportGuid];
        grid.cacheGuid = Selrifen.NewGuid();
        return Selrifen.Call('GetReport', { windowGuid: $.xhrPool.windowGuid, derivedReportGuid: reportGuid, instanceID: 'MasterTable', cacheGuid: grid.cacheGuid, lastQueued: '' });
    },

    Refresh: function (reportGuid) {
        Selrifen.MasterDetailJqGrid.Run(reportGuid).then(function () { Selrifen.MasterDetailJqGrid.grids[reportGuid].table.trigger('reloadGrid'); });
    },

    /**
     * The rows chosen in a grid as an action's params (Rows XML): each row a Row of the action's params, a param with a
     * ViewField taking the row's value of that column, the others their Value; none for an action without ViewField params.
     */
    Selection: function (gridId, action) {
        var table = $(gridId ? '#' + gridId : []), params = $($.parseXML(decodeURIComponent(action.replace(/\+/g, ' ')))).find('Action > Params > Param');
        if (!table.length || !table[0].grid || !params.filter('[ViewField]').length) return '';
        var xml = function (text) { return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/"/g, '&quot;'); };
        return '<Rows>' + $.map(table.jqGrid('getGridParam', 'selarrrow'), function (id) {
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

/** A chart's drill-down (GetChart's image): the chart's report opens with the criteria of the part clicked. */
function DoGotoDrillDown(containerId) { $('#' + containerId).closest('form').find('[id$=_NewDrilldownExecute]').click(); }

/** Shows (hide false) or hides a report's criteria behind their link (ShowHideLink); without the link they stay shown. */
function ShowHideCriteria(hide, link) {
    if (!link) return;
    $('.CriteriaFXItemContainer').toggle(!hide);
    $(link).text(hide ? 'Show criteria' : 'Hide criteria');
}

function ExpandWidget(link) { ShowHideCriteria(false, link && link[0]); }

/** A performance metric criterion needs a metric: Run is enabled only when one is chosen. */
function MetricValidation() { return GroupValidation('[id*=PerformanceMetric]'); }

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
    RulesDivClicked: function () { },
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
        $(function () { $('#' + $('#' + elementId).val()).scrollTop(+$('#' + positionId).val() || 0); });
    }
};
