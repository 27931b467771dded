namespace SybeLix
{
  partial class ControlSearchPresentations
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSearchPresentations));
          this.labelClinkLinkToOpen = new System.Windows.Forms.Label();
          this.textBoxSearch = new System.Windows.Forms.TextBox();
          this.pictureBoxBing = new System.Windows.Forms.PictureBox();
          this.pictureBoxMagGlass = new System.Windows.Forms.PictureBox();
          this.panelSearchTextBox = new System.Windows.Forms.Panel();
          this.pictureBoxLoading = new System.Windows.Forms.PictureBox();
          this.panelSearchBox = new System.Windows.Forms.Panel();
          this.LabelSearchWeb = new System.Windows.Forms.Label();
          this.labelSeparator = new System.Windows.Forms.Label();
          this.labelSearchPresentations = new System.Windows.Forms.Label();
          this.browser = new N_Share.ExtendedWebBrowser();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBing)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMagGlass)).BeginInit();
          this.panelSearchTextBox.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
          this.panelSearchBox.SuspendLayout();
          this.SuspendLayout();
          // 
          // labelClinkLinkToOpen
          // 
          this.labelClinkLinkToOpen.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelClinkLinkToOpen.ForeColor = System.Drawing.Color.Gold;
          this.labelClinkLinkToOpen.Location = new System.Drawing.Point(3, 68);
          this.labelClinkLinkToOpen.Name = "labelClinkLinkToOpen";
          this.labelClinkLinkToOpen.Size = new System.Drawing.Size(417, 24);
          this.labelClinkLinkToOpen.TabIndex = 1;
          this.labelClinkLinkToOpen.Text = "Click on a link to open the presentation in PowerPoint";
          this.labelClinkLinkToOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.labelClinkLinkToOpen.Visible = false;
          // 
          // textBoxSearch
          // 
          this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.textBoxSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
          this.textBoxSearch.Font = new System.Drawing.Font("Arial", 17.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.textBoxSearch.ForeColor = System.Drawing.Color.Gray;
          this.textBoxSearch.Location = new System.Drawing.Point(4, 3);
          this.textBoxSearch.Name = "textBoxSearch";
          this.textBoxSearch.Size = new System.Drawing.Size(255, 27);
          this.textBoxSearch.TabIndex = 2;
          this.textBoxSearch.Click += new System.EventHandler(this.textBoxSearch_Click);
          this.textBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSearch_KeyPress);
          // 
          // pictureBoxBing
          // 
          this.pictureBoxBing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.pictureBoxBing.Image = global::SybeLix.Properties.Resources.bing_black;
          this.pictureBoxBing.Location = new System.Drawing.Point(315, 35);
          this.pictureBoxBing.Name = "pictureBoxBing";
          this.pictureBoxBing.Size = new System.Drawing.Size(98, 36);
          this.pictureBoxBing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.pictureBoxBing.TabIndex = 5;
          this.pictureBoxBing.TabStop = false;
          this.pictureBoxBing.Click += new System.EventHandler(this.pictureBoxMagGlass_Click);
          // 
          // pictureBoxMagGlass
          // 
          this.pictureBoxMagGlass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.pictureBoxMagGlass.Image = global::SybeLix.Properties.Resources.bm;
          this.pictureBoxMagGlass.Location = new System.Drawing.Point(264, 3);
          this.pictureBoxMagGlass.Name = "pictureBoxMagGlass";
          this.pictureBoxMagGlass.Size = new System.Drawing.Size(27, 27);
          this.pictureBoxMagGlass.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.pictureBoxMagGlass.TabIndex = 4;
          this.pictureBoxMagGlass.TabStop = false;
          this.pictureBoxMagGlass.Click += new System.EventHandler(this.pictureBoxMagGlass_Click);
          // 
          // panelSearchTextBox
          // 
          this.panelSearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.panelSearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.panelSearchTextBox.BackColor = System.Drawing.Color.White;
          this.panelSearchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.panelSearchTextBox.Controls.Add(this.pictureBoxLoading);
          this.panelSearchTextBox.Controls.Add(this.textBoxSearch);
          this.panelSearchTextBox.Controls.Add(this.pictureBoxMagGlass);
          this.panelSearchTextBox.Location = new System.Drawing.Point(3, 31);
          this.panelSearchTextBox.Name = "panelSearchTextBox";
          this.panelSearchTextBox.Size = new System.Drawing.Size(300, 37);
          this.panelSearchTextBox.TabIndex = 6;
          // 
          // pictureBoxLoading
          // 
          this.pictureBoxLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.pictureBoxLoading.BackColor = System.Drawing.Color.White;
          this.pictureBoxLoading.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLoading.Image")));
          this.pictureBoxLoading.Location = new System.Drawing.Point(264, -2);
          this.pictureBoxLoading.Name = "pictureBoxLoading";
          this.pictureBoxLoading.Size = new System.Drawing.Size(34, 37);
          this.pictureBoxLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
          this.pictureBoxLoading.TabIndex = 17;
          this.pictureBoxLoading.TabStop = false;
          this.pictureBoxLoading.Visible = false;
          // 
          // panelSearchBox
          // 
          this.panelSearchBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.panelSearchBox.BackColor = System.Drawing.Color.Black;
          this.panelSearchBox.Controls.Add(this.panelSearchTextBox);
          this.panelSearchBox.Controls.Add(this.pictureBoxBing);
          this.panelSearchBox.Controls.Add(this.LabelSearchWeb);
          this.panelSearchBox.Controls.Add(this.labelSeparator);
          this.panelSearchBox.Controls.Add(this.labelSearchPresentations);
          this.panelSearchBox.Controls.Add(this.labelClinkLinkToOpen);
          this.panelSearchBox.Location = new System.Drawing.Point(11, 3);
          this.panelSearchBox.Name = "panelSearchBox";
          this.panelSearchBox.Size = new System.Drawing.Size(413, 93);
          this.panelSearchBox.TabIndex = 7;
          // 
          // LabelSearchWeb
          // 
          this.LabelSearchWeb.AutoSize = true;
          this.LabelSearchWeb.BackColor = System.Drawing.Color.Black;
          this.LabelSearchWeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.LabelSearchWeb.Location = new System.Drawing.Point(121, 8);
          this.LabelSearchWeb.Name = "LabelSearchWeb";
          this.LabelSearchWeb.Size = new System.Drawing.Size(42, 20);
          this.LabelSearchWeb.TabIndex = 9;
          this.LabelSearchWeb.Text = "Web";
          this.LabelSearchWeb.Click += new System.EventHandler(this.LabelSearchWeb_Click);
          // 
          // labelSeparator
          // 
          this.labelSeparator.AutoSize = true;
          this.labelSeparator.BackColor = System.Drawing.Color.Black;
          this.labelSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelSeparator.Location = new System.Drawing.Point(108, 7);
          this.labelSeparator.Name = "labelSeparator";
          this.labelSeparator.Size = new System.Drawing.Size(14, 20);
          this.labelSeparator.TabIndex = 8;
          this.labelSeparator.Text = "|";
          // 
          // labelSearchPresentations
          // 
          this.labelSearchPresentations.AutoSize = true;
          this.labelSearchPresentations.BackColor = System.Drawing.Color.Black;
          this.labelSearchPresentations.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelSearchPresentations.ForeColor = System.Drawing.Color.DarkOrange;
          this.labelSearchPresentations.Location = new System.Drawing.Point(3, 8);
          this.labelSearchPresentations.Name = "labelSearchPresentations";
          this.labelSearchPresentations.Size = new System.Drawing.Size(107, 20);
          this.labelSearchPresentations.TabIndex = 7;
          this.labelSearchPresentations.Text = "Presentations";
          this.labelSearchPresentations.Click += new System.EventHandler(this.labelSearchPresentations_Click);
          // 
          // browser
          // 
          this.browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.browser.Location = new System.Drawing.Point(4, 96);
          this.browser.MinimumSize = new System.Drawing.Size(20, 20);
          this.browser.Name = "browser";
          this.browser.ScriptErrorsSuppressed = true;
          this.browser.Size = new System.Drawing.Size(427, 493);
          this.browser.TabIndex = 0;
          this.browser.Url = new System.Uri("", System.UriKind.Relative);
          this.browser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.browser_Navigating);
          this.browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.browser_DocumentCompleted);
          // 
          // ControlSearchPresentations
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.BackColor = System.Drawing.Color.Black;
          this.Controls.Add(this.browser);
          this.Controls.Add(this.panelSearchBox);
          this.ForeColor = System.Drawing.Color.White;
          this.Name = "ControlSearchPresentations";
          this.Size = new System.Drawing.Size(434, 591);
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBing)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMagGlass)).EndInit();
          this.panelSearchTextBox.ResumeLayout(false);
          this.panelSearchTextBox.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoading)).EndInit();
          this.panelSearchBox.ResumeLayout(false);
          this.panelSearchBox.PerformLayout();
          this.ResumeLayout(false);

    }

    #endregion

    private N_Share.ExtendedWebBrowser browser;
    private System.Windows.Forms.Label labelClinkLinkToOpen;
    private System.Windows.Forms.TextBox textBoxSearch;
    private System.Windows.Forms.PictureBox pictureBoxMagGlass;
    private System.Windows.Forms.PictureBox pictureBoxBing;
    private System.Windows.Forms.Panel panelSearchTextBox;
    private System.Windows.Forms.Panel panelSearchBox;
    private System.Windows.Forms.Label LabelSearchWeb;
    private System.Windows.Forms.Label labelSeparator;
    private System.Windows.Forms.Label labelSearchPresentations;
    private System.Windows.Forms.PictureBox pictureBoxLoading;
  }
}
