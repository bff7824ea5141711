using System;
using System.Windows.Forms;

namespace InstallerAddBarlowFont
{
    static class Program
    {
        /// <summary>
        /// The setup's first stage: installs the Barlow fonts, then starts InstallerBootStrapper.exe
        /// from the current directory (ProcessFontForm and its WaitForFont control do both).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ProcessFontForm());
        }
    }
}
