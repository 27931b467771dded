using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace WeldeTec
{
    partial class CSVUpload
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label labelCSVFilename;
        private TextBox textBoxCSVFilename;
        private Button buttonBrowse;
        private Button buttonUpload;
        private TextBox textBoxMsg;
        private Button buttonOK;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSVUpload));
            this.labelCSVFilename = new System.Windows.Forms.Label();
            this.textBoxCSVFilename = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.textBoxMsg = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCSVFilename
            // 
            this.labelCSVFilename.AutoSize = true;
            this.labelCSVFilename.Location = new System.Drawing.Point(7, 25);
            this.labelCSVFilename.Name = "labelCSVFilename";
            this.labelCSVFilename.Size = new System.Drawing.Size(76, 13);
            this.labelCSVFilename.TabIndex = 0;
            this.labelCSVFilename.Text = "CSV Filename:";
            // 
            // textBoxCSVFilename
            // 
            this.textBoxCSVFilename.Location = new System.Drawing.Point(7, 50);
            this.textBoxCSVFilename.Name = "textBoxCSVFilename";
            this.textBoxCSVFilename.Size = new System.Drawing.Size(211, 20);
            this.textBoxCSVFilename.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(229, 47);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(50, 29);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonUpload
            // 
            this.buttonUpload.Location = new System.Drawing.Point(7, 88);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(161, 37);
            this.buttonUpload.TabIndex = 3;
            this.buttonUpload.Text = "Start Upload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // textBoxMsg
            // 
            this.textBoxMsg.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMsg.Location = new System.Drawing.Point(7, 153);
            this.textBoxMsg.Multiline = true;
            this.textBoxMsg.Name = "textBoxMsg";
            this.textBoxMsg.ReadOnly = true;
            this.textBoxMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMsg.Size = new System.Drawing.Size(326, 142);
            this.textBoxMsg.TabIndex = 4;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(109, 316);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(120, 31);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // CSVUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 356);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxMsg);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxCSVFilename);
            this.Controls.Add(this.labelCSVFilename);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CSVUpload";
            this.Text = "CSVUpload";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
