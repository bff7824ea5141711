/*
 * Sets a button's hover look: the hover image with white text. On exit it restores a given bitmap,
 * or the yellow default, with black text. Null buttons are ignored.
 */
using System.Drawing;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper.Helpers
{
    internal static class FormHelper
    {
        public static void MouseOverButton(Button button)
        {
            if (button != null)
            {
                button.Image = Resources.ButtonHover;
                button.ForeColor = Color.White;
            }
        }

        public static void MouseExitButton(Button button)
        {
            MouseExitButton(button, Resources.SelrifenYellow);
        }
        public static void MouseExitButton(Button button, Bitmap bitmap)
        {
            if (button != null)
            {
                button.Image = bitmap;
                button.ForeColor = System.Drawing.Color.Black;
            }
        }
    }
}
