#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientUtilities;
using N_Design;
using N_EngineGlobals;
using N_ExtraGlobals;
using N_ZoomPanel;
using JalviRo.Properties;

#endregion

namespace JalviRo
{
    public partial class UCDetailsAndProcess : UserControl
    {
        /// <summary>
        /// `NONE` means no price filter, so all styles are shown.
        /// </summary>
        private enum Filters
        {
            FREE = 0,
            PREMIUM = 1,
            NONE = 2,
        }

        private readonly MainForm _mainForm;
        /// <summary>
        /// One-based category number, matching `_mood` in the scheme data.
        /// </summary>
        private int _moodIndex = 1;
        private int _chosenSchemeID;

        private readonly string _domainDirectory;

        private List<List<ThemeImage>> _themeData;
        // The current category's styles that the filter lets through, in the zoom panel's order.
        private List<ThemeImage> _themesShown;
        private int _percent;
        private string _message;
        private Image _prevThemeImage;
        private Image _prevThemeImage2;
        private Image _prevThemeImage3;

        private int _userProfile = 0;

        private Filters _filter = Filters.NONE;

        private List<DeC_SchemeData> _schemesList;

        private bool _duringUpdate = false;

        public UCDetailsAndProcess(MainForm mainForm, string domainDirectory,
                                   List<DeC_SchemeData> schemesList, string userName, string userClass, int userProfile)
        {
            InitializeComponent();

            panelToolbar.Visible = false;

            _schemesList = schemesList;

            _userProfile = userProfile;

            labelUserName.Text = userName;

            labelUserClass.Text = userClass;

            _mainForm = mainForm;
            _domainDirectory = domainDirectory;
            _chosenSchemeID = 0;

            timerGIF.Enabled = false;

            // Must run after `_domainDirectory` is assigned, because the image paths are built
            // from it.
            getThemeData(schemesList);


            panelHover.Visible = false;
            zoomPanel.setZoomBar(2);

            setUserPermissionButtons();
            setToolTips();

            // Runs after the visibility setup above, since the available height depends on which
            // labels are shown.
            setMoodPanelSize();
        }

        /// <summary>
        /// Profile 8 hides the filters and account details entirely. Profiles 2, 4 and 16 hide the
        /// upgrade button. Every other value shows everything.
        /// </summary>
        private void setUserPermissionButtons()
        {
            
            if (_userProfile == 8)
            {
                panelFilters.Visible = false;

                labelUserName.Visible = false;
                labelUserClass.Visible = false;
                buttonUpgrade.Visible = false;
            }
            else
            {
                panelFilters.Visible = true;

                labelUserName.Visible = true;
                labelUserClass.Visible = true;
                if(_userProfile==2|| _userProfile==4 || _userProfile==16)
                {
                    buttonUpgrade.Visible = false;
                    buttonUpgrade.Enabled = false;
                }
                else
                {
                    buttonUpgrade.Visible = true;
                    buttonUpgrade.Enabled = true;
                }
            }
        }

        private void setToolTips()
        {
            toolTip1.SetToolTip(labelFilterFree, Resources.ToolTipStylesFilterFree);
            toolTip1.SetToolTip(labelFilterPremium, Resources.ToolTipStylesFilterPremium);
            toolTip1.SetToolTip(labelFilterAll, Resources.ToolTipStylesFilterAll);
            toolTip1.SetToolTip(buttonUpgrade, Resources.ToolTipStylesUpgrade);
            

        }
        /// <summary>
        /// Resets the progress box and gives control back to the user after a run.
        /// </summary>
        public void clean()
        {
            progressBar.Value = 0;
            labelMessage.Text = "";
            panelProcessBorder.Visible = false;
            enableControls();
        }

