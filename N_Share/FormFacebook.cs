/*
 * Shows the Facebook share dialog, in the manner of FormTwitter: the user edits the post title
 * beside the slide thumbnail, and pressing the share image uploads the presentation through
 * SlideShareHelper. On success the form shows the embedded browser on Facebook's share page for
 * the returned link and records a share statistic. A failed upload either resets the screen for
 * another try, when the helper reports a retry, or closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using ClientComServices;
using M = ClientUtilities.Log;

namespace N_Share
{
    public class FormFacebook : Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private PictureBox pictureBoxThumbnail;
        private TextBox textBoxTitle;
        private Label labelUploading;
        private Label labelShareWithSlideShare;
        private Panel panelBottom;
        private Button buttonExit;
        private PictureBox pictureBoxLogo;
        private PictureBox buttonShare;
        /// <summary>
        /// Hidden until an upload succeeds; it then covers the same 780 by 420 area as the
        /// background image in pictureBox1.
        /// </summary>
        private ExtendedWebBrowser webBrowser;
        /// <summary>
        /// Path handed to the upload and also to MessageForm, so a support report can include the
        /// presentation.
        /// </summary>
        private string _presFilename;
        private bool _enhanced;
        private readonly ClientComService _comService;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            textBoxTitle = new TextBox();
            labelUploading = new Label();
            labelShareWithSlideShare = new Label();
            buttonShare = new PictureBox();
            panelBottom = new Panel();
            buttonExit = new Button();
            pictureBoxLogo = new PictureBox();
            pictureBox1 = new PictureBox();
            pictureBoxThumbnail = new PictureBox();
            webBrowser = new ExtendedWebBrowser();
            panelBottom.SuspendLayout();
            SuspendLayout();
            pictureBoxThumbnail.Location = new Point(42, 100);
            pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            pictureBoxThumbnail.Size = new Size(120, 90);
            pictureBoxThumbnail.SizeMode = PictureBoxSizeMode.Zoom;
            textBoxTitle.BorderStyle = BorderStyle.None;
            textBoxTitle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxTitle.Location = new Point(180, 152);
            textBoxTitle.Multiline = true;
            textBoxTitle.Name = "textBoxTitle";
            textBoxTitle.Size = new Size(336, 38);
            textBoxTitle.TabIndex = 5;
            labelUploading.AutoSize = true;
            labelUploading.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelUploading.ForeColor = Color.FromArgb(59, 89, 152);
            labelUploading.Location = new Point(175, 259);
            labelUploading.Name = "labelUploading";
            labelUploading.Text = "Uploading Presentation...";
            labelUploading.Visible = false;
            labelShareWithSlideShare.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelShareWithSlideShare.Location = new Point(35, 213);
            labelShareWithSlideShare.Name = "labelShareWithSlideShare";
            labelShareWithSlideShare.Size = new Size(404, 31);
            labelShareWithSlideShare.Text = "* Your presentation will be uploaded to VelleTec Account on SlideShare.";
            labelShareWithSlideShare.TextAlign = ContentAlignment.MiddleLeft;
            buttonShare.Image = Properties.Resources.button_share_facebook;
            buttonShare.Location = new Point(469, 215);
            buttonShare.Name = "buttonShare";
            buttonShare.SizeMode = PictureBoxSizeMode.AutoSize;
            buttonShare.Click += ButtonShare_Click;
            panelBottom.BackgroundImage = Properties.Resources.bg_buttom_bar;
            panelBottom.Controls.Add(buttonExit);
            panelBottom.Controls.Add(pictureBoxLogo);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(780, 30);
            buttonExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar;
            buttonExit.BackgroundImageLayout = ImageLayout.None;
            buttonExit.FlatAppearance.BorderSize = 0;
            buttonExit.FlatStyle = FlatStyle.Flat;
            buttonExit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonExit.Location = new Point(698, 0);
            buttonExit.Name = "buttonExit";
            buttonExit.Size = new Size(70, 30);
            buttonExit.Text = "EXIT";
            buttonExit.Click += buttonExit_Click;
            pictureBoxLogo.Image = Properties.Resources.logo4UI1;
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(125, 30);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.Image = Properties.Resources.share_facebook;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(780, 420);
            webBrowser.Location = new Point(0, 0);
            webBrowser.Name = "webBrowser";
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.Size = new Size(780, 420);
            webBrowser.Visible = false;
            ClientSize = new Size(780, 449);
            Controls.Add(labelUploading);
            Controls.Add(buttonShare);
            Controls.Add(labelShareWithSlideShare);
            Controls.Add(webBrowser);
            Controls.Add(panelBottom);
            Controls.Add(textBoxTitle);
            Controls.Add(pictureBoxThumbnail);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormFacebook";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Share on Facebook";
            panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The thumbnail is the PNG of slide 1 saved beside the presentation copy; it is only shown.
        /// </summary>
        public FormFacebook(string presFilename, string title, bool enhanced, string thumbnail,
                            ClientComService comService)
        {
            InitializeComponent();
            _presFilename = presFilename;
            _enhanced = enhanced;
            _comService = comService;
            textBoxTitle.Text = title;
            // With no file at the path the thumbnail box stays empty; File.Exists also answers
            // false for a null path.
            if (System.IO.File.Exists(thumbnail))
                pictureBoxThumbnail.ImageLocation = thumbnail;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonShare_Click(object sender, EventArgs e)
        {
            M.WriteLine("Facebook Share");
            // Inputs are disabled before the upload so a second click cannot start another one,
            // and DoEvents lets the Uploading label paint before the upload blocks the UI thread.
            buttonShare.Enabled = false;
            textBoxTitle.Enabled = false;
            labelShareWithSlideShare.Visible = false;
            labelUploading.Visible = true;
            Application.DoEvents();
            string title = textBoxTitle.Text + (_enhanced ? " (enhanced by http://VelleTec.com)." : " (shared using http://VelleTec.com).");
            try
            {
                bool retry;
                string errorDescription, resultUri;
                SlideShareHelper slideShare = new SlideShareHelper(_comService);
                // Exit is hidden only while the upload call runs; after an exception it is not
                // shown again, but the catch closes the form anyway.
                buttonExit.Visible = false;
                bool sentOK = slideShare.uploadPresentation(_presFilename, title, "(shared using the VelleTec PowerPoint add-in)",
                                                            out retry, out resultUri, out errorDescription);
                buttonExit.Visible = true;
                if (!sentOK)
                {
                    // A retry hands the inputs back through initScreen; any other failure ends the
                    // dialog.
                    if (retry)
                        initScreen();
                    else
                        Close();
                    return;
                }

                labelUploading.Visible = false;
                buttonShare.Visible = false;
                textBoxTitle.Visible = false;
                pictureBoxThumbnail.Visible = false;
                webBrowser.Visible = true;
                // Both values are URL-encoded into the u and t query parameters, the title with
                // its suffix as it was sent to SlideShare; this Navigate raises Navigating before
                // loading.
                webBrowser.Navigate(new Uri("http://www.facebook.com/sharer.php?u=" + HttpUtility.UrlEncode(resultUri) +
                                            "&t=" + HttpUtility.UrlEncode(title)));

                if (_comService != null)
                    _comService.UpdateShareStatistics(LanbeTor.ShareType.FaceBook);
                M.WriteLine("FINISHED SHARING ON FACEBOOK");
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including from the helper, is logged in full,
                // shown through ShowMessageBox and then closes the form.
                M.WriteLine(M.MsgType.Error, "ERROR sharing on Facebook:" + ex);
                ShowMessageBox("Error sharing on Facebook", ex.ToString());
                Close();
            }
        }

        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);

            // Passing the presentation path lets the message form's send button upload it with the
            // log; ShowDialog blocks until the user closes it, after which it is disposed.
            N_MessageForm.MessageForm msg = new N_MessageForm.MessageForm(_comService, _presFilename);
            msg.Message(mainMessage, detailMessage);
            msg.ShowDialog();
            msg.Dispose();
        }

        private void initScreen()
        {
            // Undoes the disabling done at the start of ButtonShare_Click so the user can edit the
            // title and press share again.
            buttonShare.Enabled = true;
            textBoxTitle.Enabled = true;
            labelShareWithSlideShare.Visible = true;
            labelUploading.Visible = false;
            textBoxTitle.Focus();
        }
    }
}
