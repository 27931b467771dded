using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime;

namespace TalneMex
{
    public partial class AccountForm : Form
    {
        public ClientComServices.ClientComService _comService;
        private N_Database.Database _database;    

        private N_Domain.DomainFiles _domainFiles;
        private ClientUtilities.Settings _settings;
        private Login _loginPanel;
        private AccountPanel _accountPanel;

        #region Constructor

        /// <summary>
        /// Shows the login panel while sign-in runs and swaps in the account page when it ends. If
        /// the session is already signed in, Start returns false and the account page opens at once.
        /// </summary>
        public AccountForm(Microsoft.Office.Interop.PowerPoint.Application application, 
                            ClientUtilities.Settings settings,                             
                            ClientComServices.ClientComService comService,
                            N_Database.Database database)
        {

            InitializeComponent();

            setToolTips();

            _settings = settings;
            _loginPanel = null;
            _accountPanel = null;

            // The log file is opened before anything else writes to it, including the start banner
            // below.
            ClientUtilities.Log.OpenLogFile(_settings.LogDirectory);

            String powerpointVersion = ClientUtilities.PowerPointVersion.GetPowerpointVersion(application);      

            _comService = comService;
            _database = database;
            _domainFiles = new N_Domain.DomainFiles(_comService, _settings.DomainDirectory, _settings.TempDirectory);
            // Subscribed before any download can start, because LoadDomainFiles is only called
            // later, from LoginDoneChangeScreen.
            _domainFiles._domainDoneEvent += new N_Domain.DomainFiles.DomainDoneDelegate(domainFilesDoneEvent);
            _loginPanel = new Login();
            // The window handle is made before sign-in starts, so a result raised at once (even
            // within this constructor) can be posted to the UI thread.
            CreateHandle();

            if (_comService.Start(_settings.ComServiceURI,
                                _settings.Username,
                                _settings.Password,
                                _settings.ClientSN,
                                _settings.TrackId,
                                _settings.VersionMajor,
                                _settings.VersionMinor,
                                _settings.VersionBuild,
                                _settings.VersionRevision,
                                powerpointVersion,
                                _settings.ProxyServer,
                                _settings.ProxyPort))
            {
                _comService._loginDoneEvent += new ClientComServices.ClientComService.LoginDoneDelegate(LoginFinished);                

                LoadLoginPage();
            }
            else
            {
                LoginDoneChangeScreen(true);
            }

            string str = "***************** START Account Form *****************";
            ClientUtilities.Log.WriteLine(str);
            _comService.LogFileUpdate(str);
        }
       
        #endregion 
     
        #region UI Functions

        private void setToolTips()
        {
            toolTip1.SetToolTip(buttonExit, Properties.Resources.ToolTipMyAccountExitButton);
        }

        #endregion 
     
        #region Login 

        private void LoadLoginPage()
        {
            _loginPanel.SetText(Properties.Resources.LoginInProcess);
            this.Controls.Add(this._loginPanel);
            this.Refresh();
        }

        /// <summary>
        /// Raised by the service, possibly off the UI thread. BeginInvoke moves the screen change
        /// onto the UI thread without blocking the caller. It throws if the window is already
        /// disposed; that is logged and the screen stays as it is.
        /// </summary>
        private void LoginFinished(bool isLoginSuccess)
        {
            try
            {
                LoginDoneDelegate del = new LoginDoneDelegate(LoginDoneChangeScreen);
                this.BeginInvoke(del, isLoginSuccess);
            }
            catch (Exception ex)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Exception in LoginFinished - BeginInvoke! Error = " + ex.Message);
            }
        }

        /// <summary>
        /// Failed login shows the account page with the service error. A registered user who needs
        /// domain files keeps the login panel with loading text, and DomainDone finishes the job.
        /// Every other case goes straight to the account page.
        /// </summary>
        private void LoginDoneChangeScreen(bool isLoginSuccess)
        {
            if (isLoginSuccess)
            {
                if (_domainFiles.isNeedDownloadDomainFiles())
                {
                    if (isUserRegistred() == true)
                    {
                        _loginPanel.SetText(Properties.Resources.LoadingDomainFiles);
                        // Adding the panel only when absent keeps it from being added twice.
                        if (this.Controls.Contains(_loginPanel) == false)
                        {
                            this.Controls.Add(_loginPanel);
                            this.Refresh();
                        }

                        _domainFiles.LoadDomainFiles();
                    }
                    else
                    {
                        LoadAccountPage(null);
                    }
                }
                else
                {
                    LoadAccountPage(null);
                }
            }
            else
            {
                LoadAccountPage(_comService.GetErrMessage());
            }
        }
        #endregion // Login

        #region DomainFilesCenter 

