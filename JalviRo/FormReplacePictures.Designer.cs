namespace JalviRo
{
    partial class FormReplacePictures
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReplacePictures));
            this.imageListOriginal = new System.Windows.Forms.ImageList(this.components);
            this.panelMainSlide = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonPreviousPage = new System.Windows.Forms.Button();
            this.buttonSuggestedPics = new System.Windows.Forms.Button();
            this.labelPageOf = new System.Windows.Forms.Label();
            this.textboxSearch = new System.Windows.Forms.TextBox();
            this.textBoxPageNum = new System.Windows.Forms.TextBox();
            this.labelPageTxt = new System.Windows.Forms.Label();
            this.buttonNextPage = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.flowPanelThumbs = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDownloadingImages = new System.Windows.Forms.Panel();
            this.labelNoImages = new System.Windows.Forms.Label();
            this.pictureBoxNoImages = new System.Windows.Forms.PictureBox();
            this.pictureBoxDownload = new System.Windows.Forms.PictureBox();
            this.textBoxDownloading = new System.Windows.Forms.TextBox();
            this.listViewOriginal = new System.Windows.Forms.ListView();
            this.panelThumb = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelContent = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonOK2 = new System.Windows.Forms.Button();
            this.buttonCancel2 = new System.Windows.Forms.Button();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelMainSlide.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelDownloadingImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNoImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownload)).BeginInit();
            this.panelThumb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListOriginal
            // 
            this.imageListOriginal.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListOriginal.ImageSize = new System.Drawing.Size(100, 100);
            this.imageListOriginal.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelMainSlide
            // 
            this.panelMainSlide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMainSlide.BackColor = System.Drawing.SystemColors.Window;
            this.panelMainSlide.Controls.Add(this.panel1);
            this.panelMainSlide.Controls.Add(this.pictureBox2);
            this.panelMainSlide.Controls.Add(this.flowPanelThumbs);
            this.panelMainSlide.Location = new System.Drawing.Point(148, 0);
            this.panelMainSlide.Name = "panelMainSlide";
            this.panelMainSlide.Size = new System.Drawing.Size(596, 366);
            this.panelMainSlide.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::JalviRo.Properties.Resources.replacePicture_topbar;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Controls.Add(this.buttonSearch);
            this.panel1.Controls.Add(this.buttonPreviousPage);
            this.panel1.Controls.Add(this.buttonSuggestedPics);
            this.panel1.Controls.Add(this.labelPageOf);
            this.panel1.Controls.Add(this.textboxSearch);
            this.panel1.Controls.Add(this.textBoxPageNum);
            this.panel1.Controls.Add(this.labelPageTxt);
            this.panel1.Controls.Add(this.buttonNextPage);
            this.panel1.Location = new System.Drawing.Point(45, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(507, 34);
            this.panel1.TabIndex = 74;
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSearch.FlatAppearance.BorderSize = 0;
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSearch.ForeColor = System.Drawing.Color.Silver;
            this.buttonSearch.Image = global::JalviRo.Properties.Resources.btn_search;
            this.buttonSearch.Location = new System.Drawing.Point(451, 4);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(24, 24);
            this.buttonSearch.TabIndex = 104;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.MouseLeave += new System.EventHandler(this.buttonSearch_MouseLeave);
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            this.buttonSearch.MouseEnter += new System.EventHandler(this.buttonSearch_MouseEnter);
            // 
            // buttonPreviousPage
            // 
            this.buttonPreviousPage.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.buttonPreviousPage.FlatAppearance.BorderSize = 0;
            this.buttonPreviousPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPreviousPage.Image = global::JalviRo.Properties.Resources.btn_prevImage;
            this.buttonPreviousPage.Location = new System.Drawing.Point(16, 10);
            this.buttonPreviousPage.Name = "buttonPreviousPage";
            this.buttonPreviousPage.Size = new System.Drawing.Size(19, 14);
            this.buttonPreviousPage.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonPreviousPage, "Display the previous picture-selection page.");
            this.buttonPreviousPage.UseVisualStyleBackColor = false;
            this.buttonPreviousPage.MouseLeave += new System.EventHandler(this.buttonPreviousPage_MouseLeave);
            this.buttonPreviousPage.Click += new System.EventHandler(this.buttonPreviousPage_Click_1);
            this.buttonPreviousPage.MouseEnter += new System.EventHandler(this.buttonPreviousPage_MouseEnter);
            // 
            // buttonSuggestedPics
            // 
            this.buttonSuggestedPics.BackColor = System.Drawing.Color.Transparent;
            this.buttonSuggestedPics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSuggestedPics.FlatAppearance.BorderColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonSuggestedPics.FlatAppearance.BorderSize = 0;
            this.buttonSuggestedPics.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonSuggestedPics.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonSuggestedPics.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSuggestedPics.Image = global::JalviRo.Properties.Resources.SearchCancel;
            this.buttonSuggestedPics.Location = new System.Drawing.Point(476, 4);
            this.buttonSuggestedPics.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSuggestedPics.Name = "buttonSuggestedPics";
            this.buttonSuggestedPics.Size = new System.Drawing.Size(24, 24);
            this.buttonSuggestedPics.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonSuggestedPics, "Back to Recommended Pictures gallery.");
            this.buttonSuggestedPics.UseVisualStyleBackColor = false;
            this.buttonSuggestedPics.Visible = false;
            this.buttonSuggestedPics.Click += new System.EventHandler(this.buttonAllPics_Click);
            // 
            // labelPageOf
            // 
            this.labelPageOf.AutoSize = true;
            this.labelPageOf.BackColor = System.Drawing.Color.Transparent;
            this.labelPageOf.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPageOf.Location = new System.Drawing.Point(122, 4);
            this.labelPageOf.Name = "labelPageOf";
            this.labelPageOf.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelPageOf.Size = new System.Drawing.Size(28, 20);
            this.labelPageOf.TabIndex = 0;
            this.labelPageOf.Text = "of 1";
            // 
            // textboxSearch
            // 
            this.textboxSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textboxSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textboxSearch.Location = new System.Drawing.Point(283, 6);
            this.textboxSearch.MinimumSize = new System.Drawing.Size(4, 20);
            this.textboxSearch.Name = "textboxSearch";
            this.textboxSearch.Size = new System.Drawing.Size(163, 22);
            this.textboxSearch.TabIndex = 0;
            this.textboxSearch.Text = " Search Image Database";
            this.textboxSearch.Click += new System.EventHandler(this.textboxSearch_Click);
            this.textboxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textboxSearch_KeyPress);
            // 
            // textBoxPageNum
            // 
            this.textBoxPageNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.textBoxPageNum.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPageNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxPageNum.Location = new System.Drawing.Point(79, 6);
            this.textBoxPageNum.MaxLength = 3;
            this.textBoxPageNum.Name = "textBoxPageNum";
            this.textBoxPageNum.Size = new System.Drawing.Size(38, 21);
            this.textBoxPageNum.TabIndex = 6;
            this.textBoxPageNum.Text = "1";
            this.textBoxPageNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.textBoxPageNum, "Jump to a specific picture-selection page.");
            this.textBoxPageNum.WordWrap = false;
            this.textBoxPageNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPageNum_KeyPress);
            // 
            // labelPageTxt
            // 
            this.labelPageTxt.AutoSize = true;
            this.labelPageTxt.BackColor = System.Drawing.Color.Transparent;
            this.labelPageTxt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPageTxt.Location = new System.Drawing.Point(40, 4);
            this.labelPageTxt.Name = "labelPageTxt";
            this.labelPageTxt.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelPageTxt.Size = new System.Drawing.Size(36, 20);
            this.labelPageTxt.TabIndex = 0;
            this.labelPageTxt.Text = "Page";
            // 
            // buttonNextPage
            // 
            this.buttonNextPage.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.buttonNextPage.FlatAppearance.BorderSize = 0;
            this.buttonNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNextPage.Image = global::JalviRo.Properties.Resources.btn_nextImage;
            this.buttonNextPage.Location = new System.Drawing.Point(157, 10);
            this.buttonNextPage.Name = "buttonNextPage";
            this.buttonNextPage.Size = new System.Drawing.Size(19, 14);
            this.buttonNextPage.TabIndex = 7;
            this.toolTip1.SetToolTip(this.buttonNextPage, "Display the next picture-selection page.");
            this.buttonNextPage.UseVisualStyleBackColor = false;
            this.buttonNextPage.MouseLeave += new System.EventHandler(this.buttonNextPage_MouseLeave);
            this.buttonNextPage.Click += new System.EventHandler(this.buttonNextPage_Click_1);
            this.buttonNextPage.MouseEnter += new System.EventHandler(this.buttonNextPage_MouseEnter);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::JalviRo.Properties.Resources.replacePicture_bg_top;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(596, 23);
            this.pictureBox2.TabIndex = 75;
            this.pictureBox2.TabStop = false;
            // 
            // flowPanelThumbs
            // 
            this.flowPanelThumbs.Location = new System.Drawing.Point(17, 69);
            this.flowPanelThumbs.Name = "flowPanelThumbs";
            this.flowPanelThumbs.Size = new System.Drawing.Size(579, 297);
            this.flowPanelThumbs.TabIndex = 60;
            // 
            // panelDownloadingImages
            // 
            this.panelDownloadingImages.BackColor = System.Drawing.Color.White;
            this.panelDownloadingImages.Controls.Add(this.labelNoImages);
            this.panelDownloadingImages.Controls.Add(this.pictureBoxNoImages);
            this.panelDownloadingImages.Controls.Add(this.pictureBoxDownload);
            this.panelDownloadingImages.Controls.Add(this.textBoxDownloading);
            this.panelDownloadingImages.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelDownloadingImages.Location = new System.Drawing.Point(335, 134);
            this.panelDownloadingImages.Name = "panelDownloadingImages";
            this.panelDownloadingImages.Size = new System.Drawing.Size(245, 149);
            this.panelDownloadingImages.TabIndex = 0;
            this.panelDownloadingImages.Visible = false;
            // 
            // labelNoImages
            // 
            this.labelNoImages.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoImages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelNoImages.Location = new System.Drawing.Point(9, 76);
            this.labelNoImages.Name = "labelNoImages";
            this.labelNoImages.Size = new System.Drawing.Size(226, 71);
            this.labelNoImages.TabIndex = 102;
            this.labelNoImages.Text = "No images found for these keywords. Try to search again.";
            this.labelNoImages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxNoImages
            // 
            this.pictureBoxNoImages.Image = global::JalviRo.Properties.Resources.noimagesfound;
            this.pictureBoxNoImages.Location = new System.Drawing.Point(16, 3);
            this.pictureBoxNoImages.Name = "pictureBoxNoImages";
            this.pictureBoxNoImages.Size = new System.Drawing.Size(212, 80);
            this.pictureBoxNoImages.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxNoImages.TabIndex = 59;
            this.pictureBoxNoImages.TabStop = false;
            // 
            // pictureBoxDownload
            // 
            this.pictureBoxDownload.Image = global::JalviRo.Properties.Resources.anim_Bee;
            this.pictureBoxDownload.Location = new System.Drawing.Point(60, 2);
            this.pictureBoxDownload.Name = "pictureBoxDownload";
            this.pictureBoxDownload.Size = new System.Drawing.Size(120, 120);
            this.pictureBoxDownload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxDownload.TabIndex = 59;
            this.pictureBoxDownload.TabStop = false;
            // 
            // textBoxDownloading
            // 
            this.textBoxDownloading.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDownloading.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxDownloading.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDownloading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxDownloading.Location = new System.Drawing.Point(9, 127);
            this.textBoxDownloading.Multiline = true;
            this.textBoxDownloading.Name = "textBoxDownloading";
            this.textBoxDownloading.Size = new System.Drawing.Size(226, 17);
            this.textBoxDownloading.TabIndex = 0;
            this.textBoxDownloading.TabStop = false;
            this.textBoxDownloading.Text = "Please wait while downloading pictures";
            this.textBoxDownloading.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // listViewOriginal
            // 
            this.listViewOriginal.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewOriginal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(80)))), ((int)(((byte)(70)))));
            this.listViewOriginal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewOriginal.LargeImageList = this.imageListOriginal;
            this.listViewOriginal.Location = new System.Drawing.Point(0, 32);
            this.listViewOriginal.MultiSelect = false;
            this.listViewOriginal.Name = "listViewOriginal";
            this.listViewOriginal.Size = new System.Drawing.Size(135, 276);
            this.listViewOriginal.TabIndex = 8;
            this.toolTip1.SetToolTip(this.listViewOriginal, "Choose which picture to replace.");
            this.listViewOriginal.UseCompatibleStateImageBehavior = false;
            this.listViewOriginal.SelectedIndexChanged += new System.EventHandler(this.listViewOriginal_SelectedIndexChanged);
            // 
            // panelThumb
            // 
            this.panelThumb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelThumb.BackColor = System.Drawing.Color.Transparent;
            this.panelThumb.BackgroundImage = global::JalviRo.Properties.Resources.replacePicture_bg_left;
            this.panelThumb.Controls.Add(this.pictureBox3);
            this.panelThumb.Controls.Add(this.pictureBox1);
            this.panelThumb.Controls.Add(this.labelContent);
            this.panelThumb.Controls.Add(this.listViewOriginal);
            this.panelThumb.Location = new System.Drawing.Point(0, 0);
            this.panelThumb.Name = "panelThumb";
            this.panelThumb.Size = new System.Drawing.Size(148, 366);
            this.panelThumb.TabIndex = 11;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox3.Image = global::JalviRo.Properties.Resources.byFotolia;
            this.pictureBox3.Location = new System.Drawing.Point(0, 314);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(135, 50);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 10;
            this.pictureBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox3, "Browse to the Fotolia website");
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::JalviRo.Properties.Resources.replacePicture_bg_round;
            this.pictureBox1.Location = new System.Drawing.Point(135, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(15, 26);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // labelContent
            // 
            this.labelContent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.labelContent.Location = new System.Drawing.Point(7, 5);
            this.labelContent.Margin = new System.Windows.Forms.Padding(0);
            this.labelContent.Name = "labelContent";
            this.labelContent.Size = new System.Drawing.Size(116, 25);
            this.labelContent.TabIndex = 1;
            this.labelContent.Text = "Current Images";
            this.labelContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 1000;
            this.toolTip1.ShowAlways = true;
            // 
            // panelBottom
            // 
            this.panelBottom.BackgroundImage = global::JalviRo.Properties.Resources.bg_buttom_bar;
            this.panelBottom.Controls.Add(this.buttonOK2);
            this.panelBottom.Controls.Add(this.buttonCancel2);
            this.panelBottom.Controls.Add(this.pictureBoxLogo);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 366);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(744, 30);
            this.panelBottom.TabIndex = 72;
            // 
            // buttonOK2
            // 
            this.buttonOK2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(226)))), ((int)(((byte)(232)))));
            this.buttonOK2.BackgroundImage = global::JalviRo.Properties.Resources.btn_graybar;
            this.buttonOK2.FlatAppearance.BorderSize = 0;
            this.buttonOK2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.buttonOK2.Location = new System.Drawing.Point(596, 0);
            this.buttonOK2.Name = "buttonOK2";
            this.buttonOK2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.buttonOK2.Size = new System.Drawing.Size(70, 30);
            this.buttonOK2.TabIndex = 4;
            this.buttonOK2.Text = "OK";
            this.buttonOK2.UseVisualStyleBackColor = false;
            this.buttonOK2.MouseLeave += new System.EventHandler(this.buttonOK2_MouseLeave);
            this.buttonOK2.Click += new System.EventHandler(this.buttonOK2_Click);
            this.buttonOK2.MouseEnter += new System.EventHandler(this.buttonOK2_MouseEnter);
            // 
            // buttonCancel2
            // 
            this.buttonCancel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(226)))), ((int)(((byte)(232)))));
            this.buttonCancel2.BackgroundImage = global::JalviRo.Properties.Resources.btn_graybar;
            this.buttonCancel2.FlatAppearance.BorderSize = 0;
            this.buttonCancel2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.buttonCancel2.Location = new System.Drawing.Point(668, 0);
            this.buttonCancel2.Name = "buttonCancel2";
            this.buttonCancel2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.buttonCancel2.Size = new System.Drawing.Size(70, 30);
            this.buttonCancel2.TabIndex = 2;
            this.buttonCancel2.Text = "CANCEL";
            this.buttonCancel2.UseVisualStyleBackColor = false;
            this.buttonCancel2.MouseLeave += new System.EventHandler(this.buttonCancel2_MouseLeave);
            this.buttonCancel2.Click += new System.EventHandler(this.buttonCancel2_Click);
            this.buttonCancel2.MouseEnter += new System.EventHandler(this.buttonCancel2_MouseEnter);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogo.Image = global::JalviRo.Properties.Resources.logo4UI;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(125, 30);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 2;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
            // 
            // FormReplacePictures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(744, 396);
            this.Controls.Add(this.panelDownloadingImages);
            this.Controls.Add(this.panelThumb);
            this.Controls.Add(this.panelMainSlide);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.Name = "FormReplacePictures";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replace Pictures";
            this.Shown += new System.EventHandler(this.ReplacePicturesForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReplacePicturesForm_FormClosed);
            this.panelMainSlide.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelDownloadingImages.ResumeLayout(false);
            this.panelDownloadingImages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNoImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDownload)).EndInit();
            this.panelThumb.ResumeLayout(false);
            this.panelThumb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageListOriginal;
        private System.Windows.Forms.Panel panelMainSlide;
        private System.Windows.Forms.ListView listViewOriginal;
        private System.Windows.Forms.Panel panelThumb;
        private System.Windows.Forms.Button buttonPreviousPage;
        private System.Windows.Forms.Label labelPageTxt;
        public System.Windows.Forms.Label labelPageOf;
        private System.Windows.Forms.Button buttonNextPage;
        private System.Windows.Forms.PictureBox pictureBoxDownload;
        private System.Windows.Forms.Panel panelDownloadingImages;
        private System.Windows.Forms.TextBox textBoxDownloading;
        private System.Windows.Forms.Button buttonSuggestedPics;
        private System.Windows.Forms.TextBox textBoxPageNum;
        private System.Windows.Forms.PictureBox pictureBoxNoImages;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelNoImages;
        private System.Windows.Forms.Label labelContent;
        private System.Windows.Forms.TextBox textboxSearch;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonOK2;
        private System.Windows.Forms.Button buttonCancel2;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowPanelThumbs;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
    }
}
