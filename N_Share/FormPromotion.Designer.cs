namespace N_Share
{
    partial class FormPromotion
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.PictureBox pictureBoxLoading;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox buttonYespost;
        private System.Windows.Forms.PictureBox buttonNot;
        private System.Windows.Forms.PictureBox buttonNotagain;
        private System.Windows.Forms.PictureBox buttonContinueFB;
        private System.Windows.Forms.PictureBox buttonDonePosting;
        private ExtendedWebBrowser webBrowser;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPromotion));
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.buttonDonePosting = new System.Windows.Forms.PictureBox();
            this.buttonContinueFB = new System.Windows.Forms.PictureBox();
            this.buttonNotagain = new System.Windows.Forms.PictureBox();
            this.buttonNot = new System.Windows.Forms.PictureBox();
            this.buttonYespost = new System.Windows.Forms.PictureBox();
            this.pictureBoxLoading = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.webBrowser = new N_Share.ExtendedWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDonePosting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinueFB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNotagain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonYespost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDonePosting
            // 
            this.buttonDonePosting.Image = global::N_Share.Properties.Resources.btn_doneposting;
            this.buttonDonePosting.Location = new System.Drawing.Point(152, 429);
            this.buttonDonePosting.Name = "buttonDonePosting";
            this.buttonDonePosting.Size = new System.Drawing.Size(408, 41);
            this.buttonDonePosting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonDonePosting.TabIndex = 30;
            this.buttonDonePosting.TabStop = false;
            this.buttonDonePosting.Visible = false;
            this.buttonDonePosting.Click += new System.EventHandler(this.buttonDonePosting_Click);
            // 
            // buttonContinueFB
            // 
            this.buttonContinueFB.Image = global::N_Share.Properties.Resources.btn_continuetofacebook;
            this.buttonContinueFB.Location = new System.Drawing.Point(125, 429);
            this.buttonContinueFB.Name = "buttonContinueFB";
            this.buttonContinueFB.Size = new System.Drawing.Size(439, 40);
            this.buttonContinueFB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonContinueFB.TabIndex = 29;
            this.buttonContinueFB.TabStop = false;
            this.buttonContinueFB.Click += new System.EventHandler(this.buttonContinueFB_Click);
            // 
            // buttonNotagain
            // 
            this.buttonNotagain.Image = global::N_Share.Properties.Resources.btn_dontshowagain;
            this.buttonNotagain.Location = new System.Drawing.Point(395, 188);
            this.buttonNotagain.Name = "buttonNotagain";
            this.buttonNotagain.Size = new System.Drawing.Size(147, 30);
            this.buttonNotagain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonNotagain.TabIndex = 28;
            this.buttonNotagain.TabStop = false;
            this.buttonNotagain.MouseLeave += new System.EventHandler(this.buttonNotagain_MouseLeave);
            this.buttonNotagain.Click += new System.EventHandler(this.buttonNotagain_Click);
            this.buttonNotagain.MouseEnter += new System.EventHandler(this.buttonNotagain_MouseEnter);
            // 
            // buttonNot
            // 
            this.buttonNot.Image = global::N_Share.Properties.Resources.btn_notnow;
            this.buttonNot.Location = new System.Drawing.Point(257, 188);
            this.buttonNot.Name = "buttonNot";
            this.buttonNot.Size = new System.Drawing.Size(125, 30);
            this.buttonNot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonNot.TabIndex = 27;
            this.buttonNot.TabStop = false;
            this.buttonNot.MouseLeave += new System.EventHandler(this.buttonNot_MouseLeave);
            this.buttonNot.Click += new System.EventHandler(this.buttonNot_Click);
            this.buttonNot.MouseEnter += new System.EventHandler(this.buttonNot_MouseEnter);
            // 
            // buttonYespost
            // 
            this.buttonYespost.Image = global::N_Share.Properties.Resources.btn_yesgetit;
            this.buttonYespost.Location = new System.Drawing.Point(50, 187);
            this.buttonYespost.Name = "buttonYespost";
            this.buttonYespost.Size = new System.Drawing.Size(193, 33);
            this.buttonYespost.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonYespost.TabIndex = 26;
            this.buttonYespost.TabStop = false;
            this.buttonYespost.MouseLeave += new System.EventHandler(this.buttonYespost_MouseLeave);
            this.buttonYespost.Click += new System.EventHandler(this.buttonYespost_Click);
            this.buttonYespost.MouseEnter += new System.EventHandler(this.buttonYespost_MouseEnter);
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLoading.Image = global::N_Share.Properties.Resources.anim_Bee;
            this.pictureBoxLoading.Location = new System.Drawing.Point(245, 249);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new System.Drawing.Size(118, 102);
            this.pictureBoxLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLoading.TabIndex = 16;
            this.pictureBoxLoading.TabStop = false;
            this.pictureBoxLoading.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::N_Share.Properties.Resources.SpecialOffer;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 474);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.Location = new System.Drawing.Point(0, 57);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(600, 358);
            this.webBrowser.TabIndex = 5;
            this.webBrowser.Visible = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // FormPromotion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(600, 249);
            this.Controls.Add(this.pictureBoxLoading);
            this.Controls.Add(this.buttonDonePosting);
            this.Controls.Add(this.buttonContinueFB);
            this.Controls.Add(this.buttonNotagain);
            this.Controls.Add(this.buttonNot);
            this.Controls.Add(this.buttonYespost);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPromotion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VelleTec Special Offer";
            ((System.ComponentModel.ISupportInitialize)(this.buttonDonePosting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinueFB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNotagain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonNot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonYespost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