        /// <summary>
        /// Same cross-thread handoff as LoginFinished, for the download-complete event.
        /// </summary>
        private void domainFilesDoneEvent()
        {
            try
            {
                DomainDoneDelegate del = new DomainDoneDelegate(DomainDone);
                BeginInvoke(del);
            }
            catch (Exception ex)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Exception in DomainDoneEvent - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void DomainDone()
        {
            if (_domainFiles.GetStatus() == N_Domain.DomainFiles.DomainStatus.OK)
            {
                LoadAccountPage(null);
            }
            else
            {
                LoadAccountPage(_domainFiles.GetErrorMsg());
                // The service is ended only after the page with the error has been built, since
                // LoadAccountPage still calls it.
                _comService.EndCommServices();
            }
        }

        #endregion

        #region AccountPage

        /// <summary>
        /// The logo and the new account panel are set up before the login panel is removed, so the
        /// form always shows one of them. A null errMsg means no error.
        /// </summary>
        private void LoadAccountPage(string errMsg)
        {
            _comService.UpdateLoginStatistics("MyAccount");
            CheckMessagesFromServer();
            ChangeLogo();

            _accountPanel = new AccountPanel(_comService, _database, _settings, 
                                            new Action<DialogResult>(CloseForm), new Action(ReleaseLogoImage));
        
            _accountPanel.SetPanel(_settings.DomainDirectory, errMsg);
            
            // The login panel is disposed once and the field cleared, so later calls skip this.
            if (_loginPanel != null)
            {
                this.Controls.Remove(_loginPanel);
                _loginPanel.Dispose();
                _loginPanel = null;
            }

            Controls.Add(_accountPanel);
        }

        #endregion 

        #region Form Closing

        /// <summary>
        /// Images loaded from disk keep their files open until finalized. Dropping them here lets
        /// the collection in ReleaseLogoImage close those handles.
        /// </summary>
        private void AccountForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_accountPanel != null)
            {
                _accountPanel.ReleaseImages();
            }
            if (_domainFiles != null)
            {
                _domainFiles.EndThread();
            }

            ReleaseLogoImage();

            string str = "***** My Account Closed *****";
            ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Message, str);            
            _comService.LogFileUpdate(str);

        }

        #endregion

        #region Exit button

        void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion 

        #region Log & MessageBox

        /// <summary>
        /// Logs through the service first, then blocks on a modal dialog that is disposed once
        /// closed.
        /// </summary>
        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage,detailMessage);            
            N_MessageForm.MessageForm form = new N_MessageForm.MessageForm(_comService, null);
            form.Message(mainMessage, detailMessage);
            form.ShowDialog();
            form.Dispose();
        }
   
        #endregion 
    
        #region ComServices
      
        /// <summary>
        /// Returns false only when not logged in. Otherwise returns true even when there is no
        /// message or the write fails.
        /// </summary>
        private bool CheckMessagesFromServer()
        {
            if (_comService.GetConnectionStatus() != ClientComServices.ClientComService.Status.LoggedIn) return false;

            LanbeTor.ServiceMessage msg = _comService.isServiceMessages_ChangeCSN();
            if (msg != null)
            {
                // Data must hold a boxed Int32; the unboxing cast throws otherwise.
                int newCsn = (Int32)msg.Data;

                if (newCsn > 0)
                {
                    if (ClientUtilities.MyRegistry.WriteInt(ClientUtilities.MyRegistry.Root.LocalMachine,
                                                        _settings.RegistryPath,
                                                        "CSN",
                                                        newCsn) == true)
                    {
                        // The message is deleted only after the registry write succeeds, so a
                        // failed write, or a value of zero or less, leaves it for a later check.
                        _comService.DeleteServiceMessage(msg);
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Message, "Client changed CSN! newCSN=" + newCsn);
                    }
                    else
                    {
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Could NOT change client CSN = " + newCsn);
                    }
                }
            }

            return true;
        }

        #endregion 
       
        #region Exit Button

        void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        void buttonExit_MouseEnter(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar_hov;
        }

        void buttonExit_MouseLeave(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar;
        }                

        #endregion

        /// <summary>
        /// DialogResult is set before Close so the caller of ShowDialog receives it.
        /// </summary>
        public void CloseForm(DialogResult result)
        {            
            this.DialogResult = result;
            this.Close();           
        }

        private bool isUserRegistred()
        {
            string username = _comService.GetUsername();
            // An empty name or one on the unregistered list counts as unregistered, and no domain
            // files are downloaded.
            if( username == "" || ClientUtilities.UnRegistredUsers.isUserUnRegistred(username))
            {
                return false;
            }
            
            return true;
        }

        private void ChangeLogo()
        {
            try
            {
                // The path is built by plain concatenation, so DomainDirectory must end with a
                // separator. Any failure falls back to the built-in logo.
                pictureBoxLogo.Image = System.Drawing.Image.FromFile(_settings.DomainDirectory + @"logo.png");
            }
            catch (Exception ex)
            {
                pictureBoxLogo.Image = Properties.Resources.logo4UI1;
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Error reading logo image! Error= " + ex.Message);
            }

        }

        private void ReleaseLogoImage()
        {
            pictureBoxLogo.Image = null;
            // Forces the dropped image to be collected and finalized so its file handle is
            // released now rather than later.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

        }

        private delegate void LoginDoneDelegate(bool isLoginSuccess);
        private delegate void DomainDoneDelegate();          

    }

}
