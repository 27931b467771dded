/*
 * Handles the add-in's PowerPoint ribbon clicks. They open the enhance and re-enhance main form,
 * the gallery and library task pane, the account, logo, template and about dialogs, the share
 * dialogs and the search panes kept per presentation. Most handlers pass the same gates first:
 * mustCloseLibrary hides an open library pane once the user agrees, checkPreviousEnhance defers
 * the click while a previous enhance session is still up, and checkSoftwareUpdateInProcess refuses
 * while an upgrade runs. Most handlers read settings afresh from ClientSettingsClass, while one
 * ClientComService and one Database are created lazily and then shared by every form and pane.
 * _openForm records which exclusive window was opened last, so a blocked click can say which one
 * to close.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using JalviRo;
using WeldeTec;
using ClientComServices;
using N_Database;
using VBeeAbout;
using ClientUtilities;
using N_EngineGlobals;
using N_Share;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using Microsoft.Office.Tools;
using Microsoft.Office.Core;

namespace DraviMex
{
    public partial class VBeeRibbon
    {
        /// <summary>
        /// Gallery type of the library pane that is open or being requested; buttonLibrary_Click
        /// overwrites it on each request and puts the old value back when it refuses to open a
        /// second pane.
        /// </summary>
        private WeldeTec.VBLibrary.LIBRARY_TYPE _libType = VBLibrary.LIBRARY_TYPE.NONE;
        /// <summary>
        /// One main form is shared by Enhance and Re-Enhance; while it is visible, the library,
        /// logo and template buttons are refused and only bring it back to the front.
        /// </summary>
        private MainForm _jalviRoForm;
        private AboutMainForm _vbeeAboutForm;
        private TalneMex.AccountForm _talneMexForm;
        /// <summary>
        /// Created on first use by whichever handler needs it, then handed to every later form,
        /// pane and share dialog.
        /// </summary>
        private ClientComService _comService;
        private Database _database;
        /// <summary>
        /// The single library pane; set back to null by libraryUserPane_VisibleChanged once it is
        /// hidden, so the null or hidden test means no library is open.
        /// </summary>
        private CustomTaskPane _libraryUserPane;
        private VBLibrary _vbLibrary;
        private ValteRen.MyLogoForm _valteRenForm;
        /// <summary>
        /// Last exclusive window opened (ENHANCE, RE_ENHANCE or OTHER); it is read only after
        /// checking that _jalviRoForm is visible, to choose which explanation to show.
        /// </summary>
        private OpenForms _openForm = OpenForms.NONE;
        /// <summary>
        /// Waiting window shown while a previous enhance session is still open; at most one exists,
        /// and checkPreviousEnhance closes it once that session is gone.
        /// </summary>
        private FormClosingPrevSession _formPrevSession;
        /// <summary>
        /// Search panes keyed by the presentation's FullName, so that a second click on the same
        /// presentation can find its pane and hide it.
        /// </summary>
        private readonly Dictionary<string, CustomTaskPane> _searchRibbons = new Dictionary<string, CustomTaskPane>();
        private CustomTaskPane _searchUserPane;

        /// <summary>
        /// InitializeComponent must run first because it creates the controls whose SuperTip values
        /// are then replaced by resource strings below.
        /// </summary>
        public VBeeRibbon()
        {
            InitializeComponent();
            _jalviRoForm = null;
            _vbeeAboutForm = null;
            _talneMexForm = null;
            _comService = null;
            _libraryUserPane = null;
            _vbLibrary = null;

            //Ribbon Tooltips: Enhance presentation, Reenhance Slides, MyLibrary, Account, About, Feedback, TellAFriend, Learn More, 
            EnhanceButton.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonEnhancePresentation;
            enhanceSlides.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonReEnhanceSlides;
            buttonMyLibrary.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonMyLibrary;
            buttonAccount.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonMyAccount;
            buttonAbout.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonAbout;
            buttonTellFriend.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonTellFriend;
            buttonFeedback.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonFeedback;
            splitButtonLearnMore.SuperTip = DraviMex.Properties.Resources.ToolTipRibbonLearnMore;
        }

        private void EnhanceButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Gate order: an open library pane is closed first (or the click is dropped on
            // Cancel), then a lingering enhance session defers the click, then a running upgrade
            // refuses it.
            if (!mustCloseLibrary())
                return;
            // The handler passes itself as the callback for FormClosingPrevSession, so the click
            // can be carried out again later; the same pattern repeats in every gated handler.
            if (checkPreviousEnhance(EnhanceButton_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            // Enhance and re-enhance share the single _jalviRoForm, so only one of them can be
            // open. A second click brings the existing form back instead of creating another.
            if (_jalviRoForm == null || !_jalviRoForm.Visible)
            {
                // Settings are read on every click, so changes made by other dialogs are picked up
                // without restarting.
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                // Directory creation must succeed before the Database gets LocalDBDirectory and
                // TempDirectory; on failure only an error box is shown and nothing is created.
                if (clientSetting.CreateDirectories())
                {
                    if (_comService == null)
                        _comService = new ClientComService();
                    if (_database == null)
                        _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);
                    // This static flag is set before MainForm is built; Re-Enhance sets it true at
                    // the same point.
                    CustomTags.reenhancePresentation = false;
                    // Full enhance passes true and UpgradeActionEnhance, so an upgrade request
                    // from the form opens the account dialog; Re-Enhance passes false and no
                    // callback.
                    _jalviRoForm = new MainForm(Globals.DraviMex.Application, clientSetting._settings, true, _comService, _database, new Action(UpgradeActionEnhance));
                    // Show the main form
                    _jalviRoForm.Visible = true;
                    _openForm = OpenForms.ENHANCE;
                }
                else
                {
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCreatingDir + "/r Exception=" + clientSetting.GetErrorMsg(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // The form is already up, so it is restored and focused instead of a second one
                // being created; if it was opened by Re-Enhance, the user is also told why Enhance
                // did not start.
                restoreForm(_jalviRoForm);
                if (_openForm == OpenForms.RE_ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_ReEnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Brings a form back to the front: a minimized window is first sent WM_SYSCOMMAND (0x0112)
        /// with SC_RESTORE (0xF120), then it is made visible and focused.
        /// </summary>
        private void restoreForm(System.Windows.Forms.Form f)
        {
            if (f.WindowState == FormWindowState.Minimized)
                ClientUtilities.SysFunctions.SendMessage(_jalviRoForm.Handle, 0x0112, 0xF120, 0);
            f.Visible = true;
            f.Focus();
        }

        /// <summary>
        /// Shared by the three gallery buttons and My Images; e.Control.Id is the control's
        /// designer Name, and any other Id returns without doing anything.
        /// </summary>
        private void buttonLibrary_Click(object sender, RibbonControlEventArgs e)
        {
            // There is no mustCloseLibrary prompt here: an already open pane is handled by the
            // refusal branch further down.
            if (checkPreviousEnhance(buttonLibrary_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            // The library cannot open beside the main form, so that form is restored and the
            // message names whichever of Enhance or Re-Enhance owns it.
            if (_jalviRoForm != null && _jalviRoForm.Visible)
            {
                restoreForm(_jalviRoForm);
                if (_openForm == OpenForms.ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_EnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_openForm == OpenForms.RE_ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_ReEnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Saves the type of the pane that may already be open, because the switch below
            // overwrites _libType before it is known whether the request will be accepted.
            WeldeTec.VBLibrary.LIBRARY_TYPE tempLibType = _libType;
            String libName;
            switch (e.Control.Id)
            {
                case "buttonImageGallery":
                    _libType = VBLibrary.LIBRARY_TYPE.IMAGE_GALLERY;
                    libName = DraviMex.Properties.Resources.ImageGallery;
                    break;
                case "buttonIconGallery":
                    _libType = VBLibrary.LIBRARY_TYPE.ICON_GALLERY;
                    libName = DraviMex.Properties.Resources.IconGallery;
                    break;
                case "buttonSlideGallery":
                    _libType = VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY;
                    libName = DraviMex.Properties.Resources.SlideGallery;
                    break;
                case "buttonMyLibrary":
                    _libType = VBLibrary.LIBRARY_TYPE.MY_LIBRARY;
                    libName = DraviMex.Properties.Resources.MyImagesLibrary;
                    break;
                default:
                    return;
            }
            // Only one library pane is allowed at a time, whichever gallery it shows. A refused
            // open puts back the type of the pane that stays open.
            if (_libraryUserPane == null || !_libraryUserPane.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                if (clientSetting.CreateDirectories())
                {
                    // The pane's control gets three callbacks: upgrade opens the account dialog,
                    // register restarts the enhance flow, and close hides the pane.
                    VBLibraryGUI libraryGUI = new VBLibraryGUI(new Action(UpgradeActionLibrary), new Action(RegisterActionLibrary),
                        _libType, clientSetting._settings.RegistryPath, new Action(closeLibrary));
                    // The pane is docked right at a fixed 286 pixels and titled with the localized
                    // gallery name chosen in the switch.
                    _libraryUserPane = Globals.DraviMex.CustomTaskPanes.Add(libraryGUI, libName);
                    _libraryUserPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                    _libraryUserPane.Width = 286;
                    _libraryUserPane.Visible = true;
                    // The handler is attached after Visible is set to true, so the first showing
                    // does not reach it; only a later hide does.
                    _libraryUserPane.VisibleChanged += new EventHandler(libraryUserPane_VisibleChanged);

                    if (_comService == null)
                        _comService = new ClientComService();
                    if (_database == null)
                        _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);

                    // VBLibrary is built on the same GUI control and gallery type as the pane, and
                    // is told when the pane closes through libraryUserPane_VisibleChanged.
                    _vbLibrary = new VBLibrary(libraryGUI, Globals.DraviMex.Application, clientSetting._settings, _comService, _database, _libType);
                    _openForm = OpenForms.OTHER;
                }
                else
                {
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCreatingDir + "/r Exception=" + clientSetting.GetErrorMsg(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Example: with the Icon Gallery open, a click on Image Gallery sets _libType to
                // IMAGE_GALLERY, so openLib is "the Image Gallery" and closeLib is "the Icon
                // Gallery"; _libType then goes back to ICON_GALLERY.
                String openLib = "";
                String closeLib = "";

                switch (_libType)
                {
                    case VBLibrary.LIBRARY_TYPE.ICON_GALLERY: openLib = "the Icon Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.IMAGE_GALLERY: openLib = "the Image Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY: openLib = "the Slide Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.MY_LIBRARY: openLib = "My Images"; break;
                }
                switch (tempLibType)
                {
                    case VBLibrary.LIBRARY_TYPE.ICON_GALLERY: closeLib = "the Icon Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.IMAGE_GALLERY: closeLib = "the Image Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY: closeLib = "the Slide Gallery"; break;
                    case VBLibrary.LIBRARY_TYPE.MY_LIBRARY: closeLib = "My Images"; break;
                }
                _libType = tempLibType;
                MessageBox.Show("To open " + openLib + ", please close " + closeLib + " first.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Only hides the pane; the teardown is left to libraryUserPane_VisibleChanged, which runs
        /// on that change.
        /// </summary>
        private void closeLibrary()
        {
            _libraryUserPane.Visible = false;
        }

        /// <summary>
        /// Runs on every visibility change but acts only on a hide: it notifies VBLibrary, logs the
        /// event locally and through the com service when there is one, then disposes the pane. The
        /// logged text is the same for every gallery type.
        /// </summary>
        private void libraryUserPane_VisibleChanged(object sender, EventArgs e)
        {
            if (!_libraryUserPane.Visible)
            {
                _vbLibrary.closing();
                String message = "***** My Images Closed *****";
                Log.WriteLine(Log.MsgType.Info, message);
                if (_comService != null)
                {
                    _comService.LogFileUpdate(message);
                }
                // The field is cleared after Dispose, so later clicks see no open pane and build a
                // new one.
                _libraryUserPane.Dispose();
                _libraryUserPane = null;
            }
        }

        /// <summary>
        /// Has no gates: About opens even while enhance, the library or an update is busy.
        /// ShowDialog blocks until the dialog closes.
        /// </summary>
        private void buttonAbout_Click(object sender, RibbonControlEventArgs e)
        {
            if (_vbeeAboutForm == null || !_vbeeAboutForm.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();
                _vbeeAboutForm = new AboutMainForm(clientSetting._settings);
                _vbeeAboutForm.ShowDialog();
            }
        }

        private void buttonAccount_Click(object sender, RibbonControlEventArgs e)
        {
            if (checkPreviousEnhance(buttonAccount_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            if (_talneMexForm == null || !_talneMexForm.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                // This handler calls CreateDirectories(false), while the others call it with no
                // argument.
                if (clientSetting.CreateDirectories(false))
                {
                    if (_comService == null)
                        _comService = new ClientComService();
                    if (_database == null)
                        _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);

                    _talneMexForm = new TalneMex.AccountForm(Globals.DraviMex.Application, clientSetting._settings, _comService, _database);
                    // A Yes result from the account dialog leads straight into registration, which
                    // is the enhance flow.
                    DialogResult df = _talneMexForm.ShowDialog();
                    if (df == DialogResult.Yes)
                    {
                        register();
                    }
                }
                else
                {
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCreatingDir + "/r Exception=" + clientSetting.GetErrorMsg(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// A previous session counts as still open only when the main form exists, is visible and
        /// has Left equal to -3000 exactly; otherwise the form is treated as an ordinary open
        /// window.
        /// </summary>
        private bool isPreviousEnhanceOpen() { 
            if (_jalviRoForm != null && _jalviRoForm.Visible && _jalviRoForm.Left == -3000)
                return true;
            return false;
        }

        /// <summary>
        /// At most one waiting window is kept: if it is already visible it is only focused, and the
        /// new callback is dropped. The window gets isPreviousEnhanceOpen to test the condition
        /// again.
        /// </summary>
        private void waitForPreviousEnhanceToClose(System.Action<Object, RibbonControlEventArgs> callFunc)
        {
            if (_formPrevSession == null || !_formPrevSession.Visible)
            {
                _formPrevSession = new FormClosingPrevSession(callFunc, isPreviousEnhanceOpen);
                _formPrevSession.Show();
            }
            else
            {
                _formPrevSession.Focus();
            }
        }

        /// <summary>
        /// Re-Enhance: the same gates and shared main form as Enhance, but it also requires an
        /// active presentation that already holds enhance properties.
        /// </summary>
        private void EnhanceSlidesButton_Click(object sender, RibbonControlEventArgs e)
        {
            if (!mustCloseLibrary())
                return;
            if (checkPreviousEnhance(EnhanceSlidesButton_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            if (_jalviRoForm == null || !_jalviRoForm.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                if (clientSetting.CreateDirectories())
                {
                    
                    // With no active presentation, nothing is created and only an information box
                    // is shown.
                    if (isActivePresentation(Globals.DraviMex.Application))
                    {
                        // getEnhanceProperties returns whether properties were found and fills the
                        // static nullable fields read next; all three must have values. A true
                        // result with any null value is also logged as corrupted, while false
                        // shows only the message.
                        bool pptxPresentation = CustomTags.getEnhanceProperties(Globals.DraviMex.Application.ActivePresentation);
                        if(!pptxPresentation || !CustomTags._keepTemplate.HasValue || !CustomTags._schemeID.HasValue || !CustomTags._styleID.HasValue)
                        {
                            MessageBox.Show(DraviMex.Properties.Resources.PresentationNeverEnhanced, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            if (pptxPresentation)//contains corrupted properties
                                Log.WriteLine(Log.MsgType.Error, "Some of the previous presentation params are NULL !!");
                            return;
                        }
                        else
                        {
                            if (_comService == null)
                                _comService = new ClientComService();
                            if (_database == null)
                                _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);
                            // This flag is set true before MainForm is built; no upgrade callback
                            // is passed, unlike the full enhance.
                            CustomTags.reenhancePresentation = true;
                            _jalviRoForm = new MainForm(Globals.DraviMex.Application, clientSetting._settings, false, _comService, _database, null);
                            // Show the main form
                            _jalviRoForm.Visible = true;
                            _openForm = OpenForms.RE_ENHANCE;
                        }
                    }
                    else
                    {
                        MessageBox.Show(DraviMex.Properties.Resources.NoActivePresentation, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCreatingDir + "/r Exception=" + clientSetting.GetErrorMsg(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                restoreForm(_jalviRoForm);
                if (_openForm == OpenForms.ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_EnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true when the caller must stop because the click was handed to the waiting
        /// window. Otherwise a leftover waiting window is closed, since the session it waited for
        /// has ended.
        /// </summary>
        private bool checkPreviousEnhance(System.Action<Object, RibbonControlEventArgs> func)
        {
            if (isPreviousEnhanceOpen())
            {
                waitForPreviousEnhanceToClose(func);
                return true;
            }
            else
            {
                if (_formPrevSession != null && _formPrevSession.Visible)
                {
                    _formPrevSession.Close();
                }
            }
            return false;
        }


        /// <summary>
        /// My Logo passes the usual gates, then is refused while the main form is visible, because
        /// it shares the exclusivity rules of the library buttons.
        /// </summary>
        private void buttonMyLogo_Click(object sender, RibbonControlEventArgs e)
        {
            if (!mustCloseLibrary())
                return;
            if (checkPreviousEnhance(buttonMyLogo_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            if (_jalviRoForm != null && _jalviRoForm.Visible)
            {
                restoreForm(_jalviRoForm);
                if (_openForm == OpenForms.ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_EnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_openForm == OpenForms.RE_ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_ReEnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_valteRenForm == null || !_valteRenForm.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                if (clientSetting.CreateDirectories())
                {
                    if (_comService == null)
                        _comService = new ClientComService();
                    if (_database == null)
                        _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);

                    _valteRenForm = new ValteRen.MyLogoForm(Globals.DraviMex.Application, clientSetting._settings, _comService, _database, false);
                    // DialogResult is checked right after construction, before any ShowDialog, so
                    // a form that sets Abort while it is being built is dropped without being
                    // shown or changing _openForm.
                    if (_valteRenForm.DialogResult == DialogResult.Abort)
                        return;
                    _openForm = OpenForms.OTHER;
                    _valteRenForm.ShowDialog();
                }
                else
                {
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCreatingDir + "/r Exception=" + clientSetting.GetErrorMsg(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The log file is closed first; any exception from reading settings or sending the event
        /// is swallowed, so closing PowerPoint is never interrupted by this handler.
        /// </summary>
        private void VBeeRibbon_Close(object sender, EventArgs e)
        {
            Log.CloseLogFile();

            //Send "CLOSE" event to analytics at the server
            try
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();
                HttpSendEvent httpSendEventObj = new HttpSendEvent();
                // Sends the ClosePPT event name with the client serial, user name and track id
                // from settings, zeros and an empty string in the other slots, and the machine
                // name.
                httpSendEventObj.SendEvent("ClosePPT", clientSetting._settings.ClientSN, 0, clientSetting._settings.Username, clientSetting._settings.TrackId,
                    "", 0, System.Environment.MachineName);
            }
            catch { };
        }

        /// <summary>
        /// Same flow as buttonMyLogo_Click, including the shared _valteRenForm field; only the last
        /// argument to MyLogoForm differs.
        /// </summary>
        private void buttonMyTemplate_Click(object sender, RibbonControlEventArgs e)
        {
            if (!mustCloseLibrary())
                return;
            if (checkPreviousEnhance(buttonMyTemplate_Click))
                return;
            if (checkSoftwareUpdateInProcess())
                return;

            if (_jalviRoForm != null && _jalviRoForm.Visible)
            {
                restoreForm(_jalviRoForm);
                if (_openForm == OpenForms.ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_EnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_openForm == OpenForms.RE_ENHANCE)
                    MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_ReEnhanceOpen, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_valteRenForm == null || !_valteRenForm.Visible)
            {
                ClientSettingsClass clientSetting = new ClientSettingsClass();
                clientSetting.ReadSettings();

                if (clientSetting.CreateDirectories())
                {
                    if (_comService == null)
                        _comService = new ClientComService();
                    if (_database == null)
                        _database = new Database(_comService, clientSetting._settings.LocalDBDirectory, clientSetting._settings.TempDirectory);

                    // Templates reuse MyLogoForm with true as the last argument, and share the
                    // _valteRenForm field with My Logo. Only one of the two can be open at a
                    // time.
                    _valteRenForm = new ValteRen.MyLogoForm(Globals.DraviMex.Application, clientSetting._settings, _comService, _database, true);
                    if (_valteRenForm.DialogResult == DialogResult.Abort)
                        return;
                    _openForm = OpenForms.OTHER;
                    _valteRenForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs once when the ribbon loads: it may start the background update, decides whether the
        /// Pro library group is shown, and may open registration at once.
        /// </summary>
        private void VBeeRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            ClientSettingsClass clientSetting = new ClientSettingsClass();
            clientSetting.ReadSettings();

            // The update thread starts only when an install directory is set and the directories
            // could be created; checkSoftwareUpdateInProcess later reads the static flag of the
            // same SoftwareUpdate class.
            if (clientSetting._settings.InstallDirectory != null)
            {
                if (clientSetting.CreateDirectories())
                {
                    ClientSoftwareUpdate.SoftwareUpdate softwareUpdateObj = new ClientSoftwareUpdate.SoftwareUpdate(clientSetting._settings);
                    softwareUpdateObj.StartThread();
                }
            }
            // The library group is hidden only for a name with no "@" that isUserUnRegistred does
            // not flag. Example: a name like user@host always leaves the group visible.
            if (!clientSetting._settings.Username.Contains("@") && !ClientUtilities.UnRegistredUsers.isUserUnRegistred(clientSetting._settings.Username))
            {
                groupLibrary.Visible = false;
            }
            else
            {
                groupLibrary.Visible = true;
            }
            // For an empty or unregistered user name, register runs the enhance click with null
            // arguments while the ribbon is still loading.
            if (clientSetting._settings.Username == "" || ClientUtilities.UnRegistredUsers.isUserUnRegistred(clientSetting._settings.Username)) //registration screen for unregistered users
                register();
        }

        /// <summary>
        /// Returns false when the user cancels, so the caller drops the click. Hiding the pane on
        /// OK also runs libraryUserPane_VisibleChanged, so the library is torn down before the
        /// caller goes on.
        /// </summary>
        private bool mustCloseLibrary()
        {
            if (_libraryUserPane != null && _libraryUserPane.Visible)
            {
                if (MessageBox.Show(DraviMex.Properties.Resources.ToolTipRibbonExclusiveWindow_LibraryOpen, "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return false;
                _libraryUserPane.Visible = false;
            }
            return true;
        }

        /// <summary>
        /// Any exception thrown while reading ActivePresentation is caught and counted as no active
        /// presentation, so callers only ever see true or false.
        /// </summary>
        private bool isActivePresentation(Microsoft.Office.Interop.PowerPoint.Application application)
        {
            try
            {
                if (application.ActivePresentation == null)
                    return false;
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Opens the page in the default browser through Process.Start on the URL, then logs it;
        /// any failure is swallowed silently. The three Learn More handlers below follow the same
        /// pattern.
        /// </summary>
        private void buttonFeedback_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string url = "http://www.vendor.example/feedback.html";
                Process p = new Process();
                Process.Start(url);
                Log.WriteLine(Log.MsgType.Info, "Activate browser for Feedback. URL= " + url);
            }
            catch { };
        }

        private void buttonMoreDemo_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string url = "http://www.vendor.example/demo.html";
                Process p = new Process();
                Process.Start(url);
                Log.WriteLine(Log.MsgType.Info, "Activate browser for Demo. URL= " + url);
            }
            catch { };
        }

        private void buttonMoreSupport_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string url = "http://www.vendor.example/support.html";
                Process p = new Process();
                Process.Start(url);
                Log.WriteLine(Log.MsgType.Info, "Activate browser for Support. URL= " + url);
            }
            catch { };
        }

        private void buttonMoreHomepage_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string url = "http://www.vendor.example";
                Process p = new Process();
                Process.Start(url);
                Log.WriteLine(Log.MsgType.Info, "Activate browser for Homepage. URL= " + url);
            }
            catch { };
        }

        /// <summary>
        /// Passed to MainForm; opens the account dialog with null arguments, which
        /// buttonAccount_Click does not read.
        /// </summary>
        private void UpgradeActionEnhance() {
            buttonAccount_Click(null, null);
        }

        /// <summary>
        /// The pane is hidden first, which runs the library teardown, before the account dialog
        /// opens.
        /// </summary>
        private void UpgradeActionLibrary()
        {
            _libraryUserPane.Visible = false;
            buttonAccount_Click(null, null);
        }

        /// <summary>
        /// Hides the library pane, running its teardown, then starts the enhance flow through
        /// register.
        /// </summary>
        private void RegisterActionLibrary()
        {
            _libraryUserPane.Visible = false;
            register();
        }

        /// <summary>
        /// Registration reuses the enhance click with null sender and args; EnhanceButton_Click
        /// does not read them, so its gates still apply.
        /// </summary>
        private void register()
        {
            EnhanceButton_Click(null, null);
        }

        private void buttonShareFacebook_Click(object sender, RibbonControlEventArgs e)
        {
            // Only Facebook asks for a thumbnail. The image path swaps the extension:
            // TempDir\publish_42.pptx gives TempDir\publish_42.png. On a null path that string is
            // built but never used.
            string presentationPath = savePresentationCopy(true);
            string presentationImgPath = System.IO.Path.GetDirectoryName(presentationPath) + "\\" + System.IO.Path.GetFileNameWithoutExtension(presentationPath) + ".png";
            if (_comService == null)
                _comService = new ClientComService();

            if (presentationPath != null)
            {
                string presentationTitle = CustomTags.getPresentationTitle(Globals.DraviMex.Application.ActivePresentation);
                FormFacebook facebookForm = new FormFacebook(presentationPath, presentationTitle, false, presentationImgPath, _comService);
                facebookForm.ShowDialog();
                facebookForm.Dispose();
            }
        }

        private void buttonShareTwitter_Click(object sender, RibbonControlEventArgs e)
        {
            // The Twitter dialog gets only the copied file and title, with no thumbnail path.
            String presentationPath = savePresentationCopy(false);
            if (_comService == null)
                _comService = new ClientComService();

            if (presentationPath != null)
            {
                string presentationTitle = CustomTags.getPresentationTitle(Globals.DraviMex.Application.ActivePresentation);
                FormTwitter twitterForm = new FormTwitter(presentationPath, presentationTitle, false, _comService);
                twitterForm.ShowDialog();
                twitterForm.Dispose();
            }
        }

        /// <summary>
        /// Saves a copy of the active presentation into the temp directory and returns its path, or
        /// null after showing a message. The first slide is exported as a 240x180 PNG alongside it.
        /// </summary>
        private String savePresentationCopy(bool saveThumb)
        { 
            ClientSettingsClass clientSetting = new ClientSettingsClass();
            clientSetting.ReadSettings();

            if (isActivePresentation(Globals.DraviMex.Application))
            {
                System.Random rand = new Random();
                // rand.Next(5000) gives 0 to 4999, so names run from publish_0 to publish_4999;
                // the name is appended directly to TempDirectory with no separator added.
                string pptBaseName = clientSetting._settings.TempDirectory + "publish_" + rand.Next(5000);
                string pptName = pptBaseName + ".pptx";
                string imgName = pptBaseName + ".png";
                //save a copy of presentation
                try
                {
                    // SaveCopyAs writes an Open XML copy but leaves the open presentation's own
                    // path and saved state unchanged; an empty presentation gets no PNG.
                    Globals.DraviMex.Application.ActivePresentation.SaveCopyAs(pptName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsOpenXMLPresentation, Microsoft.Office.Core.MsoTriState.msoFalse);
                    if (Globals.DraviMex.Application.ActivePresentation.Slides.Count > 0)
                        Globals.DraviMex.Application.ActivePresentation.Slides[1].Export(imgName, "PNG", 240, 180);
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.Error, DraviMex.Properties.Resources.ErrorCannotSaveAndShare + "  Error: " + ex);
                    MessageBox.Show(DraviMex.Properties.Resources.ErrorCannotSaveAndShare, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                return pptName;
            }
            else
            {
                MessageBox.Show(DraviMex.Properties.Resources.NoActivePresentation, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Here the com service is created before the copy is saved, while Facebook and Twitter
        /// save first; a null path skips the dialog.
        /// </summary>
        private void buttonSlideShare_Click(object sender, RibbonControlEventArgs e)
        {
            if (_comService == null)
                _comService = new ClientComService();
            string pptFullPath = savePresentationCopy(false);
            if (pptFullPath != null)
            {
                string presentationTitle = CustomTags.getPresentationTitle(Globals.DraviMex.Application.ActivePresentation);
                FormSlideShare slideshareForm = new FormSlideShare(pptFullPath, presentationTitle, false, _comService);
                slideshareForm.ShowDialog();
                slideshareForm.Dispose();
            }
        }

        /// <summary>
        /// Reads a static flag shared with the update thread started in VBeeRibbon_Load; returns
        /// true after warning the user, so callers stop.
        /// </summary>
        private bool checkSoftwareUpdateInProcess()
        {
            if (ClientSoftwareUpdate.SoftwareUpdate._isUpgradeInProcess)
            {
                MessageBox.Show(DraviMex.Properties.Resources.SoftwareUpdateInProcess, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }

        private void buttonSearch_Click(object sender, RibbonControlEventArgs e)
        {
            // Application.Version is parsed with the invariant culture, so "14.0" reads as 14 in
            // any locale. Only below 14 does the next if run, hiding the last search pane if it is
            // visible and ending the click.
            if (Convert.ToDouble(Globals.DraviMex.Application.Version, System.Globalization.CultureInfo.InvariantCulture) < 14)
            if (_searchUserPane != null && _searchUserPane.Visible) { 
                _searchUserPane.Visible = false;
                return;
            }
            // Search panes are keyed by the active presentation's full name, so each presentation
            // window gets its own pane; with none open there is no window to tie a pane to.
            if (!isActivePresentation(Globals.DraviMex.Application))
            {
                MessageBox.Show(DraviMex.Properties.Resources.NoActivePresentation, "Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // FullName includes the path, so two presentations with the same file name in
            // different folders get separate panes.
            String key = Globals.DraviMex.Application.ActivePresentation.FullName;

            // The entry is removed either way: a visible pane is hidden and the click ends there,
            // while a hidden one is replaced by the new pane created below.
            if (_searchRibbons.ContainsKey(key))
            {
                CustomTaskPane tempRibb = _searchRibbons[key];
                _searchRibbons.Remove(key);
                if (tempRibb != null && tempRibb.Visible)
                {
                    tempRibb.Visible = false;
                    return;
                }
            }
            ClientSettingsClass clientSetting = new ClientSettingsClass();
            clientSetting.ReadSettings();

            SybeLix.ControlSearchPresentations controlSearchPres = new SybeLix.ControlSearchPresentations(
                clientSetting._settings.TempDirectory, Globals.DraviMex.Application, clientSetting._settings.ClientSN);
            _searchUserPane = Globals.DraviMex.CustomTaskPanes.Add(controlSearchPres, "Download Presentations", Globals.DraviMex.Application.ActivePresentation);
            _searchUserPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
            float appWidth = Globals.DraviMex.Application.Width;
            // The pane takes three fifths of the application window. Example: a width of 1280
            // gives 768.
            float temp = (float)appWidth * 3 / 5;
            _searchUserPane.Width = (int)temp;
            _searchUserPane.Visible = true;
            // The key was removed above if it existed, so Dictionary.Add, which throws on a
            // duplicate key, gets a fresh key here.
            _searchRibbons.Add(key, _searchUserPane);
        }

    }
}
