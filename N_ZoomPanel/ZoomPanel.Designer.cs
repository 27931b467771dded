namespace N_ZoomPanel
{
    using System;
    using System.Windows.Forms;

    public partial class ZoomPanel : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.designsContainer = new System.Windows.Forms.Panel();
            this.labelZoomValue = new System.Windows.Forms.Label();
            this.zoomBar = new System.Windows.Forms.TrackBar();

            this.labelStatus = new System.Windows.Forms.Label();
            this.panelZoom = new System.Windows.Forms.Panel();
            this.buttonZoomPlus = new System.Windows.Forms.Button();
            this.buttonZoomMinus = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.zoomBar)).BeginInit();
            this.panelZoom.SuspendLayout();
            this.SuspendLayout();
            // 
            // designsContainer
            // 
            this.designsContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.designsContainer.BackColor = System.Drawing.Color.Transparent;
            this.designsContainer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.designsContainer.Location = new System.Drawing.Point(0, 40);
            this.designsContainer.Name = "designsContainer";
            this.designsContainer.Size = new System.Drawing.Size(795, 475);
            this.designsContainer.TabIndex = 67;
            // 
            // labelZoomValue
            // 
            this.labelZoomValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelZoomValue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZoomValue.Location = new System.Drawing.Point(19, 8);
            this.labelZoomValue.Name = "labelZoomValue";
            this.labelZoomValue.Size = new System.Drawing.Size(35, 14);
            this.labelZoomValue.TabIndex = 3;
            this.labelZoomValue.Text = "100%";
            // 
            // zoomBar
            // 
            this.zoomBar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.zoomBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.zoomBar.LargeChange = 1;
            this.zoomBar.Location = new System.Drawing.Point(92, 2);
            this.zoomBar.Maximum = 5;
            this.zoomBar.Name = "zoomBar";
            this.zoomBar.Size = new System.Drawing.Size(113, 45);
            this.zoomBar.TabIndex = 0;
            this.zoomBar.TabStop = false;
            this.zoomBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.zoomBar.MouseLeave += new System.EventHandler(this.hideTooltip_MouseLeave);
            this.zoomBar.ValueChanged += new System.EventHandler(this.zoomBar_ValueChanged);

            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.labelStatus.Location = new System.Drawing.Point(305, 5);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(187, 18);
            this.labelStatus.TabIndex = 4;
            this.labelStatus.Text = "status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelZoom
            // 
            this.panelZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelZoom.BackgroundImage = global::N_ZoomPanel.Properties.Resources.bg_zoom;
            this.panelZoom.Controls.Add(this.buttonZoomPlus);
            this.panelZoom.Controls.Add(this.zoomBar);
            this.panelZoom.Controls.Add(this.buttonZoomMinus);
            this.panelZoom.Controls.Add(this.labelZoomValue);
            this.panelZoom.Location = new System.Drawing.Point(498, 0);
            this.panelZoom.Name = "panelZoom";
            this.panelZoom.Size = new System.Drawing.Size(250, 30);
            this.panelZoom.TabIndex = 4;            // 
            // buttonZoomPlus
            // 
            this.buttonZoomPlus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonZoomPlus.FlatAppearance.BorderSize = 0;
            this.buttonZoomPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomPlus.Image = global::N_ZoomPanel.Properties.Resources.zoomplus;
            this.buttonZoomPlus.Location = new System.Drawing.Point(203, 3);
            this.buttonZoomPlus.Name = "buttonZoomPlus";
            this.buttonZoomPlus.Size = new System.Drawing.Size(20, 22);
            this.buttonZoomPlus.TabIndex = 1;
            this.buttonZoomPlus.TabStop = false;
            this.buttonZoomPlus.UseVisualStyleBackColor = true;
            this.buttonZoomPlus.MouseLeave += new System.EventHandler(this.hideTooltip_MouseLeave);
            this.buttonZoomPlus.Click += new System.EventHandler(this.buttonZoomPlus_Click);
            // 
            // buttonZoomMinus
            // 
            this.buttonZoomMinus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonZoomMinus.FlatAppearance.BorderSize = 0;
            this.buttonZoomMinus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomMinus.Image = global::N_ZoomPanel.Properties.Resources.zoomminus;
            this.buttonZoomMinus.Location = new System.Drawing.Point(70, 3);
            this.buttonZoomMinus.Name = "buttonZoomMinus";
            this.buttonZoomMinus.Size = new System.Drawing.Size(20, 22);
            this.buttonZoomMinus.TabIndex = 2;
            this.buttonZoomMinus.TabStop = false;
            this.buttonZoomMinus.UseVisualStyleBackColor = true;
            this.buttonZoomMinus.MouseLeave += new System.EventHandler(this.hideTooltip_MouseLeave);
            this.buttonZoomMinus.Click += new System.EventHandler(this.buttonZoomMinus_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 1000;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 1000;
            this.toolTip.ShowAlways = true;
            // 
            // ZoomPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelZoom);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.designsContainer);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ZoomPanel";
            this.Size = new System.Drawing.Size(795, 515);

            ((System.ComponentModel.ISupportInitialize)(this.zoomBar)).EndInit();
            this.panelZoom.ResumeLayout(false);
            this.panelZoom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TrackBar zoomBar;
        private System.Windows.Forms.Panel designsContainer;
        private System.Windows.Forms.Button buttonZoomPlus;
        private System.Windows.Forms.Button buttonZoomMinus;
        private System.Windows.Forms.Label labelZoomValue;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Panel panelZoom;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
