using ICSharpCode.SharpZipLib.Tar;
using System.IO;

namespace LibreriaConexion.Utils
{
    /// <summary>
    /// Packs invoice XML files into a single tar archive that is sent to the package reception
    /// service.
    /// </summary>
    public class FileUtils
    {
        public static bool BuildTar(string destFile, string[] files)
        {
            // Any earlier archive at this path is removed first, so only the given files end up in
            // it.
            if (File.Exists(destFile))
                File.Delete(destFile);

            using TarArchive archive = TarArchive.CreateOutputTarArchive(File.OpenWrite(destFile));


            foreach (string file in files)
            {
                TarEntry entry = TarEntry.CreateEntryFromFile(file);
                // The false argument writes each entry's contents from the file named in the
                // entry.
                archive.WriteEntry(entry, false);

            }

            // Closing the archive writes the end-of-archive blocks and releases the output file; if a
            // file cannot be read, leaving the using releases it all the same.
            archive.Close();

            return true;
        }
    }
}
