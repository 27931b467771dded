/*
 * Shows the SlideShare share dialog, in the manner of FormTwitter: the user edits the title, and
 * pressing the share image uploads the presentation through SlideShareHelper. On success the form
 * shows the returned link, ready to copy, and records a share statistic. A failed upload either
 * resets the screen for another try, when the helper reports a retry, or closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;
using M = ClientUtilities.Log;

namespace N_Share
{
    public class FormSlideShare : Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private TextBox textBoxTitle;
        /// <summary>
        /// Read-only box that receives the link returned by the upload; hidden until then.
        /// </summary>
        private TextBox textBoxLink;
        private Label labelUploading;
        private Label labelNote;
        private Panel panelBottom;
        private Button buttonExit;
        private PictureBox pictureBoxLogo;
        private PictureBox buttonShare;
        /// <summary>
        /// Sits at the same point as buttonShare; a successful share hides that one and shows this
        /// one in its place.
        /// </summary>
        private PictureBox buttonCopyLink;
        /// <summary>
        /// Path uploaded by the share and passed to MessageForm so a support report can carry the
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
            textBoxLink = new TextBox();
            labelUploading = new Label();
            labelNote = new Label();
            buttonShare = new PictureBox();
            buttonCopyLink = new PictureBox();
            panelBottom = new Panel();
            buttonExit = new Button();
            pictureBoxLogo = new PictureBox();
            pictureBox1 = new PictureBox();
            panelBottom.SuspendLayout();
            SuspendLayout();
            textBoxTitle.BorderStyle = BorderStyle.None;
            textBoxTitle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxTitle.Location = new Point(42, 152);
            textBoxTitle.Multiline = true;
            textBoxTitle.Name = "textBoxTitle";
            textBoxTitle.Size = new Size(474, 38);
            textBoxTitle.TabIndex = 5;
            textBoxLink.BorderStyle = BorderStyle.None;
            textBoxLink.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxLink.Location = new Point(42, 215);
            textBoxLink.Name = "textBoxLink";
            textBoxLink.ReadOnly = true;
            textBoxLink.Size = new Size(410, 20);
            textBoxLink.Visible = false;
            labelUploading.AutoSize = true;
            labelUploading.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelUploading.ForeColor = Color.FromArgb(237, 126, 22);
            labelUploading.Location = new Point(175, 259);
            labelUploading.Name = "labelUploading";
            labelUploading.Text = "Uploading Presentation...";
            labelUploading.Visible = false;
            labelNote.AutoSize = true;
            labelNote.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelNote.Location = new Point(42, 245);
            labelNote.Name = "labelNote";
            labelNote.Text = "It may take several minutes for the link to your presentation to become active";
            labelNote.Visible = false;
            buttonShare.Image = Properties.Resources.button_share_slideshare;
            buttonShare.Location = new Point(469, 215);
            buttonShare.Name = "buttonShare";
            buttonShare.SizeMode = PictureBoxSizeMode.AutoSize;
            buttonShare.Click += ButtonShare_Click;
            buttonCopyLink.Image = Properties.Resources.button_copylink_share_slideshare;
            buttonCopyLink.Location = new Point(469, 215);
            buttonCopyLink.Name = "buttonCopyLink";
            buttonCopyLink.SizeMode = PictureBoxSizeMode.AutoSize;
            buttonCopyLink.Visible = false;
            buttonCopyLink.Click += buttonCopyLink_Click;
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
            pictureBox1.Image = Properties.Resources.share_slideshare;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(780, 420);
            ClientSize = new Size(780, 449);
            Controls.Add(labelUploading);
            Controls.Add(buttonShare);
            Controls.Add(buttonCopyLink);
            Controls.Add(labelNote);
            Controls.Add(textBoxLink);
            Controls.Add(panelBottom);
            Controls.Add(textBoxTitle);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSlideShare";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Share on SlideShare";
            panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public FormSlideShare(string presFilename, string title, bool enhanced, ClientComService comService)
        {
            InitializeComponent();
            _presFilename = presFilename;
            _enhanced = enhanced;
            _comService = comService;
            textBoxTitle.Text = title;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonCopyLink_Click(object sender, EventArgs e)
        {
            // The copy button only becomes visible after a successful upload, once the box holds
            // the returned link.
            Clipboard.SetText(textBoxLink.Text);
        }

        private void ButtonShare_Click(object sender, EventArgs e)
        {
            M.WriteLine("SlideShare Share");
            // The title and share button are locked and the Uploading label painted via DoEvents
            // before the upload blocks the UI thread; unlike the Facebook form there is no notice
            // label to hide.
            buttonShare.Enabled = false;
            textBoxTitle.Enabled = false;
            labelUploading.Visible = true;
            Application.DoEvents();
            string title = textBoxTitle.Text + (_enhanced ? " (enhanced by http://VelleTec.com)." : " (shared using http://VelleTec.com).");
            try
            {
                bool retry;
                string errorDescription, resultUri;
                SlideShareHelper slideShare = new SlideShareHelper(_comService);
                // Exit stays hidden for the duration of the upload call, so the form cannot be
                // closed from that button mid-upload.
                buttonExit.Visible = false;
                bool sentOK = slideShare.uploadPresentation(_presFilename, title, "(shared using the VelleTec PowerPoint add-in)",
                                                            out retry, out resultUri, out errorDescription);
                buttonExit.Visible = true;
                if (!sentOK)
                {
                    // When the helper reports a retry the inputs are re-enabled; otherwise the
                    // form closes.
                    if (retry)
                        initScreen();
                    else
                        Close();
                    return;
                }

                labelUploading.Visible = false;
                buttonShare.Visible = false;
                // On success the link replaces the share controls, and the note warns it may not
                // work for some minutes.
                textBoxLink.Text = resultUri;
                textBoxLink.Visible = true;
                buttonCopyLink.Visible = true;
                labelNote.Visible = true;

                if (_comService != null)
                    _comService.UpdateShareStatistics(LanbeTor.ShareType.SlideShare);
                M.WriteLine("FINISHED SHARING ON SLIDESHARE");
            }
            catch (Exception ex)
            {
                // Errors are logged with the full exception text, offered to support via
                // ShowMessageBox, then the form closes.
                M.WriteLine(M.MsgType.Error, "ERROR sharing on SlideShare:" + ex);
                ShowMessageBox("Error sharing on SlideShare", ex.ToString());
                Close();
            }
        }

        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);

            N_MessageForm.MessageForm msg = new N_MessageForm.MessageForm(_comService, _presFilename);
            msg.Message(mainMessage, detailMessage);
            msg.ShowDialog();
            msg.Dispose();
        }

        /// <summary>
        /// Link, copy button and note are left alone, since they only become visible after a
        /// success.
        /// </summary>
        private void initScreen()
        {
            buttonShare.Enabled = true;
            textBoxTitle.Enabled = true;
            labelUploading.Visible = false;
            textBoxTitle.Focus();
        }
    }
}
