/*
 * Runs the client's start-up update check on its own STA background thread. It reports the open to
 * the server, opens the remoting update service over the shared HTTP channel and asks whether
 * files must be updated. When an update is offered and accepted, it may first move the install
 * location to a per-user directory, then hands the download to SwUpdateForm. If that dialog ends
 * with OK, it writes the per-user registry keys and shows the server's after-update text. When no
 * update results, it asks for a promotion instead and shows a page or starts a file. The token
 * from the update answer is kept in a field and sent on later calls, ending with CloseConnection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

using LanbeTor;
using ClientUtilities;
using ClientComServices;
using TalneMex;

namespace ClientSoftwareUpdate
{
    public class SoftwareUpdate
    {
        /// <summary>
        /// Key read under both the user and machine roots; an InstallDir value under the user root
        /// marks an install already moved to the per-user location.
        /// </summary>
        private const string REGISTRY_PATH = @"Software\VelleTec\Client";

        /// <summary>
        /// Static, so other code can see that an update began; it is set once the install-location
        /// check passes and is never cleared in this class.
        /// </summary>
        public static Boolean _isUpgradeInProcess = false;
        private ISwUpdateService _swUpdateService = null;
        private Settings _settings = null;
        /// <summary>
        /// Stays -1 until CheckSwUpdate copies the token from an update answer; without an update,
        /// -1 is what CloseConnection and the decline log send.
        /// </summary>
        private Int32 _token = -1;
        /// <summary>
        /// Set by CheckChangeFromHKLMtoHKCU but acted on only after a successful download, so the
        /// per-user registry keys are written only once the new files are in place.
        /// </summary>
        private Boolean _isChangeFromHKLMtoHKCU = false;
        /// <summary>
        /// Text from the update answer, shown after a successful update; null or empty shows
        /// nothing.
        /// </summary>
        private String _messageAfter = "";
        private WebBrowserForm _webForm = null;

        public SoftwareUpdate(Settings settings)
        {
            _settings = settings;
            _swUpdateService = null;
            _token = -1;
            _isChangeFromHKLMtoHKCU = false;
            _messageAfter = "";
            // The log is opened before the thread starts, so every step on the update thread can
            // write to it.
            Log.OpenLogFile(_settings.LogDirectory);
        }

        public void StartThread()
        {
            try
            {
                System.Threading.Thread thread = new System.Threading.Thread(UpdateThread);
                thread.Name = "SoftwareUpdate Thread";
                // Background, so a pending check or dialog does not keep the process alive on
                // exit.
                thread.IsBackground = true;
                // STA because this thread shows message boxes and modal forms, including the web
                // browser form, which needs a single-threaded apartment.
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception on Start software update thread. Error=" + ex.Message);
            }
        }

        private void UpdateThread()
        {
            // Called before the connection attempt, so it runs even when the update service can't
            // be opened.
            SendOpenPowerPointMsgToServerLog(_settings.ClientSN, _settings.VersionMajor, _settings.VersionMinor,
                                                                 _settings.VersionBuild, _settings.VersionRevision);  

            // A failed open ends the thread at once; no update check, promotion check or
            // CloseConnection follows.
            if (!OpenConnection())
            {
                return;
            }

            // Null here covers no update, a declined voluntary update and a failed check; each
            // goes on to the promotion check.
            SwUpdateMsg msg = CheckSwUpdate();
            if (msg != null)
            {
                /// Check if need to change the intall directory from HKLM to HKCU (for windows7)
                if (CheckChangeFromHKLMtoHKCU(msg))
                {
                    // Set before the download dialog opens, whether or not the download later
                    // succeeds.
                    _isUpgradeInProcess = true;
                    // True only when SwUpdateForm closes with OK, which its download thread sets
                    // after the zip is fetched and extracted.
                    if (StartDownloadProcess(msg))
                    {
                        // The add-in registration points to the new directory only after files are
                        // extracted there, so a failed or cancelled download leaves the old
                        // install in use.
                        if (_isChangeFromHKLMtoHKCU)
                        {
                            ChangeFromHKLMtoHKCU();
                        }

                        if ((_messageAfter != null) && (_messageAfter != ""))
                        {
                            // A TopMost owner form makes the message box open above other windows.
                            Form MyForm = new Form();
                            MyForm.TopMost = true;
                            MessageBox.Show(MyForm, _messageAfter, "Please Restart PowerPoint", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            else
            {
                // Promotions are checked only when no update was started, so one run never shows
                // both.
                PromotionMsg promotionMsg = CheckPromotionMsg();
                if (promotionMsg != null)
                {
                    ShowPromotion(promotionMsg);
                }
            }
            // Reached on both branches, also after a failed or cancelled download; CloseConnection
            // logs its own failures.
            CloseConnection();
        }

        private Boolean OpenConnection()
        {
            try
            {
                Log.WriteLine(Log.MsgType.INFO, "Open software update URI=" + _settings.SoftwareUpdateURI);
                // Shares the login service's channel registration, so both proxies use the binary
                // formatter; a channel already named http is reused.
                ClientComService.RegisterHTTPChannel();
                Object obj = Activator.GetObject(typeof(ISwUpdateService), _settings.SoftwareUpdateURI);
                // Sink properties carry the Windows credentials and the proxy; a sink that rejects
                // them throws NotSupportedException, which is ignored so the call goes on without
                // them.
                IDictionary dic = ChannelServices.GetChannelSinkProperties(obj);
                try
                {
                    dic["username"] = ClientComService.GetWindowsUsername();
                    dic["password"] = ClientComService.GetWindowsPassword();

                    // Both proxy values must be set; one alone is ignored.
                    if ((_settings.ProxyServer != null) && (_settings.ProxyPort != null))
                    {
                        dic["proxyName"] = _settings.ProxyServer;
                        dic["proxyPort"] = _settings.ProxyPort;
                    }
                }
                catch (NotSupportedException) { }

                // as gives null when the proxy isn't an ISwUpdateService; the next call then
                // throws and the catch returns false.
                _swUpdateService = obj as ISwUpdateService;

                if (_swUpdateService.OpenConnection())
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, ClientSoftwareUpdate.Properties.Resources.CanNotOpenConnection +
                                                "\n Error=" + ex.Message);
                return false;
            }
        }

        private SwUpdateMsg CheckSwUpdate()
        {
            try
            {
                // Sends the client serial number, the four version parts and the machine name; the
                // answer's type decides whether there is an update.
                SwUpdateResponse1 response = (SwUpdateResponse1)_swUpdateService.CheckUpdates_v2(_settings.ClientSN,
                                                    _settings.VersionMajor, _settings.VersionMinor, _settings.VersionBuild,
                                                    _settings.VersionRevision, Environment.MachineName);

                // Only a voluntary update asks the user; declining logs the refusal to the server
                // and returns null, so the caller goes on to the promotion check.
                if (response._type == SwUpdateResponseTypes.VOLUNTARY_UPDATE)
                {
                    DialogResult dr = MessageBox.Show(response._messageBefore,
                                                      "Update VelleTec Client?",
                                                       MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                    {
                        // _token is still -1 here, since it is copied from this answer only
                        // further down.
                        _swUpdateService.LogFileUpdate(_token, "User answer no update."); 
                        return null;
                    }
                }

                // A forced update with a message only informs; the user can't refuse it.
                if (response._type == SwUpdateResponseTypes.FORCE_UPDATE_WITH_MESSAGE)
                {
                    MessageBox.Show(response._messageBefore, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                
                // Any other type, such as no update, logs and returns null.
                if ((response._type == SwUpdateResponseTypes.FORCE_UPDATE) ||
                    (response._type == SwUpdateResponseTypes.FORCE_UPDATE_WITH_MESSAGE) ||
                    (response._type == SwUpdateResponseTypes.VOLUNTARY_UPDATE))
                {

                    SwUpdateMsg msg = new SwUpdateMsg();
                    msg.Files = new List<UpdateFile>();

                    String files = "";
                    // _numFiles bounds the loop, not the array length; destinations are also
                    // joined for the log, so files a and b give "a, b, ".
                    for (int i = 0; i < response._numFiles; i++)
                    {
                        files = files + response._files[i]._dest + ", ";
                        msg.Files.Add(response._files[i]);
                    }

                    // The after-update text and token are kept in fields for UpdateThread and
                    // CloseConnection as well as in the message.
                    _messageAfter = response._messageAfter;
                    _token = msg.Token = response._token;
                    msg.FileServiceURI = response._httpFileServiceURI;
                    msg.WindowsUsername = response._windowsUsername;
                    msg.WindowsPassword = response._windowsPassword;
                    // Taken from settings here; CheckChangeFromHKLMtoHKCU may replace it before
                    // the download starts.
                    msg.InstallDir = _settings.InstallDirectory;
                    msg.TempDir = _settings.DownloadToDirectory;
                    msg.ProxyServer = _settings.ProxyServer;
                    msg.ProxyPort = _settings.ProxyPort;
                    msg.zipFileURI = response._zipFileURI;
                    Log.WriteLine(Log.MsgType.INFO, "Software updates available. Files-" + files);
                    return msg;                   
                }
                else
                {
                    Log.WriteLine(Log.MsgType.INFO, "No software updates available");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, ClientSoftwareUpdate.Properties.Resources.ExceptionCheckUpdate +
                                                 "\n Error=" + ex.Message);  
                return null;
            }
        }

        /// <summary>
        /// Any exception gives null, so no promotion is shown.
        /// </summary>
        private PromotionMsg CheckPromotionMsg()
        {
            try
            {
                Log.WriteLine(Log.MsgType.INFO, "Check for Promotions when PowerPoint open.");
                PromotionMsg promotionMsg = _swUpdateService.CheckPromotion();
                return promotionMsg;

            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, ClientSoftwareUpdate.Properties.Resources.ExceptionCheckPromotion +
                                                 "\n Error=" + ex.Message);
                return null;
            }
        }

        private void CloseConnection()
        {
            try
            {
                Log.WriteLine(Log.MsgType.INFO, "Close software update connection");
                // Sends the token from the update answer, or -1 when none arrived.
                _swUpdateService.CloseConnection(_token);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, ClientSoftwareUpdate.Properties.Resources.ExceptionCloseConnection +
                                                 "\n Error=" + ex.Message);
            }
        }

        /// <summary>
        /// The dialog opens only after the download thread starts; that thread closes the dialog
        /// when it ends, so ShowDialog returns the result the thread set.
        /// </summary>
        private Boolean StartDownloadProcess(SwUpdateMsg msg)
        {
            SwUpdateForm form = new SwUpdateForm(msg);
            if (form.StartDownloadFilesThread())
            {
                DialogResult dr = form.ShowDialog();
                form.Dispose();
                // Only OK counts as success; the form's default and its cancel path both leave No.
                if (dr == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Reached when the download thread can't be started; the dialog never opens.
                MessageBox.Show(ClientSoftwareUpdate.Properties.Resources.FailStartDownload, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void SendOpenPowerPointMsgToServerLog(Int32 csn, Int32 major, Int32 minor, Int32 build, Int32 revesion)
        {
            // Joins the version parts with dots, e.g. 3, 1, 20 and 4 give 3.1.20.4.
            String version = major.ToString() + "." +
                             minor.ToString() + "." +
                             build.ToString() + "." +
                             revesion.ToString();
            SendMsg send = new SendMsg();
            send.SendMsgToServer(@"Open PowerPoint. CSN=" + csn.ToString() + " Ver=" + version);
        }

        /// <summary>
        /// Returns false only when the dictionary copy fails, which stops the update before any
        /// download.
        /// </summary>
        private Boolean CheckChangeFromHKLMtoHKCU(SwUpdateMsg msg)
        {
            // A missing per-user InstallDir value means the install is still in the machine-wide
            // location and must be moved.
            String HKCUInstallDir = MyRegistry.ReadStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "InstallDir");
            if (HKCUInstallDir == null)
            {
                /// Need to change the intall dir from HKLM to HKCU

                // Change install directory
                String installDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // Settings and the message both take the new directory, ending in a backslash, so
                // the zip is extracted there and the later registry writes use it.
                _settings.InstallDirectory = msg.InstallDir = installDir + "\\VelleTecExe" + "\\";
                _isChangeFromHKLMtoHKCU = true;

                // Copy Dic-Eng
                String velleTecDir = MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "InstallDir");
                // When the machine-wide key has no InstallDir, there is nothing to copy and the
                // move still goes ahead.
                if (velleTecDir != null)
                {
                    // The Dic-Eng folder comes from the old install, not from the update; a failed
                    // copy shows and logs an error and returns false.
                    if (!FileUtil.CopyDirectory(velleTecDir + "\\Dic-Eng", _settings.InstallDirectory + "\\Dic-Eng"))
                    {
                        MessageBox.Show(ClientSoftwareUpdate.Properties.Resources.FailToCopyDicEng, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Log.WriteLine(Log.MsgType.ERROR, ClientSoftwareUpdate.Properties.Resources.FailToCopyDicEng);
                        return false;
                    }
                }

                Log.WriteLine(Log.MsgType.UI, "Change install directory to: " + _settings.InstallDirectory);
            }

            return true;
        }

        /// <summary>
        /// Every path is built from InstallDirectory, which ends in a backslash, so the .vsto file
        /// name is appended directly.
        /// </summary>
        private void ChangeFromHKLMtoHKCU()
        {
            MyRegistry.WriteStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "InstallDir", _settings.InstallDirectory);
            // The |vstolocal suffix makes VSTO load the add-in from this folder rather than from
            // its deployment cache.
            MyRegistry.WriteStr(MyRegistry.Root.CURRENT_USER, @"Software\Microsoft\Office\PowerPoint\Addins\VelleTecClient\", "Manifest", _settings.InstallDirectory + "DraviMex.vsto" + "|vstolocal");
            // The VSTO inclusion entry, made of this URL and the public key below, lets the add-in
            // load from the new path without a trust prompt.
            MyRegistry.WriteStr(MyRegistry.Root.CURRENT_USER, @"Software\Microsoft\VSTO\Security\Inclusion\6ef88be5-ee37-4334-ab60-85da9b498bad\", "Url", "file:///" + _settings.InstallDirectory + "DraviMex.vsto");
            MyRegistry.WriteStr(MyRegistry.Root.CURRENT_USER, @"Software\Microsoft\VSTO\Security\Inclusion\6ef88be5-ee37-4334-ab60-85da9b498bad\", "PublicKey", "<RSAKeyValue><Modulus>yLhaOJmOBz6TJR1rH65iiKSQ7pawHhOqPai/r3S2ocTwx2bPKvEP5vpwmE5gr2+BGU8qwfQdqFWYaKia0AeCKNGrYpBLpHfcF6yeyd09jMhlGomXgFRhq1ywUIYPc7EYexF12CbGez6Tc+9WwS9kafPNK3VBkzJsb6abG0PIpB0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            Log.WriteLine(Log.MsgType.UI, "Change install registry keys");
        }

        /// <summary>
        /// Each promotion type has its own check; a type that is neither shows nothing.
        /// </summary>
        private void ShowPromotion(PromotionMsg promotionMsg)
        {
            if (promotionMsg.PromotionType == PromotionMsg.PromotionTypeEnum.OpenURL)
            {
                ShowURL(promotionMsg.URL, promotionMsg.WindowWidth, promotionMsg.WindowHeight);
            }

            if (promotionMsg.PromotionType == PromotionMsg.PromotionTypeEnum.RunFile)
            {
                RunFile(promotionMsg.Filename);
            }
        }

        private void ShowURL(String url, Int32 width, Int32 height)
        {
            try
            {
                // Shown modally on this STA thread; any exception is only logged.
                _webForm = new WebBrowserForm(url, "Promotion", null, true, false, true, width, height);
                _webForm.ShowDialog();
                _webForm.Dispose();
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception on ShowURL. Error=" + ex.Message);
            }
        }

        private void RunFile(String filename)
        { 
            String fullPathFilename = "";

            try
            {
                // The name is resolved against the install directory; Process.Start opens it
                // through the shell, so a document opens in its associated program.
                fullPathFilename = _settings.InstallDirectory + @"\" + filename;
                Process MyProc = new Process();
                Process.Start(fullPathFilename);

            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception on RunFile. File= " + fullPathFilename + " Error=" + ex.Message);  
            }
        }
    }
}
