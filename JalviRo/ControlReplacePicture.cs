/*
 * One picture the user may put on a slide instead of the current one (FormReplacePictures). A click
 * picks it; a premium picture is picked only by a paying user - a free user is offered the upgrade
 * first, and the upgrade action runs only when that offer reports a payment.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientComServices;

namespace JalviRo
{
    public class ControlReplacePicture : UserControl
    {
        private readonly int _index;
        private readonly bool _premium;
        private readonly bool _paidUser;
        private readonly Action<int, Image> _selectFunc;
        private readonly Action _upgradeFunc;
        private readonly ClientComService _comService;
        private readonly string _domainDir;

        private PictureBox pictureBox;
        private Label labelCaption;
        private PictureBox pictureBoxPremium;

        /// <summary>
        /// A null thumb makes an empty tile that cannot be picked.
        /// </summary>
        public ControlReplacePicture(int index, string thumb, string caption, bool premium, bool paidUser, Action<int, Image> selectFunc, Action upgradeFunc, ClientComService comService, string domainDir)
        {
            _index = index;
            _premium = premium;
            _paidUser = paidUser;
            _selectFunc = selectFunc;
            _upgradeFunc = upgradeFunc;
            _comService = comService;
            _domainDir = domainDir;

            pictureBox = new PictureBox { Location = new Point(4, 4), Size = new Size(100, 100), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
            labelCaption = new Label { Text = caption, Location = new Point(0, 106), Size = new Size(108, 14), Font = new Font("Arial", 6.75F), TextAlign = ContentAlignment.MiddleCenter };
            pictureBoxPremium = new PictureBox { Image = Properties.Resources.icon_premium, Location = new Point(84, 4), Size = new Size(20, 20), Visible = premium };
            if (thumb != null)
            {
                // Read into memory so the temp file is not held open; a missing file throws, and
                // the caller then adds an empty tile in its place.
                pictureBox.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(thumb)));
                pictureBox.Click += pictureBox_Click;
            }
            Controls.Add(pictureBoxPremium);
            Controls.Add(pictureBox);
            Controls.Add(labelCaption);
            Size = new Size(108, 122);
        }

        public void setSelected(bool selected)
        {
            BackColor = selected ? Color.DarkOrange : Color.Transparent;
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            if (_premium && !_paidUser)
            {
                FormUpgrade formUpgrade = new FormUpgrade(_comService, _domainDir);
                formUpgrade.setVisualParams(Properties.Resources.PremiumImagesHeadr, Properties.Resources.PremiumImagesMsg, pictureBox.Image);
                formUpgrade.ShowDialog();
                if (formUpgrade.wasPaid() && _upgradeFunc != null)
                {
                    _upgradeFunc();
                }
                return;
            }
            _selectFunc(_index, pictureBox.Image);
        }
    }
}
