using System;
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using N_MessageForm;
using N_Presentation;
using JalviRo.Properties;
using Settings = ClientUtilities.Settings;

namespace JalviRo
{
    public class UCLogin : UserControl
    {
        private bool _isLoginFailed;
        private Settings _settings;
        private ClientComService _comService;
        public bool quitNow;
        private Action _closeForm;

        private System.ComponentModel.IContainer components;
        private TextBox textBoxLogin;
        private PictureBox pictureBoxLogin;
        private Label labelLogin;
        private Timer timerGIF;
        private Panel contentPanel;
        private Label labelRegister;
        private Button buttonRegister;

        public UCLogin(Settings settings, ClientComService comService, Action closeForm)
        {
            InitializeComponent();
            _closeForm = closeForm;
            _isLoginFailed = false;
            _settings = settings;
            _comService = comService;
        }

        #region Events
        /// <summary>
        /// Runs every 1000 ms. Once login has failed it stops repainting, so the failure image
        /// stays as set.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!_isLoginFailed)
                pictureBoxLogin.Refresh();
        }

        private void UCLogin_SizeChanged(object sender, EventArgs e)
        {
            centerContents();
        }
        #endregion

        #region Public

        public void SetText(string text)
        {
            textBoxLogin.Text = text;
        }

        public void LoginFailed(string text)
        {
            // Set before the image swap so a tick arriving afterwards skips the refresh.
            _isLoginFailed = true;
            pictureBoxLogin.Image = Resources.loadingFailed;
            labelLogin.Text = Resources.LoginFailed;
            textBoxLogin.Text = text;
            AnalyseLoginFailReason(text);
        }
        #endregion

        #region private
        private void centerContents()
        {
            // Uses integer division. At the designed 984x529 size with the 298x262 panel this
            // gives Top 133 and Left 343. It goes negative when the control is smaller than the
            // panel.
            contentPanel.Top = (this.Height - contentPanel.Height) / 2;
            contentPanel.Left = (this.Width - contentPanel.Width) / 2;
        }
        #endregion

        #region Events

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Disabled first so a second click cannot repeat the registry writes while a message
            // box is open.
            buttonRegister.Enabled = false;
            Log.WriteLine("USER RESET PASSWORD AND TRIES TO REGISTER");
            var empty = "";
            var obfusocate = "";


            // If Protect returns null, the unprotected value is written instead.
            var newEP = DataProtection.Protect(empty) ?? empty;
            // Both writes always run, and neither depends on the other's result.
            var updateRegUsername = MyRegistry.WriteStr(MyRegistry.Root.CurrentUser,
                _settings.RegistryPath, "Username", obfusocate);
            var updateRegEP = MyRegistry.WriteStr(MyRegistry.Root.CurrentUser,
                _settings.RegistryPath, "EP", newEP);

