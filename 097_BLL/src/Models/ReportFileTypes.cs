/*
 * Lists report file formats, each carrying its file extension in a Description attribute.
 */
namespace BLL.Models {
    public enum ReportFileTypes {
        [System.ComponentModel.Description(".pdf")]
        PDF,
        [System.ComponentModel.Description(".csv")]
        CSV,
        [System.ComponentModel.Description(".txt")]
        TXT,
        [System.ComponentModel.Description(".htm")]
        HTM,
        /// <summary>
        /// HTM and HTML stay separate members, each keeping its own extension.
        /// </summary>
        [System.ComponentModel.Description(".html")]
        HTML
    }
}
