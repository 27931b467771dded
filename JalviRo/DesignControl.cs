/*
 * One style thumbnail of the details page's zoom panel. The page builds one per style; the zoom
 * panel shows clones of them, sized by the zoom bar, and hands pointer events back by the index it
 * gives each clone. Premium styles carry the premium mark.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using N_Design;
using N_ZoomPanel;

namespace JalviRo
{
    public class DesignControl : UserControl, IZoomable
    {
        // A multiplier of 1 shows the thumbnail at this size.
        private const int BASE_WIDTH = 800;
        private const int BASE_HEIGHT = 600;
        private const int LABEL_HEIGHT = 18;

        private readonly Image _image;
        private readonly string _name;
        private readonly PriceTypeEnum _priceType;
        private readonly int _index;
        private readonly bool _isClone;

        private PictureBox pictureBox;
        private Label labelName;
        private PictureBox pictureBoxPremium;

        private int _indexZoomPanel;
        private Action<int> _mouseClick;
        private Action<Point, int> _mouseHover;
        private Action<int> _mouseLeave;
        private Action<Point, int> _mouseMove;

        /// <summary>
        /// isClone marks the copy the zoom panel shows; only it reports pointer events.
        /// </summary>
        public DesignControl(Image image, string name, PriceTypeEnum priceType, int index, bool isClone)
        {
            _image = image;
            _name = name;
            _priceType = priceType;
            _index = index;
            _isClone = isClone;

            pictureBox = new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.StretchImage, Location = new Point(0, 0), Cursor = Cursors.Hand };
            labelName = new Label { Text = name, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Font = new Font("Arial", 8.25F) };
            pictureBoxPremium = new PictureBox { Image = Properties.Resources.icon_premium, Size = new Size(20, 20), BackColor = Color.Transparent, Visible = priceType == PriceTypeEnum.Premium };
            Controls.Add(pictureBoxPremium);
            Controls.Add(pictureBox);
            Controls.Add(labelName);
            BackColor = Color.Transparent;
            if (_isClone)
            {
                pictureBox.Click += (s, e) => { if (_mouseClick != null) _mouseClick(_indexZoomPanel); };
                pictureBox.MouseHover += (s, e) => { if (_mouseHover != null) _mouseHover(MousePosition, _indexZoomPanel); };
                pictureBox.MouseLeave += (s, e) => { if (_mouseLeave != null) _mouseLeave(_indexZoomPanel); };
                pictureBox.MouseMove += (s, e) => { if (_mouseMove != null) _mouseMove(MousePosition, _indexZoomPanel); };
            }
            setSize(0.2);
        }

        public void setSize(double multiplier)
        {
            int width = (int)(BASE_WIDTH * multiplier);
            int height = (int)(BASE_HEIGHT * multiplier);
            pictureBox.Size = new Size(width, height);
            labelName.SetBounds(0, height, width, LABEL_HEIGHT);
            pictureBoxPremium.Location = new Point(width - pictureBoxPremium.Width - 2, 2);
            pictureBoxPremium.BringToFront();
            Size = new Size(width, height + LABEL_HEIGHT);
        }

        public void setCallBacks(int indexZoomPanel, Action<int> mouseClick, Action<Point, int> mouseHover, Action<int> mouseLeave, Action<Point, int> mouseMove)
        {
            _indexZoomPanel = indexZoomPanel;
            _mouseClick = mouseClick;
            _mouseHover = mouseHover;
            _mouseLeave = mouseLeave;
            _mouseMove = mouseMove;
        }

        public Control clone()
        {
            return new DesignControl(_image, _name, _priceType, _index, true);
        }
    }
}
