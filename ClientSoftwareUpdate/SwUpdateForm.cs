/*
 * A progress dialog that runs a software update on a background thread. The thread downloads a zip
 * file over HTTP into a temporary directory, extracts it into the install directory, then deletes
 * the temporary files and closes the form. Progress callbacks from the file service and the final
 * close are sent to the UI thread with BeginInvoke. The dialog result starts as No and becomes OK
 * only when both download and extraction succeed. Any close sets a shared cancel flag and aborts a
 * running download, under the same lock that guards creating the file service.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ClientComServices;
using ClientUtilities;

namespace ClientSoftwareUpdate
{
    public class SwUpdateForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar = null;
        private System.Windows.Forms.Label labelMessage = null;
        private System.Windows.Forms.Button buttonCancel = null;
        private HTTPFileService _fileService = null;
        private SwUpdateMsg _msg = null;
        private String _errMessage = null;
        /// <summary>
        /// Pairs the check-and-create in DownloadFiles with the set-and-abort in FormClosed, so a
        /// download is either aborted or never started once the form closes.
        /// </summary>
        private readonly object _cancelLock = new object();
        private volatile Boolean _isCancelled = false;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwUpdateForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(15, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(297, 15);
            this.progressBar.TabIndex = 2;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelMessage.ForeColor = System.Drawing.Color.Black;
            this.labelMessage.Location = new System.Drawing.Point(19, 33);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(33, 13);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "Label";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(256, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 20);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SwUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(334, 64);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelMessage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SwUpdateForm";
            this.Text = "VelleTec Software Update";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SwUpdateForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SwUpdateForm(SwUpdateMsg msg)
        {
            InitializeComponent();
            progressBar.Value = 0;
            labelMessage.Text = "Downloading files...";
            _errMessage = "";
            _msg = msg;
            // Any close other than a successful update reports No to the caller.
            this.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Returns true as soon as the thread starts; it does not wait for the update to finish.
        /// </summary>
        public Boolean StartDownloadFilesThread()
        {
            try
            {
                System.Threading.Thread thread = new System.Threading.Thread(DownloadThread);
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
        /// Raised on the download thread through the file service's progress event; BeginInvoke
        /// queues UpdateForm on the UI thread, and a failed post, such as when no window handle
        /// exists, is only logged.
        /// </summary>
        public void UpdateDownloadFiles(Int32 precentage)
        {
            try
            {
                this.BeginInvoke(new Action<Int32>(UpdateForm), new object[] { precentage }); 
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in UpdateDownloadFiles - BeginInvoke! Error = " + ex.Message);
                return;
            }
        }

        private void UpdateForm(Int32 precentage)
        {
            // ProgressBar keeps its default range of 0 to 100 here, so a value outside it throws.
            progressBar.Value = precentage;
            labelMessage.Text = "Downloding files...(" + precentage.ToString() + "%)";
            this.Refresh();
        }
        
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(ClientSoftwareUpdate.Properties.Resources.AbortUpdate,
                                              "Abort?",
                                              MessageBoxButtons.YesNo,
                                              MessageBoxIcon.Question);

            if (dr == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.No;
                Log.WriteLine(Log.MsgType.INFO, "Update cancel by user!");
                // Closing raises FormClosed, which aborts the download; the worker then fails and
                // skips its error box.
                Close();
            }
        }

        /// <summary>
        /// Runs on every close, including the worker's own CloseForm after success, where setting
        /// the flag has no further effect.
        /// </summary>
        private void SwUpdateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (_cancelLock)
            {
                _isCancelled = true;
                if (_fileService != null)
                    _fileService.AbortDownload();
            }
        }

        public void CloseForm()
        {
            try
            {
                this.BeginInvoke(new System.Action(closeForm));
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in CloseForm - BeginInvoke! Error = " + ex.Message);
                return;
            }
        }

        private void closeForm()
        {
            Close();
        }

        /// <summary>
        /// Runs on the worker thread; the temp directory is cleared and the form closed whatever
        /// the outcome.
        /// </summary>
        private void DownloadThread()
        {
            Boolean isUpdateSuccess;
            if (DownloadFiles())
            {
                if (CopyFiles())
                {
                    isUpdateSuccess = true;
                }
                else
                {
                    isUpdateSuccess = false;
                }
            }
            else
            {
                isUpdateSuccess = false;
            }

            if (isUpdateSuccess)
            {
                this.DialogResult = DialogResult.OK;
                Log.WriteLine(Log.MsgType.INFO, "Software Update Success.");
            }
            else
            {
                String formatedErrorMessage = ClientSoftwareUpdate.Properties.Resources.UpdateFailed + "\n " + _errMessage;
                Log.WriteLine(Log.MsgType.ERROR, formatedErrorMessage);      
                // A user abort makes the download fail, so the error box is shown only for
                // failures the user did not cause.
                if (!_isCancelled)
                    MessageBox.Show(formatedErrorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.No;
            }

            DeleteTempDir();
            CloseForm();
        }

        private Boolean DownloadFiles()
        {
            lock (_cancelLock)
            {
                // A close that happened before this point stops the service from ever being
                // created.
                if (_isCancelled)
                    return false;
                _fileService = new HTTPFileService(_msg.FileServiceURI);   
            }
            _fileService._downloadProgress += UpdateDownloadFiles;

            String zipFilename = _msg.TempDir + "\\" +
                                 System.IO.Path.GetFileName(_msg.zipFileURI);
            if (!_fileService.Downloadfile(_msg.zipFileURI, zipFilename))
            {
                _errMessage = _fileService.GetErrorMsg();
                // The handler is removed on both paths so later service events do not reach this
                // form.
                _fileService._downloadProgress -= UpdateDownloadFiles;
                return false;
            }

            _fileService._downloadProgress -= UpdateDownloadFiles;
            return true;
        }

        private Boolean CopyFiles()
        {
            String zipFilename = _msg.TempDir + "\\" +
                                 System.IO.Path.GetFileName(_msg.zipFileURI);

            Zip zip = new Zip();
            if (zip.ZipExtract(zipFilename, _msg.InstallDir))
            {
                return true;
            }

            _errMessage = ClientSoftwareUpdate.Properties.Resources.ErrorExtractingZipFile + "(" + zipFilename + ")";
            Log.WriteLine(Log.MsgType.ERROR, _errMessage);
            return false;
        }

        private void DeleteTempDir()
        {
            try
            {
                FileUtil.DeleteAllFiles(_msg.TempDir);
            }
            catch (Exception ex)
            {
                // This runs after any error box is shown, so this message is only logged.
                _errMessage = ClientSoftwareUpdate.Properties.Resources.ExceptionAtDeleteTempDir + "\n Error=" + ex.Message;
                Log.WriteLine(Log.MsgType.ERROR, _errMessage);
            }
        }
   }
}
