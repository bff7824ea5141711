// The report screen's Save (the criteria holder's SaveReportButton), over Selrifen.js: once the button's postback has
// cached the window's report (CriteriaHolder.SaveReportButton_Click), a dialog takes the report's name and sharing, and
// SaveReportWithWindowGuid stores it with the criteria the window holds for it (those the report was last run with). A
// name the user already gave a report of that type (EDBResult 5) is overwritten only when asked: the first save, not
// overwriting, left the session's "overwrite" entry that an overwriting save reads.
Selrifen.SaveReport = {
    /** The Save button's click, before its postback: the dialog opens when the postback has ended. */
    Open: function () {
        var manager = Sys.WebForms.PageRequestManager.getInstance();
        manager.add_endRequest(function ended(sender, args) {
            manager.remove_endRequest(ended);
            if (!args.get_error()) Selrifen.SaveReport.Show(Selrifen.ShownReport($('[id$=_CurrentSavedReport]')[0]));
        });
    },

    /** The dialog on the report shown (its JSON: reportderivedtype_id, reportderivedtype_guid, its name and sharing). */
    Show: function (shown) {
        $('#SelrifenSaveReportDialog').remove();
        var dialog = $('<div id="SelrifenSaveReportDialog" class="selrifen-modal save-report-dialog"><h3>Save Report</h3>' +
            '<label>Name <input class="report-name" /></label><label>Sharing <select class="report-sharing"><option value="-1">Private</option>' +
            '<option value="0">Administrators</option><option value="1">Operators</option><option value="3">Everyone</option></select></label>' +
            '<p class="save-report-error"></p><button type="button" class="save-report">Save</button> ' +
            '<button type="button" class="overwrite-report">Overwrite</button> <button type="button" class="close-save-report">Cancel</button></div>')
            .appendTo('body').css({ position: 'fixed', top: '10%', left: '20%', background: '#fff', border: '1px solid #888', padding: '1em', zIndex: 1001 });
        dialog.find('label').css('display', 'block');
        dialog.find('.overwrite-report').hide();
        dialog.find('.report-name').val(shown.savedreport_name || '');
        dialog.find('.report-sharing').val(String(shown.savedreport_id ? shown.AccessSettings : -1));
        var save = function (overwrite) {
            var name = $.trim(dialog.find('.report-name').val()), guid = Selrifen.NewGuid();
            if (!name) return dialog.find('.save-report-error').text('Type a name.');
            Selrifen.Call('SaveReportWithWindowGuid', {
                savedReport: { reportderivedtype_id: shown.reportderivedtype_id, reportderivedtype_guid: shown.reportderivedtype_guid, savedreport_name: name,
                    savedreport_guid: guid, AccessSettings: +dialog.find('.report-sharing').val(), SchedulePriority: 'Normal', savedreport_start_datetime: '', savedreport_end_datetime: '' },
                windowGuid: $.xhrPool.windowGuid, instanceID: 'MasterTable', overwrite: overwrite
            }).then(function (result) {
                if (result.Value === 0) {
                    // Saved: the window shows the saved report, opened by its link.
                    dialog.remove();
                    location.hash = '&&TargetView=CustomReportViewAction&&Ticket=' + guid;
                    return;
                }
                dialog.find('.overwrite-report').toggle(result.Value === 5);
                dialog.find('.save-report-error').text(result.Value === 5 ? 'You have a report of this name: overwrite it?' : 'The report was not saved.');
            }, function (xhr) { dialog.find('.save-report-error').text((xhr.responseJSON || {}).Message || xhr.statusText); });
        };
        dialog.find('.save-report').on('click', function () { save(false); });
        dialog.find('.overwrite-report').on('click', function () { save(true); });
        dialog.find('.close-save-report').on('click', function () { dialog.remove(); });
    }
};
