/*
 * Every constructor funnels into the three-argument one, which lays out the controls first and
 * only then sets the fields, the SEND button's visibility and, for advice, the caption and icon.
 * Callers fill the texts through Message before showing the form. The send handler reads the texts
 * back from the controls at click time, so support receives whatever was last put there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;
using N_SendLogFile;

namespace N_MessageForm
{
    /// <summary>
    /// The error dialog every form shows: a main line and its details. With a session, SEND TO
    /// SUPPORT mails both texts and sends the log file (and the presentation, when one is named)
    /// through the server. With no session, or as plain advice (infoOnly), it only shows them.
    /// </summary>
    public class MessageForm : Form
    {
        private ClientComService _comService;
        private string _presentationFile;

        private PictureBox pictureBoxIcon;
        private Label labelMain;
        private TextBox textBoxDetail;
        private Button buttonSend;
        private Button buttonOK;

        public MessageForm(ClientComService comService) : this(comService, null, false)
        {
        }

        public MessageForm(ClientComService comService, string presentationFile) : this(comService, presentationFile, false)
        {
        }

        public MessageForm(ClientComService comService, string presentationFile, bool infoOnly)
        {
            InitializeComponent();
            _comService = comService;
            _presentationFile = presentationFile;
            // Hiding the button when the service is null keeps buttonSend_Click, which uses
            // _comService directly, from being reached without one.
            buttonSend.Visible = !infoOnly && comService != null;
            // Replaces the Error caption and icon that InitializeComponent sets.
            if (infoOnly)
            {
                Text = "Information";
                pictureBoxIcon.Image = SystemIcons.Information.ToBitmap();
            }
        }

        public void Message(string mainMessage, string detailMessage)
        {
            labelMain.Text = mainMessage;
            textBoxDetail.Text = detailMessage;
        }

        /// <summary>
        /// The texts go as a mail, the log and the presentation through SendLogForm, which then
        /// shows the outcome. The button is disabled so a report is sent once.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            buttonSend.Enabled = false;
            _comService.SendMsgEmail(labelMain.Text, textBoxDetail.Text);
            // Send runs before ShowDialog, so the dialog opens with its result text already set;
            // the using block disposes it once the user closes it.
            using (SendLogForm sendLog = new SendLogForm(_comService, _presentationFile))
            {
                sendLog.Send();
                sendLog.ShowDialog(this);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.pictureBoxIcon = new PictureBox();
            this.labelMain = new Label();
            this.textBoxDetail = new TextBox();
            this.buttonSend = new Button();
            this.buttonOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Image = SystemIcons.Error.ToBitmap();
            this.pictureBoxIcon.Location = new Point(12, 12);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new Size(32, 32);
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelMain
            // 
            this.labelMain.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelMain.Location = new Point(56, 12);
            this.labelMain.Name = "labelMain";
            this.labelMain.Size = new Size(356, 40);
            // 
            // textBoxDetail
            // 
            this.textBoxDetail.BackColor = SystemColors.Window;
            this.textBoxDetail.Location = new Point(56, 58);
            this.textBoxDetail.Multiline = true;
            this.textBoxDetail.Name = "textBoxDetail";
            this.textBoxDetail.ReadOnly = true;
            this.textBoxDetail.ScrollBars = ScrollBars.Vertical;
            this.textBoxDetail.Size = new Size(356, 90);
            this.textBoxDetail.TabStop = false;
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new Point(196, 160);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new Size(135, 25);
            this.buttonSend.Text = "SEND TO SUPPORT";
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(337, 160);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // MessageForm
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(424, 197);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.textBoxDetail);
            this.Controls.Add(this.labelMain);
            this.Controls.Add(this.pictureBoxIcon);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Error";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
