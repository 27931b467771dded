using System;
using System.IO;
using System.IO.Compression;

namespace ClientUtilities
{
    public class Zip
    {
        /// <summary>
        /// Extracts every entry of zipFilename under directory, overwriting files already there.
        /// ExtractToFile gives each file its entry's time as last write time (DomainFiles compares
        /// those times with the server's). Returns false and logs when anything fails.
        /// </summary>
        public bool ZipExtract(String zipFilename, String directory)
        {
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipFilename))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        String target = Path.Combine(directory, entry.FullName);
                        if (entry.Name == "")
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at ZipExtract (" + zipFilename + "). Error=" + e.Message);
                return false;
            }
        }
    }
}
