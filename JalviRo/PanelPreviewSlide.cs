/*
 * A tile that shows one slide image with its number, highlights while the pointer is over it and
 * marks itself selected when clicked. All selection goes through setSelected, which swaps the
 * background and calls the callback from setParams only when the tile changes from unselected to
 * selected. A parent can clear the mark with setSelected(false), which does not call the callback.
 * setParams must run before the first click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClientUtilities;

namespace JalviRo
{
    public class PanelPreviewSlide : UserControl
    {
        private IContainer components;
        private PictureBox pictureBox;
        private Label labelSlideNum;

        // slide index (starts by 1)
        int _index;

        Action<int> _clickFunc;

        bool _selected;

        public PanelPreviewSlide()
        {
            InitializeComponent();
        }

        public void setParams(Image image, int index, Action<int> clickFunc)
        {
            _index = index;
            pictureBox.Image = image;
            _clickFunc = clickFunc;
            labelSlideNum.Text = _index.ToString();
        }

        /// <summary>
        /// set image or slide if it has been selected
        /// </summary>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            setSelected(true);
        }

        public void setSelected(bool selected)
        {
            if (selected && !_selected)
            {
                _selected = true;
                
                BackgroundImage = Properties.Resources.bg_selectedThumb;
                BackColor = Color.Transparent;
                // Raised only on that change, so clicking an already selected tile does nothing.
                _clickFunc(_index);
            }
            if (!selected && _selected)
            {
                _selected = false;
                BackColor = Color.Transparent;
                BackgroundImage = null;
            }
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            // mouse over it
            if (!_selected)
            {
                // Skipped when selected, so the hover image never replaces the selected
                // background.
                this.BackgroundImage = Properties.Resources.bg_hoverThumb;
            }
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (!_selected)
            {
                this.BackgroundImage = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pictureBox = new PictureBox();
            labelSlideNum = new Label();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // pictureBox
            pictureBox.BackColor = Color.Transparent;
            pictureBox.BackgroundImage = Properties.Resources.bg_PreviewThumb;
            pictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox.Image = Properties.Resources.T323_thumb;
            pictureBox.Location = new Point(4, 12);
            pictureBox.Name = "pictureBox";
            pictureBox.Padding = new Padding(1, 1, 4, 4);
            pictureBox.Size = new Size(125, 95);
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
            pictureBox.Click += new EventHandler(pictureBox_Click);
            pictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
            // labelSlideNum
            labelSlideNum.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelSlideNum.ForeColor = Color.FromArgb(233, 155, 25);
            labelSlideNum.Location = new Point(129, 87);
            labelSlideNum.Margin = new Padding(0);
            labelSlideNum.Name = "labelSlideNum";
            labelSlideNum.Size = new Size(27, 21);
            labelSlideNum.TabIndex = 19;
            labelSlideNum.Text = "000";
            labelSlideNum.TextAlign = ContentAlignment.MiddleCenter;
            // PanelPreviewSlide
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(labelSlideNum);
            Controls.Add(pictureBox);
            DoubleBuffered = true;
            Name = "PanelPreviewSlide";
            Size = new Size(152, 115);
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
