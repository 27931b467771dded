/*
 * Shows a fixed-size, always-on-top window with three image buttons, each opening a modal sharing
 * dialog that gets the presentation path, title and communication service passed to the
 * constructor. Each button's hover handlers swap its normal and highlighted images. Only Exit
 * deletes the preview image file before closing; the share buttons leave it on disk.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ClientComServices;
using LanbeTor;

namespace N_Share
{
    /// <summary>
    /// Keeps the four constructor arguments for the window's whole lifetime and passes them
    /// unchanged to whichever share dialog is opened, so several dialogs can be opened one after
    /// another before Exit.
    /// </summary>
    public class FormShare : Form
    {
        private IContainer components;
        private Label label6;
        private Panel panelBottom;
        private Button buttonExit;
        private PictureBox pictureBoxLogo;
        private PictureBox pictureBoxBG;
        private PictureBox buttonShareFacebook;
        private PictureBox buttonShareTwitter;
        private PictureBox buttonShareSlideshare;
        string _title ="";
        private string _presFilename;
        /// <summary>
        /// Path of the preview image, handed only to the Facebook dialog and deleted by Exit.
        /// </summary>
        private string _picFilename;
        /// <summary>
        /// The same service instance goes to every dialog; this form never disposes it.
        /// </summary>
        private ClientComService _comService;

        /// <summary>
        /// Only stores the arguments, with no checks; a null picFilename surfaces later, when
        /// Exit's File.Delete throws ArgumentNullException.
        /// </summary>
        public FormShare(string presFilename, string title, string picFilename, ClientComService comService)
        {
            InitializeComponent();
            _presFilename = presFilename;
            _title = title;
            _picFilename = picFilename;
            _comService = comService;
        }

        /// <summary>
        /// Designer-style disposal: when disposing is true, the components container is released
        /// first if it exists, then the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout arithmetic: the client area is 0x1ff by 0x13b (511 by 315), and the bottom panel
        /// sits at y 0x11d (285), exactly 315 minus its 30-pixel height. The background picture is
        /// added to Controls last, which puts it at the back of the z-order so the buttons and
        /// label draw over it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormShare));
            this.label6 = new Label();
            this.buttonShareSlideshare = new PictureBox();
            this.buttonShareTwitter = new PictureBox();
            this.buttonShareFacebook = new PictureBox();
            this.panelBottom = new Panel();
            this.buttonExit = new Button();
            this.pictureBoxLogo = new PictureBox();
            this.pictureBoxBG = new PictureBox();
            ((ISupportInitialize)this.buttonShareSlideshare).BeginInit();
            ((ISupportInitialize)this.buttonShareTwitter).BeginInit();
            ((ISupportInitialize)this.buttonShareFacebook).BeginInit();
            this.panelBottom.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxLogo).BeginInit();
            ((ISupportInitialize)this.pictureBoxBG).BeginInit();
            base.SuspendLayout();
            this.label6.BackColor = Color.White;
            this.label6.Font = new Font("Arial", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label6.ForeColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.label6.Location = new Point(0x3b, 0xfb);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x174, 0x10);
            this.label6.TabIndex = 10;
            this.label6.Text = "* Your presentation will be uploaded to a VelleTec Account on SlideShare.";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonShareSlideshare.Image = global::N_Share.Properties.Resources.button_share2slideshare;
            this.buttonShareSlideshare.Location = new Point(0x3a, 0xc4);
            this.buttonShareSlideshare.Name = "buttonShareSlideshare";
            this.buttonShareSlideshare.Size = new Size(180, 40);
            this.buttonShareSlideshare.SizeMode = PictureBoxSizeMode.AutoSize;
            this.buttonShareSlideshare.TabIndex = 0x19;
            this.buttonShareSlideshare.TabStop = false;
            this.buttonShareSlideshare.MouseLeave += new EventHandler(this.buttonShareSlideshare_MouseLeave);
            this.buttonShareSlideshare.Click += new EventHandler(this.buttonShareSlideshare_Click);
            this.buttonShareSlideshare.MouseEnter += new EventHandler(this.buttonShareSlideshare_MouseEnter);
            this.buttonShareTwitter.Image = global::N_Share.Properties.Resources.button_share2twitter;
            this.buttonShareTwitter.Location = new Point(0x3a, 0x8b);
            this.buttonShareTwitter.Name = "buttonShareTwitter";
            this.buttonShareTwitter.Size = new Size(180, 40);
            this.buttonShareTwitter.SizeMode = PictureBoxSizeMode.AutoSize;
            this.buttonShareTwitter.TabIndex = 0x18;
            this.buttonShareTwitter.TabStop = false;
            this.buttonShareTwitter.MouseLeave += new EventHandler(this.buttonShareTwitter_MouseLeave);
            this.buttonShareTwitter.Click += new EventHandler(this.buttonShareTwitter_Click);
            this.buttonShareTwitter.MouseEnter += new EventHandler(this.buttonShareTwitter_MouseEnter);
            this.buttonShareFacebook.Image = global::N_Share.Properties.Resources.button_share2facebook;
            this.buttonShareFacebook.Location = new Point(0x3a, 0x51);
            this.buttonShareFacebook.Name = "buttonShareFacebook";
            this.buttonShareFacebook.Size = new Size(180, 40);
            this.buttonShareFacebook.SizeMode = PictureBoxSizeMode.AutoSize;
            this.buttonShareFacebook.TabIndex = 0x17;
            this.buttonShareFacebook.TabStop = false;
            this.buttonShareFacebook.MouseLeave += new EventHandler(this.buttonShareFacebook_MouseLeave);
            this.buttonShareFacebook.Click += new EventHandler(this.buttonShareFacebook_Click);
            this.buttonShareFacebook.MouseEnter += new EventHandler(this.buttonShareFacebook_MouseEnter);
            this.panelBottom.BackgroundImage = global::N_Share.Properties.Resources.bg_buttom_bar;
            this.panelBottom.Controls.Add(this.buttonExit);
            this.panelBottom.Controls.Add(this.pictureBoxLogo);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 0x11d);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(0x1ff, 30);
            this.panelBottom.TabIndex = 0x15;
            this.buttonExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonExit.BackColor = Color.FromArgb(0xde, 0xe2, 0xe8);
            this.buttonExit.BackgroundImage = global::N_Share.Properties.Resources.btn_graybar;
            this.buttonExit.BackgroundImageLayout = ImageLayout.None;
            this.buttonExit.FlatAppearance.BorderSize = 0;
            this.buttonExit.FlatStyle = FlatStyle.Flat;
            this.buttonExit.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.buttonExit.ForeColor = Color.FromArgb(0x14, 20, 20);
            this.buttonExit.Location = new Point(0x1ad, 0);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Padding = new Padding(0, 2, 0, 0);
            this.buttonExit.Size = new Size(70, 30);
            this.buttonExit.TabIndex = 2;
            this.buttonExit.Text = "EXIT";
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.MouseLeave += new EventHandler(this.buttonExit_MouseLeave);
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            this.buttonExit.MouseEnter += new EventHandler(this.buttonExit_MouseEnter);
            this.pictureBoxLogo.BackColor = Color.Transparent;
            this.pictureBoxLogo.Image = global::N_Share.Properties.Resources.logo4UI1;
            this.pictureBoxLogo.Location = new Point(0, 0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Size(0x7d, 30);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 2;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxBG.Image = global::N_Share.Properties.Resources.share2all;
            this.pictureBoxBG.Location = new Point(0, 1);
            this.pictureBoxBG.Name = "pictureBoxBG";
            this.pictureBoxBG.Size = new Size(0x200, 0x11d);
            this.pictureBoxBG.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxBG.TabIndex = 0x16;
            this.pictureBoxBG.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0x4a, 0x49, 0x3e);
            base.ClientSize = new Size(0x1ff, 0x13b);
            base.Controls.Add(this.buttonShareSlideshare);
            base.Controls.Add(this.buttonShareTwitter);
            base.Controls.Add(this.buttonShareFacebook);
            base.Controls.Add(this.panelBottom);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.pictureBoxBG);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormShare";
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Share Your Presentation";
            base.TopMost = true;
            ((ISupportInitialize)this.buttonShareSlideshare).EndInit();
            ((ISupportInitialize)this.buttonShareTwitter).EndInit();
            ((ISupportInitialize)this.buttonShareFacebook).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxLogo).EndInit();
            ((ISupportInitialize)this.pictureBoxBG).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            TopMost = false;
            // File.Delete returns quietly if the file is already gone, but throws if the path is
            // invalid or the file is locked, and then Close below never runs.
            File.Delete(_picFilename);
            // Reached only if the delete above did not throw.
            Close();
        }

        private void buttonShareFacebook_Click(object sender, EventArgs e)
        {
            // Clearing TopMost keeps the modal dialog from opening behind this window; it is not
            // set back afterwards, so this form stays non-topmost after the first share.
            this.TopMost = false;
            // Facebook is the only dialog that also receives the preview image path; all three get
            // the same true flag.
            FormFacebook fbForm = new FormFacebook(_presFilename, _title, true, _picFilename, _comService);
            fbForm.ShowDialog();
            // A form shown with ShowDialog is only hidden when it closes, not disposed, so it must
            // be disposed explicitly here.
            fbForm.Dispose();
        }

        private void buttonShareTwitter_Click(object sender, EventArgs e)
        {
            this.TopMost = false;
            // Unlike the Facebook dialog, this one gets no preview image path.
            FormTwitter twFm = new FormTwitter(_presFilename, _title, true, _comService);
            twFm.ShowDialog();
            // As with the Facebook dialog, the modal form is disposed by hand once ShowDialog
            // returns.
            twFm.Dispose();
        }

        private void buttonShareSlideshare_Click(object sender, EventArgs e)
        {
            // TopMost is cleared for the same reason as in the Facebook handler.
            this.TopMost = false;
            // ShowDialog blocks here until the dialog closes, so this form cannot be used
            // meanwhile.
            FormSlideShare form = new FormSlideShare(_presFilename, _title, true, _comService);
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// Each Enter/Leave pair swaps between two fixed resources, so the image always returns to
        /// normal when the pointer leaves.
        /// </summary>
        private void buttonExit_MouseEnter(object sender, EventArgs e)
        {
            // Exit swaps its BackgroundImage, while the share buttons swap their PictureBox Image.
            this.buttonExit.BackgroundImage = global::N_Share.Properties.Resources.btn_graybar_hov;
        }

        private void buttonExit_MouseLeave(object sender, EventArgs e)
        {
            this.buttonExit.BackgroundImage = global::N_Share.Properties.Resources.btn_graybar;
        }

        private void buttonShareFacebook_MouseEnter(object sender, EventArgs e)
        {
            // The share buttons use AutoSize, so each box resizes to fit whichever image is
            // assigned, normal or hover.
            this.buttonShareFacebook.Image = global::N_Share.Properties.Resources.button_share2facebook_hov;
        }

        private void buttonShareFacebook_MouseLeave(object sender, EventArgs e)
        {
            this.buttonShareFacebook.Image = global::N_Share.Properties.Resources.button_share2facebook;
        }

        private void buttonShareTwitter_MouseEnter(object sender, EventArgs e)
        {
            this.buttonShareTwitter.Image = global::N_Share.Properties.Resources.button_share2twitter_hov;
        }

        private void buttonShareTwitter_MouseLeave(object sender, EventArgs e)
        {
            this.buttonShareTwitter.Image = global::N_Share.Properties.Resources.button_share2twitter;
        }

        private void buttonShareSlideshare_MouseEnter(object sender, EventArgs e)
        {
            this.buttonShareSlideshare.Image = global::N_Share.Properties.Resources.button_share2slideshare_hov;
        }

        private void buttonShareSlideshare_MouseLeave(object sender, EventArgs e)
        {
            this.buttonShareSlideshare.Image = global::N_Share.Properties.Resources.button_share2slideshare;
        }
    }
}
