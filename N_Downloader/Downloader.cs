/*
 * Downloads library files (pictures and their thumbnails) from the session's HTTP file service into
 * the temp folder, each under its own file name, where the forms that show them read them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ClientComServices;
using N_EngineGlobals;

namespace N_Downloader
{
    public class Downloader
    {
        private readonly ClientComService _comService;
        private string _errorMsg = "";

        public Downloader(ClientComService comService)
        {
            _comService = comService;
        }

        /// <summary>
        /// Files already in the temp folder are not fetched again. progress (may be null) receives
        /// the percentage of files done. The first failure stops the download and returns false.
        /// </summary>
        public bool Download(HashSet<string> files, Action<int> progress)
        {
            _errorMsg = "";
            int done = 0;
            foreach (string file in files)
            {
                string local = EngineSettings.TempDirectory + Path.GetFileName(file.Replace('\\', '/'));
                if (!File.Exists(local) && !_comService._httpFileService.Downloadfile(file, local))
                {
                    _errorMsg = "Cannot download " + file + ". " + _comService._httpFileService.GetErrorMsg();
                    return false;
                }
                done++;
                if (progress != null)
                {
                    progress(done * 100 / files.Count);
                }
            }
            return true;
        }

        public string GetErrorMsg()
        {
            return _errorMsg;
        }
    }
}
