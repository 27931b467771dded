/*
 * Builds the pane's controls in code and keeps a fixed grid of twenty singlePicControl slots, four
 * to a row, showing the window of library items that starts at the scroll bar's top value.
 * Scrolling rounds down to whole rows, stores the top in _topPic and asks the library for that
 * window through the scroll delegate. The library then fills the slots with setNumIcons and
 * setImage. The methods that check InvokeRequired re-post themselves to the UI thread through
 * BeginInvoke. A message panel laid over the thumbnails shows status states, and closing() clears
 * the slots and drops the setEvents delegates, so pictures arriving later are ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientComServices;
using N_Design;
using WeldeTec.Properties;

namespace WeldeTec
{
    /// <summary>
    /// The library task pane: search bar, tool buttons, a page of thumbnail slots with a scroll bar
    /// whose value is the global index of the top slot, and a message area for the login, reading,
    /// empty, register and upgrade states. VBLibrary drives it; every user action goes back through
    /// the delegates given in setEvents.
    /// </summary>
    public class VBLibraryGUI : UserControl
    {
        private const int COLUMNS = 4;
        /// <summary>
        /// Twenty slots in four columns make five rows of 64-pixel squares. NUM_CONTROLS is also
        /// the scroll bar's LargeChange, so one page step moves twenty items.
        /// </summary>
        private const int NUM_CONTROLS = 20;

        /// <summary>
        /// Fixed at construction, unlike the setEvents delegates that closing clears.
        /// </summary>
        private readonly Action _upgrade;
        private readonly Action _register;
        private readonly Action _close;
        private readonly VBLibrary.LIBRARY_TYPE _libType;
        private readonly string _registryPath;

        /// <summary>
        /// Every delegate is checked for null before use, since setEvents may not have run yet or
        /// closing may have cleared it.
        /// </summary>
        private Action<string> _search;
        private Action<int, bool> _scroll;
        private Action _insert;
        private Action<string> _add;
        private Action _edit;
        private Action _delete;
        private Action _selectLogo;
        private Action _csv;

        private TextBox textBoxSearch;
        private Button buttonSearch, buttonShowAll, buttonInsert, buttonAdd, buttonEdit, buttonDelete, buttonLogo, buttonCSV, buttonClose;
        private Button buttonPrev, buttonNext, buttonUpgrade, buttonRegister, buttonBack;
        private ComboBox comboBoxCategories;
        private Panel panelPics, panelMessage;
        private Label labelMessage, labelSubMessage;
        private PictureBox pictureBoxMessage, pictureBoxPreview;
        private VScrollBar scrollBar;
        private ToolTip toolTip;
        private singlePicControl[] _pics;

        /// <summary>
        /// Global index of the top slot; read by the download thread, so kept apart from the control.
        /// </summary>
        private volatile int _topPic;
        /// <summary>
        /// Set by closing; setImage and scroll events check it.
        /// </summary>
        private bool _closed;
        /// <summary>
        /// Makes scrollBar_ValueChanged ignore the Value changes that resetTop makes itself.
        /// </summary>
        private bool _noScrollEvent;

        public VBLibraryGUI(Action upgrade, Action register, VBLibrary.LIBRARY_TYPE libType, string registryPath, Action close)
        {
            _upgrade = upgrade;
            _register = register;
            _libType = libType;
            _registryPath = registryPath;
            _close = close;
            InitializeComponent();
        }

        private Button newButton(string name, Image image, string toolTipText, EventHandler click)
        {
            // All tool and page buttons share this 30x26 flat, borderless look.
            Button button = new Button { Name = name, Image = image, Size = new Size(30, 26), FlatStyle = FlatStyle.Flat };
            button.FlatAppearance.BorderSize = 0;
            toolTip.SetToolTip(button, toolTipText);
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            toolTip = new ToolTip();
            Size = new Size(286, 520);

            // Search bar
            FlowLayoutPanel panelSearch = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, BackgroundImage = Resources.searchBG };
            textBoxSearch = new TextBox { Name = "textBoxSearch", Width = 150 };
            textBoxSearch.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) doSearch(); };
            toolTip.SetToolTip(textBoxSearch, Resources.ToolTipLibrarySearch);
            buttonSearch = newButton("buttonSearch", Resources.btn_search, Resources.ToolTipLibrarySearch, (s, e) => doSearch());
            buttonShowAll = newButton("buttonShowAll", Resources.btn_bg_all, Resources.ToolTipLibrarySearch_All, (s, e) => { if (_search != null) _search(null); });
            buttonShowAll.Text = "All";
            buttonShowAll.Visible = false;
            comboBoxCategories = new ComboBox { Name = "comboBoxCategories", Width = 150, DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
            comboBoxCategories.SelectedIndexChanged += (s, e) => { if (_search != null && comboBoxCategories.SelectedItem != null) _search((string)comboBoxCategories.SelectedItem); };
            panelSearch.Controls.AddRange(new Control[] { textBoxSearch, comboBoxCategories, buttonSearch, buttonShowAll });

            // Tool buttons
            FlowLayoutPanel panelTools = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, BackgroundImage = Resources.bg_black_bar };
            buttonInsert = newButton("buttonInsert", Resources.icon_insert, Resources.ToolTipLibraryInsertImage, (s, e) => { if (_insert != null) _insert(); });
            buttonAdd = newButton("buttonAdd", Resources.icon_Addimage, Resources.ToolTipLibraryAddImages, buttonAdd_Click);
            buttonEdit = newButton("buttonEdit", Resources.icon_edisimage, Resources.ToolTipLibraryEditKeywords, (s, e) => { if (_edit != null) _edit(); });
            buttonDelete = newButton("buttonDelete", Resources.icon_removeImage, Resources.ToolTipLibraryDeleteImages, (s, e) => { if (_delete != null) _delete(); });
            buttonLogo = newButton("buttonLogo", Resources.icon_logo, Resources.ToolTipLibrarySetLogo, (s, e) => { if (_selectLogo != null) _selectLogo(); });
            buttonCSV = newButton("buttonCSV", null, "CSV", (s, e) => { if (_csv != null) _csv(); });
            buttonCSV.Text = "CSV";
            buttonClose = newButton("buttonClose", null, "Close", (s, e) => { if (_close != null) _close(); });
            buttonClose.Text = "X";
            panelTools.Controls.AddRange(new Control[] { buttonInsert, buttonAdd, buttonEdit, buttonDelete, buttonLogo, buttonCSV, buttonClose });
            setButtons(false, false, false, false, false);

            // Page buttons and the slide preview
            Panel panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 30, BackgroundImage = Resources.bg_buttom_bar };
            buttonPrev = newButton("buttonPrev", Resources.pagePrev, "", (s, e) => moveScrollBar(scrollBar.Value - NUM_CONTROLS));
            buttonNext = newButton("buttonNext", Resources.pageNext, "", (s, e) => moveScrollBar(scrollBar.Value + NUM_CONTROLS));
            buttonNext.Left = 40;
            panelBottom.Controls.AddRange(new Control[] { buttonPrev, buttonNext });
            pictureBoxPreview = new PictureBox { Dock = DockStyle.Bottom, Height = 150, SizeMode = PictureBoxSizeMode.Zoom, Visible = _libType == VBLibrary.LIBRARY_TYPE.SlideGallery };

            // Thumbnails
            panelPics = new Panel { Dock = DockStyle.Fill, Name = "panelPics" };
            scrollBar = new VScrollBar { Dock = DockStyle.Right, Name = "scrollBar", Minimum = 0, Maximum = 0, SmallChange = COLUMNS, LargeChange = NUM_CONTROLS, Enabled = false };
            scrollBar.ValueChanged += scrollBar_ValueChanged;
            _pics = new singlePicControl[NUM_CONTROLS];
            for (int i = 0; i < NUM_CONTROLS; i++)
            {
                _pics[i] = new singlePicControl { Name = "singlePicControl" + i, Location = new Point((i % COLUMNS) * 64, (i / COLUMNS) * 64) };
                _pics[i]._showPreview = image => pictureBoxPreview.Image = image;
                panelPics.Controls.Add(_pics[i]);
            }
            panelPics.Controls.Add(scrollBar);

            // Messages cover the thumbnails
            panelMessage = new Panel { Dock = DockStyle.Fill, Name = "panelMessage", Visible = false, BackColor = Color.White };
            pictureBoxMessage = new PictureBox { Dock = DockStyle.Top, Height = 64, SizeMode = PictureBoxSizeMode.CenterImage };
            labelMessage = new Label { Dock = DockStyle.Top, Height = 60, Name = "labelMessage", TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font, FontStyle.Bold) };
            labelSubMessage = new Label { Dock = DockStyle.Top, Height = 60, Name = "labelSubMessage", TextAlign = ContentAlignment.TopCenter };
            buttonUpgrade = new Button { Name = "buttonUpgrade", Text = "Upgrade", Image = Resources.btn_upgrade, Size = new Size(120, 30), Location = new Point(80, 200), Visible = false };
            buttonUpgrade.Click += (s, e) => { if (_upgrade != null) _upgrade(); };
            toolTip.SetToolTip(buttonUpgrade, Resources.ToolTipLibraryUpgrade);
            buttonRegister = new Button { Name = "buttonRegister", Text = "Register", Image = Resources.btn_register, Size = new Size(120, 30), Location = new Point(80, 200), Visible = false };
            buttonRegister.Click += (s, e) => { if (_register != null) _register(); };
            toolTip.SetToolTip(buttonRegister, Resources.ToolTipLibraryRegister);
            buttonBack = new Button { Name = "buttonBack", Text = "Back", Image = Resources.button_back, Size = new Size(120, 30), Location = new Point(80, 236), Visible = false };
            buttonBack.Click += (s, e) => noMessage();
            panelMessage.Controls.AddRange(new Control[] { buttonBack, buttonRegister, buttonUpgrade, labelSubMessage, labelMessage, pictureBoxMessage });

            Controls.Add(panelMessage);
            Controls.Add(panelPics);
            Controls.Add(pictureBoxPreview);
            Controls.Add(panelBottom);
            Controls.Add(panelTools);
            Controls.Add(panelSearch);
        }

        /// <summary>
        /// closing calls this again with all nulls to detach the library.
        /// </summary>
        public void setEvents(Action<string> search, Action<int, bool> scroll, Action insert, Action<string> add, Action edit, Action delete, Action selectLogo, Action csv)
        {
            _search = search;
            _scroll = scroll;
            _insert = insert;
            _add = add;
            _edit = edit;
            _delete = delete;
            _selectLogo = selectLogo;
            _csv = csv;
        }

        public void setButtons(bool add, bool edit, bool delete, bool logo, bool csv)
        {
            buttonAdd.Visible = add;
            buttonEdit.Visible = edit;
            buttonDelete.Visible = delete;
            buttonLogo.Visible = logo;
            buttonCSV.Visible = csv;
            // Null only during InitializeComponent, before the slots exist.
            if (_pics != null)
                foreach (singlePicControl pic in _pics)
                    pic.setActions(edit, delete, logo);
        }

        private void doSearch()
        {
            if (_search == null)
                return;
            string text = textBoxSearch.Text.Trim();
            // Blank text sends null, the same as the All button.
            _search(text == "" ? null : text);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The "All files" choice lets any file through to _add.
            fileDialog.Filter = "Images (*.png;*.jpg;*.jpeg)|*.png;*.jpg;*.jpeg|All files (*.*)|*.*";
            fileDialog.Multiselect = false;
            fileDialog.Title = Resources.ToolTipLibraryAddImages;
            // Nothing is passed on when the dialog is cancelled or no delegate is set.
            if (fileDialog.ShowDialog() == DialogResult.OK && _add != null)
                _add(fileDialog.FileName);
        }

        //==================================================================================================================================
        // Thumbnails

        public int getNumTopPic()
        {
            return _topPic;
        }

        public int getNumControls()
        {
            return _pics.Length;
        }

        /// <summary>
        /// Shows the first page before its pictures arrive.
        /// </summary>
        public void setPicPlaceholders(int numPics, List<PicIndex> picIndices)
        {
            // The message is hidden and the top is reset without a scroll event before the
            // placeholders are laid out; no image cache is passed.
            removeMessage();
            resetTop();
            setNumIcons(numPics, picIndices, null);
        }

        /// <summary>
        /// The first num slots get the items of picIndices (a cached picture at once, else the
        /// loading image); the other slots are hidden. Items to show take the place of a message.
        /// </summary>
        public void setNumIcons(int num, List<PicIndex> picIndices, List<VBLibrary.Imager> imageCache)
        {
            // With num 0, a message already shown, such as an empty library, stays in place.
            if (num > 0)
                removeMessage();
            // Slots from num on are emptied, e.g. num 7 clears slots 7 to 19.
            for (int i = num; i < _pics.Length; i++)
                _pics[i].clear();
            foreach (PicIndex picIndex in picIndices)
            {
                // Items whose display slot falls outside the shown count or the grid are skipped.
                if (picIndex._displayIndex < 0 || picIndex._displayIndex >= num || picIndex._displayIndex >= _pics.Length)
                    continue;
                _pics[picIndex._displayIndex].setPlaceholder(picIndex._globalIndex, picIndex._isLogo);
            }
        }

        public void setImage(Image image, int index, int globalPicIndex, Action<int, singlePicControl.GUIFuncs> guiOperation, bool isLogo, string source,
            PriceTypeEnum priceType, bool isFreeUser, Image previewImage)
        {
            // After closing, or for a slot outside the grid, the picture is dropped.
            if (_closed || index < 0 || index >= _pics.Length)
                return;
            _pics[index].setImage(image, globalPicIndex, guiOperation, isLogo, source, priceType, isFreeUser, previewImage);
        }

        public void resetPic(int index)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(resetPic), index);
                return;
            }
            if (index >= 0 && index < _pics.Length)
                _pics[index].reset();
        }

        public void clearImages()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(clearImages));
                return;
            }
            foreach (singlePicControl pic in _pics)
                pic.clear();
            pictureBoxPreview.Image = null;
            // Emptying the grid also returns the scroll bar to the top.
            resetTop();
        }

        /// <summary>
        /// A new list starts at its top; the library fills that page itself.
        /// </summary>
        private void resetTop()
        {
            // Setting Value raises ValueChanged at once, so the flag must be set before it and
            // cleared after it.
            _noScrollEvent = true;
            scrollBar.Value = 0;
            _topPic = 0;
            _noScrollEvent = false;
        }

        public void clearSelected()
        {
            foreach (singlePicControl pic in _pics)
                pic.setSelected(false);
        }

        /// <summary>
        /// Marks the slots whose items are in the set of global indices.
        /// </summary>
        public void setSelected(HashSet<int> selected)
        {
            foreach (singlePicControl pic in _pics)
                pic.setSelected(pic.GlobalIndex >= 0 && selected.Contains(pic.GlobalIndex));
        }

        /// <summary>
        /// Marks one slot; the download thread calls it after queueing the slot's picture.
        /// </summary>
        public void setSelected(int index, bool selected)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int, bool>(setSelected), index, selected);
                return;
            }
            if (index >= 0 && index < _pics.Length)
                _pics[index].setSelected(selected);
        }

        /// <summary>
        /// The slot showing the item of this global index gets the logo pin; -1 removes it.
        /// </summary>
        public void setLogo(int globalIndex)
        {
            foreach (singlePicControl pic in _pics)
                pic.setLogo(globalIndex >= 0 && pic.GlobalIndex == globalIndex);
        }

        public void setShowAllButton(bool show)
        {
            buttonShowAll.Visible = show;
        }

        /// <summary>
        /// The slide gallery chooses by category instead of typing keywords.
        /// </summary>
        public void setCategoriesCombo(List<string> categories)
        {
            // Sorts the caller's list in place. The combo is a drop-down list, so only these
            // categories can be picked.
            categories.Sort();
            comboBoxCategories.Items.Clear();
            comboBoxCategories.Items.AddRange(categories.ToArray());
            comboBoxCategories.Visible = true;
            textBoxSearch.Visible = buttonSearch.Visible = false;
        }

        //==================================================================================================================================
        // Scroll bar

        public void setMaxItems(int maxItems)
        {
            // Rounded up to whole rows, so that the top slot's row can reach the last row.
            scrollBar.Maximum = Math.Max(0, (maxItems + COLUMNS - 1) / COLUMNS * COLUMNS - 1);
            // E.g. 21 items give Maximum (21+3)/4*4-1 = 23, and the highest reachable Value is
            // 23-20+1 = 4, whose window shows items 4 to 23, item 20 included. 0 items give -1,
            // clamped to 0. Exactly 20 items fit one page, so the bar stays disabled.
            scrollBar.Enabled = maxItems > _pics.Length;
        }

        public void enableScrollBar(bool enable)
        {
            // Maximum of at least 20 matches the setMaxItems rule of more items than slots.
            scrollBar.Enabled = enable && scrollBar.Maximum >= _pics.Length;
        }

        public void zeroScrollBar()
        {
            moveScrollBar(0);
        }

        public void setScrollBarToMax()
        {
            // Clamped by moveScrollBar to the last page, e.g. Maximum 23 ends at Value 4.
            moveScrollBar(scrollBar.Maximum);
        }

        private void moveScrollBar(int value)
        {
            // The highest value a scroll bar reaches is Maximum - LargeChange + 1.
            int max = Math.Max(0, scrollBar.Maximum - scrollBar.LargeChange + 1);
            // E.g. with Maximum 23, a request for 28 becomes 4 and one for -12 becomes 0. Setting
            // Value fires ValueChanged, which asks for the new page.
            scrollBar.Value = Math.Max(0, Math.Min(value, max));
        }

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Whole rows only, so each item keeps its column.
            int top = scrollBar.Value - scrollBar.Value % COLUMNS;
            // E.g. Value 6 gives top 4. Moving from 5 to 6 keeps top 4, so no new page is
            // requested.
            if (_noScrollEvent || top == _topPic)
                return;
            _topPic = top;
            if (_scroll != null && !_closed)
                _scroll(top, false);
        }

        //==================================================================================================================================
        // Messages

        private void showMessage(string main, string sub, Image image, Button button)
        {
            labelMessage.Text = main;
            labelSubMessage.Text = sub;
            pictureBoxMessage.Image = image;
            // At most one of Upgrade or Register shows. Back is hidden here and only
            // reportUpgardeToPremium turns it on afterwards.
            buttonUpgrade.Visible = button == buttonUpgrade;
            buttonRegister.Visible = button == buttonRegister;
            buttonBack.Visible = false;
            panelMessage.Visible = true;
            panelMessage.BringToFront();
        }

        public void noMessage()
        {
            panelMessage.Visible = false;
        }

        /// <summary>
        /// May come from the download thread once an inserted picture is in place.
        /// </summary>
        public void removeMessage()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(removeMessage));
                return;
            }
            noMessage();
        }

        public void loadLoginPage()
        {
            showMessage(Resources.LoginConnecting, "", Resources.anim_Bee, null);
        }

        public void reportLoginReadDatabaseText()
        {
            showMessage(Resources.LoadingDatabaseMain, "", Resources.loading, null);
        }

        public void reportUpdateCounterReadDatabase(string text)
        {
            showMessage(text, "", Resources.loading, null);
        }

        public void reportLoginFailed(string errMsg)
        {
            showMessage(Resources.ConnectionError, errMsg, Resources.loadingFailed, null);
        }

        public void reportLibraryIsEmpty()
        {
            clearImages();
            // The slots are cleared first, so no old thumbnails remain behind the message. My
            // library gets the add-images hint as its sub-message.
            if (_libType == VBLibrary.LIBRARY_TYPE.MyLibrary)
                showMessage(Resources.NoImagesFound, Resources.ToolTipLibraryAddImages, Resources.icon_gallery, null);
            else
                showMessage(Resources.LibraryIsEmptyMain, Resources.LibraryIsEmptySub, Resources.icon_gallery, null);
        }

        public void reportNoImagesFound()
        {
            showMessage(Resources.NoImagesFound, "", Resources.icon_search, null);
        }

        public void reportInsertingImages()
        {
            showMessage(Resources.LoadingImages, "", Resources.loading, null);
        }

        public void reportInsertingSlides()
        {
            showMessage(Resources.LoadingSlides, "", Resources.loading, null);
        }

        public void reportRegister()
        {
            clearImages();
            showMessage(Resources.Register, Resources.ToolTipLibraryRegister, Resources.icon_premium, buttonRegister);
        }

        /// <summary>
        /// fromPicture: a premium picture was clicked (index is its global index), and Back returns
        /// to the thumbnails; otherwise the library itself is not open to the user (index -1).
        /// </summary>
        public void reportUpgardeToPremium(bool fromPicture, ClientComService comService, string domainDir, int index)
        {
            // For a premium picture the thumbnails are kept, so that Back can return to them.
            if (!fromPicture)
                clearImages();
            showMessage(fromPicture ? Resources.NoPrivilegeToGetPicture : Resources.NoPrivilegeToRunLibrary, Resources.ToolTipLibraryUpgrade,
                Resources.icon_premium, buttonUpgrade);
            // Set after showMessage, because showMessage hides Back.
            buttonBack.Visible = fromPicture;
        }

        public void closing()
        {
            // Set before clearing, so setImage and scroll events stop before the slots are
            // emptied.
            _closed = true;
            clearImages();
            setEvents(null, null, null, null, null, null, null, null);
        }
    }
}