        /// <summary>
        /// Only the upgrade button follows the new profile. The filter panel and the account labels
        /// keep the visibility set in the constructor.
        /// </summary>
        public void SetUserPaymentProfile(int userProfile, string userClass)
        {
            _userProfile = userProfile;
            labelUserClass.Text = userClass;

            if (_userProfile==2|| _userProfile==4|| _userProfile==16)
            {
                buttonUpgrade.Visible = false;
                buttonUpgrade.Enabled = false;
            }
            else
            {
                buttonUpgrade.Visible = true;
                buttonUpgrade.Enabled = true;
            }
        }

        /// <summary>
        /// Builds one list of thumbnails per category, indexed by `_mood - 1`, so categories are
        /// numbered from 1. The list count is the highest `_mood` seen. A category number with no
        /// styles still gets an empty list. A `_mood` of 0 or less makes the add below throw. An
        /// empty `schemesList` leaves `_themeData` as an empty list.
        /// </summary>
        private void getThemeData(List<DeC_SchemeData> schemesList)
        {
            if (schemesList == null)
                return;
            _themeData = new List<List<ThemeImage>>();

            int numMoods = -1;
            foreach (DeC_SchemeData styleData in schemesList)
            {
                if (styleData._mood > numMoods)
                    numMoods = styleData._mood;
            }
            for (int i = 0; i < numMoods; i++)
                _themeData.Add(new List<ThemeImage>());



            foreach (DeC_SchemeData styleData in schemesList)
            {
                ThemeImage newThemeData = new ThemeImage();


                // `_domainDirectory` is joined without a separator, so it must already end with
                // one. For example, "dir\" plus theme "T1.potx" gives "dir\T1_thumb.jpg".
                string thumbnailFilename = _domainDirectory + Path.GetFileNameWithoutExtension(styleData._themeFilename) + "_thumb.jpg";
                string smartFilename = _domainDirectory + Path.GetFileNameWithoutExtension(styleData._themeFilename) + "_smart.jpg";
                string textFilename = _domainDirectory + Path.GetFileNameWithoutExtension(styleData._themeFilename) + "_text.jpg";
                Application.DoEvents();

                // Only a missing file falls back to the placeholder image. Any other load failure
                // propagates out of the constructor. `Image.FromFile` keeps the file open while
                // the image is alive.
                try
                {
                    newThemeData._thumbImage = Image.FromFile(thumbnailFilename);
                }
                catch (FileNotFoundException)
                {
                    Log.WriteLine(Log.MsgType.FATAL, "Theme thumbnail not found : " + thumbnailFilename);
                    newThemeData._thumbImage = Resources.imageNotFound;
                }

                try
                {
                    newThemeData._textImage = Image.FromFile(textFilename);
                }
                catch (FileNotFoundException)
                {
                    Log.WriteLine(Log.MsgType.FATAL, "Theme text-thumbnail not found : " + textFilename);
                    newThemeData._textImage = Resources.imageNotFound;
                }

                try
                {
                    newThemeData._smartImage = Image.FromFile(smartFilename);
                }
                catch (FileNotFoundException)
                {
                    Log.WriteLine(Log.MsgType.FATAL, "Theme smart-thumbnail not found : " + smartFilename);
                    newThemeData._smartImage = Resources.imageNotFound;
                }

                newThemeData._pictureName = styleData._title;
                newThemeData._styleNum = styleData._schemeID;
                newThemeData._priceType = styleData._priceType;
                newThemeData._description = styleData._description;

                _themeData[styleData._mood - 1].Add(newThemeData);
            }
        }

