namespace JalviRo
{
    partial class UCDetailsAndProcess
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCDetailsAndProcess));
            this.panelHover = new System.Windows.Forms.Panel();
            this.pictureBoxTheme3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTheme2 = new System.Windows.Forms.PictureBox();
            this.labelThemeTitle = new System.Windows.Forms.Label();
            this.pictureBoxTheme = new System.Windows.Forms.PictureBox();
            this.richTextBoxGuide = new System.Windows.Forms.RichTextBox();
            this.labelPremium = new System.Windows.Forms.Label();
            this.panelPicture = new System.Windows.Forms.Panel();
            this.panelToolbar = new System.Windows.Forms.Panel();
            this.panelFilters = new System.Windows.Forms.Panel();
            this.labelFilterAll = new System.Windows.Forms.Label();
            this.labelFilterFree = new System.Windows.Forms.Label();
            this.labelFilterPremium = new System.Windows.Forms.Label();
            this.panelProcessBorder = new System.Windows.Forms.Panel();
            this.panelProcess = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonProcessCancel = new System.Windows.Forms.Button();
            this.panelProcessBar = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelProcessThemeTitle = new System.Windows.Forms.Label();
            this.pictureboxProcessSmall2 = new System.Windows.Forms.PictureBox();
            this.pictureboxProcessSmall1 = new System.Windows.Forms.PictureBox();
            this.pictureboxProcessBig = new System.Windows.Forms.PictureBox();
            this.zoomPanel = new N_ZoomPanel.ZoomPanel();
            this.panelPleaseWait = new System.Windows.Forms.Panel();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.pictureBoxDownload = new System.Windows.Forms.PictureBox();
            this.panelTopBar = new System.Windows.Forms.Panel();
            this.flowLayoutPanelUserDetails = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.labelUserClass = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.panelMood = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxUpMood = new System.Windows.Forms.PictureBox();
            this.pictureBoxDownMood = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanelStyles = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.labelMood = new System.Windows.Forms.Label();
            this.panelMoods = new System.Windows.Forms.Panel();
            this.FlowpanelMoods = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelContent = new System.Windows.Forms.Label();
            this.panelSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonChooseScheme = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerGIF = new System.Windows.Forms.Timer(this.components);
            this.panelHover.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme)).BeginInit();
            this.panelPicture.SuspendLayout();
            this.panelToolbar.SuspendLayout();
            this.panelFilters.SuspendLayout();
            this.panelProcessBorder.SuspendLayout();
            this.panelProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelProcessBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessSmall2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessSmall1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessBig)).BeginInit();
            this.panelPleaseWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownload)).BeginInit();
            this.panelTopBar.SuspendLayout();
            this.flowLayoutPanelUserDetails.SuspendLayout();
            this.panelMood.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpMood)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownMood)).BeginInit();
            this.flowLayoutPanelStyles.SuspendLayout();
            this.panelMoods.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHover
            // 
            this.panelHover.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelHover.BackColor = System.Drawing.Color.Transparent;
            this.panelHover.BackgroundImage = global::JalviRo.Properties.Resources.bg_thumb_popup;
            this.panelHover.Controls.Add(this.pictureBoxTheme3);
            this.panelHover.Controls.Add(this.pictureBoxTheme2);
            this.panelHover.Controls.Add(this.labelThemeTitle);
            this.panelHover.Controls.Add(this.pictureBoxTheme);
            this.panelHover.Controls.Add(this.richTextBoxGuide);
            this.panelHover.Controls.Add(this.labelPremium);
            this.panelHover.ForeColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.panelHover.Location = new System.Drawing.Point(12, 36);
            this.panelHover.Margin = new System.Windows.Forms.Padding(6);
            this.panelHover.Name = "panelHover";
            this.panelHover.Size = new System.Drawing.Size(330, 442);
            this.panelHover.TabIndex = 67;
            // 
            // pictureBoxTheme3
            // 
            this.pictureBoxTheme3.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureBoxTheme3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTheme3.BackgroundImage")));
            this.pictureBoxTheme3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTheme3.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureBoxTheme3.Location = new System.Drawing.Point(169, 248);
            this.pictureBoxTheme3.Name = "pictureBoxTheme3";
            this.pictureBoxTheme3.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureBoxTheme3.Size = new System.Drawing.Size(145, 108);
            this.pictureBoxTheme3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTheme3.TabIndex = 6;
            this.pictureBoxTheme3.TabStop = false;
            // 
            // pictureBoxTheme2
            // 
            this.pictureBoxTheme2.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureBoxTheme2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTheme2.BackgroundImage")));
            this.pictureBoxTheme2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTheme2.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureBoxTheme2.Location = new System.Drawing.Point(15, 248);
            this.pictureBoxTheme2.Name = "pictureBoxTheme2";
            this.pictureBoxTheme2.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureBoxTheme2.Size = new System.Drawing.Size(145, 108);
            this.pictureBoxTheme2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTheme2.TabIndex = 5;
            this.pictureBoxTheme2.TabStop = false;
            // 
            // labelThemeTitle
            // 
            this.labelThemeTitle.AutoSize = true;
            this.labelThemeTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelThemeTitle.ForeColor = System.Drawing.Color.White;
            this.labelThemeTitle.Location = new System.Drawing.Point(16, 363);
            this.labelThemeTitle.MinimumSize = new System.Drawing.Size(250, 0);
            this.labelThemeTitle.Name = "labelThemeTitle";
            this.labelThemeTitle.Size = new System.Drawing.Size(250, 18);
            this.labelThemeTitle.TabIndex = 2;
            this.labelThemeTitle.Text = "Theme Title";
            this.labelThemeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxTheme
            // 
            this.pictureBoxTheme.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureBoxTheme.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTheme.BackgroundImage")));
            this.pictureBoxTheme.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTheme.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureBoxTheme.Location = new System.Drawing.Point(15, 14);
            this.pictureBoxTheme.Name = "pictureBoxTheme";
            this.pictureBoxTheme.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureBoxTheme.Size = new System.Drawing.Size(300, 225);
            this.pictureBoxTheme.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTheme.TabIndex = 1;
            this.pictureBoxTheme.TabStop = false;
            // 
            // richTextBoxGuide
            // 
            this.richTextBoxGuide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxGuide.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.richTextBoxGuide.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxGuide.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxGuide.ForeColor = System.Drawing.Color.Transparent;
            this.richTextBoxGuide.Location = new System.Drawing.Point(19, 385);
            this.richTextBoxGuide.Margin = new System.Windows.Forms.Padding(8);
            this.richTextBoxGuide.Name = "richTextBoxGuide";
            this.richTextBoxGuide.ReadOnly = true;
            this.richTextBoxGuide.Size = new System.Drawing.Size(295, 49);
            this.richTextBoxGuide.TabIndex = 0;
            this.richTextBoxGuide.TabStop = false;
            this.richTextBoxGuide.Text = "About Theme";
            // 
            // labelPremium
            // 
            this.labelPremium.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPremium.ForeColor = System.Drawing.Color.Black;
            this.labelPremium.Location = new System.Drawing.Point(203, 315);
            this.labelPremium.Name = "labelPremium";
            this.labelPremium.Size = new System.Drawing.Size(54, 18);
            this.labelPremium.TabIndex = 4;
            this.labelPremium.Text = "premium";
            this.labelPremium.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPicture
            // 
            this.panelPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPicture.BackColor = System.Drawing.SystemColors.Window;
            this.panelPicture.Controls.Add(this.panelHover);
            this.panelPicture.Controls.Add(this.panelToolbar);
            this.panelPicture.Controls.Add(this.panelProcessBorder);
            this.panelPicture.Controls.Add(this.zoomPanel);
            this.panelPicture.Controls.Add(this.panelPleaseWait);
            this.panelPicture.Location = new System.Drawing.Point(200, 47);
            this.panelPicture.Margin = new System.Windows.Forms.Padding(6);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(794, 497);
            this.panelPicture.TabIndex = 0;
            // 
            // panelToolbar
            // 
            this.panelToolbar.BackColor = System.Drawing.Color.Transparent;
            this.panelToolbar.Controls.Add(this.panelFilters);
            this.panelToolbar.ForeColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.panelToolbar.Location = new System.Drawing.Point(13, 0);
            this.panelToolbar.Name = "panelToolbar";
            this.panelToolbar.Size = new System.Drawing.Size(300, 30);
            this.panelToolbar.TabIndex = 70;
            // 
            // panelFilters
            // 
            this.panelFilters.BackColor = System.Drawing.Color.Transparent;
            this.panelFilters.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelFilters.BackgroundImage")));
            this.panelFilters.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelFilters.Controls.Add(this.labelFilterAll);
            this.panelFilters.Controls.Add(this.labelFilterFree);
            this.panelFilters.Controls.Add(this.labelFilterPremium);
            this.panelFilters.Location = new System.Drawing.Point(0, 0);
            this.panelFilters.Name = "panelFilters";
            this.panelFilters.Size = new System.Drawing.Size(280, 30);
            this.panelFilters.TabIndex = 0;
            // 
            // labelFilterAll
            // 
            this.labelFilterAll.AutoSize = true;
            this.labelFilterAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelFilterAll.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFilterAll.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelFilterAll.Image = ((System.Drawing.Image)(resources.GetObject("labelFilterAll.Image")));
            this.labelFilterAll.Location = new System.Drawing.Point(11, 4);
            this.labelFilterAll.MinimumSize = new System.Drawing.Size(85, 21);
            this.labelFilterAll.Name = "labelFilterAll";
            this.labelFilterAll.Size = new System.Drawing.Size(85, 21);
            this.labelFilterAll.TabIndex = 0;
            this.labelFilterAll.Text = "All";
            this.labelFilterAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFilterAll.MouseLeave += new System.EventHandler(this.labelFilterAll_MouseLeave);
            this.labelFilterAll.Click += new System.EventHandler(this.labelFilterAll_Click);
            this.labelFilterAll.MouseEnter += new System.EventHandler(this.labelFilterAll_MouseEnter);
            // 
            // labelFilterFree
            // 
            this.labelFilterFree.AutoSize = true;
            this.labelFilterFree.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFilterFree.ForeColor = System.Drawing.Color.White;
            this.labelFilterFree.Image = ((System.Drawing.Image)(resources.GetObject("labelFilterFree.Image")));
            this.labelFilterFree.Location = new System.Drawing.Point(100, 4);
            this.labelFilterFree.MinimumSize = new System.Drawing.Size(85, 21);
            this.labelFilterFree.Name = "labelFilterFree";
            this.labelFilterFree.Size = new System.Drawing.Size(85, 21);
            this.labelFilterFree.TabIndex = 1;
            this.labelFilterFree.Text = "Free";
            this.labelFilterFree.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFilterFree.MouseLeave += new System.EventHandler(this.labelFilterFree_MouseLeave);
            this.labelFilterFree.Click += new System.EventHandler(this.labelFilterFree_Click);
            this.labelFilterFree.MouseEnter += new System.EventHandler(this.labelFilterFree_MouseEnter);
            // 
            // labelFilterPremium
            // 
            this.labelFilterPremium.AutoSize = true;
            this.labelFilterPremium.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFilterPremium.ForeColor = System.Drawing.Color.White;
            this.labelFilterPremium.Image = global::JalviRo.Properties.Resources.btn_sinun_Prem;
            this.labelFilterPremium.Location = new System.Drawing.Point(188, 5);
            this.labelFilterPremium.MinimumSize = new System.Drawing.Size(85, 21);
            this.labelFilterPremium.Name = "labelFilterPremium";
            this.labelFilterPremium.Padding = new System.Windows.Forms.Padding(0, 2, 1, 0);
            this.labelFilterPremium.Size = new System.Drawing.Size(85, 21);
            this.labelFilterPremium.TabIndex = 2;
            this.labelFilterPremium.Text = "Premium";
            this.labelFilterPremium.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelFilterPremium.MouseLeave += new System.EventHandler(this.labelFilterPremium_MouseLeave);
            this.labelFilterPremium.Click += new System.EventHandler(this.labelFilterPremium_Click);
            this.labelFilterPremium.MouseEnter += new System.EventHandler(this.labelFilterPremium_MouseEnter);
            // 
            // panelProcessBorder
            // 
            this.panelProcessBorder.BackColor = System.Drawing.Color.Transparent;
            this.panelProcessBorder.Controls.Add(this.panelProcess);
            this.panelProcessBorder.Location = new System.Drawing.Point(361, 44);
            this.panelProcessBorder.Name = "panelProcessBorder";
            this.panelProcessBorder.Size = new System.Drawing.Size(430, 441);
            this.panelProcessBorder.TabIndex = 71;
            this.panelProcessBorder.Visible = false;
            // 
            // panelProcess
            // 
            this.panelProcess.BackColor = System.Drawing.Color.Transparent;
            this.panelProcess.BackgroundImage = global::JalviRo.Properties.Resources.bg_EnhanceProccess;
            this.panelProcess.Controls.Add(this.pictureBox1);
            this.panelProcess.Controls.Add(this.label3);
            this.panelProcess.Controls.Add(this.buttonProcessCancel);
            this.panelProcess.Controls.Add(this.panelProcessBar);
            this.panelProcess.Controls.Add(this.labelProcessThemeTitle);
            this.panelProcess.Controls.Add(this.pictureboxProcessSmall2);
            this.panelProcess.Controls.Add(this.pictureboxProcessSmall1);
            this.panelProcess.Controls.Add(this.pictureboxProcessBig);
            this.panelProcess.ForeColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.panelProcess.Location = new System.Drawing.Point(0, 0);
            this.panelProcess.Name = "panelProcess";
            this.panelProcess.Size = new System.Drawing.Size(430, 441);
            this.panelProcess.TabIndex = 69;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::JalviRo.Properties.Resources.icon_closeWin;
            this.pictureBox1.Location = new System.Drawing.Point(399, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.buttonProcessCancel_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(118, 407);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(179, 14);
            this.label3.TabIndex = 15;
            this.label3.Text = "and go back to the Style Gallery";
            // 
            // buttonProcessCancel
            // 
            this.buttonProcessCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProcessCancel.BackgroundImage = global::JalviRo.Properties.Resources.btn_grayDark;
            this.buttonProcessCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonProcessCancel.FlatAppearance.BorderSize = 0;
            this.buttonProcessCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonProcessCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProcessCancel.ForeColor = System.Drawing.Color.White;
            this.buttonProcessCancel.Location = new System.Drawing.Point(40, 404);
            this.buttonProcessCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonProcessCancel.Name = "buttonProcessCancel";
            this.buttonProcessCancel.Size = new System.Drawing.Size(68, 20);
            this.buttonProcessCancel.TabIndex = 12;
            this.buttonProcessCancel.Text = "CANCEL";
            this.buttonProcessCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonProcessCancel.UseVisualStyleBackColor = true;
            this.buttonProcessCancel.MouseLeave += new System.EventHandler(this.buttonProcessCancel_MouseLeave);
            this.buttonProcessCancel.Click += new System.EventHandler(this.buttonProcessCancel_Click);
            this.buttonProcessCancel.MouseEnter += new System.EventHandler(this.buttonProcessCancel_MouseEnter);
            // 
            // panelProcessBar
            // 
            this.panelProcessBar.BackColor = System.Drawing.Color.Transparent;
            this.panelProcessBar.Controls.Add(this.label2);
            this.panelProcessBar.Controls.Add(this.progressBar);
            this.panelProcessBar.Controls.Add(this.labelMessage);
            this.panelProcessBar.Location = new System.Drawing.Point(37, 264);
            this.panelProcessBar.Name = "panelProcessBar";
            this.panelProcessBar.Size = new System.Drawing.Size(349, 117);
            this.panelProcessBar.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.label2.Location = new System.Drawing.Point(58, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(233, 22);
            this.label2.TabIndex = 13;
            this.label2.Text = "Enhancing Presentation";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(62, 53);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(218, 20);
            this.progressBar.TabIndex = 0;
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.labelMessage.Location = new System.Drawing.Point(42, 79);
            this.labelMessage.MinimumSize = new System.Drawing.Size(250, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(250, 14);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "Processing status";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelProcessThemeTitle
            // 
            this.labelProcessThemeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProcessThemeTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProcessThemeTitle.ForeColor = System.Drawing.Color.Silver;
            this.labelProcessThemeTitle.Location = new System.Drawing.Point(25, 201);
            this.labelProcessThemeTitle.MinimumSize = new System.Drawing.Size(180, 0);
            this.labelProcessThemeTitle.Name = "labelProcessThemeTitle";
            this.labelProcessThemeTitle.Size = new System.Drawing.Size(379, 18);
            this.labelProcessThemeTitle.TabIndex = 10;
            this.labelProcessThemeTitle.Text = "Theme Title";
            this.labelProcessThemeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureboxProcessSmall2
            // 
            this.pictureboxProcessSmall2.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureboxProcessSmall2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureboxProcessSmall2.BackgroundImage")));
            this.pictureboxProcessSmall2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureboxProcessSmall2.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureboxProcessSmall2.Location = new System.Drawing.Point(269, 114);
            this.pictureboxProcessSmall2.Name = "pictureboxProcessSmall2";
            this.pictureboxProcessSmall2.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureboxProcessSmall2.Size = new System.Drawing.Size(107, 80);
            this.pictureboxProcessSmall2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureboxProcessSmall2.TabIndex = 9;
            this.pictureboxProcessSmall2.TabStop = false;
            // 
            // pictureboxProcessSmall1
            // 
            this.pictureboxProcessSmall1.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureboxProcessSmall1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureboxProcessSmall1.BackgroundImage")));
            this.pictureboxProcessSmall1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureboxProcessSmall1.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureboxProcessSmall1.Location = new System.Drawing.Point(269, 26);
            this.pictureboxProcessSmall1.Name = "pictureboxProcessSmall1";
            this.pictureboxProcessSmall1.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureboxProcessSmall1.Size = new System.Drawing.Size(107, 80);
            this.pictureboxProcessSmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureboxProcessSmall1.TabIndex = 8;
            this.pictureboxProcessSmall1.TabStop = false;
            // 
            // pictureboxProcessBig
            // 
            this.pictureboxProcessBig.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.pictureboxProcessBig.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureboxProcessBig.BackgroundImage")));
            this.pictureboxProcessBig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureboxProcessBig.Image = global::JalviRo.Properties.Resources.T323_thumb;
            this.pictureboxProcessBig.Location = new System.Drawing.Point(39, 26);
            this.pictureboxProcessBig.Name = "pictureboxProcessBig";
            this.pictureboxProcessBig.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.pictureboxProcessBig.Size = new System.Drawing.Size(221, 168);
            this.pictureboxProcessBig.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureboxProcessBig.TabIndex = 7;
            this.pictureboxProcessBig.TabStop = false;
            // 
            // zoomPanel
            // 
            this.zoomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zoomPanel.BackColor = System.Drawing.Color.Transparent;
            this.zoomPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zoomPanel.Location = new System.Drawing.Point(0, 0);
            this.zoomPanel.Name = "zoomPanel";
            this.zoomPanel.Size = new System.Drawing.Size(794, 497);
            this.zoomPanel.TabIndex = 63;
            // 
            // panelPleaseWait
            // 
            this.panelPleaseWait.BackColor = System.Drawing.SystemColors.Window;
            this.panelPleaseWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPleaseWait.Controls.Add(this.textBoxMessage);
            this.panelPleaseWait.Controls.Add(this.pictureBoxDownload);
            this.panelPleaseWait.ForeColor = System.Drawing.SystemColors.Window;
            this.panelPleaseWait.Location = new System.Drawing.Point(163, 172);
            this.panelPleaseWait.Name = "panelPleaseWait";
            this.panelPleaseWait.Size = new System.Drawing.Size(209, 62);
            this.panelPleaseWait.TabIndex = 62;
            this.panelPleaseWait.Visible = false;
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMessage.ForeColor = System.Drawing.Color.Black;
            this.textBoxMessage.Location = new System.Drawing.Point(50, 5);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(154, 52);
            this.textBoxMessage.TabIndex = 0;
            this.textBoxMessage.TabStop = false;
            this.textBoxMessage.Text = "Updating Database";
            // 
            // pictureBoxDownload
            // 
            this.pictureBoxDownload.Image = global::JalviRo.Properties.Resources.loading;
            this.pictureBoxDownload.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxDownload.Name = "pictureBoxDownload";
            this.pictureBoxDownload.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxDownload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDownload.TabIndex = 60;
            this.pictureBoxDownload.TabStop = false;
            // 
            // panelTopBar
            // 
            this.panelTopBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTopBar.BackColor = System.Drawing.Color.FromArgb(221, 231, 238);
            this.panelTopBar.BackgroundImage = global::JalviRo.Properties.Resources.bg_upperbar;
            this.panelTopBar.Controls.Add(this.flowLayoutPanelUserDetails);
            this.panelTopBar.Location = new System.Drawing.Point(200, 0);
            this.panelTopBar.Name = "panelTopBar";
            this.panelTopBar.Size = new System.Drawing.Size(795, 50);
            this.panelTopBar.TabIndex = 68;
            // 
            // flowLayoutPanelUserDetails
            // 
            this.flowLayoutPanelUserDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanelUserDetails.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanelUserDetails.Controls.Add(this.buttonUpgrade);
            this.flowLayoutPanelUserDetails.Controls.Add(this.labelUserClass);
            this.flowLayoutPanelUserDetails.Controls.Add(this.labelUserName);
            this.flowLayoutPanelUserDetails.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelUserDetails.Location = new System.Drawing.Point(0, 2);
            this.flowLayoutPanelUserDetails.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.flowLayoutPanelUserDetails.Name = "flowLayoutPanelUserDetails";
            this.flowLayoutPanelUserDetails.Size = new System.Drawing.Size(780, 39);
            this.flowLayoutPanelUserDetails.TabIndex = 49;
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.BackColor = System.Drawing.Color.FromArgb(78, 76, 65);
            this.buttonUpgrade.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpgrade.FlatAppearance.BorderSize = 0;
            this.buttonUpgrade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpgrade.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpgrade.ForeColor = System.Drawing.Color.FromArgb(78, 76, 65);
            this.buttonUpgrade.Image = global::JalviRo.Properties.Resources.upgrade_button;
            this.buttonUpgrade.Location = new System.Drawing.Point(677, 5);
            this.buttonUpgrade.Margin = new System.Windows.Forms.Padding(15, 5, 3, 3);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(100, 24);
            this.buttonUpgrade.TabIndex = 47;
            this.toolTip1.SetToolTip(this.buttonUpgrade, "first line is here\r\nsecond line is here\r\nthird\r\nfourth");
            this.buttonUpgrade.UseVisualStyleBackColor = false;
            this.buttonUpgrade.MouseLeave += new System.EventHandler(this.buttonUpgrade_MouseLeave);
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            this.buttonUpgrade.MouseEnter += new System.EventHandler(this.buttonUpgrade_MouseEnter);
            // 
            // labelUserClass
            // 
            this.labelUserClass.AutoSize = true;
            this.labelUserClass.BackColor = System.Drawing.Color.Transparent;
            this.labelUserClass.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserClass.ForeColor = System.Drawing.Color.FromArgb(233, 155, 25);
            this.labelUserClass.Location = new System.Drawing.Point(570, 0);
            this.labelUserClass.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.labelUserClass.Name = "labelUserClass";
            this.labelUserClass.Padding = new System.Windows.Forms.Padding(0, 8, 0, 5);
            this.labelUserClass.Size = new System.Drawing.Size(89, 28);
            this.labelUserClass.TabIndex = 48;
            this.labelUserClass.Text = "Premium User";
            this.labelUserClass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.BackColor = System.Drawing.Color.Transparent;
            this.labelUserName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserName.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.labelUserName.Location = new System.Drawing.Point(382, 0);
            this.labelUserName.MinimumSize = new System.Drawing.Size(180, 0);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Padding = new System.Windows.Forms.Padding(0, 8, 0, 5);
            this.labelUserName.Size = new System.Drawing.Size(180, 28);
            this.labelUserName.TabIndex = 5;
            this.labelUserName.Text = "jane.doe@mail.example";
            this.labelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelMood
            // 
            this.panelMood.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelMood.BackColor = System.Drawing.Color.FromArgb(78, 76, 65);
            this.panelMood.BackgroundImage = global::JalviRo.Properties.Resources.bg_leftbar;
            this.panelMood.Controls.Add(this.pictureBox2);
            this.panelMood.Controls.Add(this.pictureBoxUpMood);
            this.panelMood.Controls.Add(this.pictureBoxDownMood);
            this.panelMood.Controls.Add(this.flowLayoutPanelStyles);
            this.panelMood.Controls.Add(this.buttonChooseScheme);
            this.panelMood.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelMood.ForeColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.panelMood.Location = new System.Drawing.Point(0, 0);
            this.panelMood.Margin = new System.Windows.Forms.Padding(6);
            this.panelMood.Name = "panelMood";
            this.panelMood.Size = new System.Drawing.Size(215, 545);
            this.panelMood.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalviRo.Properties.Resources.bgleftbar_round;
            this.pictureBox2.Location = new System.Drawing.Point(181, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(19, 57);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 70;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBoxUpMood
            // 
            this.pictureBoxUpMood.Image = global::JalviRo.Properties.Resources.style_scroll_disup;
            this.pictureBoxUpMood.Location = new System.Drawing.Point(147, 28);
            this.pictureBoxUpMood.Name = "pictureBoxUpMood";
            this.pictureBoxUpMood.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pictureBoxUpMood.Size = new System.Drawing.Size(25, 20);
            this.pictureBoxUpMood.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxUpMood.TabIndex = 70;
            this.pictureBoxUpMood.TabStop = false;
            this.pictureBoxUpMood.DoubleClick += new System.EventHandler(this.pictureBoxUpStyle_DoubleClick);
            this.pictureBoxUpMood.MouseLeave += new System.EventHandler(this.pictureBoxUpMood_MouseLeave);
            this.pictureBoxUpMood.Click += new System.EventHandler(this.pictureBoxUpStyle_Click);
            this.pictureBoxUpMood.MouseEnter += new System.EventHandler(this.pictureBoxUpMood_MouseEnter);
            // 
            // pictureBoxDownMood
            // 
            this.pictureBoxDownMood.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBoxDownMood.Image = global::JalviRo.Properties.Resources.style_scrolldown;
            this.pictureBoxDownMood.Location = new System.Drawing.Point(147, 152);
            this.pictureBoxDownMood.Name = "pictureBoxDownMood";
            this.pictureBoxDownMood.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pictureBoxDownMood.Size = new System.Drawing.Size(25, 20);
            this.pictureBoxDownMood.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxDownMood.TabIndex = 72;
            this.pictureBoxDownMood.TabStop = false;
            this.pictureBoxDownMood.DoubleClick += new System.EventHandler(this.pictureBoxDownStyle_DoubleClick);
            this.pictureBoxDownMood.MouseLeave += new System.EventHandler(this.pictureBoxDownMood_MouseLeave);
            this.pictureBoxDownMood.Click += new System.EventHandler(this.pictureBoxDownStyle_Click);
            this.pictureBoxDownMood.MouseEnter += new System.EventHandler(this.pictureBoxDownMood_MouseEnter);
            // 
            // flowLayoutPanelStyles
            // 
            this.flowLayoutPanelStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanelStyles.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanelStyles.Controls.Add(this.label4);
            this.flowLayoutPanelStyles.Controls.Add(this.labelMood);
            this.flowLayoutPanelStyles.Controls.Add(this.panelMoods);
            this.flowLayoutPanelStyles.Controls.Add(this.label1);
            this.flowLayoutPanelStyles.Controls.Add(this.labelContent);
            this.flowLayoutPanelStyles.Controls.Add(this.panelSettings);
            this.flowLayoutPanelStyles.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelStyles.Name = "flowLayoutPanelStyles";
            this.flowLayoutPanelStyles.Size = new System.Drawing.Size(200, 542);
            this.flowLayoutPanelStyles.TabIndex = 71;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(163, 14);
            this.label4.TabIndex = 14;
            this.label4.Text = "                                                    ";
            // 
            // labelMood
            // 
            this.labelMood.AutoSize = true;
            this.labelMood.BackColor = System.Drawing.Color.Transparent;
            this.labelMood.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMood.ForeColor = System.Drawing.Color.White;
            this.labelMood.Location = new System.Drawing.Point(0, 29);
            this.labelMood.Margin = new System.Windows.Forms.Padding(0, 15, 0, 0);
            this.labelMood.Name = "labelMood";
            this.labelMood.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.labelMood.Size = new System.Drawing.Size(129, 19);
            this.labelMood.TabIndex = 1;
            this.labelMood.Text = "Choose Style";
            // 
            // panelMoods
            // 
            this.panelMoods.BackgroundImage = global::JalviRo.Properties.Resources.style_scroll_bg;
            this.panelMoods.Controls.Add(this.FlowpanelMoods);
            this.panelMoods.Location = new System.Drawing.Point(3, 51);
            this.panelMoods.Name = "panelMoods";
            this.panelMoods.Size = new System.Drawing.Size(188, 100);
            this.panelMoods.TabIndex = 12;
            // 
            // FlowpanelMoods
            // 
            this.FlowpanelMoods.AutoSize = true;
            this.FlowpanelMoods.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FlowpanelMoods.BackColor = System.Drawing.Color.Transparent;
            this.FlowpanelMoods.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowpanelMoods.Location = new System.Drawing.Point(0, 0);
            this.FlowpanelMoods.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.FlowpanelMoods.Name = "FlowpanelMoods";
            this.FlowpanelMoods.Size = new System.Drawing.Size(0, 0);
            this.FlowpanelMoods.TabIndex = 69;
            this.FlowpanelMoods.WrapContents = false;
            this.FlowpanelMoods.SizeChanged += new System.EventHandler(this.FlowpanelMoods_SizeChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 154);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.label1.Size = new System.Drawing.Size(181, 14);
            this.label1.TabIndex = 13;
            this.label1.Text = "                                                    ";
            // 
            // labelContent
            // 
            this.labelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelContent.AutoSize = true;
            this.labelContent.BackColor = System.Drawing.Color.Transparent;
            this.labelContent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelContent.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContent.ForeColor = System.Drawing.Color.White;
            this.labelContent.Location = new System.Drawing.Point(0, 168);
            this.labelContent.Margin = new System.Windows.Forms.Padding(0);
            this.labelContent.Name = "labelContent";
            this.labelContent.Padding = new System.Windows.Forms.Padding(18, 7, 0, 0);
            this.labelContent.Size = new System.Drawing.Size(90, 26);
            this.labelContent.TabIndex = 0;
            this.labelContent.Text = "Settings";
            // 
            // panelSettings
            // 
            this.panelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSettings.AutoScroll = true;
            this.panelSettings.AutoSize = true;
            this.panelSettings.BackColor = System.Drawing.Color.Transparent;
            this.panelSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelSettings.ForeColor = System.Drawing.SystemColors.WindowText;
            this.panelSettings.Location = new System.Drawing.Point(3, 197);
            this.panelSettings.MinimumSize = new System.Drawing.Size(200, 50);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(200, 50);
            this.panelSettings.TabIndex = 11;
            this.panelSettings.WrapContents = false;
            // 
            // buttonChooseScheme
            // 
            this.buttonChooseScheme.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonChooseScheme.Location = new System.Drawing.Point(91, 6);
            this.buttonChooseScheme.Name = "buttonChooseScheme";
            this.buttonChooseScheme.Size = new System.Drawing.Size(72, 21);
            this.buttonChooseScheme.TabIndex = 8;
            this.buttonChooseScheme.Text = "Scheme";
            this.buttonChooseScheme.UseVisualStyleBackColor = true;
            this.buttonChooseScheme.Visible = false;
            this.buttonChooseScheme.Click += new System.EventHandler(this.buttonChooseScheme_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 1000;
            this.toolTip1.ShowAlways = true;
            // 
            // timerGIF
            // 
            this.timerGIF.Enabled = true;
            this.timerGIF.Interval = 1000;
            this.timerGIF.Tick += new System.EventHandler(this.timerGIF_Tick);
            // 
            // UCDetailsAndProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelPicture);
            this.Controls.Add(this.panelTopBar);
            this.Controls.Add(this.panelMood);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCDetailsAndProcess";
            this.Size = new System.Drawing.Size(994, 545);
            this.Resize += new System.EventHandler(this.UCdetailsAndProcess_SizeChanged);
            this.panelHover.ResumeLayout(false);
            this.panelHover.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTheme)).EndInit();
            this.panelPicture.ResumeLayout(false);
            this.panelToolbar.ResumeLayout(false);
            this.panelFilters.ResumeLayout(false);
            this.panelFilters.PerformLayout();
            this.panelProcessBorder.ResumeLayout(false);
            this.panelProcess.ResumeLayout(false);
            this.panelProcess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelProcessBar.ResumeLayout(false);
            this.panelProcessBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessSmall2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessSmall1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxProcessBig)).EndInit();
            this.panelPleaseWait.ResumeLayout(false);
            this.panelPleaseWait.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownload)).EndInit();
            this.panelTopBar.ResumeLayout(false);
            this.flowLayoutPanelUserDetails.ResumeLayout(false);
            this.flowLayoutPanelUserDetails.PerformLayout();
            this.panelMood.ResumeLayout(false);
            this.panelMood.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpMood)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownMood)).EndInit();
            this.flowLayoutPanelStyles.ResumeLayout(false);
            this.flowLayoutPanelStyles.PerformLayout();
            this.panelMoods.ResumeLayout(false);
            this.panelMoods.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHover;
        private System.Windows.Forms.RichTextBox richTextBoxGuide;
        private System.Windows.Forms.Panel panelPicture;
        private System.Windows.Forms.Panel panelMood;
        private System.Windows.Forms.Label labelMood;
        private System.Windows.Forms.Button buttonChooseScheme;
        private System.Windows.Forms.FlowLayoutPanel panelSettings;
        private System.Windows.Forms.Panel panelPleaseWait;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.PictureBox pictureBoxDownload;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timerGIF;
        private System.Windows.Forms.Label labelThemeTitle;
        private System.Windows.Forms.PictureBox pictureBoxTheme;
        private System.Windows.Forms.FlowLayoutPanel FlowpanelMoods;
        private System.Windows.Forms.Label labelPremium;
        private System.Windows.Forms.PictureBox pictureBoxTheme3;
        private System.Windows.Forms.PictureBox pictureBoxTheme2;
        private System.Windows.Forms.Panel panelTopBar;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.Label labelUserClass;
        private N_ZoomPanel.ZoomPanel zoomPanel;
        private System.Windows.Forms.Panel panelProcess;
        private System.Windows.Forms.Panel panelProcessBar;
        private System.Windows.Forms.Button buttonProcessCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelProcessThemeTitle;
        private System.Windows.Forms.PictureBox pictureboxProcessSmall2;
        private System.Windows.Forms.PictureBox pictureboxProcessSmall1;
        private System.Windows.Forms.PictureBox pictureboxProcessBig;
        private System.Windows.Forms.Panel panelToolbar;
        private System.Windows.Forms.Panel panelFilters;
        private System.Windows.Forms.Label labelFilterAll;
        private System.Windows.Forms.Label labelFilterFree;
        private System.Windows.Forms.Label labelFilterPremium;
        private System.Windows.Forms.Panel panelProcessBorder;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUserDetails;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelStyles;
        private System.Windows.Forms.PictureBox pictureBoxUpMood;
        private System.Windows.Forms.PictureBox pictureBoxDownMood;
        private System.Windows.Forms.Panel panelMoods;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelContent;
    }
}
