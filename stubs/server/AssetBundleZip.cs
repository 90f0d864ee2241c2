// Stand-in for the asset host's bundle: a zip of Assets/Resources made on request.
using System.IO;
using System.IO.Compression;

namespace BimServer
{
    public static class AssetBundleZip
    {
        /// <summary>
        /// Entries are the paths relative to Assets/Resources with '/' separators and their
        /// extensions (e.g. "Prefabs/UICanvas.prefab"). Null when the folder is missing.
        /// </summary>
        public static byte[] Make(string resourcesDir)
        {
            if (!Directory.Exists(resourcesDir))
            {
                return null;
            }
            using (MemoryStream memory = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                {
                    foreach (string file in Directory.GetFiles(resourcesDir, "*", SearchOption.AllDirectories))
                    {
                        string name = Path.GetRelativePath(resourcesDir, file).Replace(Path.DirectorySeparatorChar, '/');
                        zip.CreateEntryFromFile(file, name, CompressionLevel.Fastest);
                    }
                }
                return memory.ToArray();
            }
        }
    }
}