        private void setThemesPanel(Filters filter)
        {
            if (_mainForm._isStopEnhance) return;
            List<double> zoomPos = new List<double> { 0.165, 2.0 / 10, 3.0 / 10, 3.8 / 10, 9.0 / 10 };
            zoomPanel.clear();
            zoomPanel.setZoomPositions(zoomPos, themeSelected, showHoverPanel, executeTheme);


            List<IZoomable> iconList = new List<IZoomable>();

            // With no data for the current category, the zoom panel stays cleared and empty.
            if (_themeData == null || _themeData.Count < _moodIndex)
                return;

            List<ThemeImage> themesPerMood = _themesShown = _themeData[_moodIndex - 1].FindAll(ti => filter == Filters.NONE || (int)ti._priceType == (int)filter);

            int newIndex = -1;
            // `_isStopEnhance` is checked on every pass because `DoEvents` below can let a stop
            // request arrive mid-loop.
            foreach (ThemeImage ti in themesPerMood)
            {
                if (_mainForm._isStopEnhance) return;
                newIndex++;
                // `newIndex` is the position in `themesPerMood`. The zoom panel hands it back to
                // `themeSelected` and `executeTheme`, which index `_themesShown` with it.
                // Reordering or dropping items here would break that mapping.
                iconList.Add(new DesignControl(ti._thumbImage, ti._pictureName, ti._priceType, newIndex, false));
                Application.DoEvents();
            }

            if (_mainForm._isStopEnhance) return;

            zoomPanel.setZoomPanels(iconList);
        }

        private void disableControls()
        {

            panelToolbar.Enabled = false;
            panelHover.Visible = false;
            zoomPanel.Enabled = false;
            FlowpanelMoods.Enabled = false;
            panelSettings.Enabled = false;
            buttonUpgrade.Enabled = false;
            Refresh();
            Application.DoEvents();
        }

        private void enableControls()
        {
            panelHover.Visible = false;
            panelToolbar.Enabled = true;
            zoomPanel.Enabled = true;
            FlowpanelMoods.Enabled = true;
            panelSettings.Enabled = true;
            buttonUpgrade.Enabled = true;
            Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Does nothing if `beforeEnhance` refuses, so no control is disabled in that case.
        /// </summary>
        private void executeTheme(int index)
        {
            if (!_mainForm.beforeEnhance()) return;
            ThemeImage ti = _themesShown[index];
            PriceTypeEnum priceType = ti._priceType;
            _mainForm.setUpgraded();
            disableControls();

            // Centres the progress box over the zoom panel, pushed 15 px lower. With the zoom
            // panel at 794x497 and the process panel at 430x441, this gives Left = (794-430)/2 =
            // 182 and Top = (497-441+30)/2 = 43.
            panelProcessBorder.Left = (zoomPanel.Width - panelProcess.Width) / 2;
            panelProcessBorder.Top = (zoomPanel.Height - panelProcess.Height + 30) / 2;

            labelProcessThemeTitle.Text = ti._pictureName;
            pictureboxProcessBig.Image = ti._thumbImage;
            pictureboxProcessSmall1.Image = ti._smartImage;
            pictureboxProcessSmall2.Image = ti._textImage;

            DeC_SchemeData scheme = _schemesList.Find(s => s._schemeID == ti._styleNum) ?? _schemesList[index];
            // PowerPoint version 14 and later use the 2010 transition, and anything earlier uses
            // the 2007 one.
            GUIparams._newTransition = EngineSettings._pptVersion >= 14 ? scheme._transition2010 : scheme._transition2007;

            Log.WriteLine("Selected THEME: " + ti._pictureName);
            Log.WriteLine("Theme Category #" + _moodIndex);
            buttonProcessCancel.Visible = true;
            panelProcessBorder.Visible = true;
            Refresh();

            Application.DoEvents();
            _mainForm.checkConnection();
        }

        private void showHoverPanel(Point p)
        {
            // An X of -1 is the zoom panel's signal that no thumbnail is hovered.
            if (p.X == -1)
            {
                //themes icons has been deselected
                panelHover.Visible = false;
                return;
            }

            // The panel is placed 10 px right of and below the pointer, and flipped to the other
            // side when it would overflow. For example, with the panel 330 wide, at X=500 on a
            // 794-wide zoom panel, 510+330 > 794, so Left = 500-330-10 = 160.
            int hoverPanelLeft = p.X + 10;
            if (hoverPanelLeft + panelHover.Width > zoomPanel.Width)
                hoverPanelLeft = p.X - panelHover.Width - 10;
            int hoverPanelTop = p.Y + 10;
            if (hoverPanelTop + panelHover.Height > zoomPanel.Height)
                hoverPanelTop = p.Y - panelHover.Height - 10;
            // If flipping upward pushes it above the zoom panel, it is pinned 35 px below the zoom
            // panel's top.
            if (hoverPanelTop < zoomPanel.Top)
                hoverPanelTop = zoomPanel.Top + 35;

            panelHover.Left = hoverPanelLeft;
            panelHover.Top = hoverPanelTop;
            panelHover.Visible = true;
        }

        private void themeSelected(int index)
        {
            ThemeImage ti = _themesShown[index];

            _prevThemeImage = pictureBoxTheme.Image;
            _prevThemeImage2 = pictureBoxTheme2.Image;
            _prevThemeImage3 = pictureBoxTheme3.Image;

            pictureBoxTheme.Image = ti._thumbImage;
            pictureBoxTheme2.Image = ti._smartImage;
            pictureBoxTheme3.Image = ti._textImage;

            labelThemeTitle.Text = ti._pictureName;

            _chosenSchemeID = ti._styleNum;

            richTextBoxGuide.Text = ti._description;
        }

        /// <summary>
        /// The text is replaced only when showing, so hiding keeps the last message. The timer runs
        /// only while the panel is visible.
        /// </summary>
        public void messageBox(bool visible, string text)
        {
            if (visible)
                textBoxMessage.Text = text;

            panelPleaseWait.Visible = visible;
            timerGIF.Enabled = visible;
            textBoxMessage.Refresh();
        }

        private delegate void updater();

        /// <summary>
        /// Only the latest percent and message are kept. If several updates are posted before the
        /// UI thread runs them, each shows the newest values. `BeginInvoke` throws if the control
        /// has no window handle yet; that exception is logged and dropped.
        /// </summary>
        public void processUpdate(int percent, string message)
        {
            _percent = percent;
            _message = message;
            try
            {
                Application.DoEvents();
                BeginInvoke(new updater(updateForm));
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.FATAL, "Exception in ProcessUpdate - BeginInvoke! Error = " + e.Message);
            }
        }

