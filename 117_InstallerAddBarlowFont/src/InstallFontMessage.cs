/*
 * Holds one failed font install: the font name, style, file and error text.
 */
namespace InstallerAddBarlowFont
{
    class InstallFontMessage
    {
        public string FontName { get; set; }
        public string FontStyle { get; set; }
        public string FontFile { get; set; }
        public string ErrorMessage { get; set; }
    }
}
