/*
 * The report criteria controls' client script (022 Controls/CriteriaControls), the functions their code-behind names.
 */

// ---- the error sets (ErrorSetControl) ----
// Each error set a row of three radios (Always Green, Normal, Always Red, their spans of class green, normal and red);
// the control's hidden field (rbStorage) holds the choice as ErrorSetControl.PopulateCriteriaItems reads it:
// "g:1,g:3;r:2", the green sets before the semicolon, the red after.

/** The error set control around the element the event came from (or the page's first). */
function ErrorSetContainer(storageId) {
    var target = window.event && window.event.target ? $(window.event.target) : $();
    var container = target.closest('[id$=_ErrorSetContainer]');
    return container.length ? container : $('[id$=_' + storageId + ']').first().siblings('[id$=_ErrorSetContainer]').first();
}

/** Keeps the control's hidden field in step with its radios (a row's choice is what its radio now says). */
function ToStorage(item, storageId) {
    var container = ErrorSetContainer(storageId), sets = function (kind) {
        return container.find('.' + kind + ' input:checked').map(function () { return kind.charAt(0) + ':' + this.id.split('_').pop(); }).get().join(',');
    };
    container.siblings('[id$=_' + storageId + ']').val(sets('green') + ';' + sets('red'));
}

/** A column's Select All: every error set to that column. */
function SelectAll(kind, storageId) {
    var container = ErrorSetContainer(storageId);
    container.find('.' + kind + ' input').prop('checked', true);
    ToStorage(null, storageId);
}

/** A row's own choice undoes the Select All of the headers. */
function ResetSelectedCheckAll() {
    var container = ErrorSetContainer('rbStorage');
    container.find('.allchecker input, input.allchecker').prop('checked', false);
}

/**
 * Use Global Default Errorset: its rows show the global masks (the config params the control was drawn with, bit n-1 for
 * set n) and can't be changed while it is ticked.
 */
function SelectGlobalDefault(green, normal, red, storageId, greenMask, redMask) {
    var container = ErrorSetContainer(storageId), on = $(window.event.target).is(':checked');
    if (on) {
        container.find('.' + normal + ' input').each(function () {
            var set = +this.id.split('_').pop(), bit = 1 << (set - 1);
            var kind = (+redMask & bit) ? red : (+greenMask & bit) ? green : normal;
            container.find('[id$=_rb' + kind.charAt(0).toUpperCase() + kind.slice(1) + '_' + set + ']').prop('checked', true);
        });
        ToStorage(null, storageId);
    }
    container.find('.' + green + ' input, .' + normal + ' input, .' + red + ' input, .allchecker input').prop('disabled', on);
}

// ---- the performance metrics (PerformanceMetricCriteriaControl) ----

/**
 * A metric's name list shows the names of the group chosen (the control's MetricData: each group's names), the name
 * chosen kept in its hidden field (MetricNameSelection), which the control reads.
 */
function MetricNames() {
    $('[id$=_MetricGroupName]').each(function () {
        var group = $(this), names = group.siblings('[id$=_MetricName]'), chosen = group.siblings('[id$=_MetricNameSelection]');
        var data = JSON.parse(group.siblings('[id$=_MetricData]').val() || '{}');
        var fill = function () {
            names.empty().append($.map(data[group.val()] || [], function (name) { return $('<option>').val(name).text(name); }));
            if (names.find('option').filter(function () { return this.value === chosen.val(); }).length) names.val(chosen.val());
            chosen.val(names.val() || '');
        };
        group.off('change.metric').on('change.metric', fill);
        names.off('change.metric').on('change.metric', function () { chosen.val(names.val()); });
        fill();
    });
}

// ---- the watchlists (ButterflyControl) ----

/**
 * A watchlist: its directory on the left (sourceList), the items watched on the right (destList, which holds every item:
 * those watched are the ones selected, which the post hands the control; an item listed twice is shown once). A directory
 * item chosen moves to the watchlist; a watched one clicked moves back.
 */
function Butterflies() {
    $('select[id$=_destList]').each(function () {
        var dest = $(this), source = dest.siblings('select[id$=_sourceList]');
        var twin = function (list, value) { return list.find('option').filter(function () { return this.value === value; }); };
        var show = function () {
            dest.find('option').each(function () { this.hidden = !this.selected; });
            source.find('option').each(function () { this.hidden = twin(dest, this.value).is(':selected'); this.selected = false; });
        };
        dest.find('option').each(function () { if (twin(dest, this.value)[0] !== this) $(this).remove(); });
        source.off('change.watch').on('change.watch', function () { twin(dest, source.val()).prop('selected', true); show(); });
        dest.off('change.watch').on('change.watch', show);
        dest.off('mousedown.watch').on('mousedown.watch', 'option', function (e) { e.preventDefault(); $(this).prop('selected', false); show(); });
        show();
    });
}

if (window.Sys && Sys.Application) Sys.Application.add_load(Butterflies);