        private void updateForm()
        {
            // `updateForm` pumps messages, which can run another queued `updateForm` inside this
            // one. The flag drops that nested call.
            if (_duringUpdate)
                return;

            _duringUpdate = true;
            // The progress box is only updated while the main form reports the enhance state.
            if (_mainForm.isButtonStatusEnhance())
            {
                // `percent` must be within the progress bar's `Minimum..Maximum`, which is 0..100
                // unless changed. Otherwise setting `Value` throws.
                progressBar.Value = _percent;
                progressBar.Refresh();
                labelMessage.Text = _message;
                labelMessage.Refresh();
                Application.DoEvents();
            }
            _duringUpdate = false;
        }

        public void addCheckbox(SetCheckbox fun, string text, string toolTip, bool value)
        {
            SettingCheckboxControl sc = new SettingCheckboxControl();
            sc.setParams(fun, text, toolTip, value);
            panelSettings.Controls.Add(sc);
        }

        public void enableProcess()
        {
            labelMessage.ForeColor = Color.Black;
            Refresh();
        }

        public int getMoodValue()
        {
            return _moodIndex;
        }

        private void buttonChooseScheme_Click(object sender, EventArgs e)
        {
            DebugChooseScheme debugDialog = new DebugChooseScheme();
            debugDialog.ShowDialog();
            _chosenSchemeID = debugDialog.GetSchemeID();
        }

        public void setDesignerMode(bool mode)
        {
            buttonChooseScheme.Visible = mode;
        }

        public int getDebugChosenSchemeID()
        {
            return _chosenSchemeID;
        }

