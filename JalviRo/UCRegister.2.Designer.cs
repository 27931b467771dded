namespace JalviRo
{
    partial class UCRegister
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonRegister = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonHelpEmail = new System.Windows.Forms.Button();
            this.labelConfirmation = new System.Windows.Forms.Label();
            this.buttonHelpFullName = new System.Windows.Forms.Button();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.pictureBoxWelcome = new System.Windows.Forms.PictureBox();
            this.textBoxToken = new System.Windows.Forms.TextBox();
            this.textBoxTokenText = new System.Windows.Forms.TextBox();
            this.panelConfirmation = new System.Windows.Forms.Panel();
            this.textBoxNoEmail = new System.Windows.Forms.TextBox();
            this.buttonBack = new System.Windows.Forms.Button();
            this.labelDoNotClose = new System.Windows.Forms.Label();
            this.buttonHelp4DigitCode = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonConfirmation = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTipRegister = new System.Windows.Forms.ToolTip(this.components);
            this.labelWelcome1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelForm = new System.Windows.Forms.FlowLayoutPanel();
            this.panelActivationField = new System.Windows.Forms.Panel();
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.buttonHelpActivationCode = new System.Windows.Forms.Button();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).BeginInit();
            this.panelConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelForm.SuspendLayout();
            this.panelActivationField.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRegister
            // 
            this.buttonRegister.Image = global::JalviRo.Properties.Resources.btn_continue;
            this.buttonRegister.Location = new System.Drawing.Point(222, 3);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(118, 31);
            this.buttonRegister.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonRegister.TabIndex = 1006;
            this.buttonRegister.TabStop = false;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalviRo.Properties.Resources.privacy_policy2;
            this.pictureBox2.Location = new System.Drawing.Point(350, 7);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(15, 23);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 1005;
            this.pictureBox2.TabStop = false;
            this.toolTipRegister.SetToolTip(this.pictureBox2, "We are committed to keeping your e-mail address confidential.");
            // 
            // buttonHelpEmail
            // 
            this.buttonHelpEmail.FlatAppearance.BorderSize = 0;
            this.buttonHelpEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpEmail.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpEmail.Location = new System.Drawing.Point(348, 36);
            this.buttonHelpEmail.Name = "buttonHelpEmail";
            this.buttonHelpEmail.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpEmail.TabIndex = 0;
            this.buttonHelpEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpEmail.UseVisualStyleBackColor = true;
            // 
            // labelConfirmation
            // 
            this.labelConfirmation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelConfirmation.ForeColor = System.Drawing.Color.Black;
            this.labelConfirmation.Location = new System.Drawing.Point(12, 5);
            this.labelConfirmation.Name = "labelConfirmation";
            this.labelConfirmation.Size = new System.Drawing.Size(216, 30);
            this.labelConfirmation.TabIndex = 0;
            this.labelConfirmation.Text = "Please enter a valid email address. \nA confirmation email will be sent to you.";
            // 
            // buttonHelpFullName
            // 
            this.buttonHelpFullName.FlatAppearance.BorderSize = 0;
            this.buttonHelpFullName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpFullName.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpFullName.Location = new System.Drawing.Point(348, 6);
            this.buttonHelpFullName.Name = "buttonHelpFullName";
            this.buttonHelpFullName.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpFullName.TabIndex = 0;
            this.buttonHelpFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpFullName.UseVisualStyleBackColor = true;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(222)))));
            this.textBoxEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEmail.Location = new System.Drawing.Point(96, 36);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(246, 20);
            this.textBoxEmail.TabIndex = 13;
            this.textBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEmail_KeyPress);
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(222)))));
            this.textBoxFirstName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFirstName.Location = new System.Drawing.Point(96, 8);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(246, 20);
            this.textBoxFirstName.TabIndex = 11;
            this.textBoxFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFirstName_KeyPress);
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.labelEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEmail.Location = new System.Drawing.Point(13, 37);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(52, 16);
            this.labelEmail.TabIndex = 6;
            this.labelEmail.Text = "E-mail:";
            // 
            // labelFirstName
            // 
            this.labelFirstName.AutoSize = true;
            this.labelFirstName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.labelFirstName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFirstName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelFirstName.Location = new System.Drawing.Point(13, 8);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(77, 16);
            this.labelFirstName.TabIndex = 4;
            this.labelFirstName.Text = "Full Name:";
            // 
            // pictureBoxWelcome
            // 
            this.pictureBoxWelcome.Image = global::JalviRo.Properties.Resources.welcomeReg;
            this.pictureBoxWelcome.Location = new System.Drawing.Point(72, 54);
            this.pictureBoxWelcome.Name = "pictureBoxWelcome";
            this.pictureBoxWelcome.Size = new System.Drawing.Size(380, 39);
            this.pictureBoxWelcome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWelcome.TabIndex = 47;
            this.pictureBoxWelcome.TabStop = false;
            // 
            // textBoxToken
            // 
            this.textBoxToken.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(222)))));
            this.textBoxToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxToken.Location = new System.Drawing.Point(139, 96);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(66, 20);
            this.textBoxToken.TabIndex = 1001;
            this.textBoxToken.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxToken_KeyPress);
            // 
            // textBoxTokenText
            // 
            this.textBoxTokenText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))));
            this.textBoxTokenText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTokenText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTokenText.ForeColor = System.Drawing.Color.Black;
            this.textBoxTokenText.Location = new System.Drawing.Point(74, 31);
            this.textBoxTokenText.Multiline = true;
            this.textBoxTokenText.Name = "textBoxTokenText";
            this.textBoxTokenText.ReadOnly = true;
            this.textBoxTokenText.Size = new System.Drawing.Size(284, 54);
            this.textBoxTokenText.TabIndex = 0;
            this.textBoxTokenText.TabStop = false;
            this.textBoxTokenText.Text = "A confirmation email, with a four-digit registration code, is being sent to your email box right now. Enter this code in the window below and click OK.";
            // 
            // panelConfirmation
            // 
            this.panelConfirmation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))));
            this.panelConfirmation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelConfirmation.Controls.Add(this.textBoxNoEmail);
            this.panelConfirmation.Controls.Add(this.buttonBack);
            this.panelConfirmation.Controls.Add(this.labelDoNotClose);
            this.panelConfirmation.Controls.Add(this.buttonHelp4DigitCode);
            this.panelConfirmation.Controls.Add(this.pictureBox1);
            this.panelConfirmation.Controls.Add(this.buttonConfirmation);
            this.panelConfirmation.Controls.Add(this.textBoxToken);
            this.panelConfirmation.Controls.Add(this.textBoxTokenText);
            this.panelConfirmation.Controls.Add(this.label4);
            this.panelConfirmation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.panelConfirmation.Location = new System.Drawing.Point(72, 318);
            this.panelConfirmation.Name = "panelConfirmation";
            this.panelConfirmation.Size = new System.Drawing.Size(380, 173);
            this.panelConfirmation.TabIndex = 47;
            // 
            // textBoxNoEmail
            // 
            this.textBoxNoEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))));
            this.textBoxNoEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNoEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxNoEmail.Location = new System.Drawing.Point(10, 130);
            this.textBoxNoEmail.Multiline = true;
            this.textBoxNoEmail.Name = "textBoxNoEmail";
            this.textBoxNoEmail.ReadOnly = true;
            this.textBoxNoEmail.Size = new System.Drawing.Size(328, 30);
            this.textBoxNoEmail.TabIndex = 0;
            this.textBoxNoEmail.TabStop = false;
            this.textBoxNoEmail.Text = "*If no email received, please click Back, check the email address, and click Send again. Or contact us at info@vendor.example";
            // 
            // buttonBack
            // 
            this.buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.buttonBack.BackgroundImage = global::JalviRo.Properties.Resources.button_orange_bg;
            this.buttonBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonBack.FlatAppearance.BorderSize = 0;
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBack.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBack.ForeColor = System.Drawing.Color.Black;
            this.buttonBack.Location = new System.Drawing.Point(293, 95);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.buttonBack.Size = new System.Drawing.Size(45, 23);
            this.buttonBack.TabIndex = 1003;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelDoNotClose
            // 
            this.labelDoNotClose.AutoSize = true;
            this.labelDoNotClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDoNotClose.ForeColor = System.Drawing.Color.Black;
            this.labelDoNotClose.Location = new System.Drawing.Point(74, 8);
            this.labelDoNotClose.Name = "labelDoNotClose";
            this.labelDoNotClose.Size = new System.Drawing.Size(205, 16);
            this.labelDoNotClose.TabIndex = 0;
            this.labelDoNotClose.Text = "Email address already exist!";
            // 
            // buttonHelp4DigitCode
            // 
            this.buttonHelp4DigitCode.FlatAppearance.BorderSize = 0;
            this.buttonHelp4DigitCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelp4DigitCode.Image = global::JalviRo.Properties.Resources.icon_help_white;
            this.buttonHelp4DigitCode.Location = new System.Drawing.Point(207, 95);
            this.buttonHelp4DigitCode.Name = "buttonHelp4DigitCode";
            this.buttonHelp4DigitCode.Size = new System.Drawing.Size(20, 20);
            this.buttonHelp4DigitCode.TabIndex = 0;
            this.buttonHelp4DigitCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelp4DigitCode.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::JalviRo.Properties.Resources.email_confirmation;
            this.pictureBox1.Location = new System.Drawing.Point(8, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(57, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1004;
            this.pictureBox1.TabStop = false;
            // 
            // buttonConfirmation
            // 
            this.buttonConfirmation.BackColor = System.Drawing.Color.Transparent;
            this.buttonConfirmation.BackgroundImage = global::JalviRo.Properties.Resources.button_orange_bg;
            this.buttonConfirmation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonConfirmation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonConfirmation.FlatAppearance.BorderSize = 0;
            this.buttonConfirmation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConfirmation.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConfirmation.ForeColor = System.Drawing.Color.Black;
            this.buttonConfirmation.Location = new System.Drawing.Point(245, 95);
            this.buttonConfirmation.Name = "buttonConfirmation";
            this.buttonConfirmation.Size = new System.Drawing.Size(45, 23);
            this.buttonConfirmation.TabIndex = 1002;
            this.buttonConfirmation.Text = "OK";
            this.buttonConfirmation.UseVisualStyleBackColor = false;
            this.buttonConfirmation.Click += new System.EventHandler(this.buttonConfirmation_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))));
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "My 4-digits code is";
            // 
            // labelWelcome1
            // 
            this.labelWelcome1.AutoSize = true;
            this.labelWelcome1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcome1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelWelcome1.Location = new System.Drawing.Point(62, 512);
            this.labelWelcome1.Name = "labelWelcome1";
            this.labelWelcome1.Size = new System.Drawing.Size(388, 14);
            this.labelWelcome1.TabIndex = 0;
            this.labelWelcome1.Text = "For any assitance with registration, please contact us at info@vendor.example.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelFirstName);
            this.panel1.Controls.Add(this.labelEmail);
            this.panel1.Controls.Add(this.textBoxFirstName);
            this.panel1.Controls.Add(this.buttonHelpEmail);
            this.panel1.Controls.Add(this.textBoxEmail);
            this.panel1.Controls.Add(this.buttonHelpFullName);
            this.panel1.Location = new System.Drawing.Point(3, 10);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(378, 62);
            this.panel1.TabIndex = 1007;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonRegister);
            this.panel2.Controls.Add(this.labelConfirmation);
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Location = new System.Drawing.Point(3, 112);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(378, 38);
            this.panel2.TabIndex = 1008;
            // 
            // panelForm
            // 
            this.panelForm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.panelForm.Controls.Add(this.panel1);
            this.panelForm.Controls.Add(this.panelActivationField);
            this.panelForm.Controls.Add(this.panel2);
            this.panelForm.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelForm.Location = new System.Drawing.Point(72, 134);
            this.panelForm.Name = "panelForm";
            this.panelForm.Size = new System.Drawing.Size(381, 154);
            this.panelForm.TabIndex = 1007;
            // 
            // panelActivationField
            // 
            this.panelActivationField.Controls.Add(this.labelActivationCode);
            this.panelActivationField.Controls.Add(this.buttonHelpActivationCode);
            this.panelActivationField.Controls.Add(this.textBoxActivationCode);
            this.panelActivationField.Location = new System.Drawing.Point(3, 78);
            this.panelActivationField.Name = "panelActivationField";
            this.panelActivationField.Size = new System.Drawing.Size(378, 28);
            this.panelActivationField.TabIndex = 50;
            // 
            // labelActivationCode
            // 
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.labelActivationCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivationCode.ForeColor = System.Drawing.Color.DimGray;
            this.labelActivationCode.Location = new System.Drawing.Point(13, 6);
            this.labelActivationCode.Name = "labelActivationCode";
            this.labelActivationCode.Size = new System.Drawing.Size(112, 16);
            this.labelActivationCode.TabIndex = 23;
            this.labelActivationCode.Text = "Activation Code:";
            // 
            // buttonHelpActivationCode
            // 
            this.buttonHelpActivationCode.FlatAppearance.BorderSize = 0;
            this.buttonHelpActivationCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpActivationCode.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpActivationCode.Location = new System.Drawing.Point(348, 4);
            this.buttonHelpActivationCode.Name = "buttonHelpActivationCode";
            this.buttonHelpActivationCode.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpActivationCode.TabIndex = 0;
            this.buttonHelpActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpActivationCode.UseVisualStyleBackColor = true;
            // 
            // textBoxActivationCode
            // 
            this.textBoxActivationCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(222)))));
            this.textBoxActivationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxActivationCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxActivationCode.Location = new System.Drawing.Point(131, 5);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(211, 20);
            this.textBoxActivationCode.TabIndex = 19;
            // 
            // UCRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::JalviRo.Properties.Resources.register_background;
            this.Controls.Add(this.panelForm);
            this.Controls.Add(this.labelWelcome1);
            this.Controls.Add(this.panelConfirmation);
            this.Controls.Add(this.pictureBoxWelcome);
            this.Name = "UCRegister";
            this.Size = new System.Drawing.Size(982, 544);
            this.Load += new System.EventHandler(this.UCRegister_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).EndInit();
            this.panelConfirmation.ResumeLayout(false);
            this.panelConfirmation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelForm.ResumeLayout(false);
            this.panelActivationField.ResumeLayout(false);
            this.panelActivationField.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.PictureBox pictureBoxWelcome;
        private System.Windows.Forms.TextBox textBoxToken;
        private System.Windows.Forms.TextBox textBoxTokenText;
        private System.Windows.Forms.Panel panelConfirmation;
        private System.Windows.Forms.Button buttonConfirmation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonHelpFullName;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonHelp4DigitCode;
        private System.Windows.Forms.Label labelConfirmation;
        private System.Windows.Forms.ToolTip toolTipRegister;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.TextBox textBoxNoEmail;
        private System.Windows.Forms.Label labelDoNotClose;
        private System.Windows.Forms.Button buttonHelpEmail;
        private System.Windows.Forms.Label labelWelcome1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox buttonRegister;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel panelForm;
        private System.Windows.Forms.Panel panelActivationField;
        private System.Windows.Forms.Label labelActivationCode;
        private System.Windows.Forms.Button buttonHelpActivationCode;
        private System.Windows.Forms.TextBox textBoxActivationCode;
    }
}
