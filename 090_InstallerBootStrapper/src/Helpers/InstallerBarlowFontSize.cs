/*
 * Static integer font sizes; a property's value need not equal the number in its name, e.g.
 * BarlowFontSize19 returns 16.
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace InstallerBootStrapper.Helpers
{
    public class InstallerBarlowFontSize
    {
        public static int BarlowFontSize19 => 16;
        public static int BarlowFontSizeTrue14 => 14;
        public static int BarlowFontSize14 => 11;
        public static int BarlowFontSize12 => 9;

    }

}
