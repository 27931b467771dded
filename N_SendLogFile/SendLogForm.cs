using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;

namespace N_SendLogFile
{
    /// <summary>
    /// Sends the client's log file to support: Send uploads a copy of it (and the named file with
    /// it, when there is one, e.g. the presentation an error happened on) to a new upload folder on
    /// the server and asks the server to mail it; ShowDialog then shows how that went.
    /// </summary>
    public class SendLogForm : Form
    {
        private ClientComService _comService;
        private string _attachedFile;

        private Label labelResult;
        private Button buttonOK;

        public SendLogForm(ClientComService comService, string attachedFile)
        {
            InitializeComponent();
            _comService = comService;
            _attachedFile = attachedFile;
        }

        /// <summary>
        /// Returns true when the server took the log. The outcome is also the dialog's text.
        /// </summary>
        public bool Send()
        {
            // The upload runs on a worker thread: WebClient posts its completion to the caller's
            // synchronization context, which on the UI thread would be blocked waiting for it.
            string error = null;
            Thread worker = new Thread(() => error = Upload());
            worker.Start();
            worker.Join();
            Log.WriteLine(error == null ? Log.MsgType.INFO : Log.MsgType.ERROR, "Send log file: " + (error ?? "sent"));
            labelResult.Text = error == null
                ? "The log file was sent to our support team. Thank you."
                : "The log file could not be sent.\n" + error;
            return error == null;
        }

        /// <summary>
        /// Gives null on success, else what failed. The log is copied first: the open log writer
        /// keeps the file itself busy.
        /// </summary>
        private string Upload()
        {
            try
            {
                if (_comService == null || _comService.GetConnectionStatus() != ClientComService.Status.LoggedIn)
                {
                    return "Not connected to the server.";
                }
                string serverDir = _comService.CreateUploadDir();
                if (serverDir == null) { return _comService.GetErrMessage(); }

                string logCopy = Path.Combine(Path.GetTempPath(), Log.LogFilename);
                using (FileStream log = new FileStream(Log.LogPath + "\\" + Log.LogFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (FileStream copy = File.Create(logCopy))
                {
                    log.CopyTo(copy);
                }
                if (!_comService._httpFileService.Uploadfile(logCopy, serverDir)
                    || (!String.IsNullOrEmpty(_attachedFile) && File.Exists(_attachedFile)
                        && !_comService._httpFileService.Uploadfile(_attachedFile, serverDir)))
                {
                    return _comService._httpFileService.GetErrorMsg();
                }
                if (!_comService.SendLogFileEmail(serverDir.TrimEnd('/') + "/" + Log.LogFilename))
                {
                    return _comService.GetErrMessage();
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.labelResult = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelResult
            // 
            this.labelResult.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelResult.Location = new Point(12, 12);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new Size(360, 80);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(297, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // SendLogForm
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(384, 137);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelResult);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendLogForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Send Log File";
            this.ResumeLayout(false);
        }
    }
}
