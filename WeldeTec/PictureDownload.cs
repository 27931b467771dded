using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using ClientComServices;
using ClientUtilities;
using N_Design;

namespace WeldeTec
{
    /// <summary>
    /// Keeps a queue of wanted pictures and drains it on one background thread in batches of at
    /// most four. Cache names are compared lowercase and without a directory.
    /// </summary>
    public class PictureDownloader
    {
        private const bool GET_ALL_THUMBS=false;        
        private ClientComService _comService;
        private List<PicIndex> _downloadNow;
        private bool _continueDownload;
        private PictureDownloaded _picDownloadDone;
        private PictureLoading _picDownloadLoading;
        /// <summary>
        /// Static, so every constructor call replaces the set that all instances see.
        /// </summary>
        public static HashSet<string> _onDisk;        
        private HashSet<string> _allDownload;
        private Thread _downloadThread;
        private readonly object _queueLock = new object();
        private string _cacheDirectory;
        private List<string> _currentDownloads; // these filenames currently being processed by the download thread

        public delegate void PictureDownloaded(int x, string filename, int globalIndex, bool finishedInsertingPictures,
            bool isLogo, string source, PriceTypeEnum priceType);

        public delegate void PictureLoading(int x);

        public PictureDownloader(string cacheDir, ClientComService comService, PictureDownloaded picDone, PictureLoading picLoad)
        {
            _cacheDirectory = cacheDir;
            _comService = comService;
            _picDownloadDone = picDone;
            _picDownloadLoading = picLoad;
            _allDownload = new HashSet<string>();
            _downloadNow = new List<PicIndex>();
            _onDisk = new HashSet<string>();
            _currentDownloads = new List<string>();

            // Files cached by earlier runs are recorded here, so they are never fetched again.
            string[] fNames = Directory.GetFiles(cacheDir);
            foreach (string f in fNames)
            {
                _onDisk.Add(Path.GetFileName(f.ToLower()));
            }
        }

        // when this is called it immediately downloads all pictures that might be used
        public void setAll(List<string> allFilenames)
        {
            // The download loop takes no batch while this flag is false, so it pauses while the
            // set is rebuilt.
            _continueDownload = false;

            _allDownload=new HashSet<string>();
            foreach (string f in allFilenames)
            {                                
                if (!_onDisk.Contains(f.ToLower()))
                {
                    _allDownload.Add(f.ToLower());
                }                
            }            
            _continueDownload = true;
        }

        public void downloadNow(List<PicIndex> picList)
        {
            // Starts the worker thread when startDownload has not created it yet (a library that
            // opened empty).
            if (_downloadThread == null)
            {
                startDownload();
            }

            _continueDownload = false;            

            // this is why the file number counting doesn't work, the download thread is still processing a download
            if (_comService != null && _comService._httpFileService != null)
            {
                _comService._httpFileService.AbortDownload();
            }
            
            // Replaces the queue rather than adding to it, so pictures from an earlier request
            // that are not in picList are dropped.
            _currentDownloads = new List<string>();                         

            lock (_queueLock)
            {
                _downloadNow = new List<PicIndex>();
            }
            string picFilename;          
            
            // Cached pictures are reported first. The second loop queues the rest and sends each
            // one a loading notice.
            foreach (PicIndex picIndex in picList)
            {
                picFilename = Path.GetFileName(picIndex._picFilename.ToLower());
                if (_onDisk.Contains(picFilename.ToLower()))
                {
                    _picDownloadDone(picIndex._displayIndex, Path.GetFileName(picIndex._picFilename), picIndex._globalIndex, finishedInserts(picIndex._globalIndex),
                        picIndex._isLogo, picIndex._source, picIndex._priceType);
                }
            }
            // 040410, it's possible that it's plugin might request a picture twice because it only counts the
            // downloaded files without regards to which file ( allow extra downloads
            foreach (PicIndex picIndex in picList)
            {
                picFilename = Path.GetFileName(picIndex._picFilename.ToLower());
                if (!_onDisk.Contains(picFilename.ToLower()))
                {
                    bool alreadyAdded = false;
                    foreach (string filename in _currentDownloads)
                    {
                        if (picIndex._picFilename.ToLower() == filename)
                        {
                            alreadyAdded = true;
                            break;
                        }
                    }
                    if (!alreadyAdded)
                    {                        
                        lock (_queueLock)
                        {
                            _downloadNow.Add(picIndex);
                        }
                        _picDownloadLoading(picIndex._displayIndex);
                    }
                }
            }
            _continueDownload = true;
        }

