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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelForm = new System.Windows.Forms.Panel();
            this.buttonHelpEmail = new System.Windows.Forms.Button();
            this.buttonHelpPhone = new System.Windows.Forms.Button();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.labelPhone = new System.Windows.Forms.Label();
            this.labelConfirmation = new System.Windows.Forms.Label();
            this.panelActivationField = new System.Windows.Forms.Panel();
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.buttonHelpActivationCode = new System.Windows.Forms.Button();
            this.textBoxActivationCode = new System.Windows.Forms.TextBox();
            this.buttonHelpReEmail = new System.Windows.Forms.Button();
            this.buttonHelpFullName = new System.Windows.Forms.Button();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.textBoxRemail = new System.Windows.Forms.TextBox();
            this.labelRemail = new System.Windows.Forms.Label();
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
            this.labelWelcome = new System.Windows.Forms.Label();
            this.labelWelcome1 = new System.Windows.Forms.Label();
            this.panelForm.SuspendLayout();
            this.panelActivationField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).BeginInit();
            this.panelConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelForm
            // 
            this.panelForm.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.panelForm.Controls.Add(this.buttonHelpEmail);
            this.panelForm.Controls.Add(this.buttonHelpPhone);
            this.panelForm.Controls.Add(this.textBoxPhone);
            this.panelForm.Controls.Add(this.labelPhone);
            this.panelForm.Controls.Add(this.labelConfirmation);
            this.panelForm.Controls.Add(this.panelActivationField);
            this.panelForm.Controls.Add(this.buttonHelpReEmail);
            this.panelForm.Controls.Add(this.buttonHelpFullName);
            this.panelForm.Controls.Add(this.buttonRegister);
            this.panelForm.Controls.Add(this.textBoxRemail);
            this.panelForm.Controls.Add(this.labelRemail);
            this.panelForm.Controls.Add(this.textBoxEmail);
            this.panelForm.Controls.Add(this.textBoxFirstName);
            this.panelForm.Controls.Add(this.labelEmail);
            this.panelForm.Controls.Add(this.labelFirstName);
            this.panelForm.ForeColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.panelForm.Location = new System.Drawing.Point(72, 142);
            this.panelForm.Name = "panelForm";
            this.panelForm.Size = new System.Drawing.Size(380, 215);
            this.panelForm.TabIndex = 3;
            // 
            // buttonHelpEmail
            // 
            this.buttonHelpEmail.FlatAppearance.BorderSize = 0;
            this.buttonHelpEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpEmail.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpEmail.Location = new System.Drawing.Point(341, 45);
            this.buttonHelpEmail.Name = "buttonHelpEmail";
            this.buttonHelpEmail.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpEmail.TabIndex = 0;
            this.buttonHelpEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpEmail.UseVisualStyleBackColor = true;
            // 
            // buttonHelpPhone
            // 
            this.buttonHelpPhone.FlatAppearance.BorderSize = 0;
            this.buttonHelpPhone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpPhone.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpPhone.Location = new System.Drawing.Point(341, 97);
            this.buttonHelpPhone.Name = "buttonHelpPhone";
            this.buttonHelpPhone.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpPhone.TabIndex = 0;
            this.buttonHelpPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpPhone.UseVisualStyleBackColor = true;
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPhone.Location = new System.Drawing.Point(141, 98);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(198, 20);
            this.textBoxPhone.TabIndex = 15;
            this.textBoxPhone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPhone_KeyPress);
            // 
            // labelPhone
            // 
            this.labelPhone.AutoSize = true;
            this.labelPhone.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.labelPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPhone.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelPhone.Location = new System.Drawing.Point(20, 99);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(107, 16);
            this.labelPhone.TabIndex = 53;
            this.labelPhone.Text = "Phone Number:";
            // 
            // labelConfirmation
            // 
            this.labelConfirmation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelConfirmation.ForeColor = System.Drawing.Color.Black;
            this.labelConfirmation.Location = new System.Drawing.Point(13, 163);
            this.labelConfirmation.Name = "labelConfirmation";
            this.labelConfirmation.Size = new System.Drawing.Size(239, 45);
            this.labelConfirmation.TabIndex = 0;
            this.labelConfirmation.Text = "Note: Please enter a valid email address! \n\rA confirmation email will be sent to you in order to complete the registration.";
            // 
            // panelActivationField
            // 
            this.panelActivationField.Controls.Add(this.labelActivationCode);
            this.panelActivationField.Controls.Add(this.buttonHelpActivationCode);
            this.panelActivationField.Controls.Add(this.textBoxActivationCode);
            this.panelActivationField.Location = new System.Drawing.Point(15, 127);
            this.panelActivationField.Name = "panelActivationField";
            this.panelActivationField.Size = new System.Drawing.Size(354, 28);
            this.panelActivationField.TabIndex = 50;
            // 
            // labelActivationCode
            // 
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.labelActivationCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivationCode.ForeColor = System.Drawing.Color.DimGray;
            this.labelActivationCode.Location = new System.Drawing.Point(3, 3);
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
            this.buttonHelpActivationCode.Location = new System.Drawing.Point(326, 1);
            this.buttonHelpActivationCode.Name = "buttonHelpActivationCode";
            this.buttonHelpActivationCode.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpActivationCode.TabIndex = 0;
            this.buttonHelpActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpActivationCode.UseVisualStyleBackColor = true;
            // 
            // textBoxActivationCode
            // 
            this.textBoxActivationCode.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxActivationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxActivationCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxActivationCode.Location = new System.Drawing.Point(124, 2);
            this.textBoxActivationCode.Name = "textBoxActivationCode";
            this.textBoxActivationCode.Size = new System.Drawing.Size(198, 20);
            this.textBoxActivationCode.TabIndex = 19;
            // 
            // buttonHelpReEmail
            // 
            this.buttonHelpReEmail.FlatAppearance.BorderSize = 0;
            this.buttonHelpReEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpReEmail.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpReEmail.Location = new System.Drawing.Point(341, 70);
            this.buttonHelpReEmail.Name = "buttonHelpReEmail";
            this.buttonHelpReEmail.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpReEmail.TabIndex = 0;
            this.buttonHelpReEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpReEmail.UseVisualStyleBackColor = true;
            // 
            // buttonHelpFullName
            // 
            this.buttonHelpFullName.FlatAppearance.BorderSize = 0;
            this.buttonHelpFullName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelpFullName.Image = global::JalviRo.Properties.Resources.icon_help;
            this.buttonHelpFullName.Location = new System.Drawing.Point(341, 17);
            this.buttonHelpFullName.Name = "buttonHelpFullName";
            this.buttonHelpFullName.Size = new System.Drawing.Size(20, 20);
            this.buttonHelpFullName.TabIndex = 0;
            this.buttonHelpFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelpFullName.UseVisualStyleBackColor = true;
            // 
            // buttonRegister
            // 
            this.buttonRegister.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.buttonRegister.BackgroundImage = global::JalviRo.Properties.Resources.button_orange_bg;
            this.buttonRegister.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonRegister.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRegister.FlatAppearance.BorderSize = 0;
            this.buttonRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRegister.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRegister.ForeColor = System.Drawing.Color.Black;
            this.buttonRegister.Location = new System.Drawing.Point(269, 168);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(90, 23);
            this.buttonRegister.TabIndex = 16;
            this.buttonRegister.Text = "Send";
            this.buttonRegister.UseVisualStyleBackColor = false;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // textBoxRemail
            // 
            this.textBoxRemail.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxRemail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRemail.Location = new System.Drawing.Point(139, 71);
            this.textBoxRemail.Name = "textBoxRemail";
            this.textBoxRemail.Size = new System.Drawing.Size(198, 20);
            this.textBoxRemail.TabIndex = 14;
            this.textBoxRemail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRemail_KeyPress);
            // 
            // labelRemail
            // 
            this.labelRemail.AutoSize = true;
            this.labelRemail.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.labelRemail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRemail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRemail.Location = new System.Drawing.Point(18, 72);
            this.labelRemail.Name = "labelRemail";
            this.labelRemail.Size = new System.Drawing.Size(104, 16);
            this.labelRemail.TabIndex = 26;
            this.labelRemail.Text = "Re-type E-mail:";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEmail.Location = new System.Drawing.Point(139, 45);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(198, 20);
            this.textBoxEmail.TabIndex = 13;
            this.textBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxEmail_KeyPress);
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxFirstName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxFirstName.Location = new System.Drawing.Point(139, 19);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(198, 20);
            this.textBoxFirstName.TabIndex = 11;
            this.textBoxFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFirstName_KeyPress);
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.labelEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEmail.Location = new System.Drawing.Point(18, 46);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(52, 16);
            this.labelEmail.TabIndex = 6;
            this.labelEmail.Text = "E-mail:";
            // 
            // labelFirstName
            // 
            this.labelFirstName.AutoSize = true;
            this.labelFirstName.BackColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.labelFirstName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFirstName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelFirstName.Location = new System.Drawing.Point(18, 19);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(77, 16);
            this.labelFirstName.TabIndex = 4;
            this.labelFirstName.Text = "Full Name:";
            // 
            // pictureBoxWelcome
            // 
            this.pictureBoxWelcome.Image = global::JalviRo.Properties.Resources.welcomeReg;
            this.pictureBoxWelcome.Location = new System.Drawing.Point(62, 17);
            this.pictureBoxWelcome.Name = "pictureBoxWelcome";
            this.pictureBoxWelcome.Size = new System.Drawing.Size(380, 39);
            this.pictureBoxWelcome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxWelcome.TabIndex = 47;
            this.pictureBoxWelcome.TabStop = false;
            // 
            // textBoxToken
            // 
            this.textBoxToken.BackColor = System.Drawing.Color.FromArgb(247, 248, 222);
            this.textBoxToken.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxToken.Location = new System.Drawing.Point(139, 93);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(66, 20);
            this.textBoxToken.TabIndex = 1001;
            this.textBoxToken.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxToken_KeyPress);
            // 
            // textBoxTokenText
            // 
            this.textBoxTokenText.BackColor = System.Drawing.Color.FromArgb(244, 254, 255);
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
            this.panelConfirmation.BackColor = System.Drawing.Color.FromArgb(244, 254, 255);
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
            this.panelConfirmation.ForeColor = System.Drawing.Color.FromArgb(221, 233, 245);
            this.panelConfirmation.Location = new System.Drawing.Point(72, 363);
            this.panelConfirmation.Name = "panelConfirmation";
            this.panelConfirmation.Size = new System.Drawing.Size(380, 161);
            this.panelConfirmation.TabIndex = 47;
            // 
            // textBoxNoEmail
            // 
            this.textBoxNoEmail.BackColor = System.Drawing.Color.FromArgb(244, 254, 255);
            this.textBoxNoEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNoEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoEmail.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.textBoxNoEmail.Location = new System.Drawing.Point(10, 125);
            this.textBoxNoEmail.Multiline = true;
            this.textBoxNoEmail.Name = "textBoxNoEmail";
            this.textBoxNoEmail.ReadOnly = true;
            this.textBoxNoEmail.Size = new System.Drawing.Size(328, 30);
            this.textBoxNoEmail.TabIndex = 0;
            this.textBoxNoEmail.TabStop = false;
            this.textBoxNoEmail.Text = "*If no email received, please click Back, check the email address, and click Send again. Or contact us at info@contact.example";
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
            this.buttonBack.Location = new System.Drawing.Point(293, 92);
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
            this.labelDoNotClose.Size = new System.Drawing.Size(209, 16);
            this.labelDoNotClose.TabIndex = 0;
            this.labelDoNotClose.Text = "Email address already exist !";
            // 
            // buttonHelp4DigitCode
            // 
            this.buttonHelp4DigitCode.FlatAppearance.BorderSize = 0;
            this.buttonHelp4DigitCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonHelp4DigitCode.Image = global::JalviRo.Properties.Resources.icon_help_white;
            this.buttonHelp4DigitCode.Location = new System.Drawing.Point(207, 92);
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
            this.buttonConfirmation.Location = new System.Drawing.Point(245, 92);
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
            this.label4.BackColor = System.Drawing.Color.FromArgb(244, 254, 255);
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "My 4-digits code is";
            // 
            // labelWelcome
            // 
            this.labelWelcome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcome.ForeColor = System.Drawing.Color.Black;
            this.labelWelcome.Location = new System.Drawing.Point(72, 63);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Size = new System.Drawing.Size(377, 50);
            this.labelWelcome.TabIndex = 0;
            this.labelWelcome.Text = "Thank you for installing VelleTec. \r\nPlease register now to start using VelleTec for PowerPoint. \r\nYour email address will be used as your username. \r\n";
            // 
            // labelWelcome1
            // 
            this.labelWelcome1.AutoSize = true;
            this.labelWelcome1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcome1.Location = new System.Drawing.Point(72, 116);
            this.labelWelcome1.Name = "labelWelcome1";
            this.labelWelcome1.Size = new System.Drawing.Size(387, 16);
            this.labelWelcome1.TabIndex = 0;
            this.labelWelcome1.Text = "If you have questions, please contact us at info@contact.example.";
            // 
            // UCRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::JalviRo.Properties.Resources.register_background;
            this.Controls.Add(this.labelWelcome1);
            this.Controls.Add(this.labelWelcome);
            this.Controls.Add(this.panelConfirmation);
            this.Controls.Add(this.panelForm);
            this.Controls.Add(this.pictureBoxWelcome);
            this.Name = "UCRegister";
            this.Size = new System.Drawing.Size(982, 527);
            this.Load += new System.EventHandler(this.UCRegister_Load);
            this.panelForm.ResumeLayout(false);
            this.panelForm.PerformLayout();
            this.panelActivationField.ResumeLayout(false);
            this.panelActivationField.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWelcome)).EndInit();
            this.panelConfirmation.ResumeLayout(false);
            this.panelConfirmation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelForm;
        private System.Windows.Forms.TextBox textBoxRemail;
        private System.Windows.Forms.Label labelRemail;
        private System.Windows.Forms.TextBox textBoxActivationCode;
        private System.Windows.Forms.Label labelActivationCode;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.Button buttonRegister;
        private System.Windows.Forms.PictureBox pictureBoxWelcome;
        private System.Windows.Forms.TextBox textBoxToken;
        private System.Windows.Forms.TextBox textBoxTokenText;
        private System.Windows.Forms.Panel panelConfirmation;
        private System.Windows.Forms.Button buttonConfirmation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonHelpFullName;
        private System.Windows.Forms.Panel panelActivationField;
        private System.Windows.Forms.Button buttonHelpActivationCode;
        private System.Windows.Forms.Button buttonHelpReEmail;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonHelp4DigitCode;
        private System.Windows.Forms.Label labelConfirmation;
        private System.Windows.Forms.ToolTip toolTipRegister;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Label labelWelcome;
        private System.Windows.Forms.TextBox textBoxNoEmail;
        private System.Windows.Forms.Button buttonHelpPhone;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.Label labelPhone;
        private System.Windows.Forms.Label labelDoNotClose;
        private System.Windows.Forms.Button buttonHelpEmail;
        private System.Windows.Forms.Label labelWelcome1;
    }
}
