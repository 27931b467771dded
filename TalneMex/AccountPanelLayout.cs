using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;
using TalneMex.Properties;

namespace TalneMex
{
    partial class AccountPanel : UserControl
    {
        /// <summary>
        /// Holds the tooltip, which is created with this container so it is disposed along with it.
        /// </summary>
        private IContainer components;
        private Label labelSubEnd;
        private Label labelAccountTypeInfo;
        private Label labelAccounttype;
        private Label labelWelcomeUser;
        private Label labelRecurring;
        private TabControl tabControl;
        private TabPage tabPageMyAccount;
        private TabPage tabPageSettings;
        private Panel panelPay;
        private Label labelPassword;
        private Label labelUsername;
        private Label labelUserDetails;
        private Button buttonClearCache;
        private Label labelCache;
        private Button buttonSendLog;
        private Label labelLogFile;
        private TextBox textBoxPassword;
        private TextBox textBoxUsername;
        private Label labelCacheNote;
        private Label labelLogNote;
        private Label labelNoteUsername;
        private Button buttonSave;
        private Label labelEndDate;
        private Label label1;
        private Panel panel1;
        private Panel panelLogFile;
        private Panel panelCache;
        private ToolTip toolTip;
        private Panel panelProxy;
        private Label labelProxy;
        private TextBox textBoxProxyPort;
        private TextBox textBoxProxyServer;
        private Label labelProxyPort;
        private Label labelProxyServer;
        private CheckBox checkBoxProxy;
        private PictureBox buttonActivationCode;
        
