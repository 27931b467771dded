/*
 * A tile for one transition effect that shows its image and name. While the pointer is over it,
 * the tile shows a hover image on an orange background. A click restores the resting look and
 * passes the tile's PpEntryEffect to the callback. The owner can change the shown image with
 * setImage or restore it with resetImage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using Font = System.Drawing.Font;

namespace JalviRo
{
    public class controlReplaceTransition : UserControl
    {
        Action<PpEntryEffect> _clickedFunc;

        PpEntryEffect _transition;

        Image _image;

        Image _hoverImage;

        private IContainer components;
        private PictureBox pictureBox;
        private ToolTip toolTip1;
        private Label labelTransition;

        public controlReplaceTransition(Image image, Image hoverImage, string name, PpEntryEffect transition, Action<PpEntryEffect> clickedFunc)
        {
            InitializeComponent();
            _image = image;
            _hoverImage = hoverImage;
            _clickedFunc = clickedFunc;
            _transition = transition;
            labelTransition.Text = name;
            pictureBox.Image = image;
        }

        public void resetImage()
        {
            pictureBox.Image = _image;
        }

        public void setImage(Image image)
        {
            pictureBox.Image = image;
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            // The resting look is restored before the callback, so the tile does not stay orange
            // if the owner keeps it.
            hoverOff();
            _clickedFunc(_transition);
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            hoverOn();
            // The stored hover image is shown directly on each entry.
            pictureBox.Image = _hoverImage;
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            hoverOff();
            // Leaving always restores the constructor image, even after setImage.
            pictureBox.Image = _image;
        }

        private void hoverOn()
        {
            BackgroundImage = null;
            BackColor = Color.DarkOrange;
        }

        private void hoverOff()
        {
            // The hover state clears this image so the orange colour can show.
            BackgroundImage = Properties.Resources.premium_label_bg;
            BackColor = Control.DefaultBackColor;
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
            components = new Container();
            pictureBox = new PictureBox();
            toolTip1 = new ToolTip(components);
            labelTransition = new Label();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            // pictureBox
            pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox.BackColor = Color.FromArgb(249, 249, 249);
            pictureBox.Location = new Point(2, 2);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(150, 112);
            pictureBox.TabIndex = 2;
            pictureBox.TabStop = false;
            pictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
            pictureBox.Click += new EventHandler(pictureBox_Click);
            pictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
            // toolTip1
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.IsBalloon = true;
            toolTip1.ReshowDelay = 1000;
            toolTip1.ShowAlways = true;
            // labelTransition
            labelTransition.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelTransition.BackColor = Color.White;
            labelTransition.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelTransition.ForeColor = Color.FromArgb(129, 77, 30);
            labelTransition.Location = new Point(0, 115);
            labelTransition.Name = "labelTransition";
            labelTransition.Size = new Size(154, 15);
            labelTransition.TabIndex = 3;
            labelTransition.Text = "Transition Effect";
            labelTransition.TextAlign = ContentAlignment.TopCenter;
            // controlReplaceTransition
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(labelTransition);
            Controls.Add(pictureBox);
            Name = "controlReplaceTransition";
            Size = new Size(154, 130);
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
