// Real replacement for the outside library ZetaCompressionLibrary: a folder's files as one zip
// archive in memory, and back, on System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace ZetaCompressionLibrary
{
    public static class CompressionHelper
    {
        /// <summary>
        /// The folder's top-level files; the second argument of the outside library is not used.
        /// </summary>
        public static byte[] CompressFolder(string folderPath, int unused)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (string file in Directory.GetFiles(folderPath))
                    {
                        using (Stream entry = zip.CreateEntry(Path.GetFileName(file)).Open())
                        using (FileStream fs = File.OpenRead(file))
                            fs.CopyTo(entry);
                    }
                }
                return ms.ToArray();
            }
        }

        public static void DecompressFolder(byte[] bytes, string folderPath)
        {
            Directory.CreateDirectory(folderPath);
            using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using (Stream source = entry.Open())
                    using (FileStream fs = File.Create(Path.Combine(folderPath, entry.Name)))
                        source.CopyTo(fs);
                }
            }
        }
    }
}
