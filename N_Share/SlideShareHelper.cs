/*
 * Puts a presentation on line for the share forms. The file goes up through the session: the
 * server makes an upload folder, the HTTP file service takes the file, and the publishing service
 * behind the file service answers the presentation's shared link. The transfer runs on a worker
 * thread while FormSlideSharePleaseWait shows the step reached; its Cancel aborts the upload. A
 * failure other than a cancel is shown to the user, who may try again.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using M = ClientUtilities.Log;

namespace N_Share
{
    public class SlideShareHelper
    {
        /// <summary>
        /// Upload folder, file upload, shared link.
        /// </summary>
        private const int STEPS = 3;
        private readonly ClientComService _comService;
        private volatile int _step;
        private volatile bool _canceled;

        public SlideShareHelper(ClientComService comService)
        {
            _comService = comService;
        }

        public bool uploadPresentation(string file, string title, string credit, out bool retry,
                                       out string resultUri, out string errorDescription)
        {
            string uri = null, error = null;
            _step = 0;
            _canceled = false;
            Thread worker = new Thread(() => error = upload(file, title, credit, out uri)) { IsBackground = true };

            // The wait form closes itself from a timer on the UI thread once the worker is done, so
            // the worker never touches the form.
            FormSlideSharePleaseWait waitForm = new FormSlideSharePleaseWait(cancelUpload);
            System.Windows.Forms.Timer poll = new System.Windows.Forms.Timer { Interval = 100 };
            poll.Tick += (s, e) =>
            {
                waitForm.updateCounter(_step, STEPS);
                if (!worker.IsAlive)
                {
                    poll.Stop();
                    waitForm.closeNow();
                }
            };
            waitForm.Shown += (s, e) => { worker.Start(); poll.Start(); };
            waitForm.ShowDialog();
            poll.Dispose();
            waitForm.Dispose();
            worker.Join();

            resultUri = uri;
            errorDescription = error;
            retry = false;
            if (error == null)
                return true;

            M.WriteLine(M.MsgType.Error, "Upload presentation failed: " + error);
            if (!_canceled)
                retry = MessageBox.Show(error, "Upload Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry;
            return false;
        }

        /// <summary>
        /// Returns null when done, else what went wrong.
        /// </summary>
        private string upload(string file, string title, string credit, out string resultUri)
        {
            resultUri = null;
            try
            {
                _step = 1;
                if (_comService.GetConnectionStatus() != ClientComService.Status.LoggedIn && !login())
                    return "Cannot sign in to the server. " + _comService.GetErrMessage();
                string dir = _comService.CreateUploadDir();
                if (dir == null)
                    return "Cannot create an upload folder on the server. " + _comService.GetErrMessage();

                _step = 2;
                HTTPFileService fileService = _comService._httpFileService;
                if (_canceled || !fileService.Uploadfile(file, dir))
                    return _canceled ? "Upload aborted" : fileService.GetErrorMsg();

                _step = 3;
                string answer = Path.GetTempFileName();
                string name = Path.GetFileName(file.Replace('\\', '/'));
                if (!fileService.Downloadfile("Publish.aspx?path=" + Uri.EscapeDataString(dir + name) +
                                              "&title=" + Uri.EscapeDataString(title) + "&credit=" + Uri.EscapeDataString(credit), answer))
                    return fileService.GetErrorMsg();
                resultUri = File.ReadAllText(answer).Trim();
                File.Delete(answer);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// A share may come before any other window has signed the session in: it signs in as the
        /// stored user and waits for the result.
        /// </summary>
        private bool login()
        {
            DraviMex.ClientSettingsClass clientSettings = new DraviMex.ClientSettingsClass();
            clientSettings.ReadSettings();
            ClientUtilities.Settings s = clientSettings._settings;
            bool result = true;
            ManualResetEvent done = new ManualResetEvent(false);
            if (_comService.Start(s.ComServiceURI, s.Username, s.Password, s.ClientSN, s.TrackId, s.VersionMajor, s.VersionMinor, s.VersionBuild, s.VersionRevision,
                                  ClientUtilities.PowerPointVersion.GetPowerpointVersion(DraviMex.Globals.DraviMex.Application), s.ProxyServer, s.ProxyPort))
            {
                _comService._loginDoneEvent += ok => { result = ok; done.Set(); };
                done.WaitOne();
            }
            return result;
        }

        private void cancelUpload()
        {
            _canceled = true;
            if (_comService._httpFileService != null)
                _comService._httpFileService.AbortUpload();
        }
    }
}