        /// <summary>
        /// Only the components container is disposed here; child controls are disposed by the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label texts set below are design-time placeholders that SetPanel replaces at
        /// runtime. The two fixed 365-pixel tabs span 730 of the tab control's 735-pixel width,
        /// which starts at x = -10.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSubEnd = new System.Windows.Forms.Label();
            this.labelAccountTypeInfo = new System.Windows.Forms.Label();
            this.labelAccounttype = new System.Windows.Forms.Label();
            this.labelWelcomeUser = new System.Windows.Forms.Label();
            this.labelRecurring = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMyAccount = new System.Windows.Forms.TabPage();
            this.buttonActivationCode = new System.Windows.Forms.PictureBox();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelPay = new System.Windows.Forms.Panel();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.panelProxy = new System.Windows.Forms.Panel();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.textBoxProxyServer = new System.Windows.Forms.TextBox();
            this.labelProxyPort = new System.Windows.Forms.Label();
            this.labelProxyServer = new System.Windows.Forms.Label();
            this.checkBoxProxy = new System.Windows.Forms.CheckBox();
            this.labelProxy = new System.Windows.Forms.Label();
            this.panelCache = new System.Windows.Forms.Panel();
            this.labelCache = new System.Windows.Forms.Label();
            this.buttonClearCache = new System.Windows.Forms.Button();
            this.labelCacheNote = new System.Windows.Forms.Label();
            this.panelLogFile = new System.Windows.Forms.Panel();
            this.labelLogFile = new System.Windows.Forms.Label();
            this.buttonSendLog = new System.Windows.Forms.Button();
            this.labelLogNote = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelUserDetails = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelNoteUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageMyAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonActivationCode)).BeginInit();
            this.tabPageSettings.SuspendLayout();
            this.panelProxy.SuspendLayout();
            this.panelCache.SuspendLayout();
            this.panelLogFile.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSubEnd
            // 
            this.labelSubEnd.AutoSize = true;
            this.labelSubEnd.BackColor = System.Drawing.Color.White;
            this.labelSubEnd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubEnd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelSubEnd.Location = new System.Drawing.Point(159, 71);
            this.labelSubEnd.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelSubEnd.Name = "labelSubEnd";
            this.labelSubEnd.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelSubEnd.Size = new System.Drawing.Size(64, 19);
            this.labelSubEnd.TabIndex = 39;
            this.labelSubEnd.Text = "28/9/2011";
            // 
            // labelAccountTypeInfo
            // 
            this.labelAccountTypeInfo.AutoSize = true;
            this.labelAccountTypeInfo.BackColor = System.Drawing.Color.White;
            this.labelAccountTypeInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAccountTypeInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelAccountTypeInfo.Location = new System.Drawing.Point(159, 47);
            this.labelAccountTypeInfo.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelAccountTypeInfo.Name = "labelAccountTypeInfo";
            this.labelAccountTypeInfo.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelAccountTypeInfo.Size = new System.Drawing.Size(87, 19);
            this.labelAccountTypeInfo.TabIndex = 38;
            this.labelAccountTypeInfo.Text = "Subscription";
            // 
            // labelAccounttype
            // 
            this.labelAccounttype.AutoSize = true;
            this.labelAccounttype.BackColor = System.Drawing.Color.White;
            this.labelAccounttype.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAccounttype.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelAccounttype.Location = new System.Drawing.Point(51, 47);
            this.labelAccounttype.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelAccounttype.Name = "labelAccounttype";
            this.labelAccounttype.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.labelAccounttype.Size = new System.Drawing.Size(97, 20);
            this.labelAccounttype.TabIndex = 37;
            this.labelAccounttype.Text = "Account Type:";
            // 
            // labelWelcomeUser
            // 
            this.labelWelcomeUser.AutoSize = true;
            this.labelWelcomeUser.BackColor = System.Drawing.Color.White;
            this.labelWelcomeUser.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelWelcomeUser.Location = new System.Drawing.Point(158, 27);
            this.labelWelcomeUser.Name = "labelWelcomeUser";
            this.labelWelcomeUser.Size = new System.Drawing.Size(100, 16);
            this.labelWelcomeUser.TabIndex = 36;
            this.labelWelcomeUser.Text = "Sample User";
            // 
            // labelRecurring
            // 
            this.labelRecurring.AutoSize = true;
            this.labelRecurring.BackColor = System.Drawing.Color.White;
            this.labelRecurring.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRecurring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelRecurring.Location = new System.Drawing.Point(247, 72);
            this.labelRecurring.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelRecurring.Name = "labelRecurring";
            this.labelRecurring.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelRecurring.Size = new System.Drawing.Size(64, 18);
            this.labelRecurring.TabIndex = 44;
            this.labelRecurring.Text = "(recurring)";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageMyAccount);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.ItemSize = new System.Drawing.Size(365, 30);
            this.tabControl.Location = new System.Drawing.Point(-10, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(735, 480);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 1;
            // 
            // tabPageMyAccount
            // 
            this.tabPageMyAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(73)))), ((int)(((byte)(62)))));
            this.tabPageMyAccount.BackgroundImage = global::TalneMex.Properties.Resources.bg_white;
            this.tabPageMyAccount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tabPageMyAccount.Controls.Add(this.buttonActivationCode);
            this.tabPageMyAccount.Controls.Add(this.labelEndDate);
            this.tabPageMyAccount.Controls.Add(this.label1);
            this.tabPageMyAccount.Controls.Add(this.panelPay);
            this.tabPageMyAccount.Controls.Add(this.labelRecurring);
            this.tabPageMyAccount.Controls.Add(this.labelWelcomeUser);
            this.tabPageMyAccount.Controls.Add(this.labelAccounttype);
            this.tabPageMyAccount.Controls.Add(this.labelAccountTypeInfo);
            this.tabPageMyAccount.Controls.Add(this.labelSubEnd);
            this.tabPageMyAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tabPageMyAccount.Location = new System.Drawing.Point(4, 34);
            this.tabPageMyAccount.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMyAccount.Name = "tabPageMyAccount";
            this.tabPageMyAccount.Size = new System.Drawing.Size(727, 442);
            this.tabPageMyAccount.TabIndex = 0;
            this.tabPageMyAccount.Text = "My Account";
            // 
            // buttonActivationCode
            // 
            this.buttonActivationCode.BackColor = System.Drawing.Color.Transparent;
            this.buttonActivationCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonActivationCode.Image = Resources.activation_code;
            this.buttonActivationCode.Location = new System.Drawing.Point(547, 27);
            this.buttonActivationCode.Name = "buttonActivationCode";
            this.buttonActivationCode.Size = new System.Drawing.Size(145, 36);
            this.buttonActivationCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonActivationCode.TabIndex = 49;
            this.buttonActivationCode.TabStop = false;
            this.buttonActivationCode.Click += new System.EventHandler(this.buttonActivationCode_Click);
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.BackColor = System.Drawing.Color.White;
            this.labelEndDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEndDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelEndDate.Location = new System.Drawing.Point(51, 71);
            this.labelEndDate.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.labelEndDate.Size = new System.Drawing.Size(77, 20);
            this.labelEndDate.TabIndex = 47;
            this.labelEndDate.Text = "Valid Until:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(51, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label1.Size = new System.Drawing.Size(104, 20);
            this.label1.TabIndex = 46;
            this.label1.Text = "Account Name:";
            // 
            // panelPay
            // 
            this.panelPay.BackColor = System.Drawing.Color.Transparent;
            this.panelPay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelPay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.panelPay.Location = new System.Drawing.Point(14, 96);
            this.panelPay.Name = "panelPay";
            this.panelPay.Size = new System.Drawing.Size(698, 323);
            this.panelPay.TabIndex = 45;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(73)))), ((int)(((byte)(62)))));
            this.tabPageSettings.BackgroundImage = global::TalneMex.Properties.Resources.bg_black;
            this.tabPageSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tabPageSettings.Controls.Add(this.panelProxy);
            this.tabPageSettings.Controls.Add(this.panelCache);
            this.tabPageSettings.Controls.Add(this.panelLogFile);
            this.tabPageSettings.Controls.Add(this.buttonSave);
            this.tabPageSettings.Controls.Add(this.panel1);
            this.tabPageSettings.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tabPageSettings.Location = new System.Drawing.Point(4, 34);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(727, 442);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // panelProxy
            // 
            this.panelProxy.BackColor = System.Drawing.Color.Transparent;
            this.panelProxy.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelProxy.Controls.Add(this.textBoxProxyPort);
            this.panelProxy.Controls.Add(this.textBoxProxyServer);
            this.panelProxy.Controls.Add(this.labelProxyPort);
            this.panelProxy.Controls.Add(this.labelProxyServer);
            this.panelProxy.Controls.Add(this.checkBoxProxy);
            this.panelProxy.Controls.Add(this.labelProxy);
            this.panelProxy.Location = new System.Drawing.Point(24, 298);
            this.panelProxy.Name = "panelProxy";
            this.panelProxy.Size = new System.Drawing.Size(678, 70);
            this.panelProxy.TabIndex = 20;
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.textBoxProxyPort.Location = new System.Drawing.Point(386, 36);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(100, 21);
            this.textBoxProxyPort.TabIndex = 14;
            // 
            // textBoxProxyServer
            // 
            this.textBoxProxyServer.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.textBoxProxyServer.Location = new System.Drawing.Point(195, 33);
            this.textBoxProxyServer.Name = "textBoxProxyServer";
            this.textBoxProxyServer.Size = new System.Drawing.Size(122, 21);
            this.textBoxProxyServer.TabIndex = 13;
            // 
            // labelProxyPort
            // 
            this.labelProxyPort.AutoSize = true;
            this.labelProxyPort.Location = new System.Drawing.Point(338, 36);
            this.labelProxyPort.Name = "labelProxyPort";
            this.labelProxyPort.Size = new System.Drawing.Size(32, 15);
            this.labelProxyPort.TabIndex = 12;
            this.labelProxyPort.Text = "Port:";
            // 
            // labelProxyServer
            // 
            this.labelProxyServer.AutoSize = true;
            this.labelProxyServer.Location = new System.Drawing.Point(148, 35);
            this.labelProxyServer.Name = "labelProxyServer";
            this.labelProxyServer.Size = new System.Drawing.Size(45, 15);
            this.labelProxyServer.TabIndex = 11;
            this.labelProxyServer.Text = "Server:";
            // 
            // checkBoxProxy
            // 
            this.checkBoxProxy.AutoSize = true;
            this.checkBoxProxy.Location = new System.Drawing.Point(149, 6);
            this.checkBoxProxy.Name = "checkBoxProxy";
            this.checkBoxProxy.Size = new System.Drawing.Size(197, 19);
            this.checkBoxProxy.TabIndex = 10;
            this.checkBoxProxy.Text = "Use Proxy to connect to Internet";
            this.checkBoxProxy.UseVisualStyleBackColor = true;
            this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.checkBoxProxy_CheckedChanged);
            // 
            // labelProxy
            // 
            this.labelProxy.AutoSize = true;
            this.labelProxy.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProxy.Location = new System.Drawing.Point(18, 6);
            this.labelProxy.Name = "labelProxy";
            this.labelProxy.Size = new System.Drawing.Size(53, 16);
            this.labelProxy.TabIndex = 9;
            this.labelProxy.Text = "PROXY";
            // 
            // panelCache
            // 
            this.panelCache.BackColor = System.Drawing.Color.Transparent;
            this.panelCache.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelCache.Controls.Add(this.labelCache);
            this.panelCache.Controls.Add(this.buttonClearCache);
            this.panelCache.Controls.Add(this.labelCacheNote);
            this.panelCache.Location = new System.Drawing.Point(24, 220);
            this.panelCache.Name = "panelCache";
            this.panelCache.Size = new System.Drawing.Size(678, 70);
            this.panelCache.TabIndex = 19;
            // 
            // labelCache
            // 
            this.labelCache.AutoSize = true;
            this.labelCache.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCache.Location = new System.Drawing.Point(18, 4);
            this.labelCache.Name = "labelCache";
            this.labelCache.Size = new System.Drawing.Size(89, 16);
            this.labelCache.TabIndex = 9;
            this.labelCache.Text = "CACHE DATA";
            // 
            // buttonClearCache
            // 
            this.buttonClearCache.BackColor = System.Drawing.Color.Transparent;
            this.buttonClearCache.ForeColor = System.Drawing.Color.Black;
            this.buttonClearCache.Location = new System.Drawing.Point(18, 24);
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.Size = new System.Drawing.Size(100, 23);
            this.buttonClearCache.TabIndex = 10;
            this.buttonClearCache.Text = "Clear Cache";
            this.buttonClearCache.UseVisualStyleBackColor = false;
            this.buttonClearCache.Click += new System.EventHandler(this.buttonClearCache_Click);
            // 
            // labelCacheNote
            // 
            this.labelCacheNote.BackColor = System.Drawing.Color.Transparent;
            this.labelCacheNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCacheNote.Location = new System.Drawing.Point(154, 12);
            this.labelCacheNote.Name = "labelCacheNote";
            this.labelCacheNote.Size = new System.Drawing.Size(479, 48);
            this.labelCacheNote.TabIndex = 15;
            this.labelCacheNote.Text = "Note regarding cache files";
            // 
            // panelLogFile
            // 
            this.panelLogFile.BackColor = System.Drawing.Color.Transparent;
            this.panelLogFile.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelLogFile.Controls.Add(this.labelLogFile);
            this.panelLogFile.Controls.Add(this.buttonSendLog);
            this.panelLogFile.Controls.Add(this.labelLogNote);
            this.panelLogFile.Location = new System.Drawing.Point(24, 142);
            this.panelLogFile.Name = "panelLogFile";
            this.panelLogFile.Size = new System.Drawing.Size(678, 70);
            this.panelLogFile.TabIndex = 18;
            // 
            // labelLogFile
            // 
            this.labelLogFile.AutoSize = true;
            this.labelLogFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogFile.Location = new System.Drawing.Point(19, 7);
            this.labelLogFile.Name = "labelLogFile";
            this.labelLogFile.Size = new System.Drawing.Size(68, 16);
            this.labelLogFile.TabIndex = 6;
            this.labelLogFile.Text = "LOG FILE";
            // 
            // buttonSendLog
            // 
            this.buttonSendLog.BackColor = System.Drawing.Color.Transparent;
            this.buttonSendLog.ForeColor = System.Drawing.Color.Black;
            this.buttonSendLog.Location = new System.Drawing.Point(18, 28);
            this.buttonSendLog.Name = "buttonSendLog";
            this.buttonSendLog.Size = new System.Drawing.Size(100, 23);
            this.buttonSendLog.TabIndex = 8;
            this.buttonSendLog.Text = "Send Log";
            this.buttonSendLog.UseVisualStyleBackColor = false;
            this.buttonSendLog.Click += new System.EventHandler(this.buttonSendLog_Click);
            // 
            // labelLogNote
            // 
            this.labelLogNote.BackColor = System.Drawing.Color.Transparent;
            this.labelLogNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogNote.Location = new System.Drawing.Point(157, 16);
            this.labelLogNote.Name = "labelLogNote";
            this.labelLogNote.Size = new System.Drawing.Size(476, 43);
            this.labelLogNote.TabIndex = 14;
            this.labelLogNote.Text = "Note regarding log file";
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(12)))), ((int)(((byte)(12)))));
            this.buttonSave.FlatAppearance.BorderSize = 0;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Image = global::TalneMex.Properties.Resources.save_settings_button;
            this.buttonSave.Location = new System.Drawing.Point(499, 386);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(205, 38);
            this.buttonSave.TabIndex = 16;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panel1.Controls.Add(this.labelUserDetails);
            this.panel1.Controls.Add(this.labelUsername);
            this.panel1.Controls.Add(this.labelPassword);
            this.panel1.Controls.Add(this.labelNoteUsername);
            this.panel1.Controls.Add(this.textBoxUsername);
            this.panel1.Controls.Add(this.textBoxPassword);
            this.panel1.Location = new System.Drawing.Point(24, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(678, 113);
            this.panel1.TabIndex = 17;
            // 
            // labelUserDetails
            // 
            this.labelUserDetails.AutoSize = true;
            this.labelUserDetails.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserDetails.Location = new System.Drawing.Point(18, 19);
            this.labelUserDetails.Name = "labelUserDetails";
            this.labelUserDetails.Size = new System.Drawing.Size(101, 16);
            this.labelUserDetails.TabIndex = 0;
            this.labelUserDetails.Text = "USER DETAILS";
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUsername.Location = new System.Drawing.Point(18, 48);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(74, 15);
            this.labelUsername.TabIndex = 1;
            this.labelUsername.Text = "User Name:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPassword.Location = new System.Drawing.Point(18, 75);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(66, 15);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // labelNoteUsername
            // 
            this.labelNoteUsername.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.labelNoteUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoteUsername.Location = new System.Drawing.Point(308, 29);
            this.labelNoteUsername.Name = "labelNoteUsername";
            this.labelNoteUsername.Size = new System.Drawing.Size(356, 71);
            this.labelNoteUsername.TabIndex = 13;
            this.labelNoteUsername.Text = "Note regarding username and password";
            this.labelNoteUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.textBoxUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxUsername.ForeColor = System.Drawing.SystemColors.Window;
            this.textBoxUsername.Location = new System.Drawing.Point(99, 45);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(191, 21);
            this.textBoxUsername.TabIndex = 11;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.textBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPassword.ForeColor = System.Drawing.SystemColors.Window;
            this.textBoxPassword.Location = new System.Drawing.Point(99, 72);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(191, 21);
            this.textBoxPassword.TabIndex = 12;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 700;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 700;
            this.toolTip.ShowAlways = true;
            // 
            // AccountPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AccountPanel";
            this.Size = new System.Drawing.Size(724, 474);
            this.tabControl.ResumeLayout(false);
            this.tabPageMyAccount.ResumeLayout(false);
            this.tabPageMyAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonActivationCode)).EndInit();
            this.tabPageSettings.ResumeLayout(false);
            this.panelProxy.ResumeLayout(false);
            this.panelProxy.PerformLayout();
            this.panelCache.ResumeLayout(false);
            this.panelCache.PerformLayout();
            this.panelLogFile.ResumeLayout(false);
            this.panelLogFile.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
