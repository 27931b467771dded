using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ClientUtilities;
using ClientComServices;
using LanbeTor;

namespace TalneMex
{
    public class MessagePanel : UserControl
    {
        Action _register;

        private IContainer components;
        private Label labelMsg;
        private PictureBox pictureBoxMsg;

        /// <summary>
        /// The callback may be null, in which case clicking the image does nothing.
        /// </summary>
        public MessagePanel(Action register)
        {
            InitializeComponent();
            _register = register;
        }

        /// <summary>
        /// A null message hides the label and a null image hides the picture box, so either part
        /// can be shown alone.
        /// </summary>
        public void SetMessage(string msg, Image image)
        {
            if (msg == null)
            {
                labelMsg.Visible = false;
            }
            else
            {
                labelMsg.Text = msg;
                labelMsg.Visible = true;
            }

            if (image == null)
            {
                pictureBoxMsg.Visible = false;
                // Clearing the image stops a hidden box from keeping the previous image alive.
                pictureBoxMsg.Image = null;
            }
            else
            {
                pictureBoxMsg.Visible = true;
                pictureBoxMsg.Image = image;
            }
        }

        /// <summary>
        /// The full-panel image is what starts registration when clicked.
        /// </summary>
        private void pictureBoxMsg_Click(object sender, EventArgs e)
        {
            if (_register != null)
            {
                _register();
            }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelMsg = new System.Windows.Forms.Label();
            this.pictureBoxMsg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMsg)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMsg
            // 
            this.labelMsg.AutoSize = true;
            this.labelMsg.BackColor = System.Drawing.Color.White;
            this.labelMsg.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelMsg.Location = new System.Drawing.Point(74, 130);
            this.labelMsg.MaximumSize = new System.Drawing.Size(400, 100);
            this.labelMsg.MinimumSize = new System.Drawing.Size(400, 100);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(400, 100);
            this.labelMsg.TabIndex = 0;
            this.labelMsg.Text = "Message";
            this.labelMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxMsg
            // 
            this.pictureBoxMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxMsg.Image = global::TalneMex.Properties.Resources.PaymentPanel_Background_oops;
            this.pictureBoxMsg.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxMsg.Name = "pictureBoxMsg";
            this.pictureBoxMsg.Size = new System.Drawing.Size(713, 323);
            this.pictureBoxMsg.TabIndex = 1;
            this.pictureBoxMsg.TabStop = false;
            this.pictureBoxMsg.Click += new System.EventHandler(this.pictureBoxMsg_Click);
            // 
            // MessagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelMsg);
            this.Controls.Add(this.pictureBoxMsg);
            this.Name = "MessagePanel";
            this.Size = new System.Drawing.Size(713, 323);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMsg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
