// A customized dashboard as a PDF and an image, base64: what its export page (the application server's browser opens it
// with export=yes: ExportDashboardBLL) hands over in pdf_textbox and image_textbox, and what SendDashboardByEmail mails.
// The dashboard as shown (html2canvas, without its buttons and text boxes) makes the image and the PDF's one page (jsPDF).

/** The dashboard's element drawn; a promise of { pdf, image }, each base64. */
Selrifen.DashboardExport = function (element) {
    return html2canvas(element, { ignoreElements: function (e) { return e.tagName === 'BUTTON' || e.tagName === 'INPUT'; } })
        .then(function (canvas) {
            var image = canvas.toDataURL('image/png'), w = canvas.width, h = canvas.height;
            var pdf = new jspdf.jsPDF({ orientation: w > h ? 'landscape' : 'portrait', unit: 'pt', format: [w, h] });
            pdf.addImage(image, 'PNG', 0, 0, w, h, undefined, 'FAST');
            return { pdf: pdf.output('datauristring').split(',').pop(), image: image.split(',').pop() };
        });
};

/**
 * The page's dashboard state: idDashboard, idEmailBloc and export, from its address's fragment (the client's copy), else its
 * query (the server's copy; DashboardExportUrlHelper keeps both when it drops the export token).
 */
Selrifen.DashboardExport.State = function () {
    var hash = new URLSearchParams(location.hash.replace(/^#&*/, '')), query = new URLSearchParams(location.search), state = {};
    $.each(['idDashboard', 'idEmailBloc', 'export'], function (i, name) { state[name] = hash.get(name) || query.get(name); });
    return state;
};
