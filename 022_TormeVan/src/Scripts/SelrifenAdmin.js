// The administration screens' own client script (loaded after Selrifen.js by MainMaster.master): the favourites list,
// and the toolbar dialogs (Selrifen.ToolbarDialogs, by their action's name) of Users and Roles, Zones, Rule Groups,
// Rules and Price Lists, each over the site's web methods (SelrifenUI.asmx) and the rows chosen in the screen's grid.

Selrifen.Admin = {
    /** The grid the screen shows, as the web methods over its chosen rows take it (GridState), once its choices are kept. */
    grid: function () {
        var state = Selrifen.MasterDetailJqGrid.State();
        return $.when(state && Selrifen.MasterDetailJqGrid.grids[state.reportGuid].selecting).then(function () { return state; });
    },
    /** The rows chosen in the grid shown, as its columns name their cells. */
    rows: function () {
        var state = Selrifen.MasterDetailJqGrid.State(), table = state && Selrifen.MasterDetailJqGrid.grids[state.reportGuid].table;
        return table ? $.map(table.jqGrid('getGridParam', 'selarrrow'), function (id) { return table.jqGrid('getRowData', id); }) : [];
    },
    /** The grid shown, read again; resolves once it shows the rows read. */
    refresh: function () {
        var state = Selrifen.MasterDetailJqGrid.State();
        return state && Selrifen.MasterDetailJqGrid.Refresh(state.reportGuid);
    },
    /** The dialog closed once the grid shows the rows read again. */
    done: function (vm) { return $.when(Selrifen.Admin.refresh()).then(function () { vm.$emit('close'); }); },
    /** A failed call's message: the web methods (ScriptingWebService) answer an error with its message as the body. */
    error: function (xhr) { return (xhr.responseJSON || {}).Message || xhr.responseText || xhr.statusText; },
    /** The value of an action's (serialized) param. */
    param: function (action, name) { return Selrifen.ParseAction(action).find('Param[Name="' + name + '"]').attr('Value'); },
    roles: ['Administrator', 'Operator', 'Standard User', 'Restricted User'],

    /**
     * A dialog that runs a web method over the grid's chosen rows (its argument grid), after the user confirms when it
     * has a question; the grid is read again after it, or the method's error shown.
     */
    GridCommand: function (method, question) {
        return {
            props: ['report', 'action'],
            data: function () { return { error: '', question: question }; },
            mounted: function () { if (!question) this.run(); },
            methods: {
                run: function () {
                    var vm = this;
                    Selrifen.Admin.grid().then(function (grid) { return Selrifen.Call(method, { grid: grid }); })
                        .then(function () { return Selrifen.Admin.done(vm); }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
                }
            },
            template: '<div class="selrifen-modal grid-command"><p>{{ question }}</p><p class="error">{{ error }}</p>' +
                '<button type="button" class="confirm" v-if="question" @click="run">OK</button> <button type="button" @click="$emit(\'close\')">Close</button></div>'
        };
    },

    /** A dialog of one name typed in (first the value given), saved by save(name), which resolves to an error message or none. */
    NameDialog: function (title, value, save) {
        return {
            props: ['report', 'action'],
            data: function () { return { name: value ? value(Selrifen.Admin.rows()[0] || {}) : '', description: '', error: '', title: title }; },
            methods: {
                ok: function () {
                    var vm = this;
                    $.when(save(vm.name, vm.description, Selrifen.Admin.rows()[0] || {})).then(function (error) {
                        if (error) vm.error = error;
                        else Selrifen.Admin.done(vm);
                    }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
                }
            },
            template: '<div class="selrifen-modal name-dialog"><h3>{{ title }}</h3><label>Name <input v-model="name" class="dialog-name" /></label> ' +
                '<label>Description <input v-model="description" class="dialog-description" /></label>' +
                '<p class="error">{{ error }}</p><button type="button" class="save" @click="ok">OK</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
        };
    }
};

/** The favourites list (the view FavoritesReport): the user's favourite saved reports, each opening its report. */
Selrifen.Apps.FavoritesContainer = {
    data: function () { return { favorites: null }; },
    mounted: function () {
        var vm = this;
        Selrifen.Call('GetAllFavoritesSavedReports').then(function (favorites) { vm.favorites = favorites; });
    },
    methods: {
        open: function (favorite) {
            Selrifen.Call('GetSavedReportById', { savedReportId: favorite.savedreport_id }).then(function (report) {
                location.hash = '&&TargetView=CustomReportViewAction&&Ticket=' + report.savedreport_guid;
            });
        }
    },
    template: '<div class="favorites"><h2>Favorites</h2><p v-if="favorites && !favorites.length">No favorites</p>' +
        '<ul><li v-for="favorite in favorites" :data-favorite="favorite.savedreport_name"><a href="#" @click.prevent="open(favorite)">{{ favorite.savedreport_name }}</a></li></ul></div>'
};

// ---- Users and Roles (AdminUsers) ----

/** A role's button: the grid lists that role's users (the report's UserGroup criterion, which Delete reads as the role). */
Selrifen.Admin.SelectUserGroup = {
    props: ['report', 'action'],
    mounted: function () {
        var vm = this, state = Selrifen.MasterDetailJqGrid.State(), role = Selrifen.Admin.param(vm.action, 'GroupName');
        Selrifen.Call('SetWindowReportCriteria', { windowGuid: state.windowGuid, derivedReportGuid: state.reportGuid, instanceID: state.instanceID,
            criteria: { UserGroup: { Name: 'UserGroup', Values: [role], DisplayValues: [role] } } }).then(function () {
            Selrifen.Admin.role = role;
            Selrifen.Admin.done(vm);
        });
    },
    template: '<span></span>'
};
$.each(['UsersAdministrator', 'UsersOperator', 'UsersStandardUser', 'UsersRestrictedUser'], function (i, name) {
    Selrifen.ToolbarDialogs[name] = Selrifen.Admin.SelectUserGroup;
});

/** Add Users: the directory's users and groups found by name (FindUsers), those ticked added to the role chosen (AddUsersToGroup). */
Selrifen.ToolbarDialogs.AddUsers = {
    props: ['report', 'action'],
    data: function () { return { filter: '', found: [], chosen: [], role: Selrifen.Admin.role || 'Standard User', roles: Selrifen.Admin.roles, error: '' }; },
    methods: {
        find: function () {
            var vm = this;
            Selrifen.Call('FindUsers', { filter: vm.filter }).then(function (users) { vm.found = users; vm.chosen = []; }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        },
        add: function () {
            var vm = this;
            Selrifen.Call('AddUsersToGroup', { groupName: vm.role, users: $.map(vm.chosen, function (i) { return { SID: vm.found[i].SID, Name: vm.found[i].Name, EMail: vm.found[i].EMail }; }) })
                .then(function () { return Selrifen.Admin.done(vm); }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        }
    },
    template: '<div class="selrifen-modal add-users"><h3>Add Users</h3><input v-model="filter" class="user-filter" /> <button type="button" class="find-users" @click="find">Find</button>' +
        '<p v-if="found && !found.length">No users found</p><ul><li v-for="(user, i) in found" :data-user="user.Name"><label><input type="checkbox" :value="i" v-model="chosen" /> {{ user.Name }}</label></li></ul>' +
        '<label>Role <select v-model="role" class="user-role"><option v-for="r in roles" :value="r">{{ r }}</option></select></label>' +
        '<p class="error">{{ error }}</p><button type="button" class="add-users" :disabled="!chosen.length" @click="add">Add</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
};

/** Delete: the users chosen removed, their saved reports deleted or given to the administrator (DeleteUsers). */
Selrifen.ToolbarDialogs.DeleteUsers = {
    props: ['report', 'action'],
    data: function () { return { reports: 'delete', error: '' }; },
    methods: {
        run: function () {
            var vm = this;
            Selrifen.Admin.grid().then(function (grid) { return Selrifen.Call('DeleteUsers', { grid: grid, action: vm.reports }); })
                .then(function () { return Selrifen.Admin.done(vm); }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        }
    },
    template: '<div class="selrifen-modal delete-users"><h3>Delete Users</h3><p>Their saved reports:</p>' +
        '<label><input type="radio" value="delete" v-model="reports" class="reports-delete" /> deleted</label> ' +
        '<label><input type="radio" value="reassign" v-model="reports" class="reports-reassign" /> given to me</label>' +
        '<p class="error">{{ error }}</p><button type="button" class="confirm" @click="run">Delete</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
};

// ---- Zones (AdminZones) ----

/** Add Zone Type: a type with the zones typed in (one a line), saved at once (AddorUpdateAllZoneType). */
Selrifen.ToolbarDialogs.AddZoneType = {
    props: ['report', 'action'],
    data: function () { return { name: '', description: '', zones: '', error: '' }; },
    methods: {
        save: function () {
            var vm = this, zones = $.map(vm.zones.split('\n'), function (zone) { return $.trim(zone) ? { ID: 0, Name: $.trim(zone), Description: '', TypeId: 0 } : null; });
            Selrifen.Call('AddorUpdateAllZoneType', { zoneType: { ID: 0, Name: vm.name, Description: vm.description, MaxDepth: 25, Cardinality: 0 },
                zonesToInsert: zones, zonesToUpdate: [], zonesToDelete: [] })
                .then(function () { return Selrifen.Admin.done(vm); }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        }
    },
    template: '<div class="selrifen-modal add-zone-type"><h3>Add Zone Type</h3><label>Name <input v-model="name" class="zone-type-name" /></label> ' +
        '<label>Description <input v-model="description" class="zone-type-description" /></label><label>Zones <textarea v-model="zones" class="zone-names" rows="4"></textarea></label>' +
        '<p class="error">{{ error }}</p><button type="button" class="save" @click="save">OK</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
};

Selrifen.Admin.zoneErrors = { '-1': 'A name is needed.', '-2': 'The name is too long.', '-3': 'The name holds characters a zone may not.', '-4': 'The zone could not be saved.' };

/** Add Zone: a zone under the type or zone chosen (AddZone, which answers its id or an error code). */
Selrifen.ToolbarDialogs.AddZone = Selrifen.Admin.NameDialog('Add Zone', null, function (name, description, row) {
    return Selrifen.Call('AddZone', { zoneName: name, zoneDesc: description, zone_id: +row.zone_id || 0, zonetype_id: +row.zonetype_id })
        .then(function (id) { return Selrifen.Admin.zoneErrors[id]; });
});

/** Edit: the zone or zone type chosen renamed (UpdateZone: a zone_id of 0 is its type). */
Selrifen.ToolbarDialogs.EditZone = Selrifen.Admin.NameDialog('Edit', function (row) { return row.zonename; }, function (name, description, row) {
    return Selrifen.Call('UpdateZone', { zoneId: +row.zone_id, newZoneName: name, newZoneDesc: description || row.zonedesc, zoneFqName: row.fqzonename,
        parentId: +row.zoneparent_id || 0, typeId: +row.zonetype_id, cardinality: +row.zonetypeCardinality || 0 })
        .then(function (code) { return Selrifen.Admin.zoneErrors[code]; });
});

/** Delete: the zones and zone types chosen, with the count of their clients first (GetClientCountZonesByZoneType, DeleteZones). */
Selrifen.ToolbarDialogs.DeleteZones = $.extend({}, Selrifen.Admin.GridCommand('DeleteZones'), {
    mounted: function () {
        var vm = this, rows = Selrifen.Admin.rows(), clients = 0;
        $.when.apply($, $.map(rows, function (row) {
            return Selrifen.Call('GetClientCountZonesByZoneType', { zoneTypeID: +row.zonetype_id }).then(function (counts) {
                $.each(counts, function (zone, count) { if (zone === row.zone_id || +row.zone_id === 0) clients += count; });
            });
        })).then(function () { vm.question = 'Delete the zones chosen? They hold ' + clients + ' client(s).'; });
    }
});

// ---- Rule Groups (AdminRuleGroups) and Rules (AdminRules) ----

Selrifen.Admin.ruleGroupErrors = { 2: 'A name is needed.', 5: 'A rule group of that name exists.' };

Selrifen.ToolbarDialogs.AddRuleGroup = Selrifen.Admin.NameDialog('Add Rule Group', null, function (name) {
    return Selrifen.Call('AddRuleGroup', { ruleGroupName: name }).then(function (result) { return Selrifen.Admin.ruleGroupErrors[result]; });
});

Selrifen.ToolbarDialogs.EditRuleGroup = Selrifen.Admin.NameDialog('Edit Rule Group', function (row) { return row['Group Name']; }, function (name, description, row) {
    return Selrifen.Call('EditRuleGroup', { ruleGroupId: +row['Group ID'], ruleGroupName: name }).then(function (result) { return Selrifen.Admin.ruleGroupErrors[result]; });
});

Selrifen.ToolbarDialogs.DeleteRuleGroup = Selrifen.Admin.GridCommand('DeleteRuleGroup', 'Delete the rule groups chosen?');
Selrifen.ToolbarDialogs.MoveUpRuleGroup = Selrifen.Admin.GridCommand('MoveUpRuleGroup');
Selrifen.ToolbarDialogs.MoveDownRuleGroup = Selrifen.Admin.GridCommand('MoveDownRuleGroup');
Selrifen.ToolbarDialogs.DeleteRules = Selrifen.Admin.GridCommand('DeleteRules', 'Delete the rules chosen?');
Selrifen.ToolbarDialogs.MoveUpRules = Selrifen.Admin.GridCommand('MoveUpRules');
Selrifen.ToolbarDialogs.MoveDownRules = Selrifen.Admin.GridCommand('MoveDownRules');

/** Move to Group: the rules chosen put last in the rule group chosen (GetRuleGroupsJSON, MoveRulesToGroup). */
Selrifen.ToolbarDialogs.MoveRulesToGroup = {
    props: ['report', 'action'],
    data: function () { return { groups: [], groupId: null, error: '' }; },
    mounted: function () {
        var vm = this;
        Selrifen.Call('GetRuleGroupsJSON').then(function (groups) { vm.groups = JSON.parse(groups); });
    },
    methods: {
        move: function () {
            var vm = this;
            Selrifen.Admin.grid().then(function (grid) { return Selrifen.Call('MoveRulesToGroup', { groupId: vm.groupId, grid: grid }); })
                .then(function () { return Selrifen.Admin.done(vm); }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        }
    },
    template: '<div class="selrifen-modal move-rules"><h3>Move to Group</h3><select v-model="groupId" class="rule-group"><option v-for="group in groups" :value="group.ID">{{ group.Name }}</option></select>' +
        '<p class="error">{{ error }}</p><button type="button" class="move" :disabled="groupId === null" @click="move">Move</button> <button type="button" @click="$emit(\'close\')">Cancel</button></div>'
};

/** Apply Rules: a run of the rules queued (ApplyRules), with the switch Rules.exe runs it with. */
Selrifen.ToolbarDialogs.ApplyRules = {
    props: ['report', 'action'],
    data: function () {
        return { run: '-incr', queued: false, error: '', runs: [['-incr', 'New and chosen clients'], ['-incrAll', 'All clients'],
            ['-reapply', 'New and chosen clients, again'], ['-reapplyAll', 'All clients, again']] };
    },
    methods: {
        apply: function () {
            var vm = this;
            Selrifen.Call('ApplyRules', { action: vm.run }).then(function () { vm.queued = true; }, function (xhr) { vm.error = Selrifen.Admin.error(xhr); });
        }
    },
    template: '<div class="selrifen-modal apply-rules"><h3>Apply Rules</h3><label v-for="r in runs" style="display:block"><input type="radio" :value="r[0]" v-model="run" /> {{ r[1] }}</label>' +
        '<p class="queued" v-if="queued">The rules\' run is queued.</p><p class="error">{{ error }}</p>' +
        '<button type="button" class="apply" v-if="!queued" @click="apply">Apply</button> <button type="button" @click="$emit(\'close\')">Close</button></div>'
};

// ---- Price Lists (AdminPriceLists) ----

/** Delete: the price lists chosen, refused while a client holds one of them (IsPriceListAssigned, DeletePriceLists). */
Selrifen.ToolbarDialogs.DeletePriceLists = $.extend({}, Selrifen.Admin.GridCommand('DeletePriceLists'), {
    mounted: function () {
        var vm = this;
        Selrifen.Admin.grid().then(function (grid) { return Selrifen.Call('IsPriceListAssigned', { grid: grid }); }).then(function (assigned) {
            if (assigned) vm.error = 'A price list chosen is assigned to clients: it can\'t be deleted.';
            else vm.question = 'Delete the price lists chosen?';
        });
    }
});
