namespace TalneMex
{
    partial class PaymentPanel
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
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxBasic = new System.Windows.Forms.PictureBox();
            this.pictureBoxPro = new System.Windows.Forms.PictureBox();
            this.pictureBoxStandart = new System.Windows.Forms.PictureBox();
            this.pictureBoxGetFree = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBasic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStandart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGetFree)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 700;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 700;
            this.toolTip.ShowAlways = true;
            // 
            // pictureBoxBasic
            // 
            this.pictureBoxBasic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxBasic.Image = global::TalneMex.Properties.Resources.btn_chooseplan_orange;
            this.pictureBoxBasic.Location = new System.Drawing.Point(21, 259);
            this.pictureBoxBasic.Name = "pictureBoxBasic";
            this.pictureBoxBasic.Size = new System.Drawing.Size(145, 34);
            this.pictureBoxBasic.TabIndex = 50;
            this.pictureBoxBasic.TabStop = false;
            this.pictureBoxBasic.Click += new System.EventHandler(this.PaymentPicture_Click);
            // 
            // pictureBoxPro
            // 
            this.pictureBoxPro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxPro.Image = global::TalneMex.Properties.Resources.btn_chooseplan_orange;
            this.pictureBoxPro.Location = new System.Drawing.Point(370, 259);
            this.pictureBoxPro.Name = "pictureBoxPro";
            this.pictureBoxPro.Size = new System.Drawing.Size(141, 34);
            this.pictureBoxPro.TabIndex = 51;
            this.pictureBoxPro.TabStop = false;
            this.pictureBoxPro.MouseLeave += new System.EventHandler(this.mouseLeaveButtonPro);
            this.pictureBoxPro.Click += new System.EventHandler(this.PaymentPicture_Click);
            this.pictureBoxPro.MouseEnter += new System.EventHandler(this.mouseEnterButtonPro);
            // 
            // pictureBoxStandart
            // 
            this.pictureBoxStandart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxStandart.Image = global::TalneMex.Properties.Resources.btn_chooseplan_green;
            this.pictureBoxStandart.Location = new System.Drawing.Point(194, 240);
            this.pictureBoxStandart.Name = "pictureBoxStandart";
            this.pictureBoxStandart.Size = new System.Drawing.Size(140, 34);
            this.pictureBoxStandart.TabIndex = 52;
            this.pictureBoxStandart.TabStop = false;
            this.pictureBoxStandart.MouseLeave += new System.EventHandler(this.mouseLeaveButtonStandard);
            this.pictureBoxStandart.Click += new System.EventHandler(this.PaymentPicture_Click);
            this.pictureBoxStandart.MouseEnter += new System.EventHandler(this.mouseEnterButtonStandard);
            // 
            // pictureBoxGetFree
            // 
            this.pictureBoxGetFree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxGetFree.Image = global::TalneMex.Properties.Resources.btn_get_it_free;
            this.pictureBoxGetFree.Location = new System.Drawing.Point(217, 283);
            this.pictureBoxGetFree.Name = "pictureBoxGetFree";
            this.pictureBoxGetFree.Size = new System.Drawing.Size(100, 23);
            this.pictureBoxGetFree.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxGetFree.TabIndex = 53;
            this.pictureBoxGetFree.TabStop = false;
            this.pictureBoxGetFree.Click += new System.EventHandler(this.GetItFreePicture_Click);
            // 
            // PaymentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::TalneMex.Properties.Resources.PaymentPanel_Background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.pictureBoxGetFree);
            this.Controls.Add(this.pictureBoxStandart);
            this.Controls.Add(this.pictureBoxPro);
            this.Controls.Add(this.pictureBoxBasic);
            this.DoubleBuffered = true;
            this.Name = "PaymentPanel";
            this.Size = new System.Drawing.Size(700, 323);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBasic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStandart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGetFree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBoxBasic;
        private System.Windows.Forms.PictureBox pictureBoxPro;
        private System.Windows.Forms.PictureBox pictureBoxStandart;
        private System.Windows.Forms.PictureBox pictureBoxGetFree;
    }
}
