/*
 * Shows the share dialog. The user edits the post title, and pressing the share image uploads the
 * presentation through SlideShareHelper in a blocking call. On success the form hides its inputs
 * and shows the embedded browser. It navigates the browser to a pre-filled post page holding the
 * title and the returned link, then records a share statistic. A failed upload either resets the
 * screen for another try, when the helper reports a retry, or closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using M = ClientUtilities.Log;
using System.Net;
using System.Xml.Linq;
using System.Web;

namespace N_Share
{
    public class FormTwitter : Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private TextBox textBoxTitle;
        private Label labelUploading;
        private Label labelShareWithSlideShare;
        private Label labelNote;
        private Panel panelBottom;
        private Button buttonExit;
        private PictureBox pictureBoxLogo;
        private PictureBox buttonShare;
        private ExtendedWebBrowser webBrowser;
        private string _presFilename;
        /// <summary>
        /// Picks the suffix appended to the title: "enhanced by" when true, "shared using"
        /// otherwise.
        /// </summary>
        private bool _enhanced;
        /// <summary>
        /// May be null; the statistics update and the message logging check for that.
        /// </summary>
        private readonly ClientComService _comService;


        #region Dispose and Constructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof (FormTwitter));
            textBoxTitle = new TextBox();
            labelUploading = new Label();
            labelShareWithSlideShare = new Label();
            labelNote = new Label();
            buttonShare = new PictureBox();
            panelBottom = new Panel();
            buttonExit = new Button();
            pictureBoxLogo = new PictureBox();
            pictureBox1 = new PictureBox();
            webBrowser = new ExtendedWebBrowser();
            ((ISupportInitialize) (buttonShare)).BeginInit();
            panelBottom.SuspendLayout();
            ((ISupportInitialize) (pictureBoxLogo)).BeginInit();
            ((ISupportInitialize) (pictureBox1)).BeginInit();
            SuspendLayout();
            textBoxTitle.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            textBoxTitle.BorderStyle = BorderStyle.None;
            textBoxTitle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxTitle.Location = new Point(42, 152);
            textBoxTitle.Multiline = true;
            textBoxTitle.Name = "textBoxTitle";
            textBoxTitle.Size = new Size(474, 38);
            textBoxTitle.TabIndex = 5;
            labelUploading.AutoSize = true;
            labelUploading.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelUploading.ForeColor = Color.FromArgb(237, 126, 22);
            labelUploading.Location = new Point(175, 259);
            labelUploading.Name = "labelUploading";
            labelUploading.Size = new Size(201, 19);
            labelUploading.TabIndex = 7;
            labelUploading.Text = "Uploading Presentation...";
            labelUploading.TextAlign = ContentAlignment.MiddleCenter;
            labelUploading.Visible = false;
            labelShareWithSlideShare.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            labelShareWithSlideShare.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelShareWithSlideShare.Location = new Point(35, 213);
            labelShareWithSlideShare.Name = "labelShareWithSlideShare";
            labelShareWithSlideShare.Size = new Size(404, 31);
            labelShareWithSlideShare.TabIndex = 11;
            labelShareWithSlideShare.Text =
                "* Your presentation will be uploaded to VelleTec Account on SlideShare.";
            labelShareWithSlideShare.TextAlign = ContentAlignment.MiddleLeft;
            labelNote.AutoSize = true;
            labelNote.BackColor = Color.FromArgb(64, 64, 64);
            labelNote.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelNote.ForeColor = Color.FromArgb(227, 203, 56);
            labelNote.Location = new Point(0, 388);
            labelNote.MinimumSize = new Size(780, 30);
            labelNote.Name = "labelNote";
            labelNote.Size = new Size(780, 30);
            labelNote.TabIndex = 14;
            labelNote.Text = "It may take several minutes for the link to your presentation to become active";
            labelNote.TextAlign = ContentAlignment.MiddleCenter;
            labelNote.Visible = false;
            buttonShare.Image = Properties.Resources.button_share;
            buttonShare.Location = new Point(469, 215);
            buttonShare.Name = "buttonShare";
            buttonShare.Size = new Size(60, 29);
            buttonShare.SizeMode = PictureBoxSizeMode.AutoSize;
            buttonShare.TabIndex = 17;
            buttonShare.TabStop = false;
            buttonShare.Click += ButtonShare_Click;
            panelBottom.BackgroundImage = Properties.Resources.bg_buttom_bar;
            panelBottom.Controls.Add(buttonExit);
            panelBottom.Controls.Add(pictureBoxLogo);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(0, 419);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(780, 30);
            panelBottom.TabIndex = 16;
            buttonExit.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonExit.BackColor = Color.FromArgb(222, 226, 232);
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar;
            buttonExit.BackgroundImageLayout = ImageLayout.None;
            buttonExit.FlatAppearance.BorderSize = 0;
            buttonExit.FlatStyle = FlatStyle.Flat;
            buttonExit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonExit.ForeColor = Color.FromArgb(20, 20, 20);
            buttonExit.Location = new Point(698, 0);
            buttonExit.Name = "buttonExit";
            buttonExit.Padding = new Padding(0, 2, 0, 0);
            buttonExit.Size = new Size(70, 30);
            buttonExit.TabIndex = 2;
            buttonExit.Text = "EXIT";
            buttonExit.UseVisualStyleBackColor = false;
            buttonExit.MouseLeave += buttonExit_MouseLeave;
            buttonExit.Click += buttonExit_Click;
            buttonExit.MouseEnter += buttonExit_MouseEnter;
            pictureBoxLogo.BackColor = Color.Transparent;
            pictureBoxLogo.Image = Properties.Resources.logo4UI1;
            pictureBoxLogo.Location = new Point(0, 0);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(125, 30);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxLogo.TabIndex = 2;
            pictureBoxLogo.TabStop = false;
            pictureBox1.Image = Properties.Resources.share_twitter2;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(780, 420);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 1;
            pictureBox1.TabStop = false;
            webBrowser.Anchor = ((AnchorStyles)
                                 ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)
                    );
            webBrowser.Location = new Point(0, 0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "webBrowser";
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.Size = new Size(780, 420);
            webBrowser.TabIndex = 0;
            webBrowser.Visible = false;
            webBrowser.Navigating += webBrowser_Navigating;
            webBrowser.DocumentCompleted +=
                webBrowser_DocumentCompleted;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(780, 449);
            Controls.Add(labelUploading);
            Controls.Add(buttonShare);
            Controls.Add(labelNote);
            Controls.Add(labelShareWithSlideShare);
            Controls.Add(webBrowser);
            Controls.Add(panelBottom);
            Controls.Add(textBoxTitle);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new Size(800, 600);
            MinimizeBox = false;
            Name = "FormTwitter";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Share on Twitter";
            ((ISupportInitialize) (buttonShare)).EndInit();
            panelBottom.ResumeLayout(false);
            ((ISupportInitialize) (pictureBoxLogo)).EndInit();
            ((ISupportInitialize) (pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        public FormTwitter(string presFilename, string title, bool enhanced,
                           ClientComService comService)
        {
            InitializeComponent();
			
            _presFilename = presFilename;
			_enhanced = enhanced;
			_comService = comService;

            textBoxTitle.Text = title;

            // Centres on the primary screen using fixed 670x538 dimensions rather than the form
            // size; on a 1920x1080 screen this gives Top 271 and Left 625.
            Rectangle resolution = Screen.PrimaryScreen.Bounds;
            Top = (resolution.Height - 538)/2;
            Left = (resolution.Width - 670)/2;
        }

		private string getBitlyRequest(string longUrl)
		{
			// Encoded so that characters such as & or ? in the long URL stay inside the longUrl
			// query parameter.
			string cleanedUrl = HttpUtility.UrlEncode(longUrl);
			string responseString = "";
			string requestUrl = "http://api.bitly.com/v3/shorten?login=YOUR_BITLY_LOGIN&apiKey=YOUR_BITLY_API_KEY&longUrl="
			+ cleanedUrl+"&format=xml";

			WebRequest req = WebRequest.Create(requestUrl);
			Stream objStreamReceive = req.GetResponse().GetResponseStream();

			StreamReader objStreamReader = new StreamReader(objStreamReceive);
			string li = "";
			int i = 0;
 
			// ReadLine returns null at the end of the stream, which ends the loop; lines are
			// joined without separators and parsed as XML, and the short link is read from the url
			// element inside data.
			while (li != null)
			{
				i++;
				li = objStreamReader.ReadLine();
				responseString += li;
			}
			XElement resp = XElement.Parse(responseString);
			XElement data = resp.Element("data");
			XElement shortUrl = data.Element("url");
			return shortUrl.Value;
		}

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonShare_Click(object sender, EventArgs e)
        {
            M.WriteLine("Twitter Share");
            buttonShare.Enabled = false;
            textBoxTitle.Enabled = false;
            labelShareWithSlideShare.Visible = false;
            labelUploading.Visible = true;
            // Pumps pending messages so the disabled controls and the uploading label repaint
            // before the blocking upload call.
            Application.DoEvents();
            string title = textBoxTitle.Text;
            // The suffix is added before the upload, so the same text becomes the upload title and
            // the post text.
            if (_enhanced==true)
            {
                title += " (enhanced by http://VelleTec.com).";
            }
            else
            {
                title += " (shared using http://VelleTec.com).";
            }
            try
            {
                string credit = "(shared using the VelleTec PowerPoint add-in)";
                bool retry;
                string errorDescription,resultUri;
				SlideShareHelper slideShare = new SlideShareHelper(_comService);
                // Hidden while the upload call runs so the form can't be exited mid-upload, and
                // shown again once the call returns.
                buttonExit.Visible = false;
				bool sentOK = slideShare.uploadPresentation(_presFilename, title, credit, out retry,out resultUri, out errorDescription);
                buttonExit.Visible = true;
                // In the retry case initScreen re-enables the inputs and leaves the form open, so
                // the user can press share again; any other failure closes the form.
                if (!sentOK)
                {
                    if (retry)
                    {
                        M.WriteLine("RETRYING Share...");
                        initScreen();
                        return;
                    }
                }

                if (!sentOK)
                {
                    Close();
                    return;
                }

                M.WriteLine("Uploading to SlideShare OK");

                if (webBrowser == null)
                {
                    M.WriteLine("WebBrowser is NULL!");
                }
                labelUploading.Visible = false;
                buttonShare.Visible = false;
                textBoxTitle.Visible = false;
                webBrowser.Visible = true;
                Application.DoEvents();

                // The post text carries the suffixed title, and resultUri is the link returned by
                // the upload.
                Uri url = new Uri("http://twitter.com/intent/tweet?original_referer=http://velletec.com/&text=Check out this presentation: " + HttpUtility.UrlEncode(title) + "&url=" + HttpUtility.UrlEncode(resultUri) + "&via=VelleTec");
                labelNote.Visible = true;
                webBrowser.Navigate(url);

                // Update statistics
				if (_comService != null)
					_comService.UpdateShareStatistics(LanbeTor.ShareType.Twitter);

                M.WriteLine("FINISHED SHARING ON TWITTER");
            }
            catch (Exception ex)
            {
                // Any exception, including one from the upload helper, is logged and shown in the
                // message form, and then the form closes.
                M.WriteLine(M.MsgType.Error, "ERROR sharing on Twitter:" + ex);
                ShowMessageBox("Error sharing on Twitter", ex.ToString());
                Close();
            }
        }

        private void buttonExit_MouseEnter(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar_hov;
        }

        private void buttonExit_MouseLeave(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = Properties.Resources.btn_graybar;
        }

        /// <summary>
        /// Logs the message pair through the com service first, when present, then shows it in a modal message
        /// form that is disposed once dismissed.
        /// </summary>
        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            if (_comService != null)
                _comService.LogUpdate(mainMessage, detailMessage);

            N_MessageForm.MessageForm msg = new N_MessageForm.MessageForm(_comService, _presFilename);
            msg.Message(mainMessage, detailMessage);
            msg.ShowDialog();
            msg.Dispose();
        }

        /// <summary>
        /// Undoes the first steps of ButtonShare_Click but keeps the edited title, and focuses the
        /// title box for editing.
        /// </summary>
        private void initScreen()
        {
            buttonShare.Enabled = true;
            textBoxTitle.Enabled = true;
            labelShareWithSlideShare.Visible = true;
            labelUploading.Visible = false;
            textBoxTitle.Focus();
        }



    }
}
