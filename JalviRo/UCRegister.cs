/*
 * A registration panel collects a first name, an email typed twice, a phone value and an optional
 * activation code, creates a random password, and registers the account through the main form's
 * _comService. Register validates the fields and any voucher and builds _info. It then either
 * emails a numeric code that the user types into the confirmation panel, or, when isUsernameExist
 * returns false, sets _code to -1 and calls the confirmation handler at once. Confirmation
 * registers the user, writes the username and password under HKCU at _registryPath, redeems any
 * voucher, logs the success and hands control back through MainForm.AfterRegistration.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ClientUtilities;
using JalviRo.Properties;
using LanbeTor;

namespace JalviRo
{
    public partial class UCRegister : UserControl
    {
        /// <summary>
        /// Holds the code returned by SendRegisterEmail, which is compared with what the user
        /// types; -1 marks a failed send or the path where no email is sent, and 0 holds only until
        /// Register is clicked.
        /// </summary>
        private int _code;
        /// <summary>
        /// Null until Register passes validation; each such click fills it again with a new random
        /// password, and the confirmation step, the registry save and GetNewUsername all read it.
        /// </summary>
        private RegisterInfo _info;
        private MainForm _mainForm;
        private string _registryPath;
        private string _username;
        /// <summary>
        /// When true, the activation-code field is shown, and a non-empty code is checked before
        /// registration and redeemed after it.
        /// </summary>
        private bool _activationCode;
        public UCRegister(MainForm mainForm, string registryPath, string username, bool activationCode)
        {
            InitializeComponent();
            _mainForm = mainForm;
            _registryPath = registryPath;
            _username = username;
            _activationCode = activationCode;
            _info = null;
            _code = 0;
        }
        private void UCRegister_Load(object sender, EventArgs e)
        {
            // Only the form panel shows at first; the confirmation panel stays hidden until an
            // email has been sent.
            panelConfirmation.Visible = false;
            if(_activationCode)
            {
                panelActivationField.Visible = true;
            }
            else
            {
                panelActivationField.Visible = false;
            }
            panelForm.Visible = true;
            textBoxFirstName.Focus();   
            toolTipRegister.SetToolTip(buttonHelpFullName, Resources.ToolTipRegisterFullName);
            toolTipRegister.SetToolTip(buttonHelpEmail, Resources.ToolTipRegisterEmail);
            toolTipRegister.SetToolTip(buttonHelpReEmail, Resources.ToolTipRegisterReEmail);
            toolTipRegister.SetToolTip(buttonHelpPhone, Resources.ToolTipRegisterPhone);
            toolTipRegister.SetToolTip(buttonHelp4DigitCode, Resources.ToolTipRegister4DigitCode);
            toolTipRegister.SetToolTip(buttonHelpActivationCode, Resources.ToolTipRegisterActivationCode);
        }
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Each failed check shows its own message box, so a failure just stops here.
            if(!CheckText())
            {
                return;
            }
            
            // An empty activation code is allowed and skips both the voucher check here and the
            // redeem step after registration.
            if(_activationCode && textBoxActivationCode.Text!= "")
            {
                if(!isValidActivationCode())
                {
                    return;
                }
            }
            _info = GetRegisterInfo();
            // When the service's isUsernameExist check returns true, the confirmation panel is
            // shown and a code is emailed; otherwise registration goes on without an email.
            if(isUsernameExist())
            {
                panelConfirmation.Visible = true;
                panelConfirmation.Enabled = true;
                panelForm.Enabled = false;
                // Repaints the confirmation panel before SendEmail holds the UI thread waiting for
                // the service.
                this.Refresh();
                if(!SendEmail())
                {
                    _mainForm.ShowMessageBox(Resources.RegistrationErrorSendEmail, _mainForm._comService.GetErrMessage()); 
                    // After a failed send the form is made usable again so the user can retry.
                    panelConfirmation.Visible = false;
                    panelForm.Enabled = true;
                    return;
                }
            }
            else
            {
                // With _code at -1 and the token box empty, GetUserCode cannot parse "" and
                // returns -1, so the direct call below passes the code check and registers at
                // once.
                _code = -1;
                textBoxToken.Text = "";
                buttonConfirmation_Click(null, null);
            }
        }

        private void buttonConfirmation_Click(object sender, EventArgs e)
        {
            int userCode = GetUserCode();
            // Example: an emailed code 4821 and typed "4821" match; typed "48a1" cannot be parsed,
            // becomes -1 and is rejected.
            if (userCode != _code)
            {
                MessageBox.Show(Resources.RegistrationWrongCode, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Error);
                _mainForm._comService.LogFileUpdate("Error entering confirmation code. UserCode=" + userCode.ToString() + " emailCode=" + _code.ToString());
                return;
            }
            if (!RegisterUser())
            {
                _mainForm.ShowMessageBox(Resources.RegistrationError, _mainForm._comService.GetErrMessage());
                return;
            }
            // A failed redeem only shows a message; the account is already registered, so the
            // success steps below still run.
            if (_activationCode && textBoxActivationCode.Text != "")
            {
                if (!ActivateCode())
                {
                    _mainForm.ShowMessageBox(Resources.ErrorActivatingCode, _mainForm._comService.GetErrMessage()); 
                }
            }
            string msg = "Registration form success. username=" + _info.email;
            _mainForm._comService.LogFileUpdate(msg);
            Log.WriteLine(Log.MsgType.INFORMATION, msg);
           
            SendMsg msgFromServer = new SendMsg();
            msgFromServer.SendMsgToServer(msg);
            _mainForm.AfterRegistration();
        }


        /// <summary>
        /// Back keeps _info and _code; a later Register click builds _info again and sends a new
        /// code.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            panelConfirmation.Visible = false;
            panelForm.Enabled = true;
            this.Refresh();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: the name must be non-empty and at
        /// most 255 characters; the email must be non-empty, contain '@', be at most 255 characters
        /// and hold no apostrophe; the repeated email must match exactly, case included. The phone
        /// field is not checked.
        /// </summary>
        private bool CheckText()
        {
            if (textBoxFirstName.Text == "" || textBoxFirstName.Text.Length > 255)
            {
                MessageBox.Show(Resources.RegistrationWrongtName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (textBoxEmail.Text == "" || !textBoxEmail.Text.Contains('@') || textBoxEmail.Text.Length > 255)
            {
                MessageBox.Show(Resources.RegistrationWrongEmail, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (textBoxEmail.Text.Contains("'"))
            {
                MessageBox.Show("Email " + Resources.RegistrationIllegalChar, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (textBoxRemail.Text != textBoxEmail.Text)
            {
                MessageBox.Show(Resources.RegistrationWrongREmail, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool SendEmail()
        {
            // A -1 from the service counts as failure; any other value is the code the user must
            // enter.
            _code = _mainForm._comService.SendRegisterEmail(_info);
            _mainForm._comService.LogFileUpdate("Send email from registration form. Code=" + _code.ToString());
            if (_code == -1)
            {
                return false;
            }
            return true;
        }

        private bool isUsernameExist()
        {
            return _mainForm._comService.isUsernameExist(_info.email);
        }

        private bool RegisterUser()
        {
            // The registry save runs only after the service accepts the registration, and a
            // failure in either returns false.
            if (_mainForm._comService.RegisterUser(_info))
            {
                if (SaveToRegistry())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The phone text goes out in the organization field, and lastName, title and country go
        /// out empty.
        /// </summary>
        private RegisterInfo GetRegisterInfo()
        {
            // Use email as username.
            return new RegisterInfo()
            {
                firstName = textBoxFirstName.Text,
                lastName = "",
                email = textBoxEmail.Text,
                password = GeneratePassword(),
                organization = textBoxPhone.Text,
                // Take these out from registration form
                title = "",
                country = ""
            };
        }

        private bool SaveToRegistry()
        {
            //Protect the password
            string pass = DataProtection.Protect(_info.password);
            if (pass == null) // if there is some error in protection
            {
                pass = _info.password;
            }
                
            // Both writes run before the result is checked, so one may succeed while the other
            // fails; the values go to "Username" and "EP" under the current user's key at
            // _registryPath.
            bool okUsername = MyRegistry.WriteStr(MyRegistry.Root.HKCU, _registryPath, "Username", _info.email);
            bool okPass = MyRegistry.WriteStr(MyRegistry.Root.HKCU, _registryPath, "EP", pass);
            if (!okUsername || !okPass)
            {
                MessageBox.Show(Resources.RegistrationFailSave, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.ERROR, Resources.RegistrationFailSave);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a six-letter password from cryptographic random bytes: each 32-bit value modulo
        /// 57, plus 65, gives 65..121, and codes 91..96 between 'Z' and 'a' are shifted by 6 to
        /// 97..102. Example: a remainder of 28 gives 93, shifted to 99, 'c'. The result holds only
        /// letters, and 'a' to 'f' can each be reached in two ways.
        /// </summary>
        private string GeneratePassword()
        {
            string str = "";
            int num = 0;
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider())
            {
                for (int i = 0; i < 6; i++)
                {
                    rnd.GetBytes(buffer);
                    num = 65 + (int)(BitConverter.ToUInt32(buffer, 0) % 57);
                    if (num >= 91 && num <= 96)
                    {
                        num = num + 6; 
                    }
                    char ch = Convert.ToChar(num);
                    str += ch;
                }
            }
            return str;
        }

        #region KeyPress Events
        /// <summary>
        /// The Enter key moves focus through first name, email, repeated email and phone to the
        /// Register button.
        /// </summary>
        private void textBoxFirstName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                textBoxEmail.Focus();
            }
        }
        private void textBoxEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                textBoxRemail.Focus();
            }
        }

        private void textBoxRemail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                textBoxPhone.Focus();
            }
        }
        private void textBoxPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                buttonRegister.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Gets the code the user entered
        /// </summary>
        /// <returns>The code in integer value</returns>
        private int GetUserCode()
        {
            try
            {
                // Any parse failure, including empty text or a number too large for int, yields
                // -1.
                return Convert.ToInt32(textBoxToken.Text);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// If _info is not null it means the user successfuly registered and then we save the new username
        /// </summary>
        /// <returns>The new username</returns>
        public string GetNewUsername()
        {
            // _info is assigned in buttonRegister_Click once validation passes, before the
            // confirmation step; until then this returns an empty string.
            if (_info != null)
            {
                return _info.email;
            }
            return "";
        }

        #region Activation Code
        private bool isValidActivationCode()
        {
            // The code is first checked locally with Voucher.Valid and then with the service; each
            // failure shows its own message and stops registration.
            if (!Voucher.Valid(textBoxActivationCode.Text))
            {
                MessageBox.Show(Resources.InvalidActivationCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!_mainForm._comService.isVoucherValid(textBoxActivationCode.Text))
            {
                MessageBox.Show(Resources.ActivationCodeExist, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool ActivateCode()
        {
            // Called only after RegisterUser succeeds, so the voucher is redeemed for an account
            // that already exists.
            return _mainForm._comService.ReedemVoucher(textBoxActivationCode.Text);
        }
        private void textBoxToken_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the token box runs the same confirmation as the button.
            if (e.KeyChar == '\r')
            {
                buttonConfirmation_Click(sender, e);
            }
        }
        #endregion
    }
}
