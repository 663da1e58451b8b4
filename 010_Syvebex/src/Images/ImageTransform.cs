using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Syvebex.Images
{
    /// <summary>
    /// Resampling and JPEG writing shared by the viewer and its dialogs.
    /// </summary>
    public class ImageTransform
    {
        /// <summary>
        /// Draws the bitmap onto a new white 24-bit RGB bitmap of the given pixel size and stamps
        /// the given dpi on it. The source is left as it is.
        /// </summary>
        public static Bitmap ImageResizeBitmap(Bitmap source, Size size, SizeF dpi)
        {
            Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            bmp.SetResolution(dpi.Width, dpi.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(source, new Rectangle(0, 0, size.Width, size.Height));
            }
            return bmp;
        }

        /// <summary>
        /// Saves as JPEG with the image's dpi in the JFIF header. libgdiplus writes the header with
        /// no unit and a 1:1 density, so the file would reload without its dpi; the header is
        /// written here in place of the encoder's one (or put right after SOI if it has none).
        /// </summary>
        public static void SaveJpeg(Image image, string fileName)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Jpeg);
                byte[] jpg = ms.ToArray();
                int x = (int)Math.Round(image.HorizontalResolution), y = (int)Math.Round(image.VerticalResolution);
                byte unit = (byte)(x > 0 && y > 0 ? 1 : 0);
                if (unit == 0) x = y = 1;
                byte[] app0 = { 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, unit, (byte)(x >> 8), (byte)x, (byte)(y >> 8), (byte)y, 0, 0 };
                int skip = jpg[3] == 0xE0 && Encoding.ASCII.GetString(jpg, 6, 4) == "JFIF" ? 4 + (jpg[4] << 8 | jpg[5]) : 2;
                using (FileStream fs = File.Create(fileName))
                {
                    fs.Write(jpg, 0, 2);
                    fs.Write(app0, 0, app0.Length);
                    fs.Write(jpg, skip, jpg.Length - skip);
                }
            }
        }
    }
}
