/*
 * Lists four image colour formats: RGB, CMYK, grayscale and indexed.
 */
namespace DalvaTec.Service
{
    public enum ImageColorFormat { Rgb, Cmyk, Grayscale, Indexed }
}