        /// <summary>
        /// After this call `zoomPanel` is null, so any browsing method except `setNumControlsLabel`
        /// will throw. The control is not meant to be reused afterwards. The forced collection
        /// frees the dropped images right away rather than at the next GC.
        /// </summary>
        public void releaseImages()
        {
            zoomPanel.releaseImages();
            zoomPanel = null;
            if (_themeData != null)
                foreach (List<ThemeImage> tiList in _themeData)
                    foreach (ThemeImage ti in tiList)
                    {
                        ti._smartImage = null;
                        ti._textImage = null;
                        ti._thumbImage = null;
                    }
            _themeData = null;
            _prevThemeImage = null;
            _prevThemeImage2 = null;
            _prevThemeImage3 = null;
            pictureBoxTheme.Image = null;
            pictureBoxTheme2.Image = null;
            pictureBoxTheme3.Image = null;

            pictureboxProcessBig.Image = null;
            pictureboxProcessSmall1.Image = null;
            pictureboxProcessSmall2.Image = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Repaints the loading picture each tick so its animation advances.
        /// </summary>
        private void timerGIF_Tick(object sender, EventArgs e)
        {
            if (panelPleaseWait.Visible)
                pictureBoxDownload.Refresh();
        }

        /// <summary>
        /// Buttons are numbered from 0 while `_moodIndex` counts from 1. The current category is
        /// reselected after the rebuild so the thumbnails match it.
        /// </summary>
        public void setMoods(IEnumerable<string> moodNames)
        {
            if (moodNames == null) return;
            FlowpanelMoods.Controls.Clear();
            int moodNumber = 0;
            foreach (string moodName in moodNames)
            {
                MoodButton newButton = new MoodButton();
                newButton.setParams(moodName, moodNumber++, moodSelected);
                FlowpanelMoods.Controls.Add(newButton);
            }
            moodSelected(_moodIndex - 1);
        }

        /// <summary>
        /// `selected` is zero-based. `_moodIndex` stores it one-based to match the `_mood`
        /// numbering in `getThemeData`.
        /// </summary>
        private void moodSelected(int selected)
        {
            _moodIndex = (selected + 1);
            for (int i = 0; i < FlowpanelMoods.Controls.Count; i++)
            {
                ((MoodButton)FlowpanelMoods.Controls[i]).setSelected(i == selected);
            }
            setThemesPanel(_filter);
            setNumControlsLabel();
        }

        public void clearCheckboxes()
        {
            panelSettings.Controls.Clear();
        }

        private void setFilterButton(Label button, bool selected)
        {
            if (selected)
            {
                button.Image = Resources.btn_Sinun;
                button.ForeColor = Color.FromArgb(20, 20, 20);
            }
            else
            {
                button.Image = Resources.btn_Sinun_Push;
                button.ForeColor = Color.White;
            }
        }

        private void showMyTemplate()
        {
            FormMyTemplates formMyTemplates = new FormMyTemplates("",_mainForm._settings, _mainForm._comService, _mainForm._application);
            formMyTemplates.ShowDialog();
        }

        private bool isFilterSelected(Label button)
        {
            return button.ForeColor == Color.White;
        }

        

        private void labelFilterFree_Click(object sender, EventArgs e)
        {
            setFilter((Label)sender, Filters.FREE);
        }

        private void labelFilterAll_Click(object sender, EventArgs e)
        {
            setFilter((Label)sender, Filters.NONE);
        }

        private void labelFilterPremium_Click(object sender, EventArgs e)
        {
            setFilter((Label)sender, Filters.PREMIUM);
        }

        private void setFilter(Label labelFilter, Filters filter)
        {
            if (ExtraGlobals._stopEnhance) return;
            // Clicking the already active filter does nothing, so the thumbnails are not rebuilt.
            if (_filter == filter) return;

            _filter = filter;
            int currZoomBar = zoomPanel.getZoomBar();
            // The previous cursor is saved so it can be restored after the rebuild.
            Cursor cursor = Cursor;
            Cursor = Cursors.WaitCursor;
            // Labels are compared by reference, so exactly the clicked one gets the pressed look.
            setFilterFreeButton(labelFilterFree, labelFilterFree == labelFilter);
            setFilterAllButton(labelFilterAll, labelFilterAll == labelFilter);
            setFilterPremiumButton(labelFilterPremium, labelFilterPremium == labelFilter);
            setThemesPanel(filter);
            Cursor = cursor;
            setNumControlsLabel();
        }

        private void setFilterPremiumButton(Label button, bool selected)
        {
            if (selected)
            {
                button.Image = Resources.btn_sinun_Prem_Push;
                button.ForeColor = Color.FromArgb(20, 20, 20);
            }
            else
            {
                button.Image = Resources.btn_sinun_Prem;
                button.ForeColor = Color.White;
            }
        }

        private void setFilterAllButton(Label button, bool selected)
        {
            if (selected)
            {
                button.Image = Resources.btn_Sinun_Push;
                button.ForeColor = Color.FromArgb(20, 20, 20);
            }
            else
            {
                button.Image = Resources.btn_Sinun;
                button.ForeColor = Color.White;
            }
        }

        private void setFilterFreeButton(Label button, bool selected)
        {
            if (selected)
            {
                button.Image = Resources.btn_Sinun_Push;
                button.ForeColor = Color.FromArgb(20, 20, 20);
            }
            else
            {
                button.Image = Resources.btn_Sinun;
                button.ForeColor = Color.White;
            }
        }

        private void setNumControlsLabel()
        {
            // `zoomPanel` is null after `releaseImages`. `_stopEnhance` also skips the update.
            if (ExtraGlobals._stopEnhance || zoomPanel == null)
                return;
            int controlsNum = zoomPanel.getNumControls();
            // "Style" is used only for exactly one; 0 gives "Styles".
            string suffix = controlsNum == 1 ? " Style" : " Styles";

            zoomPanel.setStatusLabel("Found " + zoomPanel.getNumControls() + suffix);
        }

        private Filters getFilter()
        {
            return _filter;
        } 

        /// <summary>
        /// The button is hidden and repainted before the main form cancels, so it is gone while
        /// cancelling runs. The close icon on the process box is wired to this handler too.
        /// </summary>
        private void buttonProcessCancel_Click(object sender, EventArgs e)
        {
            buttonProcessCancel.Visible = false;
            Refresh();
            Application.DoEvents();
            _mainForm.buttonCancel_Click(null, null);
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            _mainForm.buttonUpgrade_Click();
        }

        private void buttonUpgrade_MouseEnter(object sender, EventArgs e)
        {
            buttonUpgrade.Image = Resources.upgrade_button_hover;
        }

        private void buttonUpgrade_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                buttonUpgrade.Image = Resources.upgrade_button;
                toolTip1.Hide((Button)sender);
            }
        }

