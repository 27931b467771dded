using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using LanbeTor;
using ClientUtilities;
using ClientComServices;
using System.Drawing.Drawing2D;
using N_MessageForm;

namespace TalneMex
{
    /// <summary>
    /// Activation-code panel. A code is sent to the service only after it passes a local format
    /// check and a check that it is not already in use. The account-refresh callback runs only
    /// after a successful redemption.
    /// </summary>
    public class KeyPaymentPanel : UserControl
    {
        ClientComService _comService;
        Action _paymentRcvUpdateAccount;

        const string PAYMENT_PANEL_BACKGROUNG_IMAGE = "PaymentPanel-Background.png";
        PricingOptions[] _pricingOptions;

        private IContainer components;
        private Label labelActivationCode;
        private Panel panelActivationField;
        private Button buttonHelpActivationCode;
        private TextBox textBoxActivationCode;
        private Button buttonActivate;
        private ToolTip toolTip;
        private Label label1;

        public KeyPaymentPanel(ClientComService comService, Action paymentRcvUpdateAccount)
        {
            InitializeComponent();
            _comService = comService;
            _paymentRcvUpdateAccount = paymentRcvUpdateAccount;

            // The help button has no click handler, so this tooltip is its only content.
            toolTip.SetToolTip(buttonHelpActivationCode, Properties.Resources.ToolTipRegisterActivationCode);
            
        }

        /// <summary>
        /// Restores the background image, so it can follow ReleaseImages.
        /// </summary>
        public void Setup(PricingOptions[] pricingOptions, string domainDir)
        {
            _pricingOptions = pricingOptions;

            BackgroundImage = Properties.Resources.PaymentPanel_Background_ActivationKey1;
        }

        #region Button Events

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            // CharacterCasing.Upper on the text box means the code is already upper case, so
            // trimming is the only cleanup needed.
            string voucher = textBoxActivationCode.Text.Trim();

            // The validator shows its own error box, so just stop here.
            if (!isValidActivationCode(voucher)) { return; }

            // On failure the service's error detail is logged and shown, and the account is left
            // as it was.
            if (!_comService.ReedemVoucher(voucher))
            {
                ShowMessageBox(Properties.Resources.ErrorActivatingCode, _comService.GetErrMessage());
                return;
            }

            MessageBox.Show(Properties.Resources.ActivationOK, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Runs only after the user dismisses the modal success box.
            _paymentRcvUpdateAccount();
        }


        #endregion Button Events

        #region Aux Functions

        /// <summary>
        /// The local format check comes first, so a malformed code never reaches the service. Each
        /// failure shows its own error and returns false.
        /// </summary>
        private bool isValidActivationCode(string voucher)
        {
            // Check voucher string format is valid
            if (!Voucher.Valid(voucher))
            {
                MessageBox.Show(Properties.Resources.InvalidActivationCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Check voucher does not already exist
            if (!_comService.isVoucherValid(voucher))
            {
                MessageBox.Show(Properties.Resources.ActivationCodeExist, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);
            MessageForm messageForm = new MessageForm(_comService, null);
            messageForm.Message(mainMessage, detailMessage);
            messageForm.ShowDialog();
            messageForm.Dispose();
        }

        /// <summary>
        /// Forcing a collection and waiting for finalizers frees the image memory now rather than
        /// at some later collection.
        /// </summary>
        public void ReleaseImages()
        {
            BackgroundImage = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion Aux Functions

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
            this.components = new System.ComponentModel.Container();
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.panelActivationField = new System.Windows.Forms.Panel();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.buttonHelpActivationCode = new System.Windows.Forms.Button();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.panelActivationField.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelActivationCode
            // 
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.BackColor = System.Drawing.Color.White;
            this.labelActivationCode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivationCode.ForeColor = System.Drawing.Color.Gray;
            this.labelActivationCode.Location = new System.Drawing.Point(67, 5);
            this.labelActivationCode.Name = "labelActivationCode";
            this.labelActivationCode.Size = new System.Drawing.Size(259, 19);
            this.labelActivationCode.TabIndex = 23;
            this.labelActivationCode.Text = "Insert your Activation Code here:";
            // 
            // panelActivationField
            // 
            this.panelActivationField.Controls.Add(this.buttonActivate);
            this.panelActivationField.Controls.Add(this.labelActivationCode);
            this.panelActivationField.Controls.Add(this.buttonHelpActivationCode);
            this.panelActivationField.Controls.Add(this.textBoxActivationCode);
            this.panelActivationField.Location = new System.Drawing.Point(140, 103);
            this.panelActivationField.Name = "panelActivationField";
            this.panelActivationField.Size = new System.Drawing.Size(392, 135);
            this.panelActivationField.TabIndex = 51;
            // 
            // buttonActivate
            // 
            this.buttonActivate.BackgroundImage = global::TalneMex.Properties.Resources.btn_activatenow;
            this.buttonActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonActivate.FlatAppearance.BorderSize = 0;
            this.buttonActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonActivate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonActivate.ForeColor = System.Drawing.Color.White;
            this.buttonActivate.Location = new System.Drawing.Point(113, 89);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(167, 36);
            this.buttonActivate.TabIndex = 50;
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // buttonHelpActivationCode
            // 
            this.buttonHelpActivationCode.FlatAppearance.BorderSize = 0;
            this.buttonHelpActivationCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpActivationCode.Image = global::TalneMex.Properties.Resources.icon_help_white;
            this.buttonHelpActivationCode.Location = new System.Drawing.Point(327, 49);
            this.buttonHelpActivationCode.Name = "buttonHelpActivationCode";
            this.buttonHelpActivationCode.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpActivationCode.TabIndex = 49;
            this.buttonHelpActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpActivationCode.UseVisualStyleBackColor = true;
            // 
            // textBoxActivationCode
            // 
            this.textBoxActivationCode.BackColor = System.Drawing.Color.White;
            this.textBoxActivationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxActivationCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxActivationCode.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxActivationCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxActivationCode.Location = new System.Drawing.Point(71, 44);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(250, 29);
            this.textBoxActivationCode.TabIndex = 19;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 700;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 700;
            this.toolTip.ShowAlways = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(190, 272);
            this.label1.MaximumSize = new System.Drawing.Size(300, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 30);
            this.label1.TabIndex = 52;
            this.label1.Text = "* If you haven't recieved an activation code after buying VelleTec contact us at support@slides-product.example";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // KeyPaymentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::TalneMex.Properties.Resources.PaymentPanel_Background_ActivationKey1;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelActivationField);
            this.Name = "KeyPaymentPanel";
            this.Size = new System.Drawing.Size(700, 323);
            this.panelActivationField.ResumeLayout(false);
            this.panelActivationField.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
