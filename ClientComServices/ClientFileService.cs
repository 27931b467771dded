/*
 * Connects through .NET Remoting to a remote file service with Windows credentials, then moves
 * files between this machine and that service on one thread per file, while a counting semaphore
 * lets at most eight transfers run at once. Open must succeed first, because every later call uses
 * the proxy and token it stores. All worker threads share the abort flag, the error text and the
 * last opened file size. Each worker writes its outcome into its own FThread record, which the
 * synchronous callers join and inspect. Downloads pull blocks until a short block or an end reply
 * arrives, and uploads push fixed-size blocks and flag the final one. Events report each finished
 * file and each block moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanbeTor;
using System.Threading;
using System.IO;
using ClientComServices.Properties;
using ClientUtilities;
using Buffer = LanbeTor.Buffer;


namespace ClientComServices
{
    /// <summary>
    /// One instance holds one token, one proxy and one set of batch fields. Each DownloadFiles or
    /// UploadFiles call resets the abort flag and error text that running worker threads also read.
    /// </summary>
    public class ClientFileService
    {

        /// <summary>
        /// Chooses how DownloadFiles reacts when a file fails or times out. Abort sets the shared
        /// flag, so threads still waiting for a slot quit and reading threads stop at their next
        /// block. Continue lets the other files run to the end.
        /// </summary>
        public enum ActionOnDownloadError
        {
            abortDownloadOnError = 0,
            continueDownloadOnError = 1
        };

        /// <summary>
        /// The filename is the local path of the file, and err is null on success or the error text
        /// on failure.
        /// </summary>
        public delegate
            void ThreadDoneDelegate(string filename, string err);

        /// <summary>
        /// Raised on the worker thread, never on the caller's thread, so handlers run concurrently
        /// with each other.
        /// </summary>
        public event ThreadDoneDelegate _downloadDoneEvent;    // notify aplication after download one file from server
        public event ThreadDoneDelegate _uploadDoneEvent;    // notify aplication after upload one file from server
        /// <summary>
        /// Fires after each block fetched after the first, including the final short or empty
        /// fetch. For example, a 250000-byte file fetches 102400, 102400 and 45200 bytes and fires
        /// twice.
        /// </summary>
        public event Action _downloadBlockEvent;    // notify aplication after writing one block  file from server
        /// <summary>
        /// Fires after every WriteBlock attempt, including the last block and a failed one.
        /// </summary>
        public event Action _uploadBlockEvent;    // notify aplication after read one block  file from server

        /// <summary>
        /// Each thread's Join gets the whole timeout of 120000 + 10000 * n ms, and there is no
        /// shared deadline. For example, five files give 170000 ms per Join.
        /// </summary>
        private const int JOIN_TIMEOUT_FIX = 120000;    // 2 min of time fix
        private const int JOIN_TIMEOUT_PER_THREAD = 10000;    // 10 sec of time per threads
        /// <summary>
        /// Passed as the read flag to OpenFileAtServer and OpenFileLocaly. Downloads open the
        /// server side for reading and the local side for writing, and uploads do the reverse.
        /// </summary>
        private const Boolean READ = true;
        private const Boolean WRITE = false;
        /// <summary>
        /// Initial and maximum count of _waitForThread. Every file still gets its own started
        /// thread, but beyond eight they block in WaitOne.
        /// </summary>
        private const int MaxSimultaneousThreads = 8;
        /// <summary>
        /// AbortDownloadAndWait stops waiting after this many milliseconds even if the batch has
        /// not ended.
        /// </summary>
        private const int ABORT_DOWNLOAD_TIMEOUT = 30000;   // 30 sec
        /// <summary>
        /// Size of each upload block and the length that DownloadFile treats as a full block, so
        /// any shorter read ends a download. It is also the divisor in GetDownloadFileSize.
        /// </summary>
        private const int BLOCK_SIZE = 102400;

        //-------------------------------------------------------
        private class FThread
        {
            /// <summary>
            /// The caller joins this thread and, on a timeout, may abort it.
            /// </summary>
            public Thread _ID;
            /// <summary>
            /// For a download this is the server-side name; for an upload it is the local source
            /// path.
            /// </summary>
            public string _filename;
            /// <summary>
            /// For a download this is the local target directory, joined with a backslash. For an
            /// upload it is the server directory, placed directly before the file name with no
            /// separator added.
            /// </summary>
            public string _localDir;
            /// <summary>
            /// Written by the worker and read by the caller after Join. It starts false, so a
            /// thread that never reaches its end counts as failed.
            /// </summary>
            public Boolean _result;
            public string _errMessage;
        };
        //-------------------------------------------------------
        private FThread[] _fThreads;
        /// <summary>
        /// Holds only the most recent error text. Thread failures, Open, the session calls, the
        /// copy helpers and CreateZipFile all overwrite it.
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// Set by Open and sent with every service call except ClientUpgradeSucess.
        /// </summary>
        private int _token;
        private IFileService _fileService;
        private Semaphore _waitForThread;
        /// <summary>
        /// Workers read it before they start and between blocks. AbortDownload and failures under
        /// abort mode set it, and each batch start clears it.
        /// </summary>
        private Boolean _abortAllThreads;
        /// <summary>
        /// Every server open writes it, so with parallel transfers it holds the size of whichever
        /// file was opened last.
        /// </summary>
        private long _downloadFileSize;
        /// <summary>
        /// Stays null until AbortDownloadAndWait creates it. DownloadFiles signals it when its join
        /// loop ends.
        /// </summary>
        private EventWaitHandle _abortDownloadWaitEvent;


        //-------------------------------------------------------
        public ClientFileService()
        {
            _errorMessage = "";
            _fileService = null;
            _abortAllThreads = false;
            _downloadFileSize = 0;
            _abortDownloadWaitEvent = null;
            _fThreads = null;
            // The semaphore starts full, so the first eight WaitOne calls pass at once.
            _waitForThread = new Semaphore(MaxSimultaneousThreads, MaxSimultaneousThreads);
        }
        //-------------------------------------------------------
        public Boolean Open
            (int token, string uri, string windowsUsername, string windowsPassword, string proxyServer, string proxyPort)
        {
            // The token is stored before the remote call, so Create and every later request carry
            // it.
            _token = token;
            _errorMessage = "";
            try
            {
                // debug
                Log.WriteLine(Log.MsgType.Infor, "Open File Service Connetion to: " + uri);
                // end debug
                // Passing Credential to Service
                MarshalByRefObject mbrObject =
                    (MarshalByRefObject)Activator.GetObject(typeof(IFileService), uri);
                // The channel sink properties of this proxy carry the credentials and proxy
                // settings used for every call made through it. They are set before the first
                // remote call.
                System.Collections.IDictionary property =
                    System.Runtime.Remoting.Channels.ChannelServices.GetChannelSinkProperties(mbrObject);
                try { property["username"] = windowsUsername;
                property["password"] = windowsPassword;
                // The proxy is set only when both name and port are non-null; a name or port on
                // its own is ignored.
                if (proxyServer != null && proxyPort != null)
                {
                    property["proxyName"] = proxyServer;
                    property["proxyPort"] = proxyPort;
                } } catch (NotSupportedException) { } // the channel's properties can be read-only

                // If the cast gives null, Create throws a null reference exception, and the catch
                // below reports it.
                _fileService = mbrObject as IFileService;
                // Create registers the token with the server. A false result leaves _fileService
                // assigned but reports failure.
                if (_fileService.Create(_token))
                {
                    return true;
                }
                else
                {
                    _errorMessage = Resources.FailOpenConnectionFileService;
                    return false;
                }
            }
            catch (Exception ex)
            {
                _errorMessage = Resources.ExceptionOpenFileService + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
                return false;
            }
        }
        //-------------------------------------------------------
        public string GetErrorMsg()
        {
            // Reads whatever the last failing step wrote; a batch start resets it to empty.
            return _errorMessage;
        }
        //-------------------------------------------------------
        public void ClearBlockEvent()
        {
            // Removes only the download block handlers. The upload block handlers and both done
            // events stay attached.
            _downloadBlockEvent = null;
        }
        //--------------------------------------------------
        public List<string> getDownloadingFiles()
        {
            // Lists the names from the current synchronous batch, including files that have
            // already finished. DownloadFiles clears the table when it returns, but UploadFiles
            // leaves it, so after an upload the list still holds the uploaded names. Async
            // transfers never appear here.
            List<string> fileList = new List<string>();
            if (_fThreads == null)
            {
                return fileList;
            }

            foreach (FThread thread in _fThreads)
            {
                // A slot is null only while DownloadFiles or UploadFiles is still filling the
                // array on another thread.
                if (thread == null)
                {
                    Log.WriteLine("Thread is null for some reason");
                }
                else
                {
                    fileList.Add(thread._filename);
                }
            }
            return fileList;
        }
        //-------------------------------------------------------
        public Boolean DownloadFiles(HashSet<string> files, string targetDir, ActionOnDownloadError action)
        {
            // An empty set returns true before any shared state is reset, so an earlier error
            // message survives.
            int fileCount = files.Count<string>();
            if (fileCount == 0)
            {
                Log.WriteLine(Log.MsgType.Debug, "No Download - Files.Count=0");
                return true;    // no error
            }
            Log.WriteLine(Log.MsgType.Infor, "Start download files");
            _errorMessage = "";
            // Cleared before any thread starts, so an earlier abort does not make the new threads
            // quit at once.
            _abortAllThreads = false;
            _fThreads = new FThread[fileCount];
            int i = 0;
            foreach (string file in files)
            {
                _fThreads[i] = new FThread();
                _fThreads[i]._filename = file;
                _fThreads[i]._localDir = targetDir;
                _fThreads[i]._result = false;    // default
                _fThreads[i]._errMessage = "";   // no error
                // One thread is created per file regardless of the count. The semaphore, not the
                // number of threads, limits concurrent transfers.
                _fThreads[i]._ID = new Thread(new ParameterizedThreadStart(DownloadFile));
                _fThreads[i]._ID.Name = "Download Thread " + file;
                _fThreads[i]._ID.Priority = ThreadPriority.Highest;
                // The record is passed as the start argument, so the worker writes its result back
                // into this slot.
                _fThreads[i]._ID.Start(_fThreads[i]);
                i++;
            }
            int joinTimeout;
            // With several files the timeout grows with the count: three files give 120000 + 30000
            // = 150000 ms. A single file gets 1200000 ms instead.
            if (i > 1)
            {
                joinTimeout = JOIN_TIMEOUT_FIX + JOIN_TIMEOUT_PER_THREAD * i;
            }
            else
            {
                joinTimeout = 20 * 60 * 1000;   // 20 minutes
            }
            int ii;
            // Threads are joined in start order, each with the full timeout, so the total wait can
            // reach n times that value. For example, three files can take up to 450000 ms.
            for (ii = 0; ii < i; ii++)
            {
                if (_fThreads[ii]._ID.Join(joinTimeout) == true)
                {
                    // Each failure overwrites _errorMessage, so after the loop it holds the last
                    // failure in join order.
                    if (_fThreads[ii]._result == false)
                    {
                        // something wrong happen
                        _errorMessage = _fThreads[ii]._errMessage;
                        Log.WriteLine(Log.MsgType.Error, Resources.ErrorAtThread + " " + _errorMessage);
                        // Threads still in WaitOne, and those between blocks, see the flag and
                        // stop. Threads already joined are not affected.
                        if (action == ActionOnDownloadError.abortDownloadOnError)
                        {
                            // stop all
                            _abortAllThreads = true;
                        }
                    }
                }
                else
                {
                    // timeout
                    _errorMessage = Resources.TimeoutOnDownload;
                    Log.WriteLine(Log.MsgType.Error, _errorMessage);
                    // With continueDownloadOnError, a timed-out thread keeps running and the loop
                    // moves on to the next one.
                    if (action == ActionOnDownloadError.abortDownloadOnError)
                    {
                        _abortAllThreads = true;
                        // Thread.Abort raises ThreadAbortException in the worker. Its catch block
                        // closes both files, deletes the partial local file and releases the
                        // semaphore.
                        _fThreads[ii]._ID.Abort();
                    }
                }
            }
            Log.WriteLine("Download end");

            // Wakes a caller blocked in AbortDownloadAndWait. The event exists only if that method
            // has already created it.
            if (_abortDownloadWaitEvent != null)
            {
                _abortDownloadWaitEvent.Set();
            }
            // Clearing the table empties getDownloadingFiles and makes AbortDownloadAndWait return
            // at once.
            _fThreads = null;

            // The result is false only when the abort flag was set, either by this loop in abort
            // mode or by AbortDownload. With continueDownloadOnError a failed file still returns
            // true, and only _errorMessage shows the failure.
            if (_abortAllThreads)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        //-------------------------------------------------------
        public Boolean DownloadFilesAsync(HashSet<string> files, string targetDir)
        {
            int fileCount = files.Count<string>();
            if (fileCount == 0)
            {
                Log.WriteLine(Log.MsgType.Debug, "No Download - Files.Count=0");
                return true;    // no error
            }
            Log.WriteLine(Log.MsgType.Infor, "Start aysnc download files");
            _errorMessage = "";
            // Resetting the flag here also affects any synchronous batch running on this instance.
            _abortAllThreads = false;

            // These threads are not stored in _fThreads, so getDownloadingFiles and
            // AbortDownloadAndWait do not see them. The flag set by AbortDownload still stops
            // them, and their results arrive only through _downloadDoneEvent.
            foreach (string file in files)
            {
                FThread fthread = new FThread();
                fthread._filename = file;
                fthread._localDir = targetDir;
                fthread._result = false;    // default
                fthread._errMessage = "";   // no error
                fthread._ID = new Thread(new ParameterizedThreadStart(DownloadFile));
                fthread._ID.Name = "Download Thread " + file;
                fthread._ID.Priority = ThreadPriority.Highest;
                fthread._ID.Start(fthread);
            }
            // Returns true as soon as the threads have started, without knowing any outcome.
            return true;
        }
        //-------------------------------------------------------
        private void DownloadFile(Object obj)
        {
            // Returns silently, raising no event, if the argument is not an FThread.
            FThread thread = obj as FThread;
            if (thread == null)
            {
                return;
            }
            string filename = thread._filename;
            // The server name's last segment goes under the target directory, so server subfolders
            // are flattened. For example, "a\b\c.txt" into "D:\out" becomes "D:\out\c.txt".
            string localFilename = thread._localDir + "\\" + Path.GetFileName(filename);
            FileStream fileStream = null;
            Boolean slotTaken = false;
            try
            {
                // Each exit below releases the slot exactly once.
                _waitForThread.WaitOne();    // block max to MAX_THREADS
                slotTaken = true;
                // An abort that comes while the thread waits counts as success, so the caller does
                // not record a failure, and no done event is raised.
                if (_abortAllThreads)
                {
                    thread._result = true;  
                    _waitForThread.Release();
                    return;
                }

                string err;
                // Open in the Service

                if (!OpenFileAtServer(filename, READ, out err))
                {
                    thread._result = false; 
                    thread._errMessage = err;
                    if (_downloadDoneEvent != null)
                        _downloadDoneEvent(localFilename, err);
                    _waitForThread.Release(); //release the mutex;
                    return;
                }
                // Open in the Client
                fileStream = OpenFileLocaly(localFilename, WRITE, out err);
                if (fileStream == null)
                {
                    CloseFileAtServer(filename);
                    thread._result = false;
                    thread._errMessage = err;
                    if (_downloadDoneEvent != null)
                        _downloadDoneEvent(localFilename, err);
                    _waitForThread.Release(); //release the mutex;
                    return;
                }
                // Reading Block by Block

                byte[] buffer;
                // ReadBlock returns the byte count, 0 when the server reports the end of the file,
                // or -1 with err set on failure.
                int byteRead = ReadBlock(out buffer, filename, out err);
                while (byteRead > 0)
                {
                    fileStream.Write(buffer, 0, byteRead);
                    // A short block marks the end. A file whose size is an exact multiple of the
                    // block size ends only on a 0 reply: 204800 bytes gives two full blocks and
                    // then a zero read.
                    if (byteRead < BLOCK_SIZE)
                        break; // last block

                    // The flag is checked only between blocks, so a block already in flight
                    // completes first. Setting -1 sends the thread to the error path below.
                    if (_abortAllThreads)
                    {
                        byteRead = -1;
                        err = Resources.DownloadAborted;
                        break;
                    }
                    byteRead = ReadBlock(out buffer, filename, out err);
                    Action blockEvent = _downloadBlockEvent;
                    if (blockEvent != null)
                        blockEvent();

                }
                // The local stream is closed before the outcome is decided, so the partial file
                // can then be deleted.
                CloseFileLocaly(fileStream);
                // On this path the server file is closed explicitly; the success path below makes
                // no close call to the server.
                if (byteRead == -1)
                {   // Error occur
                    CloseFileAtServer(filename);
                    if (File.Exists(localFilename))
                        File.Delete(localFilename);
                    thread._result = false;
                    thread._errMessage = err;
                    if (_downloadDoneEvent != null)
                        _downloadDoneEvent(localFilename, err);
                    _waitForThread.Release(); //release the mutex;
                    return;
                }

                thread._errMessage = "";
                thread._result = true;
                if (_downloadDoneEvent != null)
                    _downloadDoneEvent(localFilename, null);
                Log.WriteLine(Log.MsgType.Infor, "Downloading done! File= " + thread._filename);
                _waitForThread.Release(); //release the mutex; 

            }
            catch (Exception ex)
            {
                // fileStream may still be null here. CloseFileLocaly catches the resulting
                // exception and logs it.
                CloseFileAtServer(filename);
                CloseFileLocaly(fileStream);
                // Delete errors are ignored, so the done event and the semaphore release still
                // happen.
                try
                {
                    if (File.Exists(localFilename))
                        File.Delete(localFilename);
                }
                catch
                {
                    ;
                }
                thread._result = false;
                thread._errMessage = Resources.ExceptionDownloadFile + " filename= " + filename + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, thread._errMessage);
                if (_downloadDoneEvent != null)
                    _downloadDoneEvent(localFilename, thread._errMessage);
                if (slotTaken)
                    _waitForThread.Release();    // release Semaphore;
            }
        }

        //-------------------------------------------------------
        private Boolean OpenFileAtServer(string filename, Boolean read, out string err)
        {
            err = "";
            // Reset before the call, so a failed open leaves 0 for GetDownloadFileSize.
            _downloadFileSize = 0;
            try
            {
                // The same call serves reads and writes, with the flag choosing the mode. Success
                // is OpenFileSuccess for both, and Data is unboxed as a long; any other type throws
                // and is reported by the catch below.
                ComResponse resp = _fileService.NewOpenFile(_token, filename, read);
                if (resp.Response == Responses.OpenFileSuccess)
                {
                    _downloadFileSize = (long)resp.Data;
                    return true;
                }
                // On failure, Data is cast to a string and added to the message.
                err = Resources.FailOpenFile + " filename= " + filename + " " + (string)resp.Data;
                Log.WriteLine(Log.MsgType.Error, err);
                return false;
            }
            catch (Exception ex)
            {
                err = Resources.ExeptionOpenFile + " filename= " + filename + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, err);
                return false;
            }
        }
        //-------------------------------------------------------
        private FileStream OpenFileLocaly(string filename, Boolean read, out string err)
        {
            err = "";
            try
            {
                FileStream fileStream;
                if (read)
                {
                    // FileShare.Read lets other readers open the source while it is being
                    // uploaded.
                    fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {   // create new file even file is open
                    // FileShare.None refuses any other opener while the download writes.
                    fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                return fileStream;
            }
            catch (Exception ex)
            {
                string m = (read) ? "Read" : "WRITE";

                err = Resources.ExceptionOpenFileLocaly + m + " filename= " + filename + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, err);
                // Returns null to signal failure, so callers test for null instead of catching.
                return null;
            }
        }
        //-------------------------------------------------------
        private int ReadBlock(out byte[] buffer, string filename, out string err)
        {
            buffer = null;
            err = "";
            try
            {
                // No offset is sent, so each call for the same token and name returns the next
                // block in sequence.
                ComResponse resp = _fileService.ReadBlock(_token, filename);
                if (resp.Response == Responses.BlockReadSuccess)
                {
                    Buffer b = resp.Data as Buffer;
                    if (b != null)
                    {
                        buffer = b._buffer;
                        // The count comes from _byteRead, not from the buffer length, so only that
                        // many bytes are written out.
                        return b._byteRead;
                    }
                    else
                    {
                        err = Resources.ReadBlockFail;
                        Log.WriteLine(Log.MsgType.Error, err);
                        return -1;
                    }
                }
                else
                    if (resp.Response == Responses.BlockReadEnd)
                {
                    // The end-of-file reply maps to 0, which ends the loop in DownloadFile.
                    return 0;
                }
                else
                {
                    // Any other reply is a failure, and its Data is cast to text.
                    err = Resources.ReadBlockFail + " " + (string)resp.Data;
                    Log.WriteLine(Log.MsgType.Error, err);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                err = Resources.ExceptionReadBlock + "\n Error= " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, err);
                return -1;
            }
        }
        //-------------------------------------------------------
        private Boolean CloseFileAtServer(string filename)
        {
            try
            {
                ComResponse resp = _fileService.CloseFile(_token, filename);
                // Only FileCloseFail counts as failure; any other reply returns true. No caller
                // checks the result.
                if (resp.Response == Responses.FileCloseFail)
                {
                    Log.WriteLine(Log.MsgType.Error, Resources.FailCloseFile + " " + (string)resp.Data);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only at debug level and turn into false.
                Log.WriteLine(Log.MsgType.Debug, Resources.ExceptionCloseFile + "\n " + ex.Message);
                return false;
            }
            return true;
        }
        //-------------------------------------------------------
        private void CloseFileLocaly(FileStream stream)
        {
            try
            {
                // Also reached with null from the catch blocks; the resulting exception is logged
                // and swallowed.
                stream.Close();
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Debug, Resources.ExceptionCloseFileLocaly + " " + ex.Message);
            }
        }
        //-------------------------------------------------------
        private Boolean OpenSession()
        {
            try
            {
                // Only OpenSessionSuccess counts as success. Any other reply, or an exception, leaves
                // its text in _errorMessage.
                ComResponse resp = _fileService.OpenSession(_token);
                if (resp.Response == Responses.OpenSessionSuccess)
                {
                    return true;
                }
                _errorMessage = Resources.FailOpenSession + " " + (string)resp.Data;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);

            }
            catch (Exception ex)
            {
                _errorMessage = Resources.ExeptionOpenSession + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
            }
            return false;
        }
        //-------------------------------------------------------
        private Boolean CloseSession()
        {
            try
            {
                // Only CloseSessionSuccess counts as success, and failures are recorded the same way as
                // in OpenSession.
                ComResponse resp = _fileService.CloseSession(_token);
                if (resp.Response == Responses.CloseSessionSuccess)
                {
                    return true;
                }
                _errorMessage = Resources.FailCloseSession + " " + (string)resp.Data;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);

            }
            catch (Exception ex)
            {
                _errorMessage = Resources.ExeptionCloseSession + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
            }
            return false;
        }
        //-------------------------------------------------------
        private Boolean CopyFilesToDownload(HashSet<string> files, string localDir, string destDir)
        {
            string filename = "";
            try
            {
                foreach (string file in files)
                {
                    filename = file;
                    // Paths are joined by plain concatenation, so localDir and destDir need
                    // trailing separators. Missing sources are skipped without an error.
                    if (File.Exists(localDir + file))
                    {
                        // The true flag replaces an existing target; a missing target is created.
                        File.Copy(localDir + file, destDir + Path.GetFileName(file), true);   // overwrite exist file only
                        Log.WriteLine(Log.MsgType.Infor, "Copy Files=" + file);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The first failure stops the loop, and files already copied stay in place.
                _errorMessage = Resources.ExceptionCopyFile + " filename= " + filename + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
                return false;
            }
        }
        //-------------------------------------------------------
        private Boolean CopyFilesToUpload(HashSet<string> files, string localDir, string destDir)
        {
            string filename = "";
            try
            {
                foreach (string file in files)
                {
                    filename = file;
                    // The source path is used exactly as given, with no existence check, so a
                    // missing source throws and stops the loop.
                    File.Copy(file, localDir + destDir + Path.GetFileName(file), true);   // overwrite exist file only
                    Log.WriteLine(Log.MsgType.Infor, "Copy Files=" + file);

                }
                return true;
            }
            catch (Exception ex)
            {
                _errorMessage = Resources.ExceptionCopyFile + " filename= " + filename + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
                return false;
            }
        }
        //-------------------------------------------------------
        public void AbortDownload()
        {
            // Only sets the flag. Downloads see it before their next block, and queued threads see
            // it after they get a slot. UploadFile reads the same flag, but only before it starts
            // sending.
            _abortAllThreads = true;
            _errorMessage = Resources.DownloadAborted;    // for consist
        }

        public void AbortDownloadAndWait()
        {
            // Returns at once when no synchronous batch is running. Async downloads are not
            // tracked here.
            if (_fThreads == null || _fThreads.Length == 0)
            {
                return;
            }
            AbortDownload();
            // The event is created after the flag is set. If the batch ends before this line runs,
            // nothing sets it, and WaitOne returns after the 30 s timeout.
            _abortDownloadWaitEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            _abortDownloadWaitEvent.WaitOne(ABORT_DOWNLOAD_TIMEOUT);
        }
        public Boolean UploadFiles(HashSet<string> files, string destDirOnServer)
        {
            int fileCount = files.Count<string>();
            if (fileCount == 0)
            {
                Log.WriteLine(Log.MsgType.Debug, "No Upload - Files.Count=0");
                return true;    // no error
            }
            _errorMessage = "";
            _abortAllThreads = false;
            // Reuses _fThreads, so getDownloadingFiles lists the uploads while they run and after
            // they finish.
            _fThreads = new FThread[fileCount];
            int i = 0;
            foreach (string file in files)
            {
                _fThreads[i] = new FThread();
                _fThreads[i]._filename = file;
                _fThreads[i]._localDir = destDirOnServer;
                _fThreads[i]._result = false;    // default
                _fThreads[i]._errMessage = "";   // no error
                _fThreads[i]._ID = new Thread(new ParameterizedThreadStart(UploadFile));
                _fThreads[i]._ID.Name = "Upload Thread " + file;
                _fThreads[i]._ID.Priority = ThreadPriority.Highest;
                _fThreads[i]._ID.Start(_fThreads[i]);
                i++;
            }
            // There is no single-file case here: one file gets 130000 ms.
            int joinTimeout = JOIN_TIMEOUT_FIX + JOIN_TIMEOUT_PER_THREAD * i;
            int ii;
            for (ii = 0; ii < i; ii++)
            {
                if (_fThreads[ii]._ID.Join(joinTimeout) == true)
                {
                    if (_fThreads[ii]._result == false)
                    {
                        // something wrong happen
                        _errorMessage = _fThreads[ii]._errMessage;
                        Log.WriteLine(Log.MsgType.Error, Resources.ErrorAtThread + " " + _errorMessage);
                        // Any failure sets the abort flag in every case, which stops queued
                        // uploads and makes the result false.
                        _abortAllThreads = true;
                    }
                }
                else
                {
                    // timeout
                    _errorMessage = Resources.TimeoutOnUpload;
                    Log.WriteLine(Log.MsgType.Error, _errorMessage);
                    _abortAllThreads = true;
                    // The aborted thread's catch block closes both sides and releases its slot.
                    _fThreads[ii]._ID.Abort();
                }
            }

            Log.WriteLine("Upload end");
            if (_abortAllThreads)
                return false;
            else
                return true;
        }
        //-------------------------------------------------------
        public Boolean UploadFilesAsync(HashSet<string> files, string destDirOnServer)
        {
            int fileCount = files.Count<string>();
            if (fileCount == 0)
            {
                Log.WriteLine(Log.MsgType.Debug, "No Upload - Files.Count=0");
                // An empty set returns false here, while UploadFiles returns true for the same
                // input.
                return false;
            }
            Log.WriteLine(Log.MsgType.Infor, "Start aysnc upload files");
            _errorMessage = "";
            _abortAllThreads = false;

            // As with async downloads, these threads are not recorded, and results arrive only
            // through _uploadDoneEvent.
            foreach (string file in files)
            {
                FThread fthread = new FThread();
                fthread._filename = file;
                fthread._localDir = destDirOnServer;
                fthread._result = false;    // default
                fthread._errMessage = "";   // no error
                fthread._ID = new Thread(new ParameterizedThreadStart(UploadFile));
                fthread._ID.Name = "Upload Thread " + file;
                fthread._ID.Priority = ThreadPriority.Highest;
                fthread._ID.Start(fthread);
            }
            return true;
        }
        //-------------------------------------------------------
        private void UploadFile(Object obj)
        {
            FThread thread = obj as FThread;
            if (thread == null)
            {
                return;
            }
            string localFilename = thread._filename;
            // The server name is the directory followed directly by the file name. For example,
            // "up\" and "C:\x\c.txt" give "up\c.txt".
            string filename = thread._localDir + Path.GetFileName(localFilename);
            FileStream fileStream = null;
            Boolean slotTaken = false;
            try
            {
                _waitForThread.WaitOne();    // block max to MAX_THREADS
                slotTaken = true;
                if (_abortAllThreads)
                {
                    thread._result = true;    // No Error 
                    _waitForThread.Release();
                    return;
                }

                string err;
                // Open in the Service
                if (!OpenFileAtServer(filename, WRITE, out err))
                {
                    thread._result = false; 
                    thread._errMessage = err;
                    if (_uploadDoneEvent != null)
                        _uploadDoneEvent(localFilename, err);
                    _waitForThread.Release(); //release the mutex;
                    return;
                }
                // Open in the Client
                fileStream = OpenFileLocaly(localFilename, READ, out err);
                if (fileStream == null)
                {
                    CloseFileAtServer(filename);
                    thread._result = false;
                    thread._errMessage = err;
                    if (_uploadDoneEvent != null)
                        _uploadDoneEvent(localFilename, err);
                    _waitForThread.Release(); //release the mutex;
                    return;
                }
                // Upload Block by Block
                byte[] buffer = new byte[BLOCK_SIZE];
                Boolean lastBlock = false;
                Boolean ok = true;
                int bytesRead = fileStream.Read(buffer, 0, BLOCK_SIZE);
                while (bytesRead > 0)
                {
                    // A short read marks the last block. It is copied into an array of exact
                    // length so that only real bytes are sent. For example, 250000 bytes reads
                    // 102400, 102400 and 45200, and the third goes out as 45200 bytes with
                    // lastBlock true.
                    if (bytesRead < BLOCK_SIZE)
                    {   // adjust for last block
                        byte[] temp = new byte[bytesRead];
                        Array.Copy(buffer, temp, bytesRead);
                        buffer = temp;
                        lastBlock = true;
                    }
                    ok = WriteBlock(filename, buffer, lastBlock, out err);
                    // Reading continues only after a successful block that is not the last. A
                    // failure or the last block forces the count to 0, which ends the loop.
                    if (!lastBlock && ok != false)
                    {
                        bytesRead = fileStream.Read(buffer, 0, BLOCK_SIZE);
                    }
                    else
                    {
                        bytesRead = 0;
                    }

                    if (_uploadBlockEvent != null)
                        _uploadBlockEvent();
                }
                CloseFileLocaly(fileStream);
                // When no block was flagged last, the server file is closed explicitly. That
                // covers a size that is an exact multiple of the block size, an empty file, and a
                // failure before the end. A 204800-byte file sends two full blocks, reads 0 and
                // then lands here.
                if (!lastBlock)
                {
                    CloseFileAtServer(filename);
                }
                // ok stays true if no block was ever sent, so an empty file reports success.
                if (ok == true)
                {
                    thread._errMessage = "";
                    thread._result = true;
                    Log.WriteLine(Log.MsgType.Infor, "Uploading done! File= " + thread._filename);
                    if (_uploadDoneEvent != null)
                        _uploadDoneEvent(localFilename, null);
                }
                else
                {
                    thread._result = false;
                    thread._errMessage = err;
                    if (_uploadDoneEvent != null)
                        _uploadDoneEvent(localFilename, err);
                }

                _waitForThread.Release(); //release the mutex;                
                
            }
            catch (Exception ex)
            {
                // The server close runs even when the exception came before any open; its errors
                // are swallowed.
                CloseFileAtServer(filename);
                CloseFileLocaly(fileStream);
                thread._result = false;
                thread._errMessage = Resources.ExceptionUploadFile + " filename= " + localFilename + "\n " + ex.Message;
                if (_uploadDoneEvent != null)
                    _uploadDoneEvent(localFilename, thread._errMessage);
                Log.WriteLine(Log.MsgType.Error, thread._errMessage);
                if (slotTaken)
                    _waitForThread.Release();    // release Semaphore;

            }
            
        }
        //-------------------------------------------------------
        private Boolean WriteBlock(string filename, byte[] data, Boolean lastBlock, out string err)
        {
            err = "";
            try
            {
                // Only BlockWriteSuccess counts as success. The lastBlock flag tells the server which
                // piece is the final one.
                ComResponse resp = _fileService.WriteBlock(_token, filename, data, lastBlock);
                if (resp.Response == Responses.BlockWriteSuccess)
                {
                    return true;
                }
                err = Resources.WriteBlockFail + " " + (string)resp.Data;
                Log.WriteLine(Log.MsgType.Error, err);
                return false;
            }
            catch (Exception ex)
            {
                err = Resources.ExceptionWriteBlock + "\n Error= " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, err);
                return false;
            }
        }
        //-------------------------------------------------------
        public void ClientUpgradeSucess(int token)
        {
            try
            {
                // Sends the token given as a parameter, not the stored one. Errors are only
                // logged, and the caller gets no result.
                _fileService.ClientUpgradeSucess(token);

            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception at ClientUpgradeSucess. Error= " + ex.Message);
            }

        }

        //-------------------------------------------------------
        // return name of all files created
        //-------------------------------------------------------
        public string CreateZipFile(string[] files)
        {
            try
            {
                // On success, Data is returned as a string. Any other reply has its Data taken as
                // error text, and null is returned.
                ComResponse resp = _fileService.NewCreateZipFile(_token, files);
                if (resp.Response == Responses.CreateZipFileSuccess)
                {
                    return (string)resp.Data;
                }
                else
                {
                    _errorMessage = (string)resp.Data;
                    Log.WriteLine(Log.MsgType.Error, _errorMessage);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // A null return means failure, and GetErrorMsg then gives the reason.
                _errorMessage = Resources.ExceptionCreateZipFile + "\n " + ex.Message;
                Log.WriteLine(Log.MsgType.Error, _errorMessage);
                return null;
            }
        }

        public int GetDownloadFileSize()
        {
            // Counts the whole blocks in the last opened file by integer division, so 250000 bytes
            // gives 2. It is 0 before any open or after a failed open.
            return (int)(_downloadFileSize / ((long)(BLOCK_SIZE)));
        }
    } // end of class
} // end of namespace
