/*
 * Keeps a local folder of domain files in step with a server. isNeedDownloadDomainFiles compares
 * the server's file list with the files on disk by name and last-write time, and records the ones
 * that are missing or differ. LoadDomainFiles then starts a thread that has the server zip those
 * files, downloads the archive into the temp directory and extracts it into the domain folder. The
 * status and error message are written by that thread and read by the caller. The done event is
 * raised at the end of each success or error path, but not when the thread is interrupted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ClientComServices;
using LanbeTor;
using ClientUtilities;
using System.Threading;
using Domain.Properties;

namespace N_Domain {
    public class DomainFiles {
        private ClientComService _comService;
        private String _domainDirectory;
        private String _tempDirectory;
        private String _errMsg;
        /// <summary>
        /// Server-side paths (the user domain files prefix plus a file name) of files to fetch;
        /// null until isNeedDownloadDomainFiles has built it, and the download thread reads it.
        /// </summary>
        private List<String> _filesToDownload;
        private Thread _domainThread;
        private DomainStatus _domainStatus;

        public delegate void DomainDoneDelegate();
        /// <summary>
        /// Raised on the download thread, so handlers run there rather than on the caller's thread.
        /// </summary>
        public event DomainDoneDelegate _domainDoneEvent;

        public enum DomainStatus {
            Downloading, OK, Error
        }

        public DomainFiles(ClientComService comService, String domainDirectory, String tempDirectory) {
            _comService = comService;
            _domainDirectory = domainDirectory;
            _tempDirectory = tempDirectory;
            _errMsg = "";
            // The status stays Downloading until a check or a download sets OK or Error.
            _domainStatus = DomainStatus.Downloading;
        }

        public DomainStatus GetStatus() {
            return _domainStatus;
        }

        public String GetErrorMsg() {
            return _errMsg;
        }

        /// <summary>
        /// Returns true only when at least one file must be fetched. False means either that every
        /// file is current (status OK) or that a list could not be read (status Error), so callers
        /// need GetStatus to tell these apart.
        /// </summary>
        public bool isNeedDownloadDomainFiles() {
            DomainFileInfo[] serverFilesInfo = _comService.GetDomainFilesInfo();
            DomainFileInfo[] localFilesInfo = GetDomainFiles(_domainDirectory);

            // Problem
            if (serverFilesInfo == null || localFilesInfo == null) {
                _errMsg = Resources.ErrorDomainFilesList;

                ClientUtilities.Log.WriteLine(Log.MsgType.ERROR, _errMsg);
                _domainStatus = DomainStatus.Error;
                return false;
            }

            _filesToDownload = new List<string>();

            Boolean isNewFile;

            String prefixTempDirectory = _comService.GetUserDomainFilesPath();

            // A server file is skipped only when a local file has the same name, compared
            // case-sensitively, and a timestamp within two hours. For example, server 10:00 and
            // local 11:30 differ by 1.5 hours and count as equal; local 12:30 differs by 2.5
            // hours, so the file is queued.
            foreach(DomainFileInfo serverFile in serverFilesInfo) {
                isNewFile = true;

                foreach(DomainFileInfo clientFile in localFilesInfo) {

                    if(serverFile.Filename == clientFile.Filename) {
                        // SpecifyKind only relabels the kind without shifting the value, so the
                        // raw tick counts are what get compared.
                        if(isDatetimeEql(DateTime.SpecifyKind(serverFile.Datetime, DateTimeKind.Utc), DateTime.SpecifyKind(clientFile.Datetime, DateTimeKind.Utc))) {
                            isNewFile = false;
                            break;
                        } else {
                            isNewFile = true;
                            break;
                        }
                    }
                }

                if(isNewFile) {
                    _filesToDownload.Add(prefixTempDirectory + serverFile.Filename);
                }
            }

            // Finish
            if (_filesToDownload.Count == 0) {
                _domainStatus = DomainStatus.OK;
                return false;
            } else {
                _domainStatus = DomainStatus.Downloading;
                return true;
            }
        }

        private bool isDatetimeEql(DateTime serverDatetime, DateTime clientDatetime) {
            Int64 diff = serverDatetime.Ticks - clientDatetime.Ticks;

            // Less than 2 hours apart counts as equal
            if(Math.Abs(diff) < 72000000000) {
                return true;
            }

            return false;
        }

        public void LoadDomainFiles() {
            _domainStatus = DomainStatus.Downloading;
            // Must follow a true result from isNeedDownloadDomainFiles, because the thread zips
            // the list that call built.
            _domainThread = new Thread(new ThreadStart(DownloadDomainFilesThread));
            _domainThread.Name = "Domain Thread";
            _domainThread.Priority = ThreadPriority.Highest;
            _domainThread.Start();
        }

        private void DownloadDomainFilesThread() {
            try {
                sendEventDomain("StartDownloadDomainFiles");

                // Domain Zip File
                String domainZipFilePath = _comService.CreateZipFile(_filesToDownload.ToArray());
                if(domainZipFilePath == null) {
                    _errMsg = Resources.ErrorDomainCreatingZip + " " + _comService._httpFileService.GetErrorMsg();

                    ClientUtilities.Log.WriteLine(Log.MsgType.ERROR, _errMsg);
                    _comService.ResetConnection();
                    _domainStatus = DomainStatus.Error;
                    _domainDoneEvent();
                    return;
                }

                // Download Zip File
                String destinationPath = _tempDirectory + "\\" + System.IO.Path.GetFileName(domainZipFilePath);

                if(_comService._httpFileService.Downloadfile(domainZipFilePath, destinationPath)) {
                    // Extract Zip
                    Zip zip = new Zip();
                    // Extracts into the domain directory, where the fetched files take the place
                    // of the local copies.
                    if(zip.ZipExtract(destinationPath, _domainDirectory)) {
                        _domainStatus = DomainStatus.OK;
                        String info = "Load domain files success";
                        ClientUtilities.Log.WriteLine(Log.MsgType.INFO, info);
                        _comService.LogFileUpdate(info);
                        sendEventDomain("SuccessDownloadDomainFiles");
                        _domainDoneEvent();
                    } else {
                        _errMsg = Resources.ErrorDomainExtractingZip;
                        ClientUtilities.Log.WriteLine(Log.MsgType.ERROR, _errMsg);
                        _domainStatus = DomainStatus.Error;
                        _domainDoneEvent();
                    }
                } else {
                    _errMsg = Resources.ErrorDomainDownloadZip + " Error=" + _comService._httpFileService.GetErrorMsg();
                    ClientUtilities.Log.WriteLine(Log.MsgType.ERROR, _errMsg);
                    _domainStatus = DomainStatus.Error;
                    _domainDoneEvent();
                }
            } catch(ThreadInterruptedException) {
                _errMsg = "DownloadDomainFiles Thread Interrupted";
                ClientUtilities.Log.WriteLine(Log.MsgType.INFO, _errMsg);
                _domainStatus = DomainStatus.Error;
            }
        }

        /// <summary>
        /// Stops the HTTP download before aborting the thread. Does nothing if no thread was
        /// started or it has already finished.
        /// </summary>
        public void EndThread() {
            if (_domainThread != null && _domainThread.IsAlive) {
                _comService._httpFileService.AbortDownload();
                _domainThread.Abort();
            }
        }

        /// <summary>
        /// Returns null only when the directory itself can't be listed. A file whose name or time
        /// can't be read is logged and left out, so it will look missing and be queued for
        /// download.
        /// </summary>
        private DomainFileInfo[] GetDomainFiles(String domainPath) {
            List<DomainFileInfo> list = new List<DomainFileInfo>();
            String[] fileList;

            try {
                fileList = Directory.GetFiles(domainPath);
            } catch(Exception e) {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at GetDomainFiles. Error=" + e.Message);
                return null;
            }

            Boolean check = true;

            DomainFileInfo fileStatus;
            foreach(String file in fileList) {
                fileStatus = new DomainFileInfo();
                check = true;

                try {
                    fileStatus.Filename = Path.GetFileName(file);
                    // This is local time, which the caller then relabels as UTC.
                    fileStatus.Datetime = File.GetLastWriteTime(file);
                } catch(Exception e) {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception at GetDomainFiles (2). Error=" + e.Message);
                    check = false;
                }

                if(check) {
                    list.Add(fileStatus);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Reports a progress event to the server with the user's id, name and machine name. Any
        /// failure is logged and swallowed, so reporting never stops the download.
        /// </summary>
        private void sendEventDomain(String eventType) {
            try {
                HttpSendEvent si = new HttpSendEvent();
                si.SendEvent(eventType, 0, _comService.GetUserId(), _comService.GetUsername(), "", "", 0f, Environment.MachineName);
            } catch(Exception e) {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at sendEventDomain. Error=" + e.Message);
            }
        }

    }

}
