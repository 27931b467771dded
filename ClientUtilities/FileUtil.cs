using System;
using System.IO;

namespace ClientUtilities
{
    /// <summary>
    /// Folder helpers that never throw: a failure is logged and reported by a false result.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Empties the folder: its files and subfolders are deleted, the folder itself stays. A
        /// file in use is skipped and the others are still deleted.
        /// </summary>
        public static bool DeleteAllFiles(String directory)
        {
            bool allDeleted = true;
            try
            {
                if (!Directory.Exists(directory))
                    return true;
                foreach (String file in Directory.GetFiles(directory))
                {
                    try { File.Delete(file); }
                    catch (Exception e)
                    {
                        allDeleted = false;
                        Log.WriteLine(Log.MsgType.WARNING, "Could not delete " + file + ". Error=" + e.Message);
                    }
                }
                foreach (String dir in Directory.GetDirectories(directory))
                {
                    if (!DeleteDirectory(dir))
                        allDeleted = false;
                }
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at DeleteAllFiles (" + directory + "). Error=" + e.Message);
                return false;
            }
            return allDeleted;
        }

        /// <summary>
        /// Deletes the folder with everything in it. A folder that does not exist counts as deleted.
        /// </summary>
        public static bool DeleteDirectory(String directory)
        {
            try
            {
                if (Directory.Exists(directory))
                    Directory.Delete(directory, true);
                return true;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at DeleteDirectory (" + directory + "). Error=" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies the folder with its subfolders into destination (created when missing),
        /// overwriting files of the same name.
        /// </summary>
        public static bool CopyDirectory(String source, String destination)
        {
            try
            {
                Directory.CreateDirectory(destination);
                foreach (String file in Directory.GetFiles(source))
                    File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
                foreach (String dir in Directory.GetDirectories(source))
                {
                    if (!CopyDirectory(dir, Path.Combine(destination, Path.GetFileName(dir))))
                        return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at CopyDirectory (" + source + " to " + destination + "). Error=" + e.Message);
                return false;
            }
        }
    }
}
