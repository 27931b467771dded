/*
 * A 64-pixel library thumbnail that shows a picture with an optional logo pin and premium stripe,
 * and turns clicks, double-clicks and context-menu choices into calls of a stored callback with
 * the slot's global index and a GUIFuncs value. The owner fills a slot with setPlaceholder, which
 * shows the loading image, or with setImage, and empties it with clear, which hides it.
 * setActions, setSelected and setLogo adjust the slot in between. Every user action passes through
 * raise, which drops it while no callback or index is set and turns any use of a locked picture
 * into OPEN_UPDATE.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using N_Design;
using WeldeTec.Properties;

namespace WeldeTec
{
    /// <summary>
    /// One thumbnail slot of the library pane. It shows the picture with its logo pin and premium
    /// stripe, and hands every user action back as (global index, GUIFuncs) to the callback that
    /// VBLibrary gave with the picture.
    /// </summary>
    public class singlePicControl : UserControl
    {
        /// <summary>
        /// Sent with the global index to the callback; menu items and double-click send INSERT,
        /// EDIT, DELETE, SELECT_LOGO and UNSELECT_LOGO, while left clicks send the three selection
        /// values.
        /// </summary>
        public enum GUIFuncs { OPEN_UPDATE, INSERT, SELECT, UNSELECT, MULTI_SELECT, EDIT, DELETE, SELECT_LOGO, UNSELECT_LOGO }

        private PictureBox _pictureBox;
        private PictureBox _pinBox;
        private PictureBox _stripeBox;
        private ToolTip _toolTip;
        private ToolStripMenuItem _menuInsert, _menuEdit, _menuDelete, _menuLogo, _menuUnLogo;

        private Action<int, GUIFuncs> _guiOperation;
        /// <summary>
        /// -1 marks a slot with no item; raise sends nothing while the index is negative.
        /// </summary>
        private int _globalIndex = -1;
        private bool _selected;
        private bool _isLogo;
        /// <summary>
        /// A premium picture shown to a free user only opens the upgrade invitation.
        /// </summary>
        private bool _locked;
        private Image _previewImage;

        /// <summary>
        /// Called with the preview image when the pointer enters the picture; while it or the
        /// preview image is null, hovering does nothing.
        /// </summary>
        public Action<Image> _showPreview;

        public singlePicControl()
        {
            // The picture fills the control inside its 2-pixel padding, so the back colour set by
            // setSelected shows as a frame around it.
            _pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackgroundImage = Resources.bg_imageThumb, Name = "pictureBox" };
            _pinBox = new PictureBox { Image = Resources.singlePin, Size = new Size(14, 14), Location = new Point(2, 2), Visible = false };
            _stripeBox = new PictureBox { Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.Zoom, Visible = false };
            _toolTip = new ToolTip();

            ContextMenuStrip menu = new ContextMenuStrip();
            _menuInsert = new ToolStripMenuItem("Insert", Resources.icon_insert, (s, e) => raise(GUIFuncs.INSERT)) { Name = "menuInsert" };
            _menuEdit = new ToolStripMenuItem("Edit keywords", Resources.icon_edit, (s, e) => raise(GUIFuncs.EDIT)) { Name = "menuEdit" };
            _menuDelete = new ToolStripMenuItem("Delete", Resources.icon_delete, (s, e) => raise(GUIFuncs.DELETE)) { Name = "menuDelete" };
            _menuLogo = new ToolStripMenuItem("Set as logo", Resources.icon_logo, (s, e) => raise(GUIFuncs.SELECT_LOGO)) { Name = "menuLogo" };
            _menuUnLogo = new ToolStripMenuItem("Remove logo", Resources.icon_logo_dis, (s, e) => raise(GUIFuncs.UNSELECT_LOGO)) { Name = "menuUnLogo" };
            menu.Items.AddRange(new ToolStripItem[] { _menuInsert, _menuEdit, _menuDelete, _menuLogo, _menuUnLogo });
            ContextMenuStrip = menu;

            // Added before the picture box so that pin and stripe lie in front of it in the
            // WinForms z-order.
            Controls.Add(_pinBox);
            Controls.Add(_stripeBox);
            Controls.Add(_pictureBox);
            Padding = new Padding(2);
            Size = new Size(64, 64);

            _pictureBox.MouseClick += pictureBox_MouseClick;
            _pictureBox.DoubleClick += (s, e) => raise(GUIFuncs.INSERT);
            _pictureBox.MouseEnter += (s, e) => { if (_previewImage != null && _showPreview != null) _showPreview(_previewImage); };
            // A new slot starts hidden, with no item, until the owner fills it.
            clear();
        }

        public int GlobalIndex { get { return _globalIndex; } }

        /// <summary>
        /// Which of the edit actions the pane allows (its setButtons).
        /// </summary>
        public void setActions(bool edit, bool delete, bool logo)
        {
            _menuEdit.Visible = edit;
            _menuDelete.Visible = delete;
            // Both logo items share one visibility; setLogo then enables only the one that fits
            // the current logo state.
            _menuLogo.Visible = _menuUnLogo.Visible = logo;
        }

        public void setImage(Image image, int globalIndex, Action<int, GUIFuncs> guiOperation, bool isLogo, string source,
            PriceTypeEnum priceType, bool isFreeUser, Image previewImage)
        {
            _globalIndex = globalIndex;
            _guiOperation = guiOperation;
            _previewImage = previewImage;
            _pictureBox.Image = image;
            // A Premium picture is locked for a free user; for a paying user the same picture is
            // not locked but still shows the stripe.
            _locked = priceType == PriceTypeEnum.Premium && isFreeUser;
            // The stripe image depends on the source name containing the tested word in any letter
            // case; a null source picks the premium stripe.
            _stripeBox.Image = (source != null && source.ToLower().Contains("fotolia")) ? Resources.fotoliaStripe : Resources.premiumStripe;
            // _locked already implies Premium, so the stripe shows exactly for Premium pictures.
            _stripeBox.Visible = _locked || priceType == PriceTypeEnum.Premium;
            // Top-right corner, 2 pixels in: with the 64-pixel width and 24-pixel stripe, x = 64 -
            // 24 - 2 = 38; it uses the width at this call, so a later resize does not move it.
            _stripeBox.Location = new Point(Width - _stripeBox.Width - 2, 2);
            _toolTip.SetToolTip(_pictureBox, _locked ? Resources.NoPrivilegeToGetPicture : Resources.ToolTipLibraryInsertImage);
            setLogo(isLogo);
            Visible = true;
        }

        /// <summary>
        /// The slot waits for its picture: the loading image is shown.
        /// </summary>
        public void reset()
        {
            // Index, callback and logo state stay as they are; only the images change.
            _pictureBox.Image = Resources.loading;
            _pinBox.Visible = false;
            _stripeBox.Visible = false;
        }

        /// <summary>
        /// The slot holds no picture and is hidden.
        /// </summary>
        public void clear()
        {
            _globalIndex = -1;
            _guiOperation = null;
            _previewImage = null;
            _pictureBox.Image = null;
            // Also drops the selection frame and the logo pin, so a reused slot starts plain.
            setSelected(false);
            setLogo(false);
            Visible = false;
        }

        /// <summary>
        /// The slot is given its item before the picture arrives, so that clicks already reach it.
        /// </summary>
        public void setPlaceholder(int globalIndex, bool isLogo)
        {
            _globalIndex = globalIndex;
            reset();
            setLogo(isLogo);
            Visible = true;
        }

        public void setSelected(bool selected)
        {
            _selected = selected;
            BackColor = selected ? Color.DarkOrange : SystemColors.Control;
        }

        public void setLogo(bool isLogo)
        {
            _isLogo = isLogo;
            _pinBox.Visible = isLogo;
            _menuLogo.Enabled = !isLogo;
            _menuUnLogo.Enabled = isLogo;
        }

        private void pictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // With Ctrl a click toggles: a selected slot asks for UNSELECT, an unselected one for
            // MULTI_SELECT. _selected changes only through setSelected, so the owner must call it
            // after handling the request.
            if ((ModifierKeys & Keys.Control) != 0)
                raise(_selected ? GUIFuncs.UNSELECT : GUIFuncs.MULTI_SELECT);
            else
                raise(GUIFuncs.SELECT);
        }

        private void raise(GUIFuncs func)
        {
            // A cleared slot, or one whose callback is not set, ignores all input.
            if (_guiOperation == null || _globalIndex < 0)
                return;
            // A locked picture may be looked at, not used.
            if (_locked && func != GUIFuncs.SELECT && func != GUIFuncs.UNSELECT && func != GUIFuncs.MULTI_SELECT)
                func = GUIFuncs.OPEN_UPDATE;
            // A double-click or Delete on a locked picture arrives here as OPEN_UPDATE, while a
            // Ctrl-click still arrives as MULTI_SELECT.
            _guiOperation(_globalIndex, func);
        }
    }
}