        /// <summary>
        /// Keeps the existing queue and does not cancel the current transfer. Inserting one at a
        /// time at index 0 reverses picList: [a,b,c] puts the queue in the order c,b,a and then the
        /// older entries.
        /// </summary>
        public void downloadNowInsertToPP(List<PicIndex> picList)
        {
            _continueDownload = false;
            
            foreach (PicIndex picIndex in picList)
            {
                if (!_onDisk.Contains(Path.GetFileName(picIndex._picFilename.ToLower())))
                {
                    lock (_queueLock)
                    {
                        _downloadNow.Insert(0, picIndex);
                    }
                }
                else
                {
                    _picDownloadDone(picIndex._displayIndex, Path.GetFileName(picIndex._picFilename), picIndex._globalIndex, finishedInserts(picIndex._globalIndex),
                        picIndex._isLogo, picIndex._source, picIndex._priceType);
                }

            }

            _continueDownload = true;
        }

        // main loop
        public void startDownload()
        {            
            // Only one worker thread runs. A call while it is alive is a no-op.
            if (_downloadThread != null && _downloadThread.IsAlive)
            {
                return;
            }

            if (_allDownload == null || _downloadNow == null)
            {
                return;
            }

            _downloadThread = new Thread (new ThreadStart(download));
            _downloadThread.Name = "Download Library Pictures";
            _downloadThread.Start();
        }

        private void download()
        {
            Log.WriteLine("Start library download thread");            
            try
            {
                while (true)
                {
                    if (_continueDownload)
                    {
                        if (_downloadNow.Count > 0)
                        {
                            // Ten queued pictures are fetched as batches of 4, 4 and 2.
                            int numToGet;
                            List<PicIndex> toDown = new List<PicIndex>();
                            List<string> filesNeeded = new List<string>();
                            List<PicIndex> picsNeeded = new List<PicIndex>();
                            lock (_queueLock)
                            {
                                numToGet = Math.Min(_downloadNow.Count, 4);
                                for (int x = 0; x < numToGet; x++)
                                {
                                    toDown.Add(_downloadNow[x]);  // _downloadNow gets more items added while downloading in separate threads
                                    filesNeeded.Add(_downloadNow[x]._picFilename.ToLower());
                                    picsNeeded.Add(_downloadNow[x]); // 032709, _downloadNow changes...because of this variable shifting items
                                    _currentDownloads.Add(_downloadNow[x]._picFilename.ToLower());
                                }
                            }
                            
                            performDownload(toDown);                            

                            // Entries are removed by reference after the batch, because the queue
                            // may have shifted meanwhile. An entry already removed by
                            // finishedInserts makes Remove return false, which is harmless.
                            for (int x = 0; x < numToGet; x++)
                            {
                                _allDownload.Remove(filesNeeded[x]);                                
                                lock (_queueLock)
                                {
                                    _downloadNow.Remove(picsNeeded[x]);
                                }
                            }
                            // Cleared after every batch, so it only ever lists the batch in
                            // flight.
                            _currentDownloads = new List<string>();
                        }
                        else
                        {
                            Thread.Sleep(100);
                            continue;
                        }
                    }
                    Thread.Sleep(20); // must be larger for OpenOffice
                }
            }
            catch (Exception e)
            {
                // StopDownloading aborts the thread, which is not an error. Any other exception
                // also ends the loop, and startDownload can then start a new thread.
                if (!(e is ThreadAbortException))
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Problem in PictureDownloader Thread. Error=" + e);
                }
                Log.WriteLine("End library download thread");
            }
        }

        // 032409, optimized, checks downloadnow items to make sure not on downloadplacement
        private bool performDownload(List<PicIndex> picIndices)
        {
            List<string> filenames = new List<string>();
            foreach (PicIndex picIndex in picIndices)
            {
                filenames.Add(picIndex._picFilename.ToLower());
            }

            bool existsNow;
            // On success, every file is treated as present in the cache. A picture is reported
            // only while its global index is still queued.
            if (performDownload(filenames))
            {
                bool placed = false;
                foreach (PicIndex picIndex in picIndices)
                {
                    _onDisk.Add(Path.GetFileName(picIndex._picFilename.ToLower()));
                    existsNow = false;
                    // A global index missing from the queue means it was already reported through
                    // finishedInserts, or the queue was replaced or cleared.
                    lock (_queueLock)
                    {
                        foreach (PicIndex temp in _downloadNow)
                        {
                            if (temp._globalIndex == picIndex._globalIndex)
                            {
                                existsNow = true;
                                break;
                            }
                        }
                    }
                    if (!existsNow)
                    {
                        placed = true;
                        continue; // no need to try to place it
                    }
                    _picDownloadDone(picIndex._displayIndex, Path.GetFileName(picIndex._picFilename), picIndex._globalIndex, finishedInserts(picIndex._globalIndex),
                            picIndex._isLogo, picIndex._source, picIndex._priceType);
                    placed = true;
                }
                return placed;
            }
            else
            {                
                // Every picture of a failed or cancelled batch is still reported as done. Only
                // files actually found in the cache are marked as on disk.
                foreach (PicIndex picIndex in picIndices)
                {
                    string outFile = Path.Combine(_cacheDirectory, Path.GetFileName(picIndex._picFilename));
                    if ( File.Exists(outFile) )
                    {
                        _onDisk.Add(Path.GetFileName(picIndex._picFilename.ToLower()));
                    }
                    _picDownloadDone(picIndex._displayIndex, Path.GetFileName(picIndex._picFilename), picIndex._globalIndex, finishedInserts(picIndex._globalIndex),
                            picIndex._isLogo, picIndex._source, picIndex._priceType);
                }
                return false;
            }
        }

