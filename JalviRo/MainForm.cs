/*
 * Runs the add-in's main window as a sequence of pages: login or registration, a domain-file
 * download and a database read, then either the details page (full enhance) or the slide-selection
 * page (re-enhance), and finally a preview page. Events from the communication service, domain
 * files and database can arrive off the UI thread, so every handler that touches a panel is queued
 * back onto it with BeginInvoke. The engine gets its progress callback from the active panel,
 * reports the end through ProcessDone, and creates, opens and closes presentations through the
 * Invoke-wrapped callbacks defined here. _buttonStatus records the current page or running state
 * and decides what Cancel and a window close do. Settings for a run are passed through static
 * globals in N_EngineGlobals, which the checkbox callbacks and RunEnhance write before the engine
 * starts. Every deliberate close sets _closeNow first so that FormClosing performs cleanup instead
 * of asking the user again.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Security.Principal;
using System.Text;

using N_Design;
using ClientUtilities;
using N_Database;
using N_Engine;
using N_EngineGlobals;
using LanbeTor;
using N_ExtraGlobals;
using JalviRo.Properties;
using ClientComServices;
using TalneMex;
using N_Share;
using N_MessageForm;

namespace JalviRo
{
    public partial class MainForm : Form
    {
        // Manager Data		
        public Engine _engine;
        /// <summary>
        /// True for a full enhance of the presentation and false for a re-enhance of selected
        /// slides. It chooses the page after login, the panel that receives progress, the finish
        /// handler and the statistics that are sent.
        /// </summary>
        public bool _isEnhancePresentation;
        /// <summary>
        /// Set when the user cancels a run or the window closes. The startup chain
        /// (StartReadingDatabase, DBReadingDoneEvent) returns early while it is set, and the finish
        /// handlers use it to skip the error box on a stop the user asked for. resetAbortEnhance
        /// and RunEnhance clear it.
        /// </summary>
        public bool _isStopEnhance;
        
        /// <summary>
        /// Used throughout for login, the payment profile, statistics, log uploads and service
        /// messages. The HTTP file service inside it also raises the download-progress events that
        /// DomainProgress and DBProgress subscribe to.
        /// </summary>
        public ClientComServices.ClientComService _comService;
        /// <summary>
        /// Read once during startup; RunEnhance needs its scheme and layout lists to be non-empty.
        /// </summary>
        public Database _database;
        /// <summary>
        /// Downloads domain files after login when they are needed. Its _domainDoneEvent is wired
        /// to DomainFilesDoneEvent in the constructor, and closeAll ends its thread.
        /// </summary>
        private N_Domain.DomainFiles _domainFiles;
        /// <summary>
        /// Supplies directories, the designer-mode flag, credentials, the registry path and version
        /// numbers. Username is overwritten by AfterRegistration.
        /// </summary>
        public Settings _settings;

        /// <summary>
        /// Page or running state of the window. ENHANCE and ENHANCE_SLIDES mean the engine is
        /// working, so Cancel stops it instead of closing. SELECT_SLIDES also tells RunEnhance to
        /// use the re-enhance parameters.
        /// </summary>
        public enum ButtonStatuses
        {
            LOGIN,
            REGISTER,
            DETAILS,
            ENHANCE,
            PREVIEW,
            SELECT_SLIDES,
            ENHANCE_SLIDES,            
        };
        
        // Panel Data
        
        private UCLogin _loginPanel;
        /// <summary>
        /// Created on the first LoadDetailAndProcessPage and then reused; later loads only call
        /// clean() on it, so the moods and checkboxes set at creation are kept.
        /// </summary>
        private UCDetailsAndProcess _detailsAndProcessPanel;
        /// <summary>
        /// The only panel created in the constructor. The same instance is added and removed for
        /// every preview and is never recreated.
        /// </summary>
        private UCpreview _previewPanel;
        /// <summary>
        /// A new instance is built each time the registration page loads. DBReadingDone drops the
        /// reference once startup completes.
        /// </summary>
        private UCRegister _registrationPanel;
        
        // Globals
        public Microsoft.Office.Interop.PowerPoint.Application _application;
        public Microsoft.Office.Interop.PowerPoint.Presentation _origPresentation;  // copy of original presentation (shadow-copy)
        public string _origPresentationName = ""; // Name of original (non copy) presentation
        public string _origPresentationPath = ""; // Path of original (non copy) presentation
        /// <summary>
        /// ProcessDone stores the engine's result in this field and in _isException because the
        /// finish handlers queued through Enhancement_Finished take no arguments.
        /// </summary>
        private string _errMessage = "";
        /// <summary>
        /// Every page loader sets this field; RunEnhance changes it to a running state only after
        /// the engine accepts the job.
        /// </summary>
        public ButtonStatuses _buttonStatus;
        /// <summary>
        /// Callback from the host, run before setUpgraded when the user upgrades. The promotion
        /// path sets it to null so that a later buttonUpgrade_Click only refreshes the profile.
        /// </summary>
        private Action _upgradeAction;
        private bool _isException = false;

        /// <summary>
        /// Rebuilt on every LoadSelectSlidesPage and released only through killSelectedSlidesPanel,
        /// which also sets it back to null.
        /// </summary>
        private UCSelectSlides _selectSlidesPanel = null;
        
        /// <summary>
        /// When true, FormClosing performs the full cleanup in closeAll and lets the close go
        /// ahead. When false, a close by the user, Task Manager or shutdown is cancelled and turned
        /// into a confirmation.
        /// </summary>
        private bool _closeNow = false;
        /// <summary>
        /// True between the resize-start and resize-stop messages seen in WndProc; public so that
        /// other code can read it.
        /// </summary>
        public bool _resizedNow = false;
        /// <summary>
        /// Close request deferred until the engine reports an abort. closeFormDuring sets it and
        /// userAbort acts on it once.
        /// </summary>
        private bool _closeTheForm = false;

        /// <summary>
        /// True when _origPresentation is the temporary copy opened by useCopyOfOriginal.
        /// SavePresentation closes the original only in that case. A failed copy sets it to false
        /// and _origPresentation can stay null, so code falls back to ActivePresentation.
        /// </summary>
        private bool _isOriginalShadowCopy = true;
                                                               
        /// <summary>
        /// The host passes in the PowerPoint application, settings, the enhance/re-enhance mode, a
        /// started-but-not-yet-logged-in communication service, the database and an optional
        /// upgrade action. Login does not start here; it starts in MainForm_Load.
        /// </summary>
        public MainForm(Microsoft.Office.Interop.PowerPoint.Application application, Settings settings, bool isEnhancePresentation, ClientComService comService, Database database, Action upgradeAction)
        {
            // Must run first, because later lines read designer controls such as
            // labelDesignerInfo.
            InitializeComponent();
            
            _isEnhancePresentation = isEnhancePresentation;

            _application = application;
            _settings = settings;
            _comService = comService;
            _database = database;
            _upgradeAction = upgradeAction;

            // GUIparams is static, so a theme picked in an earlier instance of this window would
            // otherwise carry over into this one.
            N_EngineGlobals.GUIparams._newTheme = null;

            _loginPanel = null;
            _detailsAndProcessPanel = null;
            // Parses the Application.Version string with the invariant culture; for example "14.0"
            // becomes 14.0 whatever the user's decimal separator.
            N_EngineGlobals.EngineSettings._pptVersion = Convert.ToDouble(_application.Version, System.Globalization.CultureInfo.InvariantCulture);

            _previewPanel = new UCpreview(this);
            _registrationPanel = null;

            // Opened before displayVersions and any other step that writes to the log.
            Log.OpenLogFile(_settings.LogDirectory);
            // userAbort is the engine's abort callback; it closes the form only when
            // closeFormDuring asked for a close earlier.
            _engine = new Engine(application, userAbort);

            _domainFiles = new N_Domain.DomainFiles(_comService, _settings.DomainDirectory, _settings.TempDirectory);
            // Subscribed here, before LoginDoneEvent can start LoadDomainFiles, so the end of a
            // download is never missed.
            _domainFiles._domainDoneEvent += DomainFilesDoneEvent;


            // The designer-info box stays hidden unless designer mode is on, which also gates
            // DisplayDesignerInfo.
            this.labelDesignerInfo.Visible = _settings.DesignerMode;
            _previewPanel.setDesignerMode(_settings.DesignerMode);

            _isStopEnhance = false;
            displayVersions();
            setToolTips();
            // Reading Handle makes WinForms create the native window now, inside the constructor,
            // so that it can be given a taskbar button.
            SysFunctions.ShowWindowInTaskbar(this.Handle);
        }

        /// <summary>
        /// Clears the flag before closing so that a repeated abort callback cannot close the form a
        /// second time. If the engine stops for another reason while the flag is false, nothing
        /// happens.
        /// </summary>
        private void userAbort()
        {
            if (_closeTheForm)
            {
                _closeTheForm = false;
                closeForm();
            }
        }

        private void displayVersions()
        {
            // Writes the major.minor.build version, then the Windows roles of the current user.
            Log.WriteLine("VelleTec Versions: " + _settings.VersionMajor + "." + _settings.VersionMinor + "." + _settings.VersionBuild);
            displayUserRole();
        }

        /// <summary>
        /// Builds a list with a leading comma for every role the current Windows user holds; for
        /// example, a user in User and Administrator gives ",User,Admin". A failure only adds a
        /// line to the log.
        /// </summary>
        private void displayUserRole()
        {
            try
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                WindowsPrincipal wp = new WindowsPrincipal(wi);

                string msg = "";
                msg += wp.IsInRole(WindowsBuiltInRole.User) ? ",User" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.AccountOperator) ? ",AccountOperator" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.Administrator) ? ",Admin" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.BackupOperator) ? ",BackupOperator" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.Guest) ? ",Guest" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.PowerUser) ? ",PowerUser" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.PrintOperator) ? ",PrintOperator" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.Replicator) ? ",Replicator" : "";
                msg += wp.IsInRole(WindowsBuiltInRole.SystemOperator) ? ",SystemOperator" : "";
                Log.WriteLine(msg);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Cannot get user role. Error:" + ex);
            }
        }

        private void setToolTips()
        {
            // Replaces the designer's hard-coded Cancel tooltip with the resource text.
            toolTip1.SetToolTip(pictureBoxFeedback, Resources.ToolTipMainFormFeedback);
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipMainFormCancelMainForm);
        }

        /// <summary>
        /// Copies the folders and upgrade link into the static EngineSettings and derives the user
        /// class from the server's payment profile. DBReadingDone calls it before the first page,
        /// and setUpgraded calls it again so that an upgrade takes effect at once.
        /// </summary>
        private void setEngineSettings()
        {
            // Settings for engine           
            EngineSettings.DomainDirectory = _settings.DomainDirectory;
            EngineSettings.TempDirectory = _settings.TempDirectory;            
            EngineSettings.WordNetDirectory = _settings.WordNetDirectory;
            EngineSettings.HunposDirectory = _settings.HunPosDirectory;
            EngineSettings.LinkToSiteUpgrade = Resources.LinkToSiteUpgrade;

            // Code mapping: 1 gives FREE, 8 gives TRIAL, 2, 4 and 16 give PREMIUM, and any other
            // code falls back to FREE.
            int profile = _comService.GetUserPaymentProfile();
            switch (profile)
            {
                case 1:
                    EngineSettings._userClass = UserPaymentProfile.FREE;
                    break;
                case 8:
                    EngineSettings._userClass = UserPaymentProfile.TRIAL;
                    break;
                case 2:
                case 4:                
                case 16:
                    EngineSettings._userClass = UserPaymentProfile.PREMIUM;
                    break;
                default:
                    EngineSettings._userClass = UserPaymentProfile.FREE;
                    break;
            }
        }       

        private void MainForm_Load(object sender, EventArgs e)
        {
            // LOGIN CurrentForm
            string pptVersion = PowerPointVersion.GetPowerpointVersion(_application);            
            // Starts the communication service with the stored credentials and the PowerPoint
            // version. When it reports success, the result of the actual login arrives later
            // through _loginDoneEvent.
            if (_comService.Start(_settings.ComServiceURI, _settings.Username, _settings.Password, _settings.ClientSN, _settings.TrackId, _settings.VersionMajor, _settings.VersionMinor, _settings.VersionBuild, _settings.VersionRevision, pptVersion, _settings.ProxyServer, _settings.ProxyPort))
            {
                // The handler is attached only after Start returns, and only on this branch.
                _comService._loginDoneEvent += new ClientComService.LoginDoneDelegate(LoginDoneEvent);
                
                LoadLoginPage();
            }
            else
            {
                // When Start fails, the login page is still shown and the chain runs at once as if
                // login had succeeded, so the domain and database steps still get their chance to
                // report errors.
                LoadLoginPage();
                LoginDoneEvent(true);
            }

            // The same marker goes to the local log and to the service's log upload.
            string str = "***************** START Enhance Form *****************";
            Log.WriteLine(str);
            _comService.LogFileUpdate(str);
        }

        /// <summary>
        /// Cancel's meaning depends on the page. On LOGIN, DETAILS, SELECT_SLIDES and PREVIEW it
        /// asks through the stop dialog. On REGISTER it uses a plain yes/no box. While a run is
        /// active it only stops the engine, and the window stays open.
        /// </summary>
        public void buttonCancel_Click(object sender, EventArgs e)
        {            
            switch (_buttonStatus)
            {
                case ButtonStatuses.LOGIN:
                    _comService.LogFileUpdate("User clicked exit on Login");
                    CancelClick_Ask();
                    break;

                case ButtonStatuses.REGISTER:
                    _comService.LogFileUpdate("User clicked exit on Registration form");
                    CancelClick_Register();
                    break;

                case ButtonStatuses.DETAILS:
                    _comService.LogFileUpdate("User clicked exit on Enhance page");
                    CancelClick_Ask();
                    break;

                case ButtonStatuses.SELECT_SLIDES:
                    _comService.LogFileUpdate("User clicked exit on Re-Enhance page");                    
                    CancelClick_Ask();
                    break;

                case ButtonStatuses.ENHANCE:
                    _comService.LogFileUpdate("User clicked cancel while Enhance running ");                    
                    StopEnhance();
                    break;

                case ButtonStatuses.ENHANCE_SLIDES:
                    _comService.LogFileUpdate("User clicked cancel while Re-Enhance running");
                    StopEnhance();
                    break;

                case ButtonStatuses.PREVIEW:
                    _comService.LogFileUpdate("User clicked exit in Review page");
                    CancelClick_Ask();
                    break;
            }
        }

        /// <summary>
        /// Confirmation action used by FormClosing. If a run may still be active, it stops the
        /// engine and leaves the actual close to userAbort; otherwise it closes immediately.
        /// </summary>
        public void closeFormDuring()
        {
            // hide, the console is Enhancing while we are trying to close, needs to freeze visually while processing is cancelled
            this.Top = -3000;
            this.Left = -3000;

            // A run counts as active in ENHANCE or ENHANCE_SLIDES, or in PREVIEW when the preview
            // panel is null or is in the middle of a redesign.
            if (_buttonStatus == ButtonStatuses.PREVIEW
                || _buttonStatus == ButtonStatuses.ENHANCE
                || _buttonStatus == ButtonStatuses.ENHANCE_SLIDES)
            {
                // Example: in PREVIEW with no redesign in progress, this test fails and control
                // falls through to closeForm; in ENHANCE it always passes.
                if (_buttonStatus != ButtonStatuses.PREVIEW
                    || (_previewPanel == null || _previewPanel._duringRedesign))
                {
                    _closeTheForm = true;
                    _isStopEnhance = true;
                    _engine.stop();
                    return;
                }
            }
            closeForm();
        }

        /// <summary>
        /// Called from checkConnection once the server and database are both reachable. It checks
        /// the design data, fills GUIparams for one of the two modes, hands the job to the engine
        /// and, when the engine accepts it, switches the panel and _buttonStatus to the running
        /// state.
        /// </summary>
        public void RunEnhance()
        {
            if (checkDatabaseData() == false)
            {
                return;
            }

            // A full enhance needs a mood above zero from the details panel. A re-enhance never
            // reads it, so it stays 0 there and the same 0 goes into the statistics.
            int mood = 0;
            if (_isEnhancePresentation == true) // Enhance
            {
                mood = _detailsAndProcessPanel.getMoodValue();                 
            }

            // Example: a full enhance with mood 0 skips to the NoMood box and nothing is started;
            // a re-enhance always passes this test.
            if (mood > 0 || _isEnhancePresentation == false)
            {
                if (_buttonStatus == ButtonStatuses.SELECT_SLIDES)
                { // Re-Enhance
                    // Re-enhance takes its settings from the custom tags read from the
                    // presentation instead of the page. It always keeps images, keeps the stored
                    // scheme and transition, and uses mood 1.
                    N_EngineGlobals.GUIparams._maintainImages = true;
                    N_EngineGlobals.GUIparams._maintainTheme = N_EngineGlobals.CustomTags._keepTemplate.Value;
                    // -1 is also set on the full-enhance path and by restartButton, so every run
                    // starts with the same value here.
                    N_EngineGlobals.GUIparams._redesignSlideNum = -1;
                    N_EngineGlobals.GUIparams._mood = 1;
                    N_EngineGlobals.GUIparams._debugChosenSchemeID = N_EngineGlobals.CustomTags._schemeID.Value;
                    N_EngineGlobals.GUIparams._newTransition = N_EngineGlobals.CustomTags._transition;
                }
                else
                {
                    N_EngineGlobals.GUIparams._redesignSlideNum = -1;
                    N_EngineGlobals.GUIparams._mood = mood;
                    N_EngineGlobals.GUIparams._debugChosenSchemeID = _detailsAndProcessPanel.getDebugChosenSchemeID();
                }
                
                // Cleared before the run so that a stop from an earlier run does not hide this
                // run's error box.
                _isStopEnhance = false;

                bool success;
                if (_isEnhancePresentation)
                {
                    Log.WriteLine("Performing ENHANCE");
                    // The engine receives the details panel's progress callback, ProcessDone for
                    // the end, and the three presentation callbacks that marshal PowerPoint work
                    // onto the UI thread.
                    success = _engine.engineer(_detailsAndProcessPanel.processUpdate, ProcessDone, addPresentation, openPresentation, cleanPrevPres, _comService, _database, _origPresentation, _origPresentationName, _origPresentationPath);
                }
                else
                {
                    Log.WriteLine("Performing RE-ENHANCE");
                    success = _engine.engineer(_selectSlidesPanel.ProcessUpdate, ProcessDone, addPresentation, openPresentation, cleanPrevPres, _comService, _database, _origPresentation, _origPresentationName, _origPresentationPath);
                }

                // On success the status becomes a running state, so Cancel now calls StopEnhance
                // instead of closing.
                if (success)
                {
                    _comService.UpdateEnhanceStatistics(_isEnhancePresentation, N_EngineGlobals.GUIparams._maintainImages, N_EngineGlobals.GUIparams._maintainTheme, N_EngineGlobals.GUIparams._internalUse, mood);

                    if (_isEnhancePresentation)
                    {
                        _detailsAndProcessPanel.enableProcess();
                        _buttonStatus = ButtonStatuses.ENHANCE;
                    }
                    else
                    {
                        _selectSlidesPanel.enableProcessPanel();
                        _buttonStatus = ButtonStatuses.ENHANCE_SLIDES;
                    }                    
                }
                else
                {
                    // A false result from engineer leaves the page and the status as they were.
                    ShowMessageBox(Resources.NoPresentationToEnhance, "");
                }                
            }
            else
            {
                ShowMessageBox(Resources.NoMood, "");
            }
        }

        /// <summary>
        /// Called by the designer's always-enabled timer, which keeps the default WinForms interval
        /// because none is set. It pulls focus back only while a run or registration is active and
        /// the window is visible.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            if ((_engine._isDuringEnhance || isRegisteration()) && this.Visible)
            {
                monitorActiveWindow();
            }
        }

        /// <summary>
        /// Reads up to 256 characters of the foreground window's title. A match on "Microsoft
        /// PowerPoint" means the user clicked back into PowerPoint, so focus returns to this
        /// window.
        /// </summary>
        private void monitorActiveWindow()
        {
            int handle = 0;
            StringBuilder windowText = new StringBuilder(256);
            handle = SysFunctions.GetForegroundWindow();
            if (SysFunctions.GetWindowText(handle, windowText, 256) > 0)
            {
                string wndTitle = windowText.ToString();                
                if (wndTitle.Contains("Microsoft PowerPoint"))
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Blocks a run until the server connection and the database both report OK, and shows the
        /// matching error text with the service's or database's detail otherwise.
        /// </summary>
        public void checkConnection()
        {   
            if (_comService.GetConnectionStatus() == ClientComService.Status.LoggedIn)
            {
                if (_database.GetStatus() == Database.DBStatus.OK)
                {
                    RunEnhance();
                }
                else
                {
                    ShowMessageBox(Resources.UpdatingDatabaseError, _database.GetErrMessage());
                }
            }
            else
            {
                ShowMessageBox(Resources.NoConnectionToServers, _comService.GetErrMessage());
            }
        }

        /// <summary>
        /// Schemes are checked before layouts, so with both lists empty only NoSchemes is shown.
        /// </summary>
        private bool checkDatabaseData()
        {
            if (_database.isSchemeListEmpty())
            {
                ShowMessageBox(Resources.NoSchemes, "");
                return false;
            }

            if (_database.isLayoutListEmpty())
            {
                ShowMessageBox(Resources.NoLayouts, "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called from the preview page. A null save name means nothing was saved, and the window
        /// stays open. After a save it records the slide count, closes this window (which also
        /// closes the original when it is the temporary copy), and opens the share form.
        /// </summary>
        public void SavePresentation()
        {
            string saveName = _engine.savePresentation();
            
            if (saveName != null)
            {
                Log.WriteLine("PREVIEW: Save Presentation");
                _comService.UpdateSavePresStatistics(_engine.getNumberOfSlides());
                closeForm();

                // The share form receives the save path, the presentation title and the thumbnail
                // file that the engine stored in NewPresentation.
                new FormShare(saveName, _engine.getPresentationTitle(), N_EngineGlobals.NewPresentation._fbThumbFilename, _comService).Show(); // only if save SUCCESS               
            }
        }
        
        /// <summary>
        /// Every deliberate close goes through here. _closeNow makes FormClosing run closeAll
        /// without asking. Invoke lets engine or login-panel callbacks on other threads call it,
        /// and the caller waits until Close has been run on the UI thread.
        /// </summary>
        private void closeForm()
        {
            _closeNow = true;
            this.Invoke(new Action(Close));
        }


        private void CancelClick_Register()
        {
            // On the registration page the plain message box takes the place of the stop dialog;
            // any answer other than Yes leaves the form open.
            DialogResult result = MessageBox.Show(Resources.CancelClickRegister, "Exit?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                _comService.LogFileUpdate("Closing VelleTec - User clicked cancel button");
                closeForm();
            }
        }

        private void CancelClick_Ask()
        {
            // actualClose runs only if the user confirms in the stop dialog.
            askCloseForm(actualClose);
        }

        /// <summary>
        /// Moves the window off-screen so that it vanishes at once while the slide panel is
        /// released and the form is closed.
        /// </summary>
        private void actualClose()
        {
            this.Top = -3000;
            this.Left = -3000;

            _comService.LogFileUpdate("Closing VelleTec - User clicked cancel button");
            Log.WriteLine("Closing VelleTec - User clicked cancel button");
            killSelectedSlidesPanel();
            closeForm();
        }

        /// <summary>
        /// FormStopVelleTec._isOpen is a static guard, so repeated clicks or close attempts open
        /// only one confirmation window. This method sets the flag and returns early while it is
        /// set; it never clears it.
        /// </summary>
        private void askCloseForm(Action doClose)
        {
            if (FormStopVelleTec._isOpen)
            {
                return;
            }
            FormStopVelleTec._isOpen = true;                        
            new FormStopVelleTec(doClose).Show();
        }

        /// <summary>
        /// Safe to call at any time: with no panel it does nothing. cleanSlides runs before
        /// Dispose, the reference is set to null, and a full collection follows so the panel's
        /// slide images are reclaimed promptly.
        /// </summary>
        private void killSelectedSlidesPanel()
        {
            if (_selectSlidesPanel != null)
            {
                _selectSlidesPanel.cleanSlides();
                _selectSlidesPanel.Dispose();
                _selectSlidesPanel = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Back button on the preview page. Redraw of the preview is turned off while the dialog is
        /// up and back on if the user declines. On Yes the preview images are released, the
        /// redesign slide is reset to -1 and the page for the current mode is loaded again.
        /// </summary>
        public void restartButton()
        {            
            _previewPanel.setRedraw(false);
            // The question is the resource text followed by the gallery name and a "?", so it
            // reads "... Style Gallery?" for a full enhance and "... Slide Gallery?" for a
            // re-enhance.
            string themeGalleryOrSlide = "Style Gallery";
            if (!(_isEnhancePresentation))
            {
                themeGalleryOrSlide = "Slide Gallery";
            }
            if (MessageBox.Show(Resources.BackDiscardPresentation + themeGalleryOrSlide + "?",
                "Discard?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                _previewPanel.setRedraw(true);
                return;
            }

            Log.WriteLine("User pushed BACK");
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipMainFormCancelMainForm);
            buttonBack.Visible = false;
            _previewPanel.releaseImages();
            N_EngineGlobals.GUIparams._redesignSlideNum = -1;
            mainPanel.Controls.Remove(_previewPanel);
            if (_isEnhancePresentation)
            {
                LoadDetailAndProcessPage();
            }
            else
            {
                LoadSelectSlidesPage();
            }
        }

        /// <summary>
        /// Engine completion callback, which may run off the UI thread. It stores the result in
        /// fields and queues the finish handler for the current mode. BeginInvoke throws if the
        /// window handle no longer exists, for example after closeAll has disposed the form; that
        /// case is only logged.
        /// </summary>
        private void ProcessDone(bool isException, string errMessage)
        {
            _isException = isException;
            _errMessage = errMessage;
            try
            {
                if (_isEnhancePresentation)
                {
                    this.BeginInvoke(new Enhancement_Finished(EnhancementFinished));
                }
                else
                {
                    this.BeginInvoke(new Enhancement_Finished(EnhancementSlideFinished));
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in ProcessDone - BeginInvoke! Error = " + ex.Message);
            }
        }

        delegate void Enhancement_Finished();
        /// <summary>
        /// Runs on the UI thread after a full enhance. On success it swaps the details panel for
        /// the preview. On failure or stop it shows the error unless the user asked to stop, clears
        /// the wait message, and reloads the details page, which cleans the existing panel and
        /// returns the status to DETAILS.
        /// </summary>
        private void EnhancementFinished()
        {
            if (!_isException)
            {
                mainPanel.Controls.Remove(_detailsAndProcessPanel);
                LoadPreviewPage();
                _comService.UpdateEnhanceDoneStatistics();
            }
            else
            {
                if (!_isStopEnhance)
                {
                    ShowMessageBox(Resources.ErrorWhileEnhancment, _errMessage);
                }
                _detailsAndProcessPanel.messageBox(false, "");
                mainPanel.Controls.Remove(_detailsAndProcessPanel);
                LoadDetailAndProcessPage();
            }
        }        

        /// <summary>
        /// Re-enhance counterpart. On success the slide panel is removed and disposed before the
        /// preview loads. On failure LoadSelectSlidesPage builds a new slide panel, which also
        /// resets the status to SELECT_SLIDES.
        /// </summary>
        private void EnhancementSlideFinished()
        {
            if (!_isException)
            {
                mainPanel.Controls.Remove(_selectSlidesPanel);
                killSelectedSlidesPanel();
                LoadPreviewPage();
                _comService.UpdateEnhanceDoneStatistics();            
            }
            else
            {
                if (!_isStopEnhance)
                {
                    ShowMessageBox(Resources.ErrorWhileEnhancment, _errMessage);
                }
                LoadSelectSlidesPage();
            }
        }

        delegate void LoginFailDelegate(string msg);
        delegate void LoginChangeTextDelegate(string msg);
        delegate void ShowRegistrationFormDelegate();
        /// <summary>
        /// Login result from the communication service, or a direct call from MainForm_Load. After
        /// a success it may queue the registration page, applies a pending client-serial change,
        /// then either starts the domain-file download or goes straight to reading the database.
        /// The registration page and the download/database chain both proceed; DBReadingDone waits
        /// while the registration page is showing.
        /// </summary>
        private void LoginDoneEvent(bool isLoginSuccess)
        {
            if (!isLoginSuccess)
            {
                try
                {
                    this.BeginInvoke(new LoginFailDelegate(LoginFail), _comService.GetErrMessage());
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDone - BeginInvoke LoginFail! Error = " + ex.Message);
                }
                return;
            }

            // Sent only after a successful login; a failure returns above before reaching this
            // line.
            _comService.UpdateLoginStatistics(StatLoginType.PreEnhance);

            if (isRegisteration())
            {
                try
                {
                    this.BeginInvoke(new ShowRegistrationFormDelegate(ShowRegistrationForm));
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDoneEvent - BeginInvoke ShowRegistrationForm! Error = " + ex.Message);
                }
            }
            
            // A pending service message can carry a new client serial number as an int in Data.
            // Only values above zero are acted on.
            ServiceMessage msg = _comService.isServiceMessages_ChangeCSN();
            if (msg != null)
            {
                int newCSN = (int)msg.Data;
                if (newCSN > 0)
                {
                    SendMsg sender = new SendMsg();
                    sender.SendMsgToServer("Client changed CSN! newCSN=" + newCSN.ToString());

                    // The serial is written under HKEY_LOCAL_MACHINE. The service message is
                    // deleted only when the write succeeds, so a failed write leaves it to be
                    // tried at the next login.
                    if (ClientUtilities.MyRegistry.WriteInt(ClientUtilities.MyRegistry.Root.HKEY_LOCAL_MACHINE, _settings.RegistryPath, "CSN", newCSN) == true)
                    {
                        _comService.DeleteServiceMessage(msg);
                        Log.WriteLine(Log.MsgType.IMPORTANT, "Client changed CSN! newCSN=" + newCSN.ToString());
                    }
                    else
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "Could NOT change client CSN = " + newCSN.ToString());
                    }
                }
            }
            
            // While files download, the login panel shows progress text. DomainFilesDoneEvent
            // continues the chain once the download ends.
            if (_domainFiles.isNeedDownloadDomainFiles() == true)
            {
                try
                {
                    this.BeginInvoke(new LoginChangeTextDelegate(LoginChangeText), Resources.LoadingDomainFilesStart + Resources.LoadingDomainFilesEnd);
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDone - LoginChangeText! Error = " + ex.Message);
                }
                // Clearing first removes progress handlers left by earlier downloads, so only
                // DomainProgress reports here. DomainFilesDoneEvent removes it again.
                _comService._httpFileService.ClearDownloadProgressEvent();
                _comService._httpFileService._downloadProgress += new Action<int>(DomainProgress);
                _domainFiles.LoadDomainFiles();
            }
            else
            {
                StartReadingDatabase();
            }
        }
                                                                        
        /// <summary>
        /// Gate run before any enhance, from reEnhance here and from the public callers. Unless the
        /// user is in registration, it requires an open presentation that is not read-only, no file
        /// blocking and an installed, enabled VBA. It then removes the password and makes the
        /// temporary copy once. A false result means the run must not start; file-block and VBA
        /// failures also close the window.
        /// </summary>
        public bool beforeEnhance()
        {
            if (N_EngineGlobals.NewPresentation.origPresentationExists(_application) == false && isRegisteration() == false)
            {
                // The new TopMost form serves only as the owner, so the box appears above
                // PowerPoint.
                MessageBox.Show(new Form() { TopMost = true }, "No PowerPoint presentation is open. \r\nNothing to enhance !", "No Presentation", MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return false;
            }

            if (N_EngineGlobals.NewPresentation.isReadOnly(_application) == true && isRegisteration() == false)
            {
                MessageBox.Show(new Form() { TopMost = true }, "VelleTec cannot enhance Read-Only presentations. \r\nPlease save presentation to a different location.", "Read-Only Presentation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.FAILED, "VelleTec cannot enhance Read-Only presentations (for example, we cannot save them)");
                return false;
            }
            else
            {
                if (displayFileBlocked() && isRegisteration() == false)
                {
                    _comService.LogUpdate("FILE_BLOCKED", "User adviced to go to security center");
                    // _closeNow skips the confirmation. BeginInvoke lets the close happen after
                    // the current handler returns, not in the middle of it.
                    _closeNow = true;
                    this.BeginInvoke(new Action(Close));
                    return false;
                }

                if (!displayVBAInstalled() && isRegisteration() == false)
                {
                    _comService.LogUpdate("VBA not installed", "User was adviced to install VBA");
                    _closeNow = true;
                    this.BeginInvoke(new Action(Close));
                    return false;
                }

                // Runs only after every check has passed.
                N_EngineGlobals.NewPresentation.removePassword(_application);
            }

            // The copy is made once per window; later runs reuse the same _origPresentation.
            if (_origPresentation == null)
            {
                useCopyOfOriginal();               
            }

            return true;
        }

        /// <summary>
        /// Saves the active presentation as an Open XML copy in the temp folder and opens that copy
        /// without a window, so the engine can read the copy while the user's file stays untouched.
        /// The name and path of the original are recorded first, so they hold the original's
        /// identity even though the engine works on the copy.
        /// </summary>
        private void useCopyOfOriginal()
        {
            N_EngineGlobals.OrigPresCopyFilename.randomize();
            string filename = N_EngineGlobals.OrigPresCopyFilename.get();
            // Only the file name of the generated path is kept. Example: a generated path ending
            // in "x.pptx" becomes TempDirectory + "\o_x.pptx", so TempDirectory must not end with
            // a backslash.
            filename = _settings.TempDirectory + "\\o_" + Path.GetFileName(filename);
            try
            {
                _origPresentationName = _application.ActivePresentation.Name;
                _origPresentationPath = _application.ActivePresentation.Path;
                _application.ActivePresentation.SaveCopyAs(filename, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Microsoft.Office.Core.MsoTriState.msoFalse);
                // Open arguments: not read-only, untitled, and no window, so the copy never
                // appears to the user.
                _origPresentation = _application.Presentations.Open(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
                Log.WriteLine("Shadow-Copy of original presentation saved successfully");
                _isOriginalShadowCopy = true;
            }
            catch (Exception ex)
            {
                Log.WriteError("Could not SaveCopyAs a Shadow-Copy of the original presentation, trying using the original presentation directly (old method)", ex);
                // After a failure _origPresentation can still be null. Later code then falls back
                // to ActivePresentation, and SavePresentation leaves the original open.
                _isOriginalShadowCopy = false;
            }
        }

        /// <summary>
        /// UI-thread only; writes status text into the login panel, so it needs _loginPanel to
        /// still be set.
        /// </summary>
        private void LoginChangeText(string msg)
        {
            _loginPanel.SetText(msg);
        }

        /// <summary>
        /// Queued by LoginDoneEvent when registration is needed; the login panel is removed before
        /// the registration page is added.
        /// </summary>
        private void ShowRegistrationForm()
        {            
            mainPanel.Controls.Remove(_loginPanel);
            LoadRegistrationPage();
        }

        /// <summary>
        /// Progress text from the download service. Example: 42 gives LoadingDomainFilesStart + "
        /// (42%)" + LoadingDomainFilesEnd, queued to the UI thread.
        /// </summary>
        private void DomainProgress(int precentage)
        {
            string msg = Resources.LoadingDomainFilesStart + " (" + precentage.ToString() + "%)" + Resources.LoadingDomainFilesEnd;
            try
            {
                this.BeginInvoke(new LoginChangeTextDelegate(LoginChangeText), msg);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in DomainProgress - LoginChangeText! Error = " + ex.Message);
            }
        }

        /// <summary>
        /// Raised by the domain files when the download ends. The progress handler is removed
        /// first, so database progress does not also show as domain progress. Then the database
        /// read starts, or the login panel shows the download error.
        /// </summary>
        private void DomainFilesDoneEvent()
        {            
            _comService._httpFileService._downloadProgress -= DomainProgress;
            if (_domainFiles.GetStatus() == N_Domain.DomainFiles.DomainStatus.OK)
            {
                StartReadingDatabase();
            }
            else
            {
                try
                {
                    this.BeginInvoke(new LoginFailDelegate(LoginFail), _domainFiles.GetErrorMsg());
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in DomainDone - BeginInvoke LoginFail! Error = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Second startup stage, used both after a download and when no download was needed. A stop
        /// requested in the meantime, set by closeAll or StopEnhance, ends the chain here.
        /// </summary>
        private void StartReadingDatabase()
        {
            if (_isStopEnhance)
            {
                return;
            }

            // A true result means that completion will come through _dbDoneReadingEvent, with
            // progress shown in the meantime. A false result goes straight to DBReadingDoneEvent,
            // which then decides by the database status.
            if (_database.ReadDatabase())
            {
                // Checked again because ReadDatabase may have taken a while and the window may
                // have started closing.
                if (_isStopEnhance)
                {
                    return;
                }

                try
                {
                    this.BeginInvoke(new LoginChangeTextDelegate(LoginChangeText), Resources.UpdatingDatabaseStart + Resources.UpdatingDatabaseEnd);
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in StartReadingDatabase - LoginChangeText! Error = " + ex.Message);
                }
                // A handler is added on every true result; nothing here removes it.
                _database._dbDoneReadingEvent += new Database.DBReadingDoneDelegate(DBReadingDoneEvent);
                _comService._httpFileService.ClearDownloadProgressEvent();
                _comService._httpFileService._downloadProgress += new Action<int>(DBProgress);
            }
            else
            {
                DBReadingDoneEvent();
            }
        }

        /// <summary>
        /// Same text scheme as DomainProgress but with the database resources; example: 7 gives
        /// UpdatingDatabaseStart + " (7%)" + UpdatingDatabaseEnd.
        /// </summary>
        private void DBProgress(int precentage)
        {
            string msg = Resources.UpdatingDatabaseStart + " (" + precentage.ToString() + "%)" + Resources.UpdatingDatabaseEnd;
            try
            {
                this.BeginInvoke(new LoginChangeTextDelegate(LoginChangeText), msg);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in DBProgress - LoginChangeText! Error = " + ex.Message);
            }
        }

        delegate void DBReadingDoneDelegate();
        /// <summary>
        /// End of the database read. It removes the progress handler and either queues
        /// DBReadingDone on the UI thread or shows the database error on the login panel.
        /// </summary>
        private void DBReadingDoneEvent()
        {
            if (_isStopEnhance)
            {
                return;
            }

            _comService._httpFileService._downloadProgress -= DBProgress;
            
            if (_database.GetStatus() == Database.DBStatus.OK)
            {
                try
                {
                    this.BeginInvoke(new DBReadingDoneDelegate(DBReadingDone));
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in DBReadingDoneEvent - BeginInvoke! Error = " + ex.Message);
                }
            }
            else
            {
                try
                {
                    this.BeginInvoke(new LoginFailDelegate(LoginFail), _database.GetErrMessage());
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in DBReadingDoneEvent - BeginInvoke LoginFail! Error = " + ex.Message);
                }

            }            
        }

        /// <summary>
        /// Final startup step on the UI thread. It does nothing while the registration page is
        /// showing; AfterRegistration sets the status back to LOGIN and calls it again. It fixes
        /// the engine settings, records which mode opened, shows the first working page, and swaps
        /// in the domain logo.
        /// </summary>
        private void DBReadingDone()
        {
            if (_buttonStatus == ButtonStatuses.REGISTER)
            {
                return;
            }

            setEngineSettings();

            if (_isEnhancePresentation)
            {
                _comService.UpdateLoginStatistics(StatLoginType.Enhance);                
            }
            else
            {
                _comService.UpdateLoginStatistics(StatLoginType.ReEnhance);
            }
            
            if (_isEnhancePresentation)
            {
                LoadDetailAndProcessPage();
            }
            else
            {                
                LoadSelectSlidesPage();
            }
            ChangeLogo();

            // From here on the login panel is gone, so LoginChangeText and LoginFail must not be
            // queued after this point.
            _loginPanel = null;
            _registrationPanel = null;
        }

        /// <summary>
        /// The failure text goes to the server before it is shown in the login panel.
        /// </summary>
        private void LoginFail(string msg)
        {
            SendMsg sender = new SendMsg();
            sender.SendMsgToServer(msg);

            _loginPanel.LoginFailed(msg);
        }

        /// <summary>
        /// Shows the full-enhance page. Abort flags are reset first, so a stop from the last run
        /// does not affect the next one. The first call builds the panel from the scheme list and
        /// the user's server-side info (moods, allowed checkboxes); later calls only clean it.
        /// </summary>
        private void LoadDetailAndProcessPage()
        {
            resetAbortEnhance();

            this.SuspendLayout();
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipMainFormCancelMainForm);
            toolTip1.SetToolTip(buttonBack, Resources.ToolTipMainFormBackEnhancePresentation);
            if (_detailsAndProcessPanel != null)
            {
                _detailsAndProcessPanel.clean();
            }
            else
            {
                _detailsAndProcessPanel = new UCDetailsAndProcess(this, _settings.DomainDirectory, _database._schemesList, _comService.GetUsername(), getUserProfileString(), _comService.GetUserPaymentProfile());
                _detailsAndProcessPanel.setDesignerMode(_settings.DesignerMode);
                
                bool keepImage;
                bool keepTemplate;
                bool internalUse;
                string[] moods;
                _comService.UserInfo(out moods, out keepImage, out keepTemplate, out internalUse);
                setCheckboxes(keepImage, keepTemplate, internalUse);
                _detailsAndProcessPanel.setMoods(moods);
            }
            
            _buttonStatus = ButtonStatuses.DETAILS;
            buttonCancel.Text = "EXIT";
            _detailsAndProcessPanel.Dock = DockStyle.Fill;
            // Clearing removes whatever page was there before, including a login panel left
            // behind.
            mainPanel.Controls.Clear();
            mainPanel.Controls.Add(_detailsAndProcessPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.ResumeLayout();

            // Checked on every load of this page. ShowPromotions deletes the message it handles,
            // so the same promotion is not shown again.
            ServiceMessage msg = _comService.isServiceMessages_ShowPromotion();
            if (msg != null)
            {
                ShowPromotions(msg);
            }
        }

        /// <summary>
        /// Both the form's flag and the shared static flag are cleared; the static flag is the one
        /// visible outside this form.
        /// </summary>
        private void resetAbortEnhance()
        {            
            _isStopEnhance = false;
            N_ExtraGlobals.ExtraGlobals._stopEnhance = false;
        }

        /// <summary>
        /// Label shown next to the user name. 1 gives "Free User" and 2, 4 and 16 give "Premium
        /// User". 8, 3 and any other code give an empty string, while setEngineSettings maps
        /// unknown codes to FREE.
        /// </summary>
        public string getUserProfileString()
        {
            int profile = _comService.GetUserPaymentProfile();
            string profileStr = "";
            switch (profile)
            {                
                case 1:
                    profileStr = "Free User";
                    break;
                case 16:
                case 2:
                case 4:
                    profileStr = "Premium User";
                    break;
                case 8:
                    profileStr = "";
                    break;
                case 3:
                    break;
            }
            return profileStr;
        }


        /// <summary>
        /// Turns the server's permission flags into checkboxes on the details panel and fixes the
        /// GUIparams defaults. Example: keepTemplate true and internalUse false give one unchecked
        /// "Keep My Template" box with _maintainTheme false; both false give no box and the panel's
        /// "no settings" state.
        /// </summary>
        private void setCheckboxes(bool keepImage, bool keepTemplate, bool internalUse)
        {
            _detailsAndProcessPanel.clearCheckboxes();
            N_EngineGlobals.GUIparams._maintainImages = false;
            N_EngineGlobals.GUIparams._maintainTheme = false;

            // Keeping images is not offered as a choice: when allowed, it is set to true directly.
            if (keepImage)
            {
                // default is true, and no checkbox
                N_EngineGlobals.GUIparams._maintainImages = true;
            }

            if (keepTemplate)
            {
                N_EngineGlobals.GUIparams._maintainTheme = false;
                _detailsAndProcessPanel.addCheckbox(setKeepTemplate, "Keep My Template", "Select this Checkbox to use the same template in the enhanced presentation as in the original one.", false);
            }

            if (internalUse)
            {                
                N_EngineGlobals.GUIparams._internalUse = false;
                _detailsAndProcessPanel.addCheckbox(setInternalUse, "Internal Use", "This Checkbox is for internal use.", false);
            }
            if (!internalUse && !keepTemplate)
            {
                _detailsAndProcessPanel.setNoSettings();
            }


        }
        /// <summary>
        /// Checkbox callbacks write straight into the static GUIparams that RunEnhance, the engine
        /// and the statistics read.
        /// </summary>
        private void setKeepImage(bool c)
        {
            N_EngineGlobals.GUIparams._maintainImages = c;   
        }

        private void setKeepTemplate(bool c)
        {
            N_EngineGlobals.GUIparams._maintainTheme = c;   
        }

        private void setInternalUse(bool c)
        {
            N_EngineGlobals.GUIparams._internalUse = c;   
        }

        /// <summary>
        /// Shows the re-enhance page. The status set here is what makes RunEnhance use the
        /// re-enhance parameters. Any old slide panel is disposed before a new one is built.
        /// </summary>
        private void LoadSelectSlidesPage()
        {
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;            
            _buttonStatus = ButtonStatuses.SELECT_SLIDES;
            buttonCancel.Text = "CANCEL";
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipMainFormCancelMainForm);
            toolTip1.SetToolTip(buttonBack, Resources.ToolTipMainFormBackReEnhance);

            killSelectedSlidesPanel();
            
            // Prefers the temporary copy when it exists, so thumbnails come from the same
            // presentation the engine will read.
            if (_origPresentation != null)
            {
                _selectSlidesPanel = new UCSelectSlides(_origPresentation, _settings.TempDirectory, GetGuideFilePath(), reEnhance);
            }
            else
            {
                _selectSlidesPanel = new UCSelectSlides(_application.ActivePresentation, _settings.TempDirectory, GetGuideFilePath(), reEnhance);
            }
            // Collects once the old panel is gone and before init runs on the new one.
            GC.Collect();

            _selectSlidesPanel.init();
            _selectSlidesPanel.Dock = DockStyle.Fill;
            mainPanel.Controls.Clear();
            mainPanel.Controls.Add(_selectSlidesPanel);
            this.Refresh();
        }

        /// <summary>
        /// The slide panel calls this when the user starts a re-enhance. If beforeEnhance refuses,
        /// the panel's controls stay enabled.
        /// </summary>
        private void reEnhance()
        {
            // this function was determined to be called from UCSelectSlides, so that no copy of it needed in this very class
            if (!beforeEnhance())
            {
                return;
            }
            
            _selectSlidesPanel.enableControls(false);
            // The selection goes into the static custom tags for the engine to read.
            N_EngineGlobals.CustomTags._selectedSlides = _selectSlidesPanel.getSelectedSlides();
            checkConnection();
        }

        /// <summary>
        /// Shows the result. The title comes from the temporary copy if there is one, otherwise
        /// from the active presentation. If the thumbnails fail to update, an error box is shown
        /// but the page still loads. Scroll bars are adjusted last, once the panel has been added,
        /// docked and the form refreshed.
        /// </summary>
        private void LoadPreviewPage()
        {
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipMainFormCancelPreview);
            if (_origPresentation != null)
            {
                _previewPanel.setTitles(_origPresentation.Name, _comService.GetUsername(), getUserProfileString(), _comService.GetUserPaymentProfile());
            }
            else
            {
                _previewPanel.setTitles(_application.ActivePresentation.Name, _comService.GetUsername(), getUserProfileString(), _comService.GetUserPaymentProfile());
            }
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;            
            // The status is set before updateImages, so a close during the thumbnail update is
            // already treated as a preview close.
            _buttonStatus = ButtonStatuses.PREVIEW;
            if (!_previewPanel.updateImages())
            {
                ShowMessageBox(Resources.ErrorWhileUpdateThumb, _previewPanel.getErrorMsg());
            }
            buttonCancel.Text = "CANCEL";
            buttonBack.Visible = true;
            _previewPanel.setRedraw(true);             
            mainPanel.Controls.Add(_previewPanel);
            _previewPanel.markCurrentSlide();
            _previewPanel.Dock = DockStyle.Fill;
            this.Refresh();
            _previewPanel.adjustScrollBar();
        }

        /// <summary>
        /// Called from MainForm_Load. It gives the login panel callbacks for registration and for
        /// closing, and fixes the border so the window cannot be resized during login.
        /// </summary>
        private void LoadLoginPage()
        {
            _loginPanel = new UCLogin(_settings, _comService, closeForm);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            _buttonStatus = ButtonStatuses.LOGIN;
            _loginPanel.SetText(Resources.LoginInProcess);
            buttonCancel.Text = "CANCEL";
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipLoginCancel);
            mainPanel.Controls.Add(_loginPanel);
            _loginPanel.Dock = DockStyle.Fill;
            this.Refresh();        
        }

        /// <summary>
        /// REGISTER makes DBReadingDone wait, makes Cancel ask with a plain yes/no box, and keeps
        /// the focus timer active.
        /// </summary>
        private void LoadRegistrationPage()
        {            
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            _registrationPanel = new UCRegister(this, _settings.RegistryPath, _settings.Username, _settings.ActivationCode);
            _comService.LogFileUpdate("Open registration form");
            _buttonStatus = ButtonStatuses.REGISTER;
            buttonCancel.Text = "EXIT";
            toolTip1.SetToolTip(buttonCancel, Resources.ToolTipRegisterCancel);
            mainPanel.Controls.Add(_registrationPanel);
            _registrationPanel.Dock = DockStyle.Fill;
            this.Refresh();
        }

        /// <summary>
        /// Full teardown, run from FormClosing only when _closeNow is set. The order matters:
        /// panels release their images and the engine is stopped, freed and drops its presentation
        /// before the temp folder is emptied. The domain thread is ended, and the form disposes
        /// itself last.
        /// </summary>
        public void closeAll(FormClosingEventArgs e)
        {
            _comService.LogFileUpdate("Closing VelleTec - " + e.CloseReason.ToString());
                        
            killSelectedSlidesPanel();                

            pictureBoxLogo.Image = null;
            if (_previewPanel != null)
            {                              
                    _previewPanel.releaseImages();                
            }

            if (_detailsAndProcessPanel != null)
            {
                _detailsAndProcessPanel.releaseImages();
            }
            
            // Setting the stop flag also makes any pending database step return early instead of
            // touching the disposed form.
            _isStopEnhance = true;
            _engine.stop();
            _engine.freeMemory();
            _engine.nullPresentation();            
            
            if (_origPresentation != null && _isOriginalShadowCopy)
            {
                try
                {
                    _origPresentation.Close();
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Cannot close the copy of the original presentation. Error:" + ex);
                }
                _origPresentation = null;
            }

            // Deletes every file in the temp folder, including the temporary copy of the original.
            FileUtil.DeleteAllFiles(_settings.TempDirectory);

            if (_domainFiles != null)
            {
                _domainFiles.EndThread();
            }

            string str = "***** Presentation Enhance Closed *****";
            Log.WriteLine(str);
            _comService.LogFileUpdate(str);

            Dispose();            
        }

        /// <summary>
        /// _closeNow true runs closeAll and lets the close proceed. Otherwise a close by the user,
        /// Task Manager or shutdown is cancelled and routed to the confirmation with
        /// closeFormDuring. Any other close reason proceeds without running closeAll.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_closeNow)
            {
                closeAll(e);
            }

            if (_closeNow == false)
            {
                if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing
                    || e.CloseReason == System.Windows.Forms.CloseReason.TaskManagerClosing 
                    || e.CloseReason == System.Windows.Forms.CloseReason.WindowsShutDown)
                {
                    askCloseForm(closeFormDuring);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Logs the message to the service, then blocks on a modal message form that is given the
        /// presentation's file name, and disposes the form afterwards.
        /// </summary>
        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);

            MessageForm _formMsg;
            string filename = getPresentationFilename();

            _formMsg = new MessageForm(_comService, filename);
            _formMsg.Message(mainMessage, detailMessage);
            _formMsg.ShowDialog();
            _formMsg.Dispose();
        }

        /// <summary>
        /// Finds a file to pass with an error. It tries the temporary copy's generated name first;
        /// if that is null or missing, it tries the open copy's or the active presentation's
        /// FullName. It returns "" unless the chosen path exists. Example: with no presentation
        /// open, ActivePresentation throws, the error is logged, and the result is "".
        /// </summary>
        private string getPresentationFilename()
        {
            string filename = "";
            try
            {
                filename = N_EngineGlobals.OrigPresCopyFilename.get();   
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Cannot retrieve saved presentation name for sending with error. Error:" + ex);                
            }

            if (filename == null || !File.Exists(filename))
            {
                try
                {
                    if (_origPresentation != null)
                    {
                        filename = _origPresentation.FullName;
                    }
                    else
                    {
                        filename = _application.ActivePresentation.FullName;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Cannot retrieve active presentation name for sending with error. Error:" + ex);                                    
                }
            }

            if (filename == "")
            {
                return "";
            }

            if (File.Exists(filename))
            {
                return filename;
            }

            return "";
        }

        public string GetGuideFilePath()
        {
            return _settings.GuideDirectory;
        }

        /// <summary>
        /// Cancel while a run is active. The active panel shows the wait message, and the engine is
        /// asked to stop. The window stays open; the finish handler later reloads the page and
        /// skips the error box because the stop flag is set.
        /// </summary>
        private void StopEnhance()
        {
            if (_isEnhancePresentation)
            {                
                _detailsAndProcessPanel.messageBox(true, Resources.WaitForCancel);
            }
            else
            {                
                _selectSlidesPanel.MessageBox(true, Resources.WaitForCancel);
            }

            Log.WriteLine(Log.MsgType.IMPORTANT, "******** Cancel Button clicked while enhance. Stop enhance *********");
            _isStopEnhance = true;
            _engine.stop();
            
        }

        /// <summary>
        /// Does nothing outside designer mode, where the label is also hidden.
        /// </summary>
        public void DisplayDesignerInfo(int slideNum)
        {            
            if (_settings.DesignerMode == true)
            {
                labelDesignerInfo.Text = _engine.getDesignerInfo(slideNum);                
            }
        }

        public bool isCopiedSlide(int slideNum, out bool notSelected, out bool userCopy, out bool nullLayout)
        {
            return _engine.isCopiedSlide(slideNum, out notSelected, out userCopy, out nullLayout);
        }

        /// <summary>
        /// True only for a full enhance in progress, not for ENHANCE_SLIDES.
        /// </summary>
        public bool isButtonStatusEnhance()
        {
            if (_buttonStatus == ButtonStatuses.ENHANCE)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// DomainDirectory is joined to "logo.png" by plain concatenation, so it must end with a
        /// separator. Example: "C:\D\" gives "C:\D\logo.png". If loading fails, the built-in logo
        /// is used. Image.FromFile keeps the file open while the image is in use; closeAll clears
        /// the image.
        /// </summary>
        private void ChangeLogo()
        {
            //Logo white background change
            try
            {
                pictureBoxLogo.Image = Image.FromFile(_settings.DomainDirectory + "logo.png");
            }
            catch (Exception ex)
            {
                pictureBoxLogo.Image = Properties.Resources.logo4UI;
                Log.WriteLine(Log.MsgType.ERROR, "Error reading logo image! Error= " + ex.Message);
            }
        }

        /// <summary>
        /// Registration is needed when the stored user name is empty or is on the
        /// unregistered-users list.
        /// </summary>
        private bool isRegisteration()
        {
            if (_settings.Username == "" || UnRegistredUsers.isUserUnRegistred(_settings.Username) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Called after registration succeeds. It stores the new user name, removes the
        /// registration page and repaints at once. The status returns to LOGIN so DBReadingDone no
        /// longer waits. If the database has already been read, startup finishes now; otherwise the
        /// login panel comes back to show the rest of the chain.
        /// </summary>
        public void AfterRegistration()
        {
            _settings.Username = _registrationPanel.GetNewUsername();

            mainPanel.Controls.Remove(_registrationPanel); 
            TopMost = false;
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();
            
            _buttonStatus = ButtonStatuses.LOGIN;

            if (_database.GetStatus() == Database.DBStatus.OK)
            {               
                DBReadingDone();
            }
            else
            {
                mainPanel.Controls.Add(_loginPanel);
            }            
        }

        /// <summary>
        /// Engine callback. Invoke runs the open on the UI thread and blocks until it finishes, so
        /// NewPresentation._newPres is set when this returns.
        /// </summary>
        public void openPresentation(string filename)
        {
            this.Invoke(new OpenPresentation(openPresentation2), filename);
        }

        /// <summary>
        /// Open arguments: not read-only, untitled, and no window.
        /// </summary>
        private void openPresentation2(string filename)
        {
            // Add new presentation
            N_EngineGlobals.NewPresentation._newPres = _application.Presentations.Open(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
        }

        /// <summary>
        /// Same blocking pattern as openPresentation; the new presentation has no window.
        /// </summary>
        public void addPresentation()
        {
            this.Invoke(new AddPresentation(addPresentation2));
        }

        private void addPresentation2()
        {
            N_EngineGlobals.NewPresentation._newPres = _application.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);
        }

        /// <summary>
        /// Engine callback that closes and releases the engine's current new presentation on the UI
        /// thread, blocking until done.
        /// </summary>
        public void cleanPrevPres()
        {
            this.Invoke(new CleanPrevPres(cleanPrevPres2));
        }

        /// <summary>
        /// Errors from Close are ignored. The COM release of a COM object is retried every 100 ms until it
        /// succeeds, with no retry limit. A full collection with waiting for finalizers then runs
        /// before the static reference is cleared. With no new presentation it does nothing.
        /// </summary>
        private static void cleanPrevPres2()
        {
            if (N_EngineGlobals.NewPresentation._newPres != null)
            {
                try
                {                    
                    N_EngineGlobals.NewPresentation._newPres.Close();
                }
                catch { }

                bool is_objectRelease = false;

                // remove Presentaion COM object (a managed object is no COM object to release)
                while (!is_objectRelease && Marshal.IsComObject(N_EngineGlobals.NewPresentation._newPres))
                {
                    try
                    {
                        Marshal.ReleaseComObject(N_EngineGlobals.NewPresentation._newPres);
                        is_objectRelease = true;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "Error releasing object, retrying. Error:" + ex);                        
                        Thread.Sleep(100);
                    }
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();

                N_EngineGlobals.NewPresentation._newPres = null;
            }
        }
        /// <summary>
        /// Checks PowerPoint's file-block setting for Open XML files under two Office version keys,
        /// in both the native and Wow6432Node branches. Any value above zero counts as blocked. The
        /// four values read under HKEY_CURRENT_USER are tested first; the four under
        /// HKEY_LOCAL_MACHINE are tested only if none of those is set. True means blocked, and
        /// beforeEnhance then closes the window.
        /// </summary>
        private bool displayFileBlocked()
        {
            bool found = false;
            try
            {
                int p2007LM64 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2007CU64 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2010LM64 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2010CU64 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXmlFiles");
                
                int p2007LM32 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2007CU32 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2010LM32 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                int p2010CU32 = ClientUtilities.MyRegistry.ReadIntQuiet(ClientUtilities.MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");


                if (p2007LM64 > 0 || p2010LM64 > 0 || p2007LM32 > 0 || p2010LM32 > 0)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "FILE-BLOCK is ENABLED for All Users, values - office2007LM:" + p2007LM64 + " office2010LM:" + p2010LM64 + " office2007LM64:" + p2007LM32 + " office2010LM64:" + p2010LM32);
                    found = true;
                }
                if (!found)
                {
                    if (p2007CU64 > 0 || p2010CU64 > 0 || p2007CU32 > 0 || p2010CU32 > 0)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "FILE-BLOCK is ENABLED for Current User, values - office2007CU:" + p2007CU64 + " office2010CU:" + p2010CU64 + " office2007CU64:" + p2007CU32 + " office2010CU64:" + p2010CU32);
                        found = true;
                    }
                }
                if (!found)
                {
                    Log.WriteLine("FILE-BLOCK is DISABLED");
                    return false;
                }
                else
                {
                    // Shown only when blocking is found; the user must change the setting in
                    // PowerPoint before enhancing.
                    MessageBox.Show(new Form() { TopMost = true }, "PowerPoint 2007 files are blocked and cannot be Saved or Opened. \n\n" +
                        "Please go to (or ask your system admin):\n" + 
                        "'File->Options->Trust Center->Trust Center Settings\n->File Block Settings',\n\n" +
                        "and allow Opening and Saving of PowerPoint 2007 files.", "PowerPoint 2007 files are blocked in your PowerPoint", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Cannot check whether FILE-BLOCK is enabled. Error:" + ex);
                // Failure to read the registry counts as blocked, so beforeEnhance also closes the
                // window in that case.
                return true;                
            }
        }
        /// <summary>
        /// Returns false when VBA is missing or switched off. First it asks Windows Installer for
        /// the state of the VBA feature in PowerPoint's product code, then it reads the VBAOff
        /// values. A missing feature shows install instructions; a value found switched off returns
        /// false without a message. An exception counts as installed.
        /// </summary>
        private bool displayVBAInstalled()
        {
            try
            {
                int _isV1Installed = SysFunctions.MsiQueryFeatureState(_application.ProductCode, "VBAFiles");
                // Only states 1, 3 and 4 are accepted; any other result, including an error code,
                // takes the not-installed branch.
                switch (_isV1Installed)
                {
                    case 1:
                    case 3:
                    case 4:
                        Log.WriteLine("VBA Installed (see enabled status next)");
                        break;
                    default:
                        {
                            bool found = false;                    
                            Log.WriteLine(Log.MsgType.ERROR, "VBA NOT INSTALLED!! Convincing user to install.");
                            // One of three instruction texts is shown, chosen by OS version: major
                            // 6 with minor version 0, major 5, or anything else. The last is
                            // shown only when neither of the first two matched.
                            if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0) // ver = VISTA
                            {         
                                MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r" +
                                    "\n\r" +
                                    "INSTRUCTIONS:\r\n" +
                                    "- Open the Control Panel\n\r" +
                                    "- Select 'Uninstall a Program''\n\r" +
                                    "- Right-click 'Microsoft Office [your office version]' and select 'Change'\n\r" +
                                    "- Select 'Add or Remove Features' and press 'Continue'\n\r" +
                                    "- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n" +
                                    "   Applications' and set it to 'Run from my computer'\r\n" +                                      
                                    "- Press 'Continue'\r\n" +
                                    "- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                found = true;
                            }
                            if (Environment.OSVersion.Version.Major == 5)
                            {
                                MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r" +
                                    "\n\r" +
                                    "INSTRUCTIONS:\r\n" +
                                    "- Open the Control Panel\n\r" +
                                    "- Select 'Add or Remove Programs'\n\r" +
                                    "- Click 'Microsoft Office [your office version]' and then click 'Change'\n\r" +
                                    "- Select 'Add or Remove Features' and press 'Continue'\n\r" +
                                    "- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n" +
                                    "   Applications' and set it to 'Run from my computer'\r\n" +                                      
                                    "- Press 'Continue'\r\n" +
                                    "- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                found = true;
                            }
                            if (found == false)
                            {
                                MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r" +
                                    "\n\r" +
                                    "INSTRUCTIONS:\r\n" +
                                    "- Open the Control Panel\n\r" +
                                    "- Select 'Programs and Features'\n\r" +
                                    "- Right-click 'Microsoft Office [your office version]' and select 'Change'\n\r" +
                                    "- Select 'Add or Remove Features' and press 'Continue'\n\r" +
                                    "- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n" +
                                    "   Applications' and set it to 'Run from my computer'\r\n" +                                      
                                    "- Press 'Continue'\r\n" +
                                    "- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            return false;
                        }
                }

                bool found2 = false;                                                    
                // VBAOff under the same two version keys, native and Wow6432Node. Any value above
                // zero counts as switched off; HKEY_CURRENT_USER is checked first, then
                // HKEY_LOCAL_MACHINE.
                int p2007LM = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Microsoft\\Office\\12.0\\Common", "VBAOff"); 
                int p2010LM = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Microsoft\\Office\\14.0\\Common", "VBAOff"); 

                int p2007CU = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Office\\12.0\\Common", "VBAOff");
                int p2010CU = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Microsoft\\Office\\14.0\\Common", "VBAOff");

                int p2007LM32 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\Common", "VBAOff");
                int p2010LM32 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_CURRENT_USER, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\Common", "VBAOff");

                int p2007CU32 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\Common", "VBAOff");
                int p2010CU32 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKEY_LOCAL_MACHINE, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\Common", "VBAOff");

                if (p2007LM > 0 || p2010LM > 0 || p2007LM32 > 0 || p2010LM32 > 0)
                {                    
                    Log.WriteLine(Log.MsgType.ERROR, "VBA is DISABLED for All Users");
                    found2 = true;
                }
                if (!found2)
                {
                    if (p2007CU > 0 || p2010CU > 0 || p2007CU32 > 0 || p2010CU32 > 0)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "VBA is DISABLED for Current User");
                        found2 = true;
                    }
                }
                if (!found2)
                {
                    Log.WriteLine("VBA is ENABLED");
                    return true;
                }
                else
                {
                     return false;
                }                
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Cannot check whether VBA is installed. Error:" + ex);
                return true;
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {            
            restartButton();
        }

        /// <summary>
        /// Runs the host's upgrade action if there is one, then refreshes the profile in the engine
        /// settings and the panels, whether or not the action ran.
        /// </summary>
        public void buttonUpgrade_Click()
        {
            if (_upgradeAction != null)
            {
                _upgradeAction();
            }
            setUpgraded();
        }

        /// <summary>
        /// Reads the payment profile again and pushes it into EngineSettings and every panel that
        /// exists, so a new premium status shows without restarting.
        /// </summary>
        public void setUpgraded()
        {
            setEngineSettings();            
            if (_detailsAndProcessPanel != null)
            {
                _detailsAndProcessPanel.SetUserPaymentProfile(_comService.GetUserPaymentProfile(), getUserProfileString());
            }
            if (_previewPanel != null)
            {
                _previewPanel.setUserPaymentProfile(_comService.GetUserPaymentProfile(), getUserProfileString());
            }
        }

        /// <summary>
        /// These four hover handlers swap the bar-button image on enter and back on leave.
        /// </summary>
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {            
            buttonCancel.BackgroundImage = Properties.Resources.btn_graybar_hov;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {            
            buttonCancel.BackgroundImage = Properties.Resources.btn_graybar;
        }

        private void buttonBack_MouseEnter(object sender, EventArgs e)
        {            
            buttonBack.BackgroundImage = Properties.Resources.btn_graybar_hov;
        }

        private void buttonBack_MouseLeave(object sender, EventArgs e)
        {            
            buttonBack.BackgroundImage = Properties.Resources.btn_graybar;
        }

        /// <summary>
        /// Opens the feedback page in the default browser through Process.Start; if that fails, the
        /// error box is shown instead.
        /// </summary>
        private void pictureBoxFeedback_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string link = "http://www.presentation-vendor.example/feedback.html";
                Process browser = new Process();
                Process.Start(link);
                Log.WriteLine(Log.MsgType.IMPORTANT, "Activate browser for Feedback. URL= " + link);
            }
            catch (Exception ex)
            {
                ShowMessageBox(Resources.ErrorRuningBrowser, ex.Message);
            }
            return;
        }

        private void pictureBoxFeedback_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxFeedback.Image = Properties.Resources.btn_feedback_hov;
        }

        private void pictureBoxFeedback_MouseLeave(object sender, EventArgs e)
        {            
            pictureBoxFeedback.Image = Properties.Resources.btn_feedback;
        }

        /// <summary>
        /// Same as the feedback click, but opens the home page.
        /// </summary>
        private void pictureBoxLogo_Click(object sender, EventArgs e)
        {
            try
            {
                string link = "http://www.presentation-vendor.example/";
                Process browser = new Process();
                Process.Start(link);
                Log.WriteLine(Log.MsgType.IMPORTANT, "Activate browser for Homepage. URL= " + link);
            }
            catch (Exception ex)
            {
                ShowMessageBox(Resources.ErrorRuningBrowser, ex.Message);
            }
        }

        /// <summary>
        /// PowerPoint's ActivePresentation throws when no presentation is open; the catch turns
        /// that case into false.
        /// </summary>
        private bool isActivePresentation()
        {
            try
            {
                if (_application.ActivePresentation != null)
                {
                    return true;
                }
            }
            catch {}
            
            return false;
        }
        
        /// <summary>
        /// Keeps _resizedNow true between the resize-start and resize-stop messages. Every message,
        /// including these two, still goes to base.WndProc.
        /// </summary>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // start resizing
                case 0x0214:
                    {
                        _resizedNow = true;
                        break;
                    }
                // stop resizing
                case 0x0232:                    
                    {
                        _resizedNow = false;
                        break;
                    }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Handles a promotion service message when the details page loads. Data that is not a
        /// ShowPromotion returns early and leaves the message in place. The two known promotion
        /// types each open their window, and the message is deleted afterwards.
        /// </summary>
        private void ShowPromotions(ServiceMessage msg)
        {
            ShowPromotion show = msg.Data as ShowPromotion;
            if (show == null)
            {
                return;
            }

            if (show.PromotionType == ShowPromotion.PromotionTypeEnum.Twitter)
            {
                ShowPromotionTwitter(ShowPromotion.PromotionTypeEnum.Twitter.ToString());
            }

            if (show.PromotionType == ShowPromotion.PromotionTypeEnum.PremiumUpgrade)
            {
                DisplayUpgradeWindow();
            }
                       
            _comService.DeleteServiceMessage(msg);
        }
        
        /// <summary>
        /// Shows the Twitter promotion unless its name is already in the comma-joined opt-out list
        /// under HKEY_LOCAL_MACHINE. Accepting upgrades the user on the server and refreshes the
        /// profile without the host upgrade action. "Never again" adds the name to the list; for
        /// example, a missing value becomes ",Twitter". The check uses a substring match, so the
        /// list is not split.
        /// </summary>
        private void ShowPromotionTwitter(string promotionType)
        {
            string types = MyRegistry.ReadStr(MyRegistry.Root.HKEY_LOCAL_MACHINE, _settings.RegistryPath, "NoPromotions");
            if (types == null)
            {
                types = "";
            }
            else if (types.Contains(promotionType))
            {
                return; // no promotion was displayed for the user
            }

            FormPromotion formPromotion = new FormPromotion();
            formPromotion.ShowDialog();
            if (formPromotion.isPromotion())
            {                
                _comService.UpgradeUserToPremiumPromotion(ShowPromotion.PromotionTypeEnum.Twitter);
                // Cleared so that buttonUpgrade_Click skips the host action and only runs
                // setUpgraded.
                _upgradeAction = null;
                buttonUpgrade_Click();
                MessageBox.Show(Resources.PromotionThankYou, "Thank You", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (formPromotion.isNeverAgain() == true)
            {                
                types = types + "," + promotionType;
                MyRegistry.WriteStr(MyRegistry.Root.HKEY_LOCAL_MACHINE, _settings.RegistryPath, "NoPromotions", types);                
            }
        }

        /// <summary>
        /// Modal upgrade offer; the profile is refreshed only when the form reports a payment.
        /// </summary>
        private void DisplayUpgradeWindow()
        {            
           FormUpgrade formUpgrade = new FormUpgrade(_comService, _settings.DomainDirectory);
           formUpgrade.setVisualParams(Resources.UpgradeToPremiumHead, Resources.UpgradeToPremiumMsg, null);
           formUpgrade.ShowDialog();

            if (formUpgrade.wasPaid() == true)
            {
                setUpgraded();
            }
        }
    }
}
