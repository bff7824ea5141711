using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace InstallerAddBarlowFont
{
    /// <summary>
    /// Pairs the GDI+ style used by the installed-font check with the label used in the registry
    /// value name, and the file that provides it.
    /// </summary>
    internal class BarlowFontInfo
    {
        public FontStyle Style { get; set; }
        public string StyleString { get; set; }
        public string ttf { get; set; }
    }

    static class BarlowFont
    {
        /// <summary>
        /// Must match the family name GDI+ reports, since IsFontInstalled compares it (ignoring
        /// case) with Font.Name.
        /// </summary>
        public static string FontName = @"Barlow";
        /// <summary>
        /// Relative, so it is resolved against the process's current directory rather than the
        /// executable's folder.
        /// </summary>
        public static string FontFilePath = @".\Resources\Fonts"; // Current Directory

        /// <summary>
        /// Medium is checked through GDI+ as Bold but registered as "Barlow Medium (TrueType)". The
        /// order of entries sets the order of failure lines shown to the user.
        /// </summary>
        public static BarlowFontInfo[] BarlowFontInfos = new[]
        {
            new BarlowFontInfo(){Style = FontStyle.Regular, StyleString = @"Regular", ttf = @"Barlow-Regular.ttf" },
            new BarlowFontInfo(){Style = FontStyle.Bold, StyleString = @"Medium", ttf = @"Barlow-Medium.ttf" }
        };

    }

    /// <summary>
    /// Copies font files into the system fonts folder, loads them with AddFontResource and writes
    /// their HKLM registry entries. Writing under HKLM needs an elevated process.
    /// </summary>
    class InstallBarlowFont
    {

        /// <summary>
        /// Creates a font resource
        /// </summary>
        /// <param name="lpFileName"></param>
        /// <returns></returns>
        /// <remarks>
        /// https://learn.microsoft.com/en-us/windows/win32/api/wingdi/nf-wingdi-addfontresourcew
        /// </remarks>
        [DllImport("gdi32", CharSet = CharSet.Unicode)]
        public static extern int AddFontResource([In][MarshalAs(UnmanagedType.LPWStr)] string lpFileName);

        /// <summary>
        /// Font registry key where installed font information is stored as entries
        /// </summary>
        private static readonly string fontRegistryKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";

        /// <summary>
        /// Font registry value name as entries to the above string key
        /// </summary>
        /// <param name="name">Name of the font</param>
        /// <param name="style">Font style</param>
        /// <returns></returns>
        /// <remarks> An example of font registry key name and value
        /// key    Name = Verdana Italic(TrueType)
        /// value  Name = Verdanai.ttf
        /// </remarks>
        private static string FormatRegistryFontName(string name, string style)
        {
            // font name format:
            //  <font face> <font style> (<extension font type>)
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(style))
            {
                // Returns empty rather than a partial name such as "Barlow  (TrueType)".
                return string.Empty;
            }
            // Example: ("Barlow", "Regular") gives "Barlow Regular (TrueType)". AddFont builds the
            // same string, so both must keep this format.
            return string.Format(@"{0} {1} (TrueType)", name, style);
        }

        /// <summary>
        /// Finds the font by k,v pair from registry font key 
        /// </summary>
        /// <param name="name">name of the font</param>
        /// <param name="style">style of the font</param>
        /// <returns>Found or not</returns>
        private static bool FindFontInstalledFromRegistry(string name, string style)
        {
            bool ret = false;
            string registryFontName = FormatRegistryFontName(name, style); // the only that needs to be found
            // Opened read-only. A missing key yields null and the font counts as not found.
            RegistryKey regFonts = Registry.LocalMachine.OpenSubKey(fontRegistryKey);
            if (regFonts != null && regFonts.GetValue(registryFontName) != null) // found
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Sets the font registry by adding registry font name and file name
        /// </summary>
        /// <param name="registryFontName">registry font name</param>
        /// <param name="registryValue">registry value usually the file name</param>
        /// <returns>success or not </returns>
        private static bool SetFontRegistry(string registryFontName, string registryValue)
        {
            bool ret = false;
            RegistryKey regFontKey = null;
            // set LM registry 
            regFontKey = Registry.LocalMachine.OpenSubKey(fontRegistryKey, true);
            if (regFontKey == null) // create one
            {
                regFontKey = Registry.LocalMachine.CreateSubKey(fontRegistryKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                regFontKey = Registry.LocalMachine.OpenSubKey(fontRegistryKey, true);
            }
            if (regFontKey != null)
            {
                // otherwise or if above fail
                regFontKey.SetValue(registryFontName, registryValue);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Adds a font to system (restart required, if font was in use to uninstall and reinstall)
        /// </summary>
        /// <param name="fontName">font name e.g. Chareny Light</param>
        /// <param name="fontStyle">font style </param>
        /// <param name="localFontPath">current path being executed</param>
        /// <param name="fontFileName">font file name e.g. CANNUB__.TTF</param>
        /// <param name="message">message if any errors occurred</param>
        /// <returns>success or not</returns>
        private static bool AddFont(
                    string fontName,
                    string fontStyle,
                    string localFontPath,
                    string fontFileName,
                    out string message)
        {
            message = string.Empty;
            bool fontAdded = false;
            string localFontFile = null;

            try
            {
                localFontFile = Path.Combine(localFontPath, fontFileName);
                // The copy keeps the same bare file name, which is also what gets written as the
                // registry value.
                string localFontDestination = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), fontFileName);

                // if the file hasn't been copied to destination 
                if (File.Exists(localFontFile) && !File.Exists(localFontDestination))
                {
                    // copy on to fonts directory
                    File.Copy(localFontFile, localFontDestination);
                }
                // The destination decides, so a file already in the fonts folder is loaded and
                // registered even when the local copy is absent.
                if (File.Exists(localFontDestination))
                {
                    // The returned count is not used. Success is judged only by reading back the
                    // registry entry.
                    AddFontResource(localFontDestination);
                    SetFontRegistry(string.Format("{0} {1} (TrueType)", fontName, fontStyle), fontFileName); // set reg entry
                    // True means the registry value reads back. It does not prove GDI+ can yet
                    // create the font.
                    fontAdded = FindFontInstalledFromRegistry(fontName, fontStyle); // confirm font install success
                }
                else if (!File.Exists(localFontFile))
                {
                    // can't prevent this from happening since file maybe manually uninstalled after
                    // completing file copy but before getting to this step.
                    message = string.Format("Unable to find font file:{0}", localFontFile);
                }
                else
                {
                    // can't prevent this from happening since file maybe blocked for writing after check
                    // above as this program runs multiple instances in parallel
                    message = string.Format("Unable to copy font file to:{0}", localFontDestination);
                }
            }
            catch (Exception e)
            {
                // Any exception ends this style with its message as the reason and a false result.
                message = e.Message;
                fontAdded = false;
            }

            return fontAdded;
        }


        /// <summary>
        /// Determines whether the specified font name and style is installed.
        /// </summary>
        /// <param name="fontName">Name of the font.</param>
        /// <param name="style">The font style.</param>
        /// <returns><c>true</c> if the specified font name and style is installed; otherwise, <c>false</c>.</returns>
        private static bool IsFontInstalled(string fontName, System.Drawing.FontStyle style)
        {
            bool ret = false;
            // Any size works. Only the resolved name and style matter.
            float emSize = 12f;

            // An unknown family is replaced by a substitute, so the Name comparison detects
            // absence. A style the family lacks throws ArgumentException, which both callers
            // catch.
            using (Font font = new Font(fontName, emSize, style))
            {
                ret = string.Compare(font.Name, fontName, true) == 0 && font.Style == style; // .Name returns font face
            }
            return ret;
        }

        /// <summary>
        /// Finds the font by 2 routes - registry information on fonts is not reliable
        /// </summary>
        /// <param name="fontName"></param>
        /// <returns>count of sures routes</returns>
        private static int FindFont(string fontName, BarlowFontInfo[] fontInfos)
        {
            int foundCount = 0; // found route
            int foundKeyCount = 0;

            // Check for both entries as they should both pass if font is installed correctly
            foreach (BarlowFontInfo fontInfo in fontInfos)
            {
                // An exception only skips the current style, which then counts as not found.
                try
                {
                    if (FindFontInstalledFromRegistry(fontName, fontInfo.StyleString)) // search registry
                    {
                        ++foundKeyCount;
                    }

                    // anyway the installer is provided with the first if font is in resources so it is possible
                    // that the is no need to install at all (is already installed) but this doesn't hurt since
                    // if it is not installed we need this anyway
                    if (IsFontInstalled(fontName, fontInfo.Style)) // try GDI
                    {
                        ++foundCount;
                    }
                }
                catch (Exception)
                {
                    // ignore
                }
            }
            return Math.Min(foundKeyCount, foundCount);
        }

        /// <summary>
        /// Install font and return in a list any and all failed installs
        /// </summary>
        /// <returns>List of InstallFontMessage for failed and errors when installing </returns>
        public static List<InstallFontMessage> InstallFont()
        {
            List<InstallFontMessage> installErrorfontInfos = new List<InstallFontMessage>();
            // Equality means every style passed both checks. Any shortfall goes through the
            // per-style install below.
            if (InstallBarlowFont.FindFont(BarlowFont.FontName, BarlowFont.BarlowFontInfos) == BarlowFont.BarlowFontInfos.Length)
            {
                return installErrorfontInfos; // fonts already installed
            }
            foreach (var fontInfo in BarlowFont.BarlowFontInfos)
            {
                bool ret = false;
                string style = fontInfo.StyleString;

                string ttf = fontInfo.ttf;
                string message = null; // any possible message issue e.g file already exist.

                try
                {
                    // quick check just incase this program is running in parallel with itself.
                    ret = InstallBarlowFont.IsFontInstalled(BarlowFont.FontName, fontInfo.Style) && FindFontInstalledFromRegistry(BarlowFont.FontName, style);
                    if (!ret)
                    {
                        ret = AddFont(
                                        fontName: BarlowFont.FontName,
                                        fontStyle: style,
                                        localFontPath: BarlowFont.FontFilePath,
                                        fontFileName: ttf,
                                        out message);
                    }
                    if (!ret)
                    {
                        installErrorfontInfos.Add(new InstallFontMessage()
                        {
                            FontName = BarlowFont.FontName,
                            FontStyle = style,
                            FontFile = ttf,
                            ErrorMessage = message
                        });
                    }
                }
                catch (Exception e)
                {
                    // Covers exceptions from IsFontInstalled, such as an unsupported style. The
                    // loop continues with the next style.
                    installErrorfontInfos.Add(new InstallFontMessage()
                    {
                        FontName = BarlowFont.FontName,
                        FontStyle = style,
                        FontFile = ttf,
                        ErrorMessage = e.Message
                    });
                }

            }
            return installErrorfontInfos;
        }
    }
}
