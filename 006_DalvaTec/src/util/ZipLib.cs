using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace Syvebex
{
    public static class ZipLib
    {
        /// <summary>
        /// Zips every file under dir, keeping sub-folders, into zipFile at the given level (0-9),
        /// each entry encrypted with password.
        /// </summary>
        public static void Zip(string dir, string zipFile, int level, string password)
        {
            FastZip fastZip = new FastZip();
            fastZip.CompressionLevel = (Deflater.CompressionLevel)level;
            fastZip.Password = password;
            fastZip.CreateZip(zipFile, dir, true, null);
        }
    }
}
