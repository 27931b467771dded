/*
 * One slide tile of the select-slides page: the slide's exported PNG with its number. A click on
 * the picture toggles the tile's selection; only selected slides are enhanced again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace JalviRo
{
    public class SelectSlideControl : UserControl
    {
        public PictureBox pictureBox1;
        private Label labelSlideNum;
        private bool _selected;

        public SelectSlideControl()
        {
            pictureBox1 = new PictureBox { Location = new Point(4, 4), Size = new Size(150, 112), SizeMode = PictureBoxSizeMode.StretchImage };
            labelSlideNum = new Label { Location = new Point(4, 118), Size = new Size(150, 16), TextAlign = ContentAlignment.MiddleCenter };
            pictureBox1.Click += pictureBox1_Click;
            Controls.Add(pictureBox1);
            Controls.Add(labelSlideNum);
            Size = new Size(158, 136);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// The file is read into memory, so the temp folder can be emptied while the tile is shown.
        /// </summary>
        public void setParams(string png, int slideNo)
        {
            labelSlideNum.Text = slideNo.ToString();
            if (File.Exists(png))
            {
                pictureBox1.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(png)));
            }
        }

        public bool isSelected()
        {
            return _selected;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            _selected = !_selected;
            BackgroundImage = _selected ? Properties.Resources.bg_selectedThumb : null;
            BackColor = _selected ? Color.FromArgb(233, 155, 25) : Color.Transparent;
        }
    }
}
