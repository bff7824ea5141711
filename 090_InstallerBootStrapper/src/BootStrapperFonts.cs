/*
 * Loads two bundled font resources into private font collections when constructed and exposes them
 * with fixed point sizes from InstallerBarlowFontSize. The forms check each collection and keep
 * their designer fonts when one is null.
 */
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace InstallerBootStrapper
{
    public class BootStrapperFonts
    {
        public int BarlowFontSize19 => InstallerBarlowFontSize.BarlowFontSize19;
        public int BarlowFontSize14 => InstallerBarlowFontSize.BarlowFontSize14;
        public int BarlowFontSize12 => InstallerBarlowFontSize.BarlowFontSize12;
        public PrivateFontCollection BarlowBold { get; private set; }
        public PrivateFontCollection BarlowRegular { get; private set; }

        public BootStrapperFonts()
        {
            this.BarlowBold = CreateFont(Resources.Barlow_Medium);
            this.BarlowRegular = CreateFont(Resources.Barlow_Regular);
        }

        /// <summary>
        /// Copies the bytes into unmanaged memory because AddMemoryFont takes a pointer and a
        /// length. Returns null for null input or when any step throws.
        /// </summary>
        private PrivateFontCollection CreateFont(byte[] fontProperties)
        {
            PrivateFontCollection pfc = null;
            if (fontProperties != null)
            {
                try
                {
                    pfc = new PrivateFontCollection();
                    int length = fontProperties.Length;
                    IntPtr pointer = Marshal.AllocCoTaskMem(length);
                    Marshal.Copy(fontProperties, 0, pointer, length);
                    pfc.AddMemoryFont(pointer, length);
                }
                catch (Exception)
                {
                    pfc = null;
                }
            }
            return pfc;
        }
    }
}
