/*
 * Downloads the update zip named in an SwUpdateMsg and extracts it into the install directory on a
 * worker thread, while the UI thread shows progress. The caller must call StartDownloadFilesThread
 * before ShowDialog. The worker sets DialogResult to OK only after both download and extraction
 * succeed, then empties the temp directory and closes the form through BeginInvoke. Cancel sets a
 * volatile flag and closes the form, and FormClosed aborts the running HTTP download, so the
 * worker finishes without a failure message.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ClientComServices;
using ClientUtilities;
using System.Threading;

namespace ClientSoftwareUpdate
{
    public partial class SwUpdateForm : Form
    {

        /// <summary>
        /// Created by the worker in DownloadFiles and read by FormClosed on the UI thread to abort
        /// a running download.
        /// </summary>
        HTTPFileService _fileService = null;
        SwUpdateMsg _msg;
        string _errMessage;
        /// <summary>
        /// Volatile because the UI thread writes it and the download thread reads it.
        /// </summary>
        volatile bool _cancelled = false;


        public SwUpdateForm(SwUpdateMsg msg)
        {
            InitializeComponent();

            progressBar.Value = 0;
            labelMessage.Text = "Downloading files...";
            _errMessage = "";
            _msg = msg;

            //Default is error
            this.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Not a background thread, so a running download goes on until it ends or is aborted.
        /// </summary>
        public bool StartDownloadFilesThread()
        {
            try
            {
                Thread thread = new Thread(new ThreadStart(DownloadThread));
                thread.Name = "SoftwareUpdate Download Thread";
                thread.Start();

                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Can not start StartDownloadFileThread. Error=" + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Called on the download thread by the file service's progress event; BeginInvoke hands
        /// the percentage to the UI thread without waiting, and failures, such as a form whose
        /// handle is already gone, are only logged.
        /// </summary>
        public void UpdateDownloadFiles(int precentage)
        {
            try
            {
                //Tell main thread to update UI
                this.BeginInvoke(new Action<int>(UpdateForm), new object[] { precentage });
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in UpdateDownloadFiles - BeginInvoke! Error = " + ex.Message);
            }
        }

        //Run by Main Thread
        private void UpdateForm(int precentage)
        {
            progressBar.Value = precentage;
            labelMessage.Text = "Downloding files...(" + precentage.ToString() + "%)";
            this.Refresh();
        }

        //Cancel button
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = MessageBox.Show(global::ClientSoftwareUpdate.Properties.Resources.AbortUpdate,
                "Abort?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dlgResult == DialogResult.Yes)
            {
                // Set first: under Mono the DialogResult closes the form at once, and its FormClosed wakes the download thread.
                _cancelled = true;
                this.DialogResult = System.Windows.Forms.DialogResult.No;

                Log.WriteLine(Log.MsgType.NORMAL, "Update cancel by user!");
                // Closing fires FormClosed, which aborts the download.
                Close();
            }

        }

        private void SwUpdateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_fileService != null)
            {
                // Runs on every close, including the worker's own close after it finishes.
                _fileService.AbortDownload();
            }
        }

        public void CloseForm()
        {
            try
            {
                //Tell main thread to close form
                this.BeginInvoke(new Action(closeForm));                
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in CloseForm - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void closeForm()
        {
            Close();
        }

        /// <summary>
        /// Extraction is skipped when the download failed or the user cancelled during it; after a
        /// cancel, the failure message and the failure event are skipped too.
        /// </summary>
        private void DownloadThread()
        {
            bool bStatus;

            //Download zip file to temp directory
            if (DownloadFiles() && !_cancelled)
            {
                //Copy files to install directory
                if (CopyFiles())
                {
                    bStatus = true;
                }
                else
                {
                    bStatus = false;
                }
            }
            else
            {
                bStatus = false;
            }

            //Pudate returning variables
            if (bStatus)
            {
                // Set from the worker thread; ShowDialog returns this value once CloseForm closes
                // the form.
                this.DialogResult = DialogResult.OK;

                Log.WriteLine(Log.MsgType.NORMAL, "Software Update Success.");

                //Log event to server
                sendEventSwUpdateForm("SwUpdateSuccess", "");
            }
            else if (!_cancelled)
            {
                string fullMsg = global::ClientSoftwareUpdate.Properties.Resources.UpdateFailed + "\n " + _errMessage;

                Log.WriteLine(Log.MsgType.ERROR, fullMsg);

                //Log event to server
                sendEventSwUpdateForm("SwUpdateFail", fullMsg);

                MessageBox.Show(fullMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.DialogResult = DialogResult.No;

            }

            //Cleanup temp dir
            DeleteTempDir();

            //Finish
            CloseForm();
        }

        private bool DownloadFiles()
        {
            _fileService = new HTTPFileService(_msg.FileServiceURI);
            // The handler is removed on both outcomes, so no progress reaches the form after the
            // download.
            _fileService._downloadProgress += UpdateDownloadFiles;

            string tempFile = _msg.TempDir + "\\" + Path.GetFileName(_msg.zipFileURI);

            bool bStatus = _fileService.Downloadfile(_msg.zipFileURI, tempFile);

            if (bStatus == false)
            {
                //Log error
                _errMessage = _fileService.GetErrorMsg();

                _fileService._downloadProgress -= UpdateDownloadFiles;
                return false;
            }

            //Clean up UI update
            _fileService._downloadProgress -= UpdateDownloadFiles;
            return true;
        }

        private bool CopyFiles()
        {
            string tempFileName = _msg.TempDir + "\\" + Path.GetFileName(_msg.zipFileURI);

            //Extract zip file into application path
            Zip fileZip = new Zip();

            // Extracts straight into the install directory, which may be the per-user one chosen
            // before the download.
            if (fileZip.ZipExtract(tempFileName, _msg.InstallDir) == true)
            {
                return true;
            }
            else
            {
                _errMessage = global::ClientSoftwareUpdate.Properties.Resources.ErrorExtractingZipFile + "(" + tempFileName + ")";
                Log.WriteLine(Log.MsgType.ERROR, _errMessage);
                return false;
            }

        }

        //Delete temp dir
        private void DeleteTempDir()
        {
            try
            {
                //Empty temp dir
                FileUtil.DeleteAllFiles(_msg.TempDir);

            }
            catch (Exception ex)
            {
                // A cleanup failure overwrites _errMessage but doesn't change the result, since
                // DialogResult is already set.
                _errMessage = global::ClientSoftwareUpdate.Properties.Resources.ExceptionAtDeleteTempDir + "\n Error=" + ex.Message;
                Log.WriteLine(Log.MsgType.ERROR, _errMessage);   
            }
        }

        //Send Event
        private void sendEventSwUpdateForm(string eventType, string label)
        {
            try
            {
                HttpSendEvent httpSendEvents = new HttpSendEvent();

                // A send failure is only logged, so the update result is unaffected.
                httpSendEvents.SendEvent(eventType, 0, 0, "", "", label, 0, System.Environment.MachineName);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at sendEventSwUpdateForm. Error=" + ex.Message);
            }
        }


    }
}