            if (updateRegUsername && updateRegEP)
            {
                Log.WriteLine("Password reset successfully");
                MessageBox.Show("Password reset successfully.\n\r" +
                                "\n\r" +
                                "Next time you open VelleTec you will need to re-register.\r\n" +
                                "This will not influence your account permissions.",
                        "Fixing Registration");
                // Set only when both values were written.
                quitNow = true;
            }
            else
            {
                Log.WriteLine("Error reseting password");
                MessageBox.Show("Could not reset password. Please inform our support team and we'll be happy to solve the problem for you.",
                        "Fixing Registration");
            }
            // The form closes on failure too, with quitNow left unchanged.
            _closeForm();
        }
        #endregion

        /// <summary>
        /// text must not be null unless it matches the credentials message exactly, because
        /// Contains is called on it.
        /// </summary>
        private void AnalyseLoginFailReason(string text)
        {
            // The exact match is tested before the "Proxy" check, and any other text falls through
            // to the antivirus advice.
            if (text == @"Login Failed! Incorrect Username or Password")
            {
                buttonRegister.Visible = true;
                labelRegister.Visible = true;
                return;
            }
            else if (text.Contains("Proxy"))
            {
                var form = new MessageForm(null, null, true);
                form.Message(Resources.ProxySetupMain, Resources.ProxySetupDtl);
                form.ShowDialog();
                form.Dispose();
                return;
            }
            else
            {
                //By default, anti virus message
                var form = new MessageForm(null, null, true);
                form.Message(Resources.AntiVirusMain, Resources.AntiVirusDtl);
                form.ShowDialog();
                form.Dispose();
            }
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
            this.textBoxLogin = new TextBox();
            this.pictureBoxLogin = new PictureBox();
            this.labelLogin = new Label();
            this.timerGIF = new Timer(this.components);
            this.contentPanel = new Panel();
            this.labelRegister = new Label();
            this.buttonRegister = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogin)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxLogin.BackColor = SystemColors.Window;
            this.textBoxLogin.BorderStyle = BorderStyle.None;
            this.textBoxLogin.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxLogin.ForeColor = SystemColors.WindowText;
            this.textBoxLogin.Location = new Point(16, 176);
            this.textBoxLogin.MaximumSize = new Size(356, 73);
            this.textBoxLogin.Multiline = true;
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.ReadOnly = true;
            this.textBoxLogin.Size = new Size(273, 73);
            this.textBoxLogin.TabIndex = 0;
            this.textBoxLogin.Text = "Login Msg";
            this.textBoxLogin.TextAlign = HorizontalAlignment.Center;
            // 
            // pictureBoxLogin
            // 
            this.pictureBoxLogin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBoxLogin.BackColor = Color.White;
            this.pictureBoxLogin.Image = Resources.anim_Bee;
            this.pictureBoxLogin.Location = new Point(83, 42);
            this.pictureBoxLogin.Name = "pictureBoxLogin";
            this.pictureBoxLogin.Size = new Size(120, 120);
            this.pictureBoxLogin.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogin.TabIndex = 1;
            this.pictureBoxLogin.TabStop = false;
            // 
            // labelLogin
            // 
            this.labelLogin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelLogin.AutoSize = true;
            this.labelLogin.BackColor = Color.White;
            this.labelLogin.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelLogin.ForeColor = SystemColors.ControlDarkDark;
            this.labelLogin.Location = new Point(104, 10);
            this.labelLogin.MinimumSize = new Size(100, 0);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new Size(121, 22);
            this.labelLogin.TabIndex = 2;
            this.labelLogin.Text = "Connecting...";
            this.labelLogin.TextAlign = ContentAlignment.TopCenter;
            // 
            // timerGIF
            // 
            this.timerGIF.Enabled = true;
            this.timerGIF.Interval = 1000;
            this.timerGIF.Tick += new EventHandler(this.timer1_Tick);
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = Color.White;
            this.contentPanel.Controls.Add(this.labelRegister);
            this.contentPanel.Controls.Add(this.buttonRegister);
            this.contentPanel.Controls.Add(this.textBoxLogin);
            this.contentPanel.Controls.Add(this.pictureBoxLogin);
            this.contentPanel.Controls.Add(this.labelLogin);
            this.contentPanel.Location = new Point(309, 143);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new Size(298, 262);
            this.contentPanel.TabIndex = 3;
            // 
            // labelRegister
            // 
            this.labelRegister.Location = new Point(43, 125);
            this.labelRegister.Name = "labelRegister";
            this.labelRegister.Size = new Size(212, 30);
            this.labelRegister.TabIndex = 4;
            this.labelRegister.Text = "Note: repairing registration will not change your user account";
            this.labelRegister.TextAlign = ContentAlignment.TopCenter;
            this.labelRegister.Visible = false;
            // 
            // buttonRegister
            // 
            this.buttonRegister.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.buttonRegister.Location = new Point(56, 62);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new Size(187, 46);
            this.buttonRegister.TabIndex = 3;
            this.buttonRegister.Text = "Repair Registration";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Visible = false;
            this.buttonRegister.Click += new EventHandler(this.buttonRegister_Click);
            // 
            // UCLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(12, 12, 12);
            this.BackgroundImage = Resources.bg_login;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.Controls.Add(this.contentPanel);
            this.Margin = new Padding(0);
            this.Name = "UCLogin";
            this.Size = new Size(984, 529);
            this.SizeChanged += new EventHandler(this.UCLogin_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogin)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