        private void buttonProcessCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonProcessCancel.BackgroundImage = Resources.btn_grayDark_hov;
        }

        private void buttonProcessCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonProcessCancel.BackgroundImage = Resources.btn_grayDark;
        }

        private void labelFilterAll_MouseEnter(object sender, EventArgs e)
        {
            // Hover effects are skipped for the active filter, so entering or leaving it does not
            // overwrite its pressed look.
            if (_filter == Filters.NONE)
                return;

            labelFilterAll.Image = Resources.btn_Sinun_hov;
            labelFilterAll.ForeColor = Color.FromArgb(20, 20, 20);
        }

        private void labelFilterAll_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Label)
                toolTip1.Hide((Label)sender);
            if (_filter == Filters.NONE)
                return;

            labelFilterAll.Image = Resources.btn_Sinun;
            labelFilterAll.ForeColor = Color.White;
        }

        private void labelFilterFree_MouseEnter(object sender, EventArgs e)
        {
            if (_filter == Filters.FREE)
                return;
            labelFilterFree.Image = Resources.btn_Sinun_hov;
            labelFilterFree.ForeColor = Color.FromArgb(20, 20, 20);
        }

        private void labelFilterFree_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Label)
                toolTip1.Hide((Label)sender);
            if (_filter == Filters.FREE)
                return;

            labelFilterFree.Image = Resources.btn_Sinun;
            labelFilterFree.ForeColor = Color.White;
        }

        private void labelFilterPremium_MouseEnter(object sender, EventArgs e)
        {
            if (_filter == Filters.PREMIUM)
                return;
            labelFilterPremium.Image = Resources.btn_sinun_Prem_hov;
            labelFilterPremium.ForeColor = Color.FromArgb(20, 20, 20);
        }

        private void labelFilterPremium_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Label)
                toolTip1.Hide((Label)sender);
            if (_filter == Filters.PREMIUM)
                return;

            labelFilterPremium.Image = Resources.btn_sinun_Prem;
            labelFilterPremium.ForeColor = Color.White;
        }

        private void setMoodPanelSize()
        {
            // The space left for the category list after the labels above and below it, less 2 px.
            int height = (flowLayoutPanelStyles.Height - (labelMood.Height + label1.Height + label4.Height)) - 2;

            if (labelContent.Visible)
            {
                height -= (labelContent.Height + panelSettings.Height);
            }

            // Rounded down to whole buttons so no row is cut off. For example, 130 px of space
            // with 30 px buttons gives a 120 px viewport.
            int actualheight = Math.Min(FlowpanelMoods.Height, height);
            if (FlowpanelMoods.Controls.Count > 0)
                actualheight -= actualheight % FlowpanelMoods.Controls[0].Height;

            panelMoods.Height = actualheight;
            pictureBoxDownMood.Top = (panelMoods.Top + panelMoods.Height) - pictureBoxDownMood.Height + 18;

            // After the viewport grows, the list is moved down so no gap is left under its last
            // button.
            if (FlowpanelMoods.Top + FlowpanelMoods.Height < panelMoods.Height)
            {
                FlowpanelMoods.Top = panelMoods.Height - FlowpanelMoods.Height;
            }

            // Scroll arrows appear only when the list is taller than the viewport.
            bool showScrollers = panelMoods.Height < FlowpanelMoods.Height;
            if (showScrollers)
            {

                pictureBoxUpMood.Visible = true;
                pictureBoxDownMood.Visible = true;
                panelMoods.BackgroundImage = Resources.style_scroll_bg;
                moodEnableScrollers();
            }
            else
            {
                pictureBoxUpMood.Visible = false;
                pictureBoxDownMood.Visible = false;
                panelMoods.BackgroundImage = null;
            }
        }

        private void FlowpanelMoods_SizeChanged(object sender, EventArgs e)
        {
        }

        private void UCdetailsAndProcess_SizeChanged(object sender, EventArgs e)
        {
            setMoodPanelSize();
        }

        /// <summary>
        /// Scrolls by one button height. The check above guarantees there is content, so
        /// `Controls[0]` exists.
        /// </summary>
        private void pictureBoxDownStyle_Click(object sender, EventArgs e)
        {
            if (FlowpanelMoods.Top + FlowpanelMoods.Height > panelMoods.Height)
            {
                FlowpanelMoods.Top = FlowpanelMoods.Top - FlowpanelMoods.Controls[0].Height;
                // `index` is the first visible row. If the selection has scrolled above it, that
                // row is selected instead. For example, with 30 px buttons and Top = -60, index =
                // 2.
                int index = (-FlowpanelMoods.Top / FlowpanelMoods.Controls[0].Height);
                if (index > _moodIndex - 1)
                    moodSelected(index);
                pictureBoxUpMood.Visible = true;
                pictureBoxUpMood.Image = Resources.style_scrollup;
                pictureBoxUpMood.Enabled = true;

                if (FlowpanelMoods.Top + FlowpanelMoods.Height <= panelMoods.Height)
                {
                    pictureBoxDownMood.Image = Resources.style_scroll_disdown;
                    pictureBoxDownMood.Enabled = false;
                }
            }
        }

        private void pictureBoxUpStyle_Click(object sender, EventArgs e)
        {
            if (FlowpanelMoods.Top < 0)
            {
                FlowpanelMoods.Top = FlowpanelMoods.Top + FlowpanelMoods.Controls[0].Height;
                // Clamped so the list never moves below its top edge.
                if (FlowpanelMoods.Top > 0) FlowpanelMoods.Top = 0;
                // `index` is the last fully visible row. If the selection has scrolled below it,
                // that row is selected. For example, with Top = -30, a 120 px viewport and 30 px
                // buttons: (30+120)/30 - 1 = 4.
                int index = ((-FlowpanelMoods.Top + panelMoods.Height) / FlowpanelMoods.Controls[0].Height) - 1;
                if (index < _moodIndex - 1)
                    moodSelected(index);
                pictureBoxDownMood.Visible = true;
                pictureBoxDownMood.Image = Resources.style_scrolldown;
                pictureBoxDownMood.Enabled = true;

                if (FlowpanelMoods.Top >= 0)
                {
                    pictureBoxUpMood.Image = Resources.style_scroll_disup;
                    pictureBoxUpMood.Enabled = false;
                }
            }
        }

        private void moodEnableScrollers()
        {
            if (FlowpanelMoods.Top + FlowpanelMoods.Height > panelMoods.Height)
            {
                pictureBoxDownMood.Image = Resources.style_scrolldown;
                pictureBoxDownMood.Enabled = true;
            }
            else
            {
                pictureBoxDownMood.Image = Resources.style_scroll_disdown;
                pictureBoxDownMood.Enabled = false;
            }

            if (FlowpanelMoods.Top < 0)
            {
                pictureBoxUpMood.Visible = true;
                pictureBoxUpMood.Image = Resources.style_scrollup;
                pictureBoxUpMood.Enabled = true;
            }
            else
            {
                pictureBoxUpMood.Image = Resources.style_scroll_disup;
                pictureBoxUpMood.Enabled = false;
            }
        }

        /// <summary>
        /// The second click of a double click raises `DoubleClick` rather than `Click`, so this
        /// makes a double click scroll twice.
        /// </summary>
        private void pictureBoxDownStyle_DoubleClick(object sender, EventArgs e)
        {
            pictureBoxDownStyle_Click(null, null);
        }

        private void pictureBoxUpStyle_DoubleClick(object sender, EventArgs e)
        {
            pictureBoxUpStyle_Click(null, null);
        }

        private void pictureBoxDownMood_MouseEnter(object sender, EventArgs e)
        {
            if (pictureBoxDownMood.Enabled)
                pictureBoxDownMood.Image = Resources.style_scrolldown_hov;
        }

        private void pictureBoxDownMood_MouseLeave(object sender, EventArgs e)
        {
            if (pictureBoxDownMood.Enabled)
                pictureBoxDownMood.Image = Resources.style_scrolldown;
        }

        private void pictureBoxUpMood_MouseEnter(object sender, EventArgs e)
        {
            if (pictureBoxUpMood.Enabled)
                pictureBoxUpMood.Image = Resources.style_scrollup_hov;
        }

        private void pictureBoxUpMood_MouseLeave(object sender, EventArgs e)
        {
            if (pictureBoxUpMood.Enabled)
                pictureBoxUpMood.Image = Resources.style_scrollup;
        }

        private void myTemplateBanner_Click(object sender, EventArgs e)
        {
            showMyTemplate();
        }

        public void setNoSettings()
        {
            labelContent.Visible = false;
        }
    }
}
