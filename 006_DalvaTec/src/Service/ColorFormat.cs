/*
 * Classifies an image as CMYK, grayscale, indexed or RGB. It first checks the color-space bits of
 * Image.Flags, then falls back to comparing the numeric PixelFormat value.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalvaTec.Service
{
    public static class ColorFormat
    {
        public static ImageColorFormat GetColorFormat(Image bitmap)
        {
            ImageFlags op = (ImageFlags)bitmap.Flags;

            // Flags are checked before the pixel layout, so a CMYK or YCCK color-space flag wins;
            // YCCK is reported as CMYK.
            if (HasFlag(ref op, ImageFlags.ColorSpaceCmyk) || HasFlag(ref op, ImageFlags.ColorSpaceYcck))
                return ImageColorFormat.Cmyk;
            else if (HasFlag(ref op, ImageFlags.ColorSpaceGray))
                return ImageColorFormat.Grayscale;

            int format = (int)bitmap.PixelFormat;
            if (format == 8207)
                return ImageColorFormat.Cmyk;
            else if ((format & 65536) != 0)
                return ImageColorFormat.Indexed;
            else if (format == 4100)
                return ImageColorFormat.Grayscale;
            else
                return ImageColorFormat.Rgb;
        }

        public static bool HasFlag(ref ImageFlags op, ImageFlags checkflag)
        {
            // True only when every bit of checkflag is set in op.
            return ((op & checkflag) == checkflag);
        }
    }
}