        private bool performDownload(List<string> filenames)
        {
            // An empty list counts as success without contacting the server.
            if (filenames.Count == 0)
            {
                Log.WriteLine(Log.MsgType.INFO, "No files to download at performDownload");
                return true;
            }

            // The server packs the whole batch into one zip. A null name means failure, and the
            // reason comes from GetErrMessage.
            String zipFilename = _comService.CreateZipFile(filenames.ToArray());
            if (zipFilename == null)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Error creating zip file at library. Error=" + _comService.GetErrMessage());
                return false;
            }

            String zipLocalname = _cacheDirectory +  @"\" + Path.GetFileName(zipFilename);
            if (!_comService._httpFileService.Downloadfile(zipFilename, zipLocalname))
            {
                string err = _comService._httpFileService.GetErrorMsg();
                // An abort from downloadNow shows up as an error text containing "cancelled". It
                // is expected and not logged.
                if (!err.Contains("cancelled"))
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Error downloading zip file at library. Error=" + err);
                }
                return false;
            }

            Zip zip = new Zip();
            if (zip.ZipExtract(zipLocalname, _cacheDirectory))
            {                
                return true;
            }
            else
            {
                Log.WriteLine(Log.MsgType.ERROR, "Error extracting zip file at library");
                return false;
            }            
        }

        // returns true if there are no pictures remaining for the slide
        // current is the global index in the button (which is different from the one on P3Global.DOWNLOADIMAGES)
        private bool finishedInserts(int current)
        {
            // This has a side effect: the entry for current is removed from the queue. Example:
            // with queue [global 5 display -1, global 7 display -1] and current 5, entry 5 is
            // removed and the call returns false because 7 remains.
            bool fin = true;
            PicIndex toDelete = null;
            lock (_queueLock)
            {
                foreach (PicIndex p in _downloadNow)
                {
                    if (p._globalIndex == current)
                    {
                        // The entry is removed after the loop, because removing it inside foreach
                        // would throw InvalidOperationException.
                        toDelete = p;  // why toDelete? because it's a reference...
                    }
                    else if (p._displayIndex == -1)
                    {
                        fin = false;
                    }
                }
                if (toDelete != null)
                {
                    _downloadNow.Remove(toDelete);
                }
            }
            return fin;
        }

        private bool fileExists(string filename)
        {
            // Lowercased and trimmed to match the form used for cache lookups.
            string picFilename = filename.ToLower().Trim();
            return File.Exists(Path.Combine(_cacheDirectory, picFilename));
        }

        public void StopDownloading()
        {
            _continueDownload = false;
            // _onDisk is kept, so files already cached are not requested again after a restart.
            _allDownload.Clear();
            lock (_queueLock)
            {
                _downloadNow.Clear();
            }
            
            if (_downloadThread != null && _downloadThread.IsAlive)
            {
                _downloadThread.Abort();
            }
        }

        private void clearPointers()
        {
            _downloadNow.Clear();
            // After this, every file is treated as missing until _onDisk is filled again.
            _onDisk.Clear();
            _allDownload.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// _globalIndex identifies a queue entry. A _displayIndex of -1 marks the entries that
    /// finishedInserts counts as still pending.
    /// </summary>
    public class PicIndex
    {
        public string _picFilename;
        public int _displayIndex;
        public int _globalIndex;
        public bool _isLogo;
        public string _source;
        public PriceTypeEnum _priceType;

        public PicIndex(string picFilename, int displayIndex, int globalIndex, bool isLogo, string source, PriceTypeEnum priceType)
        {
            _picFilename = picFilename;
            _displayIndex = displayIndex;
            _globalIndex = globalIndex;
            _isLogo = isLogo;
            _source = source;
            _priceType = priceType;
        }
    }
}
