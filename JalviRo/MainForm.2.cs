namespace JalviRo
{
    using ClientComServices;
    using ClientUtilities;
    using IComService;
    using Microsoft.Office.Interop.PowerPoint;
    using N_Database;
    using N_Domain;
    using N_Downloader;
    using N_Engine;
    using N_EngineGlobals;
    using N_ExtraGlobals;
    using N_MessageForm;
    using N_Presentation;
    using N_Share;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using TalneMex;
    using LanbeTor;
    using Resources = JalviRo.Properties.Resources;

    public class MainForm : Form
    {
        public string _origPresentationName = "";

        public string _origPresentationPath = "";

        private string _errMessage = "";

        /// <summary>
        /// Set to false when the shadow copy could not be made.
        /// </summary>
        private bool _isOriginalShadowCopy = true;

        public MainForm(Microsoft.Office.Interop.PowerPoint.Application application, Settings settings, bool isEnhancePresentation, ClientComService comService, Database database, Action upgradeAction)
        { 
            this.InitializeComponent(); 
            this._isEnhancePresentation = isEnhancePresentation; 
            this._application = application; 
            this._settings = settings; 
            this._comService = comService; 
            this._database = database; 
            this._upgradeAction = upgradeAction; 
            // GUIparams is static and outlives the form, so the theme from a previous run is
            // cleared here.
            GUIparams._newTheme = null; 
            this._loginPanel = null; 
            this._detailsAndProcessPanel = null; 
            EngineSettings._pptVersion = Convert.ToDouble(this._application.Version, System.Globalization.CultureInfo.InvariantCulture); 
            this._previewPanel = new UCpreview(this); 
            this._registrationPanel = null; 
            Log.OpenLogFile(this._settings.LogDirectory); 
            this._engine = new Engine(application, userAbort); 
            this._domainFiles = new DomainFiles(this._comService, this._settings.DomainDirectory, this._settings.TempDirectory); 
            this._domainFiles._domainDoneEvent += this.DomainFilesDoneEvent; 
            this.labelDesignerInfo.Visible = this._settings.DesignerMode; 
            this._previewPanel.setDesignerMode(this._settings.DesignerMode); 
            this._isStopEnhance = false; 
            this.displayVersions(); 
            this.setToolTips(); 
            // Reading Handle creates the window handle before the form is shown.
            SysFunctions.ShowWindowInTaskbar(this.Handle);
        }

        private void userAbort()
        {
            // Closes only when closeFormDuring asked for a deferred close. The flag is cleared
            // first so a repeated callback cannot close twice.
            if (this._closeTheForm) { this._closeTheForm = false; this.closeForm(); }
        }

        private void displayVersions()
        {
            Log.WriteLine("VelleTec Versions: " + this._settings.VersionMajor + "." + this._settings.VersionMinor + "." + this._settings.VersionBuild); this.displayUserRole();
        }

        private void displayUserRole()
        {
            try
            {
                // Builds a comma-prefixed list such as ",User,Admin". A failure is only logged.
                WindowsIdentity current = WindowsIdentity.GetCurrent(); WindowsPrincipal WindowsPrincipal = new WindowsPrincipal(current); string text = ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.User) ? ",User" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.AccountOperator) ? ",AccountOperator" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator) ? ",Admin" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.BackupOperator) ? ",BackupOperator" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.Guest) ? ",Guest" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.PowerUser) ? ",PowerUser" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.PrintOperator) ? ",PrintOperator" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.Replicator) ? ",Replicator" : ""; text += WindowsPrincipal.IsInRole(WindowsBuiltInRole.SystemOperator) ? ",SystemOperator" : ""; Log.WriteLine(text);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Cannot get user role. Error:" + ex);
            }
        }

        private void setToolTips()
        {
            this.toolTip1.SetToolTip(this.pictureBoxFeedback, Resources.ToolTipMainFormFeedback); this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipMainFormCancelMainForm);
        }

        private void setEngineSettings()
        {
            EngineSettings.DomainDirectory = this._settings.DomainDirectory; EngineSettings.TempDirectory = this._settings.TempDirectory; EngineSettings.WordNetDirectory = this._settings.WordNetDirectory; EngineSettings.HunposDirectory = this._settings.HunPosDirectory; EngineSettings.LinkToSiteUpgrade = Resources.LinkToSiteUpgrade;
            // Payment profile codes: 1 and any unknown value map to BASIC, 8 to TRIAL, 2, 4 and 16
            // to PREMIUM, and 32 to STANDARD. getUserProfileString labels the same codes.
            switch(this._comService.GetUserPaymentProfile())
            {
                case 1:
                {
                    EngineSettings._userClass = UserPaymentProfile.BASIC_USER; break;
                }
                case 8:
                {
                    EngineSettings._userClass = UserPaymentProfile.TRIAL_USER; break;
                }
                case 2:
                case 4:
                case 16:
                {
                    EngineSettings._userClass = UserPaymentProfile.PREMIUM_USER; break;
                }
                case 32:
                {
                    EngineSettings._userClass = UserPaymentProfile.STANDARD_USER; break;
                }
                default:
                {
                    EngineSettings._userClass = UserPaymentProfile.BASIC_USER; break;
                }
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            string powerpointVersion = PowerPointVersion.GetPowerpointVersion(this._application);
            // Start's result picks the path. True waits for LoginDoneEvent from the service; false
            // skips the wait and runs the login path at once as a success.
            if (this._comService.Start(this._settings.ComServiceURI, this._settings.Username, this._settings.Password, this._settings.ClientSN, this._settings.TrackId, this._settings.VersionMajor, this._settings.VersionMinor, this._settings.VersionBuild, this._settings.VersionRevision, powerpointVersion, this._settings.ProxyServer, this._settings.ProxyPort))
            {
                this._comService._loginDoneEvent += this.LoginDoneEvent;
                this.LoadLoginPage();
            }
            else { this.LoadLoginPage(); this.LoginDoneEvent(true); }
            string text = "***************** START Enhance Form *****************"; Log.WriteLine(text); this._comService.LogFileUpdate(text);
        }

        /// <summary>
        /// REGISTER asks with a plain Yes/No box. Running enhances stop without asking. Every other
        /// state asks through FormStopVelleTec.
        /// </summary>
        public void buttonCancel_Click(object sender, EventArgs e)
        {
            switch(this._buttonStatus)
            {
                case ButtonStatuses.LOGIN: { this.CancelClick_Ask(); break; }
                case ButtonStatuses.REGISTER: { this.CancelClick_Register(); break; }
                case ButtonStatuses.DETAILS: { this.CancelClick_Ask(); break; }
                case ButtonStatuses.SELECT_SLIDES: { this.CancelClick_Ask(); break; }
                case ButtonStatuses.ENHANCE: { this.StopEnhance(); break; }
                case ButtonStatuses.ENHANCE_SLIDES: { this.StopEnhance(); break; }
                case ButtonStatuses.PREVIEW: { this.CancelClick_Ask(); break; }
            }
        }

        public void closeFormDuring()
        {
            // The window is moved off-screen first so it disappears at once, even when the close
            // itself is deferred.
            this.Top = -3000; this.Left = -3000;
            if ((this._buttonStatus != ButtonStatuses.PREVIEW && this._buttonStatus != ButtonStatuses.ENHANCE && this._buttonStatus != ButtonStatuses.ENHANCE_SLIDES) || (this._buttonStatus == ButtonStatuses.PREVIEW && this._previewPanel != null && !this._previewPanel._duringRedesign))
            {
                this.closeForm(); return;
            }
            // During an enhance, or a preview that is still redesigning, the close is deferred.
            // The engine is stopped, and userAbort, the abort callback handed to the Engine,
            // performs the close.
            this._closeTheForm = true; this._isStopEnhance = true; this._engine.stop();
        }

        /// <summary>
        /// Rechecks the database lists, then starts the engine. In enhance mode a mood above 0 is
        /// required. In slide mode the mood is fixed at 1, images are kept, and template, scheme
        /// and transition come from CustomTags.
        /// </summary>
        public void RunEnhance()
        {
            int moodValue;
            if (this.checkDatabaseData())
            {
                moodValue = 0;
                if (this._isEnhancePresentation) { moodValue = this._detailsAndProcessPanel.getMoodValue(); }
                if (moodValue > 0 || !this._isEnhancePresentation)
                {
                    if (this._buttonStatus == ButtonStatuses.SELECT_SLIDES)
                    {
                        GUIparams._maintainImages = true; GUIparams._maintainTheme = CustomTags._keepTemplate.Value; GUIparams._redesignSlideNum = -1; GUIparams._mood = 1; GUIparams._debugChosenSchemeID = CustomTags._schemeID.Value; GUIparams._newTransition = CustomTags._transition;
                    }
                    else
                    {
                        GUIparams._redesignSlideNum = -1; GUIparams._mood = moodValue; GUIparams._debugChosenSchemeID = this._detailsAndProcessPanel.getDebugChosenSchemeID();
                    }
                    // Cleared before starting so that an earlier cancel does not hide this run's
                    // error message.
                    this._isStopEnhance = false; bool flag;
                    if (this._isEnhancePresentation)
                    {
                        Log.WriteLine("Performing ENHANCE");
                        flag = this._engine.engineer(new AnalysisEvent(this._detailsAndProcessPanel.processUpdate), new ProcessingDoneEvent(this.ProcessDone), new AddPresentation(addPresentation), new OpenPresentation(openPresentation), new CleanPrevPres(cleanPrevPres), this._comService, this._database, this._origPresentation, this._origPresentationName, this._origPresentationPath);
                    }
                    else
                    {
                        Log.WriteLine("Performing RE-ENHANCE");
                        flag = this._engine.engineer(new AnalysisEvent(this._selectSlidesPanel.ProcessUpdate), new ProcessingDoneEvent(this.ProcessDone), new AddPresentation(addPresentation), new OpenPresentation(openPresentation), new CleanPrevPres(cleanPrevPres), this._comService, this._database, this._origPresentation, this._origPresentationName, this._origPresentationPath);
                    }
                    if (flag)
                    {
                        // The label for scheme 12 is "Design# 12". The slide count is read from
                        // whichever presentation is active at this moment.
                        int count = this._application.ActivePresentation.Slides.Count; string slideType = "Design# " + GUIparams._debugChosenSchemeID.ToString(); this.sendEvent("StartEnhance", slideType, count);
                        if (this._isEnhancePresentation)
                        {
                            this._detailsAndProcessPanel.enableProcess(); this._buttonStatus = ButtonStatuses.ENHANCE;
                        }
                        else
                        {
                            this._selectSlidesPanel.enableProcessPanel(); this._buttonStatus = ButtonStatuses.ENHANCE_SLIDES;
                        }
                    }
                    else { this.ShowMessageBox(Resources.NoPresentationToEnhance, ""); }
                }
                else { this.ShowMessageBox(Resources.NoMood, ""); }
            }
        }

        private void timer1_Tick_1(object sender, EventArgs e)
        {
            // Acts only during an enhance or in registration mode, and only while this form is
            // visible.
            if (this._engine == null || (!this._engine._isDuringEnhance && !this.isRegisteration()) || !this.Visible) { return; }
            this.monitorActiveWindow();
        }

        private void monitorActiveWindow()
        {
            var num = 0; var sb = new StringBuilder(256); num = SysFunctions.GetForegroundWindow();
            if (SysFunctions.GetWindowText(num, sb, 256) <= 0) { return; }
            string text = sb.ToString();
            // When a PowerPoint window is in the foreground, focus is pulled back to this form.
            // Titles are read into a 256-character buffer, and an empty title or a failed call
            // skips the check.
            if (!text.Contains("Microsoft PowerPoint")) { return; }
            this.Focus();
        }

        public void checkConnection()
        {
            // Order: server connection, then database state, then the enhance.
            if (this._comService.GetConnectionStatus() == ClientComService.Status.LoggedIn)
            {
                if (this._database.GetStatus() == Database.DBStatus.OK) { this.RunEnhance(); return; }
                this.ShowMessageBox(Resources.UpdatingDatabaseError, this._database.GetErrMessage());
            }
            else { this.ShowMessageBox(Resources.NoConnectionToServers, this._comService.GetErrMessage()); }
        }

        /// <summary>
        /// Both the scheme list and the layout list must be non-empty.
        /// </summary>
        private bool checkDatabaseData()
        {
            if (this._database.isSchemeListEmpty()) { this.ShowMessageBox(Resources.NoSchemes, ""); return false; }
            if (!this._database.isLayoutListEmpty()) { return true; }
            this.ShowMessageBox(Resources.NoLayouts, ""); return false;
        }

        public void SavePresentation()
        {
            string newname = this._engine.savePresentation();
            if (newname != null)
            {
                Log.WriteLine("PREVIEW: Save Presentation"); this.sendEvent("SavePresentation", "", this._engine.getNumberOfSlides()); this.closeForm();
                // closeForm runs closeAll, which closes the hidden shadow copy, when one was made,
                // before the temp files are deleted; the user's open presentation is not closed.
            }
        }

        private void closeForm()
        {
            // _closeNow must be set before Close so FormClosing runs closeAll instead of asking
            // the user again. Invoke lets worker-thread callers use this as well.
            this._closeNow = true; this.Invoke(new Action(this.Close));
        }

        private void CancelClick_Register()
        {
            DialogResult dialogResult = MessageBox.Show(Resources.CancelClickRegister, "Exit?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes) { this.closeForm(); }
        }

        private void CancelClick_Ask()
        {
            this.askCloseForm(this.actualClose);
        }

        private void actualClose()
        {
            this.Top = -3000; this.Left = -3000; Log.WriteLine("Closing VelleTec - User clicked cancel button"); this.killSelectedSlidesPanel(); this.closeForm();
        }

        private void askCloseForm(Action doClose)
        {
            // The static flag is set before the window is shown, so repeated clicks or close
            // attempts while it is open never open a second confirmation window.
            if (FormStopVelleTec._isOpen) { return; }
            FormStopVelleTec._isOpen = true;
            new FormStopVelleTec(doClose).Show();
        }

        private void killSelectedSlidesPanel()
        {
            if (this._selectSlidesPanel != null) { this._selectSlidesPanel.cleanSlides(); this._selectSlidesPanel.Dispose(); this._selectSlidesPanel = null; GC.Collect(); }
        }

        public void restartButton()
        {
            // Redraw is paused while the question is open and restored if the user declines. On
            // Yes the preview panel is kept for reuse and only its images are released.
            this._previewPanel.setRedraw(false);
            string text = "Style Gallery";
            if (!this._isEnhancePresentation) { text = "Slide Gallery"; }
            if (MessageBox.Show(Resources.BackDiscardPresentation + text + "?", "Discard?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) { this._previewPanel.setRedraw(true); return; }
            Log.WriteLine("User pushed BACK"); this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipMainFormCancelMainForm); this.buttonBack.Visible = false; this._previewPanel.releaseImages(); GUIparams._redesignSlideNum = -1; this.mainPanel.Controls.Remove(this._previewPanel);
            if (this._isEnhancePresentation) { this.LoadDetailAndProcessPage(); return; }
            this.LoadSelectSlidesPage();
        }

        /// <summary>
        /// Called through the engine's done callback. The result is stored in fields and the finish
        /// handler is queued to the UI thread, which reads them later.
        /// </summary>
        private void ProcessDone(bool isException, string errMessage)
        {
            this._isException = isException; this._errMessage = errMessage;
            try
            {
                if (this._isEnhancePresentation) { this.BeginInvoke(new Enhancement_Finished(this.EnhancementFinished)); }
                else { this.BeginInvoke(new Enhancement_Finished(this.EnhancementSlideFinished)); }
            }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in ProcessDone - BeginInvoke! Error = " + ex.Message); }
        }

        private void EnhancementFinished()
        {
            if (!this._isException) { this.mainPanel.Controls.Remove(this._detailsAndProcessPanel); this.LoadPreviewPage(); this.sendEvent("DoneEnhance", "", 0); return; }
            // A failure after the user's own stop shows no message. The details page is reloaded
            // either way.
            if (!this._isStopEnhance) { this.ShowMessageBox(Resources.ErrorWhileEnhancment, this._errMessage); }
            this._detailsAndProcessPanel.messageBox(false, ""); this.mainPanel.Controls.Remove(this._detailsAndProcessPanel); this.LoadDetailAndProcessPage();
        }

        private void EnhancementSlideFinished()
        {
            if (!this._isException)
            {
                // The slides panel is disposed before the preview loads.
                this.mainPanel.Controls.Remove(this._selectSlidesPanel); this.killSelectedSlidesPanel(); this.LoadPreviewPage(); this.sendEvent("DoneEnhance", "", 0); return;
            }
            if (!this._isStopEnhance) { this.ShowMessageBox(Resources.ErrorWhileEnhancment, this._errMessage); } this.LoadSelectSlidesPage();
        }

        private void LoginDoneEvent(bool isLoginSuccess)
        {
            if (!isLoginSuccess)
            {
                try { this.BeginInvoke(new LoginFailDelegate(this.LoginFail), this._comService.GetErrMessage()); }
                catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDone - BeginInvoke LoginFail! Error = " + ex.Message); }
            }
            else
            {
                this._comService.UpdateLoginStatistics("PreEnhance"); ServiceMessage serviceMessage = this._comService.isServiceMessages_ChangeCSN(); 
                if (serviceMessage != null) 
                {
                    // Only a positive new CSN is stored. The service message is deleted only after
                    // the registry write succeeds, so a failed write leaves it undeleted.
                    var num = (int)serviceMessage.Data; 
                    if (num > 0) 
                    { 
                        if (MyRegistry.WriteInt(MyRegistry.Root.HKCU, this._settings.RegistryPath, "CSN", num)) 
                        { 
                            this._comService.DeleteServiceMessage(serviceMessage); 
                            Log.WriteLine(Log.MsgType.INFORMATION, "Client changed CSN! newCSN=" + num); this.sendEvent("ChangeCSN", "", num); 
                        } 
                        else { Log.WriteLine(Log.MsgType.ERROR, "Could NOT change client CSN = " + num); } 
                    } 
                }
                // Three outcomes: registration mode shows registration, domain files that need
                // downloading are fetched first, and otherwise the database is read directly.
                bool flag = this.isRegisteration(); 
                if (flag)
                { try { this.BeginInvoke(new ShowRegistrationFormDelegate(this.ShowRegistrationForm)); } catch (Exception ex2) { Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDoneEvent - BeginInvoke ShowRegistrationForm! Error = " + ex2.Message); } }
                else if (this._domainFiles.isNeedDownloadDomainFiles())
                {
                    try { this.BeginInvoke(new LoginChangeTextDelegate(this.LoginChangeText), Resources.LoadingDomainFilesStart + Resources.LoadingDomainFilesEnd); } catch (Exception ex3) { Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDone - LoginChangeText! Error = " + ex3.Message); }
                    // Progress handlers are cleared before this one is attached, so only
                    // domain-file progress updates the login text. DomainFilesDoneEvent detaches
                    // it.
                    this._comService._httpFileService.ClearDownloadProgressEvent(); this._comService._httpFileService._downloadProgress += this.DomainProgress; this._domainFiles.LoadDomainFiles();
                }
                else { this.StartReadingDatabase(); }
            }
        }

        /// <summary>
        /// Gate before an enhance. It requires an open, writable presentation, Open XML files not
        /// blocked, and VBA available; each check is skipped in registration mode. A failed
        /// file-block or VBA check closes the form with _closeNow set, so no confirmation appears.
        /// Returns true when the enhance may proceed.
        /// </summary>
        public bool beforeEnhance()
        {
            if (!NewPresentation.origPresentationExists(this._application) && !this.isRegisteration()) { MessageBox.Show(new Form() { TopMost = true }, "No PowerPoint presentation is open. \r\nNothing to enhance !", "No Presentation", MessageBoxButtons.OK, MessageBoxIcon.Hand); return false; }
            if (NewPresentation.isReadOnly(this._application) && !this.isRegisteration()) { MessageBox.Show(new Form() { TopMost = true }, "VelleTec cannot enhance Read-Only presentations. \r\nPlease save presentation to a different location.", "Read-Only Presentation", MessageBoxButtons.OK, MessageBoxIcon.Hand); Log.WriteLine(Log.MsgType.WARNING, "VelleTec cannot enhance Read-Only presentations (for example, we cannot save them)"); return false; }
            if (this.displayFileBlocked() && !this.isRegisteration()) { this._comService.LogUpdate("FILE_BLOCKED", "User adviced to go to security center"); this._closeNow = true; this.BeginInvoke(new Action(this.Close)); return false; }
            if (!this.displayVBAInstalled() && !this.isRegisteration()) { this._comService.LogUpdate("VBA not installed", "User was adviced to install VBA"); this._closeNow = true; this.BeginInvoke(new Action(this.Close)); return false; }
            NewPresentation.removePassword(this._application);
            // The shadow copy is made only while none exists; later calls reuse it. A BASIC user
            // with more than 1000 slides must pay in the upgrade window, or the form closes.
            if (this._origPresentation == null && NewPresentation.origPresentationExists(this._application))
            {
                Microsoft.Office.Interop.PowerPoint.Presentation application = this._application.ActivePresentation; if (EngineSettings._userClass == UserPaymentProfile.BASIC_USER && application != null && application.Slides.Count > 1000 && !this.displaySlideLimitWindow(application)) { this.closeForm(); return false; } this.useCopyOfOriginal();
            }
            return true;
        }

        private void useCopyOfOriginal()
        {
            OrigPresCopyFilename.randomize();
            string text = OrigPresCopyFilename.get();
            // Only the file name of the generated path is kept. The copy goes to TempDirectory
            // with an "o_" prefix: "abc.pptx" with TempDirectory "C:\Temp" becomes
            // "C:\Temp\o_abc.pptx".
            text = this._settings.TempDirectory + "\\o_" + Path.GetFileName(text);
            // Name and Path are taken before SaveCopyAs so the engine receives the user's own file
            // name, not the temp copy's. The copy is reopened hidden and untitled. If SaveCopyAs
            // or Open fails, _origPresentation stays null and callers fall back to
            // ActivePresentation.
            try { this._origPresentationName = this._application.ActivePresentation.Name; this._origPresentationPath = this._application.ActivePresentation.Path; this._application.ActivePresentation.SaveCopyAs(text, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Microsoft.Office.Core.MsoTriState.msoFalse); this._origPresentation = this._application.Presentations.Open(text, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse); Log.WriteLine("Shadow-Copy of original presentation saved successfully"); this._isOriginalShadowCopy = true; }
            catch (Exception ex) { Log.WriteError("Could not SaveCopyAs a Shadow-Copy of the original presentation, trying using the original presentation directly (old method)", ex); this._isOriginalShadowCopy = false; }
        }

        private void LoginChangeText(string msg)
        {
            this._loginPanel.SetText(msg);
        }

        private void ShowRegistrationForm()
        {
            if (this.isRegInfoInRegistry()) { this.AfterRegistration(); return; }
            this.mainPanel.Controls.Remove(this._loginPanel); this.LoadRegistrationPage();
        }

        private void DomainProgress(int precentage)
        {
            string text = Resources.LoadingDomainFilesStart + " (" + precentage + "%)" + Resources.LoadingDomainFilesEnd;
            try { this.BeginInvoke(new LoginChangeTextDelegate(this.LoginChangeText), text); }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in DomainProgress - LoginChangeText! Error = " + ex.Message); }
        }

        private void DomainFilesDoneEvent()
        {
            this._comService._httpFileService._downloadProgress -= this.DomainProgress;
            if (this._domainFiles.GetStatus() == DomainFiles.DomainStatus.OK) { this.StartReadingDatabase(); return; }
            try { this.BeginInvoke(new LoginFailDelegate(this.LoginFail), this._domainFiles.GetErrorMsg()); }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in DomainDone - BeginInvoke LoginFail! Error = " + ex.Message); }
        }

        private void StartReadingDatabase()
        {
            // The stop flag is checked before and after ReadDatabase so that a stop or close
            // during the read does not advance to the next page.
            if (this._isStopEnhance) { return; }
            // When ReadDatabase returns true, completion arrives through _dbDoneReadingEvent and
            // DBProgress feeds the login text. When it returns false, no event is awaited and the
            // result is handled at once.
            if (this._database.ReadDatabase())
            {
                if (this._isStopEnhance) { return; }
                try { this.BeginInvoke(new LoginChangeTextDelegate(this.LoginChangeText), Resources.UpdatingDatabaseStart + Resources.UpdatingDatabaseEnd); }
                catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in StartReadingDatabase - LoginChangeText! Error = " + ex.Message); }
                this._database._dbDoneReadingEvent += this.DBReadingDoneEvent; this._comService._httpFileService.ClearDownloadProgressEvent(); this._comService._httpFileService._downloadProgress += this.DBProgress;
            }
            else { this.DBReadingDoneEvent(); }
        }

        private void DBProgress(int precentage)
        {
            string text = Resources.UpdatingDatabaseStart + " (" + precentage + "%)" + Resources.UpdatingDatabaseEnd;
            try { this.BeginInvoke(new LoginChangeTextDelegate(this.LoginChangeText), text); }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in DBProgress - LoginChangeText! Error = " + ex.Message); }
        }

        private void DBReadingDoneEvent()
        {
            if (this._isStopEnhance) { return; }
            this._comService._httpFileService._downloadProgress -= this.DBProgress;
            if (this._database.GetStatus() == Database.DBStatus.OK) { try { this.BeginInvoke(new DBReadingDoneDelegate(this.DBReadingDone)); } catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception in DBReadingDoneEvent - BeginInvoke! Error = " + ex.Message); } }
            else { try { this.BeginInvoke(new LoginFailDelegate(this.LoginFail), this._database.GetErrMessage()); } catch (Exception ex2) { Log.WriteLine(Log.MsgType.ERROR, "Exception in DBReadingDoneEvent - BeginInvoke LoginFail! Error = " + ex2.Message); } }
        }

        private void ShowToturial()
        {
            try { FormWebDemo formWebDemo = new FormWebDemo(this._settings.InstallDirectory + "\\demo.pptx", this._application); formWebDemo.ShowDialog(); }
            catch (Exception ex) { Log.WriteError("Exception in ShowToturial", ex); }
        }

        private void DBReadingDone()
        {
            // In registration state the database result is ignored, because the registration flow
            // owns the window.
            if (this._buttonStatus == ButtonStatuses.REGISTER) { return; }
            // Must run before the page loads: LoadDetailAndProcessPage reads
            // EngineSettings._userClass for the slide limit.
            this.setEngineSettings(); 
            if (this._isEnhancePresentation) { this._comService.UpdateLoginStatistics("Enhance"); }
            else { this._comService.UpdateLoginStatistics("ReEnhance"); }
            if (this._isEnhancePresentation) { this.LoadDetailAndProcessPage(); }
            else { this.LoadSelectSlidesPage(); }
            // Both loaders above replace the login and registration pages with Controls.Clear, so
            // their references are dropped here.
            this.ChangeLogo(); this._loginPanel = null; this._registrationPanel = null;
        }

        private void LoginFail(string msg)
        {
            this.sendEvent("LoginFail", msg, 0); this._loginPanel.LoginFailed(msg);
        }

        private void LoadDetailAndProcessPage()
        {
            this.resetAbortEnhance(); this.SuspendLayout(); this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipMainFormCancelMainForm); this.toolTip1.SetToolTip(this.buttonBack, Resources.ToolTipMainFormBackEnhancePresentation); string[] moods; bool keepImage, keepTemplate, internalUse;
            // The panel is built once. Later visits clean it and keep the moods and checkboxes
            // from the first build.
            if (this._detailsAndProcessPanel != null) { this._detailsAndProcessPanel.clean(); }
            else
            {
                this._detailsAndProcessPanel = new UCDetailsAndProcess(this, this._settings.DomainDirectory, this._database._schemesList, this._comService.GetUsername(), this.getUserProfileString(), this._comService.GetUserPaymentProfile()); this._detailsAndProcessPanel.setDesignerMode(this._settings.DesignerMode); this._comService.UserInfo(out moods, out keepImage, out keepTemplate, out internalUse); this.setCheckboxes(keepImage, keepTemplate, internalUse); this._detailsAndProcessPanel.setMoods(moods);
            }
            this._buttonStatus = ButtonStatuses.DETAILS; this.buttonCancel.Text = "EXIT"; this._detailsAndProcessPanel.Dock = DockStyle.Fill; this.mainPanel.Controls.Clear(); this.mainPanel.Controls.Add(this._detailsAndProcessPanel); this.FormBorderStyle = FormBorderStyle.Sizable; this.ResumeLayout(); Microsoft.Office.Interop.PowerPoint.Presentation presentation = this._origPresentation; 
            if (presentation == null && NewPresentation.origPresentationExists(this._application)) { presentation = this._application.ActivePresentation; }
            // The slide limit is measured on the shadow copy when present, otherwise on the active
            // presentation. Promotions show only when the limit window is not needed, and
            // declining the upgrade closes the form.
            if (EngineSettings._userClass == UserPaymentProfile.BASIC_USER && presentation != null && presentation.Slides.Count > 1000)
            {
                if (!this.displaySlideLimitWindow(presentation)) { this.closeForm(); return; }
            }
            else
            {
                ServiceMessage serviceMessage = this._comService.isServiceMessages_ShowPromotion(); if (serviceMessage != null) { this.ShowPromotions(serviceMessage); }
            }
        }

        private void resetAbortEnhance()
        {
            // Clears both the form's flag and the shared ExtraGlobals flag so a previous stop does
            // not carry over.
            this._isStopEnhance = false; ExtraGlobals._stopEnhance = false;
        }

        public string getUserProfileString()
        {
            int userPaymentProfile = this._comService.GetUserPaymentProfile(); string result = "";
            // Labels follow the codes in setEngineSettings. 2, 4 and 16 show as "Pro User", while
            // 8 and unknown codes give an empty label.
            switch(userPaymentProfile)
            {
                case 1:
                {
                    result = "Basic User"; break;
                }
                case 2:
                case 4:
                case 16:
                {
                    result = "Pro User"; break;
                }
                case 32:
                {
                    result = "Standard User"; break;
                }
                case 8:
                {
                    result = ""; break;
                }
            }
            return result;
        }

        private void setCheckboxes(bool keepImage, bool keepTemplate, bool internalUse)
        {
            // keepImage forces image keeping without a checkbox. The template and internal-use
            // checkboxes start unchecked, matching the false values set here. With neither
            // checkbox, the panel shows its no-settings state.
            this._detailsAndProcessPanel.clearCheckboxes(); GUIparams._maintainImages = false; GUIparams._maintainTheme = false; if (keepImage) { GUIparams._maintainImages = true; }
            if (keepTemplate) { GUIparams._maintainTheme = false; this._detailsAndProcessPanel.addCheckbox(this.setKeepTemplate, "Keep My Template", "Select this Checkbox to use the same template in the enhanced presentation as in the original one.", false); }
            if (internalUse) { GUIparams._internalUse = false; this._detailsAndProcessPanel.addCheckbox(this.setInternalUse, "Internal Use", "This Checkbox is for internal use.", false); }
            if (!internalUse && !keepTemplate) { this._detailsAndProcessPanel.setNoSettings(); }
        }

        private void setKeepImage(bool c)
        {
            GUIparams._maintainImages = c;
        }

        private void setKeepTemplate(bool c)
        {
            GUIparams._maintainTheme = c;
        }

        private void setInternalUse(bool c)
        {
            GUIparams._internalUse = c;
        }

        private void LoadSelectSlidesPage()
        {
            // The previous slides panel is disposed before a new one is built, from the shadow
            // copy or, when none exists, from the active presentation.
            this.FormBorderStyle = FormBorderStyle.Sizable; this._buttonStatus = ButtonStatuses.SELECT_SLIDES; this.buttonCancel.Text = "CANCEL"; this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipMainFormCancelMainForm); this.toolTip1.SetToolTip(this.buttonBack, Resources.ToolTipMainFormBackReEnhance); this.killSelectedSlidesPanel();
            if (this._origPresentation != null) { this._selectSlidesPanel = new UCSelectSlides(this._origPresentation, this._settings.TempDirectory, this.GetGuideFilePath(), this.reEnhance); }
            else { this._selectSlidesPanel = new UCSelectSlides(this._application.ActivePresentation, this._settings.TempDirectory, this.GetGuideFilePath(), this.reEnhance); }
            GC.Collect(); this._selectSlidesPanel.init(); this._selectSlidesPanel.Dock = DockStyle.Fill; this.mainPanel.Controls.Clear(); this.mainPanel.Controls.Add(this._selectSlidesPanel); this.Refresh();
        }

        private void reEnhance()
        {
            if (!this.beforeEnhance()) { return; }
            // The selection is stored in CustomTags before checkConnection, which may start the
            // engine.
            this._selectSlidesPanel.enableControls(false); CustomTags._selectedSlides = this._selectSlidesPanel.getSelectedSlides(); this.checkConnection();
        }

        private void LoadPreviewPage()
        {
            this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipMainFormCancelPreview);
            if (this._origPresentation != null) { this._previewPanel.setTitles(this._origPresentation.Name, this._comService.GetUsername(), this.getUserProfileString(), this._comService.GetUserPaymentProfile()); }
            else { this._previewPanel.setTitles(this._application.ActivePresentation.Name, this._comService.GetUsername(), this.getUserProfileString(), this._comService.GetUserPaymentProfile()); }
            // A thumbnail failure is reported, but the preview is still shown.
            this.FormBorderStyle = FormBorderStyle.Sizable; this._buttonStatus = ButtonStatuses.PREVIEW; if (!this._previewPanel.updateImages()) { this.ShowMessageBox(Resources.ErrorWhileUpdateThumb, this._previewPanel.getErrorMsg()); }
            // adjustScrollBar runs last, after the panel is docked and the form refreshed.
            this.buttonCancel.Text = "CANCEL"; this.buttonBack.Visible = true; this._previewPanel.setRedraw(true); this.mainPanel.Controls.Add(this._previewPanel); this._previewPanel.markCurrentSlide(); this._previewPanel.Dock = DockStyle.Fill; this.Refresh(); this._previewPanel.adjustScrollBar();
        }

        private void LoadLoginPage()
        {
            this._loginPanel = new UCLogin(this._settings, this._comService, this.closeForm); this.FormBorderStyle = FormBorderStyle.FixedSingle; this._buttonStatus = ButtonStatuses.LOGIN; this._loginPanel.SetText(Resources.LoginInProcess); this.buttonCancel.Text = "CANCEL"; this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipLoginCancel); this.mainPanel.Controls.Add(this._loginPanel); this._loginPanel.Dock = DockStyle.Fill; this.Refresh();
        }

        private void LoadRegistrationPage()
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle; this._registrationPanel = new UCRegister(this, this._settings.RegistryPath, this._settings.Username, this._settings.ActivationCode); this._buttonStatus = ButtonStatuses.REGISTER; this.buttonCancel.Text = "EXIT"; this.toolTip1.SetToolTip(this.buttonCancel, Resources.ToolTipRegisterCancel); this.mainPanel.Controls.Add(this._registrationPanel); this._registrationPanel.Dock = DockStyle.Fill; this.Refresh();
        }

        public void closeAll(FormClosingEventArgs e)
        {
            this._comService.LogFileUpdate("Closing VelleTec - " + e.CloseReason); this.killSelectedSlidesPanel(); this.pictureBoxLogo.Image = null; if (this._previewPanel != null) { this._previewPanel.releaseImages(); }
            // Order: panels and images first, then the engine is stopped, freed and nulled, and the
            // hidden shadow copy is closed. Only after that is every file in TempDirectory
            // deleted, the shadow copy among them.
            if (this._detailsAndProcessPanel != null) { this._detailsAndProcessPanel.releaseImages(); } this._isStopEnhance = true; this._engine.stop(); this._engine.freeMemory(); this._engine.nullPresentation();
            if (this._origPresentation != null && this._isOriginalShadowCopy) { this._origPresentation.Close(); this._origPresentation = null; }
            FileUtil.DeleteAllFiles(this._settings.TempDirectory);
            if (this._domainFiles != null) { this._domainFiles.EndThread(); }
            string text = "***** Presentation Enhance Closed *****"; Log.WriteLine(text); this._comService.LogFileUpdate(text); this.Dispose();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With _closeNow set (by closeForm or a failed check in beforeEnhance), cleanup runs
            // and the close goes ahead. Otherwise a user, Task Manager or shutdown close is
            // cancelled and routed through the confirmation window. Any other close reason passes
            // without closeAll.
            if (this._closeNow) { this.closeAll(e); }
            if (!this._closeNow && (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.WindowsShutDown)) { this.askCloseForm(this.closeFormDuring); e.Cancel = true; }
        }

        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            // The message is logged to the service before the modal window opens. The window gets
            // the presentation path, or "" when none exists on disk.
            this._comService.LogUpdate(mainMessage, detailMessage); string presentationFilename = this.getPresentationFilename(); N_MessageForm.MessageForm MessageForm = new MessageForm(this._comService, presentationFilename); MessageForm.Message(mainMessage, detailMessage); MessageForm.ShowDialog(); MessageForm.Dispose();
        }

        private string getPresentationFilename()
        {
            string text = ""; 
            try { text = OrigPresCopyFilename.get(); }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Cannot retrieve saved presentation name for sending with error. Error:" + ex); }
            // The generated copy path is preferred. If it is empty or missing, the open
            // presentation's FullName is tried. Anything that is not an existing file yields "".
            if (string.IsNullOrEmpty(text) || !File.Exists(text))
            {
                try { if (this._origPresentation != null) { text = this._origPresentation.FullName; } else { text = this._application.ActivePresentation.FullName; } }
                catch (Exception ex2) { Log.WriteLine(Log.MsgType.ERROR, "Cannot retrieve active presentation name for sending with error. Error:" + ex2); }
            }
            if (text == "") { return ""; }
            if (!File.Exists(text)) { return ""; } return text;
        }

        public string GetGuideFilePath()
        {
            return this._settings.GuideDirectory;
        }

        private void StopEnhance()
        {
            if (this._isEnhancePresentation) { this._detailsAndProcessPanel.messageBox(true, Resources.WaitForCancel); }
            else { this._selectSlidesPanel.MessageBox(true, Resources.WaitForCancel); }
            Log.WriteLine(Log.MsgType.INFORMATION, "******** Cancel Button clicked while enhance. Stop enhance *********");
            // The flag is set before stop so the finish handlers suppress the error message for
            // this cancelled run.
            this._isStopEnhance = true; this._engine.stop();
        }

        public void DisplayDesignerInfo(int slideNum)
        { if (this._settings.DesignerMode) { this.labelDesignerInfo.Text = this._engine.getDesignerInfo(slideNum); } }

        public bool isCopiedSlide(int slideNum, out bool notSelected, out bool userCopy, out bool nullLayout)
        {
            return this._engine.isCopiedSlide(slideNum, out notSelected, out userCopy, out nullLayout);
        }

        public bool isButtonStatusEnhance()
        { if (this._buttonStatus == ButtonStatuses.ENHANCE) { return true; } return false; }

        private void ChangeLogo()
        { 
            // DomainDirectory must end with a separator: "C:\Domain\" gives "C:\Domain\logo.png".
            // Any load failure falls back to the built-in logo.
            try { this.pictureBoxLogo.Image = Image.FromFile(this._settings.DomainDirectory + "logo.png"); } 
            catch (Exception ex) { this.pictureBoxLogo.Image = Resources.logo4UI; Log.WriteLine(Log.MsgType.ERROR, "Error reading logo image! Error= " + ex.Message); } 
        }

        private bool isRegisteration()
        {
            // An empty username, or one listed by UnRegistredUsers, puts the form in registration
            // mode.
            if (this._settings.Username == "" || UnRegistredUsers.isUserUnRegistred(this._settings.Username)) { return true; }
            return false;
        }

        public void AfterRegistration()
        {
            this._settings.Username = this._registrationPanel.GetNewUsername(); 
            // The tutorial runs on its own STA thread, as Windows Forms requires. closeFormDuring
            // then closes this form at once, since no enhance or preview is running.
            try { Thread thread = new Thread(this.ShowToturial); thread.SetApartmentState(ApartmentState.STA); thread.Start(); } 
            catch (Exception ex) { Log.WriteError("Exception at open Toturial form.", ex); } 
            this.closeFormDuring();
        }

        /// <summary>
        /// Engine callbacks may run off the UI thread. Invoke runs the COM call on the UI thread
        /// and waits, so NewPresentation._newPres is already set when this returns.
        /// </summary>
        public void openPresentation(string filename)
        {
            this.Invoke(new OpenPresentation(this.openPresentation2), filename);
        }

        private void openPresentation2(string filename)
        {
            // Open(file, ReadOnly false, Untitled true, WithWindow false): the result is writable,
            // untitled and has no window.
            NewPresentation._newPres = this._application.Presentations.Open(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
        }

        public void addPresentation()
        {
            this.Invoke(new AddPresentation(this.addPresentation2));
        }

        private void addPresentation2()
        {
            // Added with no window, like the presentations opened above.
            NewPresentation._newPres = this._application.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);
        }

        public void cleanPrevPres()
        {
            this.Invoke(new CleanPrevPres(MainForm.cleanPrevPres2));
        }

        private static void cleanPrevPres2()
        {
            if (NewPresentation._newPres != null)
            {
                // A failed Close is ignored so that the COM reference is still released below.
                try
                {
                    NewPresentation._newPres.Close();
                }
                catch
                {
                }
                // Release of the COM wrapper is retried every 100 ms with no limit. Because this
                // runs through Invoke, the UI thread is held until it succeeds.
                bool flag = false;
                while (!flag)
                {
                    try
                    {
                        Marshal.ReleaseComObject(NewPresentation._newPres);
                        flag = true;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "Error releasing object, retrying. Error:" + ex);
                        Thread.Sleep(100);
                    }
                }
                // Collect and wait for finalizers so released wrappers are cleaned up before the
                // static slot is cleared. _newPres stays set until then.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                NewPresentation._newPres = null;
            }
        }

        /// <summary>
        /// Any positive OpenXMLFiles value under the 12.0 or 14.0 FileBlock keys counts as blocked,
        /// whether in HKLM or HKCU, native or Wow6432Node. Machine-wide values are checked first,
        /// and user values only when those are clear. An exception also returns true, which closes
        /// the form.
        /// </summary>
        private bool displayFileBlocked()
        {
            var value = false;
            try
            {
                // Registry value names are case-insensitive, so "OpenXmlFiles" reads the same
                // value as "OpenXMLFiles".
                int office2007LMfileblock = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2007CUfileblock = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2010LMfileblock = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2010CUfileblock = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXmlFiles"); int office2007LMfileblock64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2007CUfileblock64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2010LMfileblock64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles"); int office2010CUfileblock64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\PowerPoint\\Security\\FileBlock", "OpenXMLFiles");
                if (office2007LMfileblock > 0 || office2010LMfileblock > 0 || office2007LMfileblock64 > 0 || office2010LMfileblock64 > 0) { Log.WriteLine(Log.MsgType.ERROR, "FILE-BLOCK is ENABLED for All Users, values - office2007LM:" + office2007LMfileblock + " office2010LM:" + office2010LMfileblock + " office2007LM64:" + office2007LMfileblock64 + " office2010LM64:" + office2010LMfileblock64); value = true; }
                if (!value && (office2007CUfileblock > 0 || office2010CUfileblock > 0 || office2007CUfileblock64 > 0 || office2010CUfileblock64 > 0)) { Log.WriteLine(Log.MsgType.ERROR, "FILE-BLOCK is ENABLED for Current User, values - office2007CU:" + office2007CUfileblock + " office2010CU:" + office2010CUfileblock + " office2007CU64:" + office2007CUfileblock64 + " office2010CU64:" + office2010CUfileblock64); value = true; }
                if (!value) { Log.WriteLine("FILE-BLOCK is DISABLED"); return false; }
                MessageBox.Show(new Form() { TopMost = true }, "PowerPoint 2007 files are blocked and cannot be Saved or Opened. \n\nPlease go to (or ask your system admin):\n'File->Options->Trust Center->Trust Center Settings\n->File Block Settings',\n\nand allow Opening and Saving of PowerPoint 2007 files.", "PowerPoint 2007 files are blocked in your PowerPoint", MessageBoxButtons.OK, MessageBoxIcon.Hand); return true;
            }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Cannot check whether FILE-BLOCK is enabled. Error:" + ex); return true; }
        }

        /// <summary>
        /// Returns false when VBA is not installed, or when a positive VBAOff value turns it off
        /// under the same 12.0/14.0, HKLM/HKCU, native/Wow6432Node keys. If the check itself
        /// throws, VBA is treated as present.
        /// </summary>
        private bool displayVBAInstalled()
        {
            try
            {
                int num = SysFunctions.MsiQueryFeatureState(this._application.ProductCode, "VBAFiles");
                // Feature states 1, 3 and 4 count as installed. Any other state shows install
                // instructions and returns false.
                if (num != 1 && num != 3 && num != 4)
                {
                    bool value = false;
                    Log.WriteLine(Log.MsgType.ERROR, "VBA NOT INSTALLED!! Convincing user to install.");
                    OperatingSystem osversion = Environment.OSVersion;
                    // Major 6 with minor version 0, and Major 5, each get their own instruction
                    // text. Every other version gets the "Programs and Features" text.
                    if (osversion.Version.Major == 6 && osversion.Version.Minor == 0)
                    {
                        MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r\n\rINSTRUCTIONS:\r\n- Open the Control Panel\n\r- Select 'Uninstall a Program''\n\r- Right-click 'Microsoft Office [your office version]' and select 'Change'\n\r- Select 'Add or Remove Features' and press 'Continue'\n\r- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n   Applications' and set it to 'Run from my computer'\r\n- Press 'Continue'\r\n- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        value = true;
                    }
                    if (osversion.Version.Major == 5) { MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r\n\rINSTRUCTIONS:\r\n- Open the Control Panel\n\r- Select 'Add or Remove Programs'\n\r- Click 'Microsoft Office [your office version]' and then click 'Change'\n\r- Select 'Add or Remove Features' and press 'Continue'\n\r- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n   Applications' and set it to 'Run from my computer'\r\n- Press 'Continue'\r\n- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Hand); value = true; }
                    if (!value) { MessageBox.Show(new Form() { TopMost = true }, "You must install 'Visual Basic for Applications (VBA)' for VelleTec to Work properly!\n\r\n\rINSTRUCTIONS:\r\n- Open the Control Panel\n\r- Select 'Programs and Features'\n\r- Right-click 'Microsoft Office [your office version]' and select 'Change'\n\r- Select 'Add or Remove Features' and press 'Continue'\n\r- Click the '+' near 'Office Shared Features', find 'Visual Basic for \r\n   Applications' and set it to 'Run from my computer'\r\n- Press 'Continue'\r\n- Close and reopen PowerPoint.", "Visual Basic for Applicatons not installed", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                    return false;
                }
                Log.WriteLine("VBA Installed (see enabled status next)");
                {
                    bool value = false;
                    int office2007LMVBAoff = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Microsoft\\Office\\12.0\\Common", "VBAOff"); int office2007CUVBAoff = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Microsoft\\Office\\12.0\\Common", "VBAOff"); int office2010LMVBAoff = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Microsoft\\Office\\14.0\\Common", "VBAOff"); int office2010CUVBAoff = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Microsoft\\Office\\14.0\\Common", "VBAOff"); int office2007LMVBAoff64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\Common", "VBAOff"); int office2007CUVBAoff64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\Common", "VBAOff"); int office2010LMVBAoff64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKLM, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\Common", "VBAOff"); int office2010CUVBAoff64 = MyRegistry.ReadIntQuiet(MyRegistry.Root.HKCU, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\Common", "VBAOff");
                    if (office2007LMVBAoff > 0 || office2010LMVBAoff > 0 || office2007LMVBAoff64 > 0 || office2010LMVBAoff64 > 0) { Log.WriteLine(Log.MsgType.ERROR, "VBA is DISABLED for All Users"); value = true; }
                    if (!value && (office2007CUVBAoff > 0 || office2010CUVBAoff > 0 || office2007CUVBAoff64 > 0 || office2010CUVBAoff64 > 0)) { Log.WriteLine(Log.MsgType.ERROR, "VBA is DISABLED for Current User"); value = true; }
                    if (!value) { Log.WriteLine("VBA is ENABLED"); return true; }
                    return false;
                }
            }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Cannot check whether VBA is installed. Error:" + ex); return true; }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        { this.restartButton(); }

        public void buttonUpgrade_Click()
        {
            if (this._upgradeAction != null) { this._upgradeAction(); }
            this.setUpgraded();
        }

        public void setUpgraded()
        {
            // setEngineSettings rereads the payment profile, and the open panels are updated to
            // match.
            this.setEngineSettings(); if (this._detailsAndProcessPanel != null) { this._detailsAndProcessPanel.SetUserPaymentProfile(this._comService.GetUserPaymentProfile(), this.getUserProfileString()); }
            if (this._previewPanel != null) { this._previewPanel.setUserPaymentProfile(this._comService.GetUserPaymentProfile(), this.getUserProfileString()); }
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        { this.buttonCancel.BackgroundImage = Resources.btn_graybar_hov; }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        { this.buttonCancel.BackgroundImage = Resources.btn_graybar; }

        private void buttonBack_MouseEnter(object sender, EventArgs e)
        { this.buttonBack.BackgroundImage = Resources.btn_graybar_hov; }

        private void buttonBack_MouseLeave(object sender, EventArgs e)
        { this.buttonBack.BackgroundImage = Resources.btn_graybar; }

        private void pictureBoxFeedback_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string stringToDisplay = "http://www.vendor.example/feedback.html"; new Process(); Process.Start(stringToDisplay); Log.WriteLine(Log.MsgType.INFORMATION, "Activate browser for Feedback. URL= " + stringToDisplay);
            }
            catch (Exception ex) { this.ShowMessageBox(Resources.ErrorRuningBrowser, ex.Message); }
        }

        private void pictureBoxFeedback_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxFeedback.Image = Resources.btn_feedback_hov;
        }

        private void pictureBoxFeedback_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxFeedback.Image = Resources.btn_feedback;
        }

        private void pictureBoxLogo_Click(object sender, EventArgs e)
        {
            try
            {
                string stringToDisplay = "http://www.vendor.example/"; new Process(); Process.Start(stringToDisplay); Log.WriteLine(Log.MsgType.INFORMATION, "Activate browser for Homepage. URL= " + stringToDisplay);
            }
            catch (Exception ex) { this.ShowMessageBox(Resources.ErrorRuningBrowser, ex.Message); }
        }

        private bool isActivePresentation()
        {
            try
            {
                // ActivePresentation throws when no presentation is open, so the catch returns
                // false.
                if (this._application.ActivePresentation == null) { return false; }
                return true;
            }
            catch { return false; }
        }

        private void ShowPromotions(ServiceMessage msg)
        {
            // Messages whose data is not a ShowPromotion are left undeleted. Others are deleted
            // after showing, whatever the user chose.
            ShowPromotion showPromotion = msg.Data as ShowPromotion; if (showPromotion == null) { return; }
            if (showPromotion.PromotionType == ShowPromotion.PromotionTypeEnum.Twitter) { this.ShowPromotionTwitter(ShowPromotion.PromotionTypeEnum.Twitter.ToString()); }
            if (showPromotion.PromotionType == ShowPromotion.PromotionTypeEnum.PremiumUpgrade) { this.displayUpgradeWindow(); }
            this._comService.DeleteServiceMessage(msg);
        }

        private void ShowPromotionTwitter(string promotionType)
        {
            // NoPromotions holds a comma list of declined types, tested by substring. Declining
            // when the list is empty stores ",Twitter".
            string text = MyRegistry.ReadStr(MyRegistry.Root.HKCU, this._settings.RegistryPath, "NoPromotions");
            if (text == null) { text = ""; }
            else if (text.Contains(promotionType)) { return; }
            FormPromotion formPromotion = new FormPromotion();
            formPromotion.ShowDialog();
            if (formPromotion.isPromotion())
            {
                this._comService.UpgradeUserToPremiumPromotion(ShowPromotion.PromotionTypeEnum.Twitter);
                // Cleared so buttonUpgrade_Click only refreshes the profile after the server-side
                // upgrade.
                this._upgradeAction = null;
                this.buttonUpgrade_Click();
                MessageBox.Show(Resources.PromotionThankYou, "Thank You", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (formPromotion.isNeverAgain()) { text = text + "," + promotionType; MyRegistry.WriteStr(MyRegistry.Root.HKCU, this._settings.RegistryPath, "NoPromotions", text); }
        }

        /// <summary>
        /// Returns true only if the user paid. The profile is then refreshed so
        /// EngineSettings._userClass reflects the upgrade.
        /// </summary>
        private bool displaySlideLimitWindow(Microsoft.Office.Interop.PowerPoint.Presentation orig)
        {
            FormUpgrade formUpgrade = new FormUpgrade(this._comService, this._settings.DomainDirectory);
            formUpgrade.setVisualParams("BASIC account is limited to " + 1000 + " slides.", "Your presentation contains " + orig.Slides.Count + " Slides.\n\rUpgrade your account now and enhance your presentation!", Resources.privacy_policy);
            formUpgrade.ShowDialog();
            if (formUpgrade.wasPaid()) { this.setUpgraded(); return true; }
            return false;
        }

        private void displayUpgradeWindow()
        {
            FormUpgrade formUpgrade = new FormUpgrade(this._comService, this._settings.DomainDirectory);
            formUpgrade.setVisualParams(Resources.UpgradeToPremiumHead, Resources.UpgradeToPremiumMsg, null);
            formUpgrade.ShowDialog();
            if (formUpgrade.wasPaid()) { this.setUpgraded(); }
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // _resizedNow is set by one window message and cleared by another. Every message still
            // reaches base.WndProc.
            switch(m.Msg)
            {
                case 532: { this._resizedNow = true; break; }
                case 562: { this._resizedNow = false; break; }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Completes a registration saved earlier in HKCU. Email is required, and Name and Phone
        /// default to "". An existing username returns false so the registration page is shown. A
        /// successful registration deletes the three values so it is not sent again. The panel
        /// built here is the one AfterRegistration reads the new username from.
        /// </summary>
        private bool isRegInfoInRegistry()
        {
            string text = MyRegistry.ReadStr(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Email");
            if (text == null) { return false; } string text2 = MyRegistry.ReadStr(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Name");
            if (text2 == null) { text2 = ""; } string text3 = MyRegistry.ReadStr(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Phone");
            if (text3 == null) { text3 = ""; }
            if (this._comService.isUsernameExist(text)) { return false; }
            this._registrationPanel = new UCRegister(this, this._settings.RegistryPath, this._settings.Username, this._settings.ActivationCode); this._registrationPanel.SetInfo(text, text2, text3);
            if (this._registrationPanel.RegisterUser()) { MyRegistry.DeleteKey(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Email"); MyRegistry.DeleteKey(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Name"); MyRegistry.DeleteKey(MyRegistry.Root.HKCU, this._settings.RegistryRegisterPath, "Phone"); return true; }
            return false;
        }

        private void pictureBoxLiveChat_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxLiveChat.Image = Resources.btn_livechat_hover;
        }

        private void pictureBoxLiveChat_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxLiveChat.Image = Resources.btn_livechat;
        }

        private void pictureBoxLiveChat_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string stringToDisplay = "http://livechat.example/support"; new Process(); Process.Start(stringToDisplay); Log.WriteLine(Log.MsgType.INFORMATION, "Activate browser for live chat. URL= " + stringToDisplay);
            }
            catch (Exception ex) { this.ShowMessageBox(Resources.ErrorRuningBrowser, ex.Message); }
        }

        private void sendEvent(string eventType, string label, float value)
        {
            try
            {
                // Every exception is caught and logged, so sending an event never interrupts the
                // flow.
                HttpSendEvent httpSendEvent = new HttpSendEvent(); httpSendEvent.SendEvent(eventType, this._settings.ClientSN, this._comService.GetUserId(), this._comService.GetUsername(), this._settings.TrackId, label, value, Environment.MachineName);
            }
            catch (Exception ex) { Log.WriteLine(Log.MsgType.ERROR, "Exception at sendEvent in MainForm. Error=" + ex.Message); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) { this.components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// windowOnTopTimer starts enabled at the default 100 ms interval and drives timer1_Tick_1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container(); var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonCancel = new Button(); this.pictureBoxLogo = new PictureBox(); this.labelDesignerInfo = new TextBox(); this.windowOnTopTimer = new System.Windows.Forms.Timer(this.components); this.toolTip1 = new ToolTip(this.components); this.buttonBack = new Button(); this.panelBottom = new Panel(); this.pictureBoxLiveChat = new PictureBox(); this.pictureBoxFeedback = new PictureBox(); this.mainPanel = new Panel();
            ((ISupportInitialize)(this.pictureBoxLogo)).BeginInit(); this.panelBottom.SuspendLayout(); ((ISupportInitialize)(this.pictureBoxLiveChat)).BeginInit(); ((ISupportInitialize)(this.pictureBoxFeedback)).BeginInit(); this.SuspendLayout();
            this.buttonCancel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right)); this.buttonCancel.BackColor = Color.FromArgb(222, 226, 232); this.buttonCancel.BackgroundImage = Resources.btn_graybar; this.buttonCancel.BackgroundImageLayout = ImageLayout.Center; this.buttonCancel.FlatAppearance.BorderSize = 0; this.buttonCancel.FlatStyle = FlatStyle.Flat; this.buttonCancel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))); this.buttonCancel.ForeColor = Color.FromArgb(20, 20, 20); this.buttonCancel.Location = new Point(912, 0); this.buttonCancel.Name = "buttonCancel"; this.buttonCancel.Padding = new Padding(0, 2, 0, 0); this.buttonCancel.Size = new Size(70, 30); this.buttonCancel.TabIndex = 2; this.buttonCancel.Text = "CANCEL"; this.toolTip1.SetToolTip(this.buttonCancel, "Press Cancel to exit VelleTec"); this.buttonCancel.UseVisualStyleBackColor = false; this.buttonCancel.MouseLeave += new EventHandler(this.buttonCancel_MouseLeave); this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click); this.buttonCancel.MouseEnter += new EventHandler(this.buttonCancel_MouseEnter);
            this.pictureBoxLogo.BackColor = Color.Transparent; this.pictureBoxLogo.Image = Resources.logo4UI; this.pictureBoxLogo.Location = new Point(0, 0); this.pictureBoxLogo.Name = "pictureBoxLogo"; this.pictureBoxLogo.Size = new Size(125, 30); this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage; this.pictureBoxLogo.TabIndex = 2; this.pictureBoxLogo.TabStop = false; this.pictureBoxLogo.Click += new EventHandler(this.pictureBoxLogo_Click);
            this.labelDesignerInfo.Font = new Font("Arial Narrow", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))); this.labelDesignerInfo.Location = new Point(427, 6); this.labelDesignerInfo.Name = "labelDesignerInfo"; this.labelDesignerInfo.ReadOnly = true; this.labelDesignerInfo.Size = new Size(387, 20); this.labelDesignerInfo.TabIndex = 3; this.labelDesignerInfo.TabStop = false; this.labelDesignerInfo.Text = "label Designer Info"; this.labelDesignerInfo.Visible = false;
            this.windowOnTopTimer.Enabled = true; this.windowOnTopTimer.Tick += new EventHandler(this.timer1_Tick_1);
            this.toolTip1.AutoPopDelay = 10000; this.toolTip1.InitialDelay = 1000; this.toolTip1.IsBalloon = true; this.toolTip1.ReshowDelay = 1000; this.toolTip1.ShowAlways = true;
            this.buttonBack.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right)); this.buttonBack.BackColor = Color.FromArgb(222, 226, 232); this.buttonBack.BackgroundImage = Resources.btn_graybar; this.buttonBack.FlatAppearance.BorderSize = 0; this.buttonBack.FlatStyle = FlatStyle.Flat; this.buttonBack.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))); this.buttonBack.ForeColor = Color.FromArgb(20, 20, 20); this.buttonBack.Location = new Point(836, 0); this.buttonBack.Name = "buttonBack"; this.buttonBack.Padding = new Padding(0, 2, 0, 0); this.buttonBack.Size = new Size(70, 30); this.buttonBack.TabIndex = 4; this.buttonBack.Text = "BACK"; this.toolTip1.SetToolTip(this.buttonBack, "Press Cancel to exit VelleTec"); this.buttonBack.UseVisualStyleBackColor = false; this.buttonBack.Visible = false; this.buttonBack.MouseLeave += new EventHandler(this.buttonBack_MouseLeave); this.buttonBack.Click += new EventHandler(this.buttonBack_Click); this.buttonBack.MouseEnter += new EventHandler(this.buttonBack_MouseEnter);
            this.panelBottom.BackgroundImage = Resources.bg_buttom_bar; this.panelBottom.Controls.Add(this.pictureBoxLiveChat); this.panelBottom.Controls.Add(this.pictureBoxFeedback); this.panelBottom.Controls.Add(this.buttonBack); this.panelBottom.Controls.Add(this.labelDesignerInfo); this.panelBottom.Controls.Add(this.buttonCancel); this.panelBottom.Controls.Add(this.pictureBoxLogo); this.panelBottom.Dock = DockStyle.Bottom; this.panelBottom.Location = new Point(0, 544); this.panelBottom.Name = "panelBottom"; this.panelBottom.Size = new Size(994, 30); this.panelBottom.TabIndex = 8;
            this.pictureBoxLiveChat.BackColor = Color.Transparent; this.pictureBoxLiveChat.Image = Resources.btn_livechat; this.pictureBoxLiveChat.Location = new Point(250, 7); this.pictureBoxLiveChat.Name = "pictureBoxLiveChat"; this.pictureBoxLiveChat.Size = new Size(100, 20); this.pictureBoxLiveChat.SizeMode = PictureBoxSizeMode.CenterImage; this.pictureBoxLiveChat.TabIndex = 6; this.pictureBoxLiveChat.TabStop = false; this.pictureBoxLiveChat.MouseLeave += new EventHandler(this.pictureBoxLiveChat_MouseLeave); this.pictureBoxLiveChat.MouseClick += new MouseEventHandler(this.pictureBoxLiveChat_MouseClick); this.pictureBoxLiveChat.MouseEnter += new EventHandler(this.pictureBoxLiveChat_MouseEnter);
            this.pictureBoxFeedback.BackColor = Color.Transparent; this.pictureBoxFeedback.Image = Resources.btn_feedback; this.pictureBoxFeedback.Location = new Point(144, 7); this.pictureBoxFeedback.Name = "pictureBoxFeedback"; this.pictureBoxFeedback.Size = new Size(100, 20); this.pictureBoxFeedback.SizeMode = PictureBoxSizeMode.CenterImage; this.pictureBoxFeedback.TabIndex = 5; this.pictureBoxFeedback.TabStop = false; this.pictureBoxFeedback.MouseLeave += new EventHandler(this.pictureBoxFeedback_MouseLeave); this.pictureBoxFeedback.MouseClick += new MouseEventHandler(this.pictureBoxFeedback_MouseClick); this.pictureBoxFeedback.MouseEnter += new EventHandler(this.pictureBoxFeedback_MouseEnter);
            this.mainPanel.BackColor = Color.White; this.mainPanel.Dock = DockStyle.Fill; this.mainPanel.Location = new Point(0, 0); this.mainPanel.Name = "mainPanel"; this.mainPanel.Size = new Size(994, 544); this.mainPanel.TabIndex = 9;
            this.AutoScaleDimensions = new SizeF(6F, 13F); this.AutoScaleMode = AutoScaleMode.Font; this.BackColor = SystemColors.Window; this.ClientSize = new Size(994, 574); this.Controls.Add(this.mainPanel); this.Controls.Add(this.panelBottom); this.DoubleBuffered = true; this.Icon = ((Icon)(resources.GetObject("$this.Icon"))); this.Name = "MainForm"; this.StartPosition = FormStartPosition.CenterScreen; this.Text = "Enhance Presentation"; this.Load += new EventHandler(this.MainForm_Load); this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            ((ISupportInitialize)(this.pictureBoxLogo)).EndInit(); this.panelBottom.ResumeLayout(false); this.panelBottom.PerformLayout(); ((ISupportInitialize)(this.pictureBoxLiveChat)).EndInit(); ((ISupportInitialize)(this.pictureBoxFeedback)).EndInit(); this.ResumeLayout(false);
        }

        public Engine _engine;

        public bool _isEnhancePresentation;

        public bool _isStopEnhance;

        public ClientComService _comService;

        public Database _database;

        private DomainFiles _domainFiles;

        public Settings _settings;

        private UCLogin _loginPanel;

        private UCDetailsAndProcess _detailsAndProcessPanel;

        private UCpreview _previewPanel;

        private UCRegister _registrationPanel;

        public Microsoft.Office.Interop.PowerPoint.Application _application;

        /// <summary>
        /// Hidden shadow copy opened by useCopyOfOriginal, or null when none was made.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.Presentation _origPresentation;

        public MainForm.ButtonStatuses _buttonStatus;

        private Action _upgradeAction;

        private bool _isException;

        private UCSelectSlides _selectSlidesPanel;

        private bool _closeNow;

        public bool _resizedNow;

        /// <summary>
        /// Set when a close must wait for the engine; consumed by userAbort.
        /// </summary>
        private bool _closeTheForm;

        private IContainer components;

        private PictureBox pictureBoxLogo;

        private TextBox labelDesignerInfo;

        private System.Windows.Forms.Timer windowOnTopTimer;

        private ToolTip toolTip1;

        private Panel panelBottom;

        private Panel mainPanel;

        public Button buttonCancel;

        public Button buttonBack;

        private PictureBox pictureBoxFeedback;

        private PictureBox pictureBoxLiveChat;

        public enum ButtonStatuses
        {
            LOGIN,
            REGISTER,
            DETAILS,
            ENHANCE,
            PREVIEW,
            SELECT_SLIDES,
            ENHANCE_SLIDES
        }

        private delegate void DBReadingDoneDelegate();

        private delegate void Enhancement_Finished();

        private delegate void LoginChangeTextDelegate(string msg);

        private delegate void LoginFailDelegate(string msg);

        private delegate void ShowRegistrationFormDelegate();
    }
}
