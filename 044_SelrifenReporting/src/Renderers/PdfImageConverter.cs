using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Makes a PDF image of a GDI+ picture, its transparent parts filled with the background
    /// colour. (The served iTextSharp.LGPLv2.Core takes encoded image bytes, not GDI+ pictures.)
    /// </summary>
    internal static class PdfImageConverter
    {
        public static iTextSharp.text.Image GetInstance(System.Drawing.Image picture, BaseColor background)
        {
            using (var flat = new Bitmap(picture.Width, picture.Height, PixelFormat.Format24bppRgb))
            using (var png = new MemoryStream())
            {
                using (var g = Graphics.FromImage(flat))
                {
                    g.Clear(background == null ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(background.R, background.G, background.B));
                    g.DrawImage(picture, 0, 0, picture.Width, picture.Height);
                }
                flat.Save(png, ImageFormat.Png);
                return iTextSharp.text.Image.GetInstance(png.ToArray());
            }
        }
    }
}
