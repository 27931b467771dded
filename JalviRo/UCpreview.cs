/*
 * The preview page shown after an enhance run: the new presentation's slide thumbnails (exported by
 * the builder into the temp folder), the current slide large with its remark, and the commands
 * that change the current slide. Each redesign command sets GUIparams (the pushed button and the
 * slide) and runs the Engine's one-slide redesign, which rebuilds that slide and exports its
 * thumbnail again; the page then reloads its images. Back and Save go to the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using N_EngineGlobals;
using N_Presentation;
using JalviRo.Properties;
using Font = System.Drawing.Font;

namespace JalviRo
{
    /// <summary>
    /// Slide numbers on this page are 1-based, and _tiles keeps one tile per slide of
    /// NewPresentation._newPres in order, so tile i-1 shows slide i; the engine is driven through
    /// static GUIparams fields set just before each run.
    /// </summary>
    public class UCpreview : UserControl
    {
        /// <summary>
        /// True while a redesign runs on the engine; the main form then stops the engine before it
        /// closes.
        /// </summary>
        public bool _duringRedesign = false;

        private readonly MainForm _mainForm;
        private bool _designerMode;
        /// <summary>
        /// Tracks whether layout is suspended, so setRedraw can skip calls that would not change
        /// it.
        /// </summary>
        private bool _redraw = true;
        /// <summary>
        /// The 1-based slide on show; it may point past the last tile, and then the picture is
        /// cleared and the commands are disabled.
        /// </summary>
        private int _currentSlide = 1;
        /// <summary>
        /// Stored by setUserPaymentProfile; the upgrade button is set from the profile value passed
        /// in there.
        /// </summary>
        private int _userProfile;
        /// <summary>
        /// Holds the last thumbnail read error from updateImages; empty means every file loaded.
        /// </summary>
        private string _errorMsg = "";
        /// <summary>
        /// Kept in the same order as panelThumbs.Controls; tiles are reused across reloads and only
        /// added or removed at the end.
        /// </summary>
        private readonly List<PanelPreviewSlide> _tiles = new List<PanelPreviewSlide>();

        private FlowLayoutPanel panelThumbs;
        private Panel panelSlide;
        private PictureBox pictureBoxSlide;
        private SlideRemarkPanel remarkPanel;
        private FlowLayoutPanel panelCommands;
        private FlowLayoutPanel panelTransitions;
        private Label labelTitle;
        private Label labelUser;
        private Label labelMessage;
        private Button buttonRedesignSlide;
        private Button buttonRedesignPictures;
        private Button buttonLayout;
        private Button buttonOriginal;
        private Button buttonUndo;
        private Button buttonRedo;
        private Button buttonReplacePictures;
        private Button buttonTransition;
        private Button buttonSave;
        private Button buttonUpgrade;
        private ToolTip toolTip;

        public UCpreview(MainForm mainForm)
        {
            _mainForm = mainForm;
            InitializeComponent();
        }

        #region Called by the main form

        public void setDesignerMode(bool mode)
        {
            _designerMode = mode;
        }

        /// <summary>
        /// Layout is held while redraw is off (a question is up over the page) and resumed after.
        /// </summary>
        public void setRedraw(bool redraw)
        {
            // Skipping unchanged values keeps the SuspendLayout and ResumeLayout calls paired.
            if (redraw == _redraw)
            {
                return;
            }
            _redraw = redraw;
            if (redraw)
            {
                ResumeLayout();
                Refresh();
            }
            else
            {
                SuspendLayout();
            }
        }

        public void releaseImages()
        {
            // Tiles are removed from the panel before they are disposed, and then the list and the
            // large image are cleared.
            panelThumbs.Controls.Clear();
            foreach (PanelPreviewSlide tile in _tiles)
            {
                tile.Dispose();
            }
            _tiles.Clear();
            pictureBoxSlide.Image = null;
            // Forces a collection and waits for finalizers so image memory is reclaimed now rather
            // than at the next collection.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void setTitles(string presentationName, string userName, string userClass, int userProfile)
        {
            labelTitle.Text = presentationName;
            // setUserPaymentProfile below rewrites this label with the service's username, so the
            // userName passed here is replaced.
            labelUser.Text = userName + "  " + userClass;
            setUserPaymentProfile(userProfile, userClass);
        }

        public void setUserPaymentProfile(int userProfile, string userClass)
        {
            _userProfile = userProfile;
            labelUser.Text = _mainForm._comService.GetUsername() + "  " + userClass;
            // The upgrade button is hidden only for profiles 2, 4 and 16 and shown for every other
            // value.
            buttonUpgrade.Visible = !(userProfile == 2 || userProfile == 4 || userProfile == 16);
        }

        /// <summary>
        /// Loads every slide thumbnail of the new presentation; false (with getErrorMsg) when one is
        /// missing. The files are read into memory so the temp folder stays free to change.
        /// </summary>
        public bool updateImages()
        {
            _errorMsg = "";
            // With no new presentation the count is 0, so every tile is removed, and showSlide
            // then finds no tile and disables the commands.
            int numSlides = NewPresentation._newPres == null ? 0 : NewPresentation._newPres.Slides.Count;
            // Example: 5 tiles and 3 slides remove tiles 5 and 4 from the end; 3 tiles and 5
            // slides add tiles 4 and 5 in the loop below.
            while (_tiles.Count > numSlides)
            {
                panelThumbs.Controls.Remove(_tiles[_tiles.Count - 1]);
                _tiles.RemoveAt(_tiles.Count - 1);
            }
            for (int i = 1; i <= numSlides; i++)
            {
                if (_tiles.Count < i)
                {
                    PanelPreviewSlide tile = new PanelPreviewSlide();
                    _tiles.Add(tile);
                    panelThumbs.Controls.Add(tile);
                }
                // Each name is the temp directory, the prefix and the 1-based slide number, which
                // are the same names showSlide reads.
                string filename = EngineSettings.TempDirectory + EngineSettings._slideThumbnailPrefix + i + ".png";
                Image image = null;
                try
                {
                    image = Image.FromStream(new MemoryStream(File.ReadAllBytes(filename)));
                }
                catch (Exception e)
                {
                    // A failed read leaves the tile with a null image and the loop goes on; when
                    // several reads fail, only the last message is kept.
                    _errorMsg = "Cannot read thumbnail " + filename + ". Error=" + e.Message;
                }
                _tiles[i - 1].setParams(image, i, slideSelected);
            }
            // Example: if slide 4 was current and the presentation now has 3 slides, the page
            // falls back to slide 1.
            if (_currentSlide > numSlides)
            {
                _currentSlide = 1;
            }
            // showSlide also reloads the large image and the remark and enables the commands
            // again.
            showSlide(_currentSlide);
            return _errorMsg == "";
        }

        public string getErrorMsg()
        {
            return _errorMsg;
        }

        public void markCurrentSlide()
        {
            // Every tile is cleared first, so at most one is marked; nothing is marked when the
            // current slide is past the last tile.
            for (int i = 0; i < _tiles.Count; i++)
            {
                _tiles[i].setSelected(false);
            }
            if (_currentSlide <= _tiles.Count)
            {
                _tiles[_currentSlide - 1].setSelected(true);
            }
        }

        public void adjustScrollBar()
        {
            // Uses the same range guard as markCurrentSlide, since _currentSlide can exceed the
            // tile count.
            if (_currentSlide <= _tiles.Count)
            {
                panelThumbs.ScrollControlIntoView(_tiles[_currentSlide - 1]);
            }
        }

        #endregion

        #region Current slide

        /// <summary>
        /// Callback of the thumbnail tiles (1-based slide number).
        /// </summary>
        private void slideSelected(int slideNum)
        {
            for (int i = 0; i < _tiles.Count; i++)
            {
                // The clicked tile's own state is left as it is; only the other tiles are cleared.
                if (i != slideNum - 1)
                {
                    _tiles[i].setSelected(false);
                }
            }
            showSlide(slideNum);
        }

        private void showSlide(int slideNum)
        {
            // Set even when out of range, so later calls to markCurrentSlide and enableCommands
            // see the same slide.
            _currentSlide = slideNum;
            // Any open transition picker is closed when the slide changes.
            panelTransitions.Visible = false;
            if (slideNum > _tiles.Count)
            {
                pictureBoxSlide.Image = null;
                enableCommands(false);
                return;
            }
            string filename = EngineSettings.TempDirectory + EngineSettings._slideThumbnailPrefix + slideNum + ".png";
            // A missing file gives an empty picture instead of an exception.
            pictureBoxSlide.Image = File.Exists(filename) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(filename))) : null;
            setRemark(slideNum);
            enableCommands(true);
            _mainForm.DisplayDesignerInfo(slideNum);
        }

        /// <summary>
        /// The remark tells why a slide shows its original design: not selected for re-enhance, the
        /// user asked for the original, or no layout fitted it.
        /// </summary>
        private void setRemark(int slideNum)
        {
            bool notSelected, userCopy, nullLayout;
            // When isCopiedSlide returns false, the slide has its new design and no remark is
            // shown.
            if (!_mainForm.isCopiedSlide(slideNum, out notSelected, out userCopy, out nullLayout))
            {
                remarkPanel.Visible = false;
                return;
            }
            // notSelected is checked before userCopy, so it wins if both are set; nullLayout is
            // not read, and the last branch covers any copied slide with neither flag.
            if (notSelected)
            {
                remarkPanel.setRemark(MESSAGE_TYPE.INFO, Resources.NotSelectedReEnhance, "");
            }
            else if (userCopy)
            {
                remarkPanel.setRemark(MESSAGE_TYPE.COPY_SLIDE, Resources.OriginalSlideRequest, "");
            }
            else
            {
                remarkPanel.setRemark(MESSAGE_TYPE.REMARK, Resources.SlideDesignRetain, "");
            }
            remarkPanel.Visible = true;
        }

        /// <summary>
        /// The per-slide GUIparams lists, filled by the designer, tell which commands the slide has.
        /// </summary>
        private void enableCommands(bool enable)
        {
            int i = _currentSlide - 1;
            // Only _enableUndo is checked for length, and the other per-slide lists are indexed
            // with the same i, so they must be at least as long. Example: with slide 3 current and
            // two entries, every per-slide button is disabled.
            bool lists = enable && GUIparams._enableUndo != null && i < GUIparams._enableUndo.Count;
            buttonRedesignSlide.Enabled = lists && GUIparams._enableRedesignSlide[i];
            buttonRedesignPictures.Enabled = lists && GUIparams._enableRedesignPictures[i];
            buttonLayout.Enabled = lists && GUIparams._enableRedesignLayout[i];
            buttonUndo.Enabled = lists && GUIparams._enableUndo[i];
            buttonRedo.Enabled = lists && GUIparams._enableRedo[i];
            buttonReplacePictures.Enabled = lists && (GUIparams._pictureState[i] == PictureState.SIDE_PICTURES || GUIparams._pictureState[i] == PictureState.BULLET_PICTURES);
            // These three buttons depend only on enable, not on the per-slide lists.
            buttonOriginal.Enabled = enable;
            buttonTransition.Enabled = enable;
            buttonSave.Enabled = enable;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs the engine on the current slide with the given button; the page waits for the end
        /// of the run (done) before it takes new commands.
        /// </summary>
        private void redesign(Buttons button, string waitMessage)
        {
            // A second command while a run is in progress is ignored.
            if (_duringRedesign)
            {
                return;
            }
            // The pushed button and the slide number go into GUIparams before engineer is called,
            // which is how the run learns what to do.
            GUIparams._pushedButton = button;
            GUIparams._redesignSlideNum = _currentSlide;
            _duringRedesign = true;
            enableCommands(false);
            labelMessage.Text = waitMessage;
            labelMessage.Visible = true;
            // Repaints so the wait message and the disabled buttons show before the engine call.
            Refresh();
            bool started = _mainForm._engine.engineer(processUpdate, redesignDone, _mainForm.addPresentation, _mainForm.openPresentation,
                _mainForm.cleanPrevPres, _mainForm._comService, _mainForm._database, _mainForm._origPresentation,
                _mainForm._origPresentationName, _mainForm._origPresentationPath);
            // If the run never starts, redesignEnd is called directly, so _duringRedesign is
            // cleared, the error is shown and the images reload.
            if (!started)
            {
                redesignEnd(true, Resources.ErrorRedesignSlide);
            }
        }

        /// <summary>
        /// Progress reports are ignored here; the wait label keeps its text until the run ends.
        /// </summary>
        private void processUpdate(int percent, string message)
        {
        }

        private delegate void RedesignEndDelegate(bool isException, string errMessage);

        private void redesignDone(bool isException, string errMessage)
        {
            try
            {
                // BeginInvoke queues redesignEnd on the control's UI thread, whichever thread
                // calls this; if it throws, for example on a control without a handle, the error
                // is only logged and redesignEnd does not run.
                BeginInvoke(new RedesignEndDelegate(redesignEnd), isException, errMessage);
            }
            catch (Exception e)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERROR, "Exception in redesignDone - BeginInvoke! Error = " + e.Message);
            }
        }

        private void redesignEnd(bool isException, string errMessage)
        {
            // Cleared first so that new commands are accepted once the images reload.
            _duringRedesign = false;
            labelMessage.Visible = false;
            if (isException)
            {
                // The pushed button is reset after a failed run, and the error box is skipped
                // while the main form is stopping the enhance.
                GUIparams._pushedButton = Buttons.NONE;
                if (!_mainForm._isStopEnhance)
                {
                    _mainForm.ShowMessageBox(Resources.ErrorRedesignSlide, errMessage);
                }
            }
            // Images reload after success and failure alike, and updateImages enables the commands
            // again through showSlide.
            if (!updateImages())
            {
                _mainForm.ShowMessageBox(Resources.ErrorWhileUpdateThumb, _errorMsg);
            }
            markCurrentSlide();
        }

        private void buttonReplacePictures_Click(object sender, EventArgs e)
        {
            // The modal dialog holds this handler until it is closed, and it is disposed straight
            // after.
            FormReplacePictures form = new FormReplacePictures(_currentSlide, _mainForm);
            form.ShowDialog();
            form.Dispose();
            // The dialog leaves the chosen pictures in GUIparams, or null when cancelled.
            if (GUIparams._replacementImages != null)
            {
                redesign(Buttons.CHOOSE_PICTURES, Resources.PreviewMessageRedesignSlidePleaseWait);
            }
        }

        private void buttonTransition_Click(object sender, EventArgs e)
        {
            // The seven transition tiles are built once, on first use, and kept; later clicks only
            // toggle the panel.
            if (panelTransitions.Controls.Count == 0)
            {
                addTransition(Resources.tr2007_None, "None", PpEntryEffect.ppEffectNone);
                addTransition(Resources.tr2007_Fade, "Fade", PpEntryEffect.ppEffectFade);
                addTransition(Resources.tr2007_Dissolve, "Dissolve", PpEntryEffect.ppEffectDissolve);
                addTransition(Resources.tr2007_CheckerBoard_Across, "Checkerboard", PpEntryEffect.ppEffectCheckerboardAcross);
                addTransition(Resources.tr2007_Blinds_Horizontal, "Blinds", PpEntryEffect.ppEffectBlindsHorizontal);
                addTransition(Resources.tr2007_Box_Out, "Box Out", PpEntryEffect.ppEffectBoxOut);
                addTransition(Resources.tr2007_Cover_Down, "Cover", PpEntryEffect.ppEffectCoverDown);
            }
            panelTransitions.Visible = !panelTransitions.Visible;
            // The panel shares panelSlide with the picture box, so it is brought to the front to
            // show over it.
            panelTransitions.BringToFront();
        }

        private void addTransition(Image image, string name, PpEntryEffect effect)
        {
            // Every tile gets the same wipe thumbnail as its second image and calls
            // transitionSelected with its own effect.
            panelTransitions.Controls.Add(new controlReplaceTransition(image, Resources.transitionThumbWipe, name, effect, transitionSelected));
        }

        /// <summary>
        /// A transition goes to the whole new presentation; the builder applies it without rebuilding
        /// slides.
        /// </summary>
        private void transitionSelected(PpEntryEffect effect)
        {
            panelTransitions.Visible = false;
            // The effect is stored in GUIparams before the run starts, just as the pushed button
            // is.
            GUIparams._newTransition = effect;
            redesign(Buttons.CHOOSE_TRANSITION, Resources.PreviewMessageChangeThemePleaseWait);
        }

        #endregion

        private Button addCommand(string text, string toolTipText, EventHandler click)
        {
            // Every command button is 110 by 30, and the order of the calls in InitializeComponent
            // sets their order in the flow panel.
            Button button = new Button { Text = text, Size = new Size(110, 30), BackColor = Color.WhiteSmoke };
            button.Click += click;
            toolTip.SetToolTip(button, toolTipText);
            panelCommands.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Docked controls are laid out from the last added to the first. So panelThumbs, added
        /// last, takes the full left edge; the title, user and command rows stack at the top; the
        /// message label and the remark panel sit at the bottom; and panelSlide, added first, fills
        /// the rest. Inside panelSlide the transition panel docks at the bottom and the picture
        /// fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            toolTip = new ToolTip();
            panelThumbs = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 180, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.FromArgb(40, 40, 40) };
            panelCommands = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 72, BackColor = Color.FromArgb(60, 60, 60) };
            labelTitle = new Label { Dock = DockStyle.Top, Height = 24, ForeColor = Color.White, Font = new Font("Arial", 12F, FontStyle.Bold) };
            labelUser = new Label { Dock = DockStyle.Top, Height = 18, ForeColor = Color.LightGray };
            labelMessage = new Label { Dock = DockStyle.Bottom, Height = 20, ForeColor = Color.Orange, Visible = false };
            remarkPanel = new SlideRemarkPanel { Dock = DockStyle.Bottom, Visible = false };
            panelSlide = new Panel { Dock = DockStyle.Fill, BackColor = Color.FromArgb(30, 30, 30) };
            pictureBoxSlide = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            panelTransitions = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 140, AutoScroll = true, Visible = false, BackColor = Color.White };
            panelSlide.Controls.Add(pictureBoxSlide);
            panelSlide.Controls.Add(panelTransitions);

            buttonRedesignSlide = addCommand("Redesign Slide", Resources.ToolTipPreviewRedraw, (s, e) => redesign(Buttons.REDESIGN_SLIDE, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonRedesignPictures = addCommand("Other Pictures", Resources.ToolTipPreviewReplaceImage, (s, e) => redesign(Buttons.REDESIGN_PICTURES, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonLayout = addCommand("Other Layout", Resources.ToolTipPreviewChangeLayout, (s, e) => redesign(Buttons.REDESIGN_LAYOUT, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonOriginal = addCommand("Original Slide", Resources.ToolTipPreviewRestoreLayout, (s, e) => redesign(Buttons.COPY, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonUndo = addCommand("Undo", Resources.ToolTipPreviewUndo, (s, e) => redesign(Buttons.UNDO, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonRedo = addCommand("Redo", Resources.ToolTipPreviewRedo, (s, e) => redesign(Buttons.REDO, Resources.PreviewMessageRedesignSlidePleaseWait));
            buttonReplacePictures = addCommand("Choose Pictures", Resources.ToolTipPreviewSelectImage, buttonReplacePictures_Click);
            buttonTransition = addCommand("Transition", Resources.ToolTipPreviewReplaceTheme, buttonTransition_Click);
            buttonSave = addCommand("Save", Resources.ToolTipPreviewSave, (s, e) => _mainForm.SavePresentation());
            buttonUpgrade = addCommand("Upgrade", Resources.ToolTipPreviewUpgrade, (s, e) => _mainForm.buttonUpgrade_Click());

            Controls.Add(panelSlide);
            Controls.Add(remarkPanel);
            Controls.Add(labelMessage);
            Controls.Add(panelCommands);
            Controls.Add(labelUser);
            Controls.Add(labelTitle);
            Controls.Add(panelThumbs);
            BackColor = Color.FromArgb(12, 12, 12);
            Name = "UCpreview";
            Size = new Size(984, 529);
        }
    }
}
