/*
 * Wait dialog shown while a presentation uploads. Closing it by the Cancel button or the window's
 * close box asks the user to confirm. On yes it runs the cancel action passed to the constructor,
 * while closeNow lets the uploading code close the dialog without asking. A 200 ms timer pulls
 * focus back to the dialog while PowerPoint, or a window whose title starts with "share", is in
 * the foreground.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace N_Share
{
    public class FormSlideSharePleaseWait : Form
    {
        private Action _cancelUploadFunc;
        /// <summary>
        /// Set before any Close that must not prompt; FormClosing reads it to tell a finished or
        /// already confirmed close from a user close.
        /// </summary>
        private bool _closeNow;
        private IContainer components;
        private PictureBox pictureBoxLogin;
        private Label label1;
        private Label label2;
        private Button buttonCancel;
        private Label labelProgress;
        private Timer timerOnTop;

        public FormSlideSharePleaseWait()
        {
            InitializeComponent();
        }

        public FormSlideSharePleaseWait(Action cancelUploadFunc)
        {
            InitializeComponent();
            _cancelUploadFunc = cancelUploadFunc;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (!askToClose())
                return;

            // Setting the flag first keeps FormClosing from asking a second time; the cancel
            // action runs only after the form has closed.
            _closeNow = true;
            this.Close();
            _cancelUploadFunc();
        }

        /// <summary>
        /// Display counter for example "(3/5)"
        /// </summary>
        public void updateCounter(int count, int from)
        {
            labelProgress.Text = "(" + count + "/" + from + ")";
        }

        private void FormSlideSharePleaseWait_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering no cancels the close and leaves the upload running; yes stops the timer
            // and runs the cancel action.
            if (!_closeNow)
            {
                if (!askToClose())
                {
                    e.Cancel = true;
                    return;
                }
                timerOnTop.Enabled = false;
                _cancelUploadFunc();
            }
            else
            {
                timerOnTop.Enabled = false;
            }
        }

        private bool askToClose()
        {
            DialogResult ans = MessageBox.Show("Your presentation is being uploaded.\nAre you sure you want to abort?", "Abort Upload.", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (ans == DialogResult.Yes)
                return true;
            else
                return false;
        }

        public void closeNow()
        {
            _closeNow = true;
            this.Close();
        }

        private void timerOnTop_Tick(object sender, EventArgs e)
        {
            // GetWindowText returns the title length, so 0 means no readable title and focus is
            // left alone; the "share" prefix matches windows such as "Share on Twitter".
            int winHandle = 0;
            StringBuilder windowTitle = new StringBuilder(256);
            winHandle = ClientUtilities.SysFunctions.GetForegroundWindow();
            if (ClientUtilities.SysFunctions.GetWindowText(winHandle, windowTitle, 256) > 0)
            {
                string stitle = windowTitle.ToString();
                if (stitle.Contains("Microsoft PowerPoint") || stitle.ToLower().StartsWith("share"))
                {
                    this.Focus();
                }
            }
        }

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
            components = new Container();
            pictureBoxLogin = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            buttonCancel = new Button();
            labelProgress = new Label();
            timerOnTop = new Timer(components);
            ((ISupportInitialize) (pictureBoxLogin)).BeginInit();
            SuspendLayout();
            pictureBoxLogin.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            pictureBoxLogin.BackColor = Color.White;
            pictureBoxLogin.Image = Properties.Resources.anim_Bee;
            pictureBoxLogin.Location = new Point(70, 23);
            pictureBoxLogin.Name = "pictureBoxLogin";
            pictureBoxLogin.Size = new Size(120, 120);
            pictureBoxLogin.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBoxLogin.TabIndex = 5;
            pictureBoxLogin.TabStop = false;
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(17, 169);
            label1.Name = "label1";
            label1.Size = new Size(227, 24);
            label1.TabIndex = 6;
            label1.Text = "Uploading Presentation";
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(30, 197);
            label2.Name = "label2";
            label2.Size = new Size(136, 22);
            label2.TabIndex = 7;
            label2.Text = "Please Wait . . .";
            buttonCancel.Location = new Point(96, 234);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(68, 22);
            buttonCancel.TabIndex = 8;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            labelProgress.AutoSize = true;
            labelProgress.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelProgress.Location = new Point(161, 197);
            labelProgress.Name = "labelProgress";
            labelProgress.Size = new Size(0, 22);
            labelProgress.TabIndex = 9;
            timerOnTop.Enabled = true;
            timerOnTop.Interval = 200;
            timerOnTop.Tick += timerOnTop_Tick;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(260, 262);
            Controls.Add(labelProgress);
            Controls.Add(buttonCancel);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBoxLogin);
            Name = "FormSlideSharePleaseWait";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Uploading Presentation...";
            FormClosing += FormSlideSharePleaseWait_FormClosing;
            ((ISupportInitialize) (pictureBoxLogin)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
