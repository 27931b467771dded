/*
 * A passive panel: its owner changes only the read-only, borderless text box below the animation,
 * through SetText, while the "Connecting..." label stays fixed. The once-a-second timer starts
 * enabled with the control and belongs to the components container, so Dispose stops and frees it
 * along with the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalneMex.Properties;

namespace TalneMex
{
    /// <summary>
    /// The sign-in panel AccountForm shows over its page while the communication service logs in
    /// and the domain files load: the loading animation and a line of text set by the form.
    /// </summary>
    public class Login : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label labelLogin;
        private PictureBox pictureBoxLoading;
        private TextBox textBoxLogin;
        private Timer timerGIF;

        public Login()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            // The box is multiline, 300 by 60, so longer messages wrap onto further lines.
            textBoxLogin.Text = text;
        }

        /// <summary>
        /// Repaints the animated image once a second while the panel is shown.
        /// </summary>
        private void timerGIF_Tick(object sender, EventArgs e)
        {
            pictureBoxLoading.Refresh();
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
            this.components = new System.ComponentModel.Container();
            this.labelLogin = new Label();
            this.pictureBoxLoading = new PictureBox();
            this.textBoxLogin = new TextBox();
            this.timerGIF = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLogin
            // 
            this.labelLogin.BackColor = Color.White;
            this.labelLogin.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelLogin.ForeColor = SystemColors.ControlDarkDark;
            this.labelLogin.Location = new Point(207, 120);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new Size(300, 26);
            this.labelLogin.Text = "Connecting...";
            this.labelLogin.TextAlign = ContentAlignment.TopCenter;
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.BackColor = Color.White;
            this.pictureBoxLoading.Image = Resources.loading;
            this.pictureBoxLoading.Location = new Point(297, 150);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new Size(120, 120);
            this.pictureBoxLoading.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxLoading.TabStop = false;
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.BackColor = Color.White;
            this.textBoxLogin.BorderStyle = BorderStyle.None;
            this.textBoxLogin.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxLogin.Location = new Point(207, 280);
            this.textBoxLogin.Multiline = true;
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.ReadOnly = true;
            this.textBoxLogin.Size = new Size(300, 60);
            this.textBoxLogin.TabStop = false;
            this.textBoxLogin.TextAlign = HorizontalAlignment.Center;
            // 
            // timerGIF
            // 
            this.timerGIF.Enabled = true;
            this.timerGIF.Interval = 1000;
            this.timerGIF.Tick += new EventHandler(this.timerGIF_Tick);
            // 
            // Login
            // 
            this.BackColor = Color.FromArgb(74, 73, 62);
            this.BackgroundImage = Resources.bg_login;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.Controls.Add(this.textBoxLogin);
            this.Controls.Add(this.pictureBoxLoading);
            this.Controls.Add(this.labelLogin);
            this.Location = new Point(0, 0);
            this.Margin = new Padding(0);
            this.Name = "Login";
            this.Size = new Size(714, 466);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
