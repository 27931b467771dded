/*
 * Runs a registration form: it checks the name and email, may validate an activation code, then
 * registers through the main form's communication service. When the server already knows the
 * email, it mails a code that is kept in _code, and the user must type that code in the
 * confirmation panel before registration goes on. Otherwise _code is set to -1 and confirmation
 * runs at once. A successful registration stores the email and a generated password in the current
 * user's registry, sends a tracking event, may redeem the activation code and hands control back
 * to the main form.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using ClientUtilities;
using LanbeTor;

namespace JalviRo
{
    public partial class UCRegister : UserControl
    {
        /// <summary>
        /// Code the user must type: 0 at start, the server's code after SendEmail, or -1 when
        /// sending failed or no confirmation is needed.
        /// </summary>
        private int _code;
        /// <summary>
        /// Registration in progress; null until buttonRegister_Click or SetInfo fills it.
        /// </summary>
        private LanbeTor.RegisterInfo _info;
        private MainForm _mainForm;
        private string _registryPath;
        private string _username;
        /// <summary>
        /// When true, the activation code field is shown, and a non-empty code is checked before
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
            panelConfirmation.Visible = false;
            if (_activationCode)
            {
                panelActivationField.Visible = true;
            }
            else
            {
                panelActivationField.Visible = false;
            }
            panelForm.Visible = true;
            // set the focus on textbox
            textBoxFirstName.Focus();

            // tool tip
            toolTipRegister.SetToolTip(buttonHelpFullName, JalviRo.Properties.Resources.ToolTipRegisterFullName);
            toolTipRegister.SetToolTip(buttonHelpEmail, JalviRo.Properties.Resources.ToolTipRegisterEmail);
            toolTipRegister.SetToolTip(buttonHelp4DigitCode, JalviRo.Properties.Resources.ToolTipRegister4DigitCode);
            toolTipRegister.SetToolTip(buttonHelpActivationCode, JalviRo.Properties.Resources.ToolTipRegisterActivationCode);

            // Tracking event for opening the form, sent on every load.
            HttpSendEvent SendEvent = new HttpSendEvent();
            SendEvent.SendEvent("OpenRegisterForm", _mainForm._settings.ClientSN, _mainForm._comService.GetUserId(), _mainForm._settings.Username, _mainForm._settings.TrackId, "", 0, Environment.MachineName);
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Steps run in order, and each failure stops the click: field checks first, then the
            // activation code (only when its field is not empty), and only then is _info built.
            if (!CheckText())
            {
                return;
            }
            if (_activationCode && textBoxActivationCode.Text != "" && !isValidActivationCode())
            {
                return;
            }
            _info = GetRegisterInfo();
            if (isUsernameExist()) // in case exists, confirm by email code
            {
                panelConfirmation.Visible = true;
                panelConfirmation.Enabled = true;
                panelForm.Enabled = false;
                // Repaints so the confirmation panel shows before the server call below, which
                // runs on this UI thread.
                Refresh();
                if (!SendEmail())
                {
                    // The confirmation panel stays up after this error; the Back button returns to
                    // the form.
                    _mainForm.ShowMessageBox(JalviRo.Properties.Resources.RegistrationErrorSendEmail,  _mainForm._comService.GetErrMessage());
                    return;
                }
            }
            else // in case not exists, proceed with the registration
            {
                // With _code at -1 and an empty token, GetUserCode also returns -1, so the code
                // check matches. The null sender skips the rule that rejects -1 on real clicks.
                _code = -1;
                textBoxToken.Text = "";
                buttonConfirmation_Click(null, null);
            }
        }
        
        private void buttonConfirmation_Click(object sender, EventArgs e)
        {
            // confirm user's code
            int usercode = GetUserCode();
            // A click or Enter (non-null sender) is refused while _code is -1, so an empty or
            // non-numeric token cannot pass when no email was sent. Example: with _code 4821, the
            // token "4821" passes and "48a1" turns into -1 and fails.
            if (usercode != _code || (sender != null && _code == -1))
            {
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.RegistrationWrongCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _mainForm._comService.LogFileUpdate("Error entering confirmation code. UserCode=" + usercode.ToString());
                return;
            }

            if(!RegisterUser()) 
            {
                _mainForm.ShowMessageBox(JalviRo.Properties.Resources.RegistrationError, _mainForm._comService.GetErrMessage());
                return;
            }
            // A failed activation only shows a message; the registration stands and
            // AfterRegistration still runs.
            if (_activationCode && textBoxActivationCode.Text != "" && !ActivateCode())
            {
                _mainForm.ShowMessageBox(JalviRo.Properties.Resources.ErrorActivatingCode, _mainForm._comService.GetErrMessage());
            }

            string log = "Registration form success. username=" + _info.email;
            Log.WriteLine(Log.MsgType.INFORMATION, log);
            _mainForm.AfterRegistration();
        }

        /// <summary>
        /// Tracking event that carries the registration fields joined by commas. Exceptions are
        /// logged and swallowed, so a failed event never undoes a registration.
        /// </summary>
        private void sendEventRegister()
        {
            try
            {
                string description = _info.firstName + "," + _info.lastName + ",";
                description += _info.email + "," + _info.country + ",";
                description += _info.organization + "," + _info.title;
                HttpSendEvent SendEvent = new HttpSendEvent();
                SendEvent.SendEvent("Register", _mainForm._settings.ClientSN, _mainForm._comService.GetUserId(), _info.email, _mainForm._settings.TrackId, description, 0, Environment.MachineName);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at sendEventRegister. Error=" + e.Message);
            }
        }

        /// <summary>
        /// _code keeps its value, so a code that was already mailed still works after the user goes
        /// back and registers again without sending.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            panelConfirmation.Visible = false;
            panelForm.Enabled = true;
            Refresh();
        }

        /// <summary>
        /// The name must be 1–255 characters. The email must be 1–255 characters, contain '@' and
        /// have no apostrophe. Only the first failing rule shows its message.
        /// </summary>
        private bool CheckText()
        {
            if (textBoxFirstName.Text == "" || textBoxFirstName.Text.Length > 255 )
            {
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.RegistrationWrongtName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if(textBoxEmail.Text == "" || !(textBoxEmail.Text.Contains('@')) || textBoxEmail.Text.Length > 255) 
            {
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.RegistrationWrongEmail, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (textBoxEmail.Text.Contains("'"))
            {
                System.Windows.Forms.MessageBox.Show("Email " + JalviRo.Properties.Resources.RegistrationIllegalChar, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// The service returns -1 when sending fails, and that -1 is stored in _code.
        /// </summary>
        private bool SendEmail()
        {
            _code = _mainForm._comService.SendRegisterEmail(_info);
            _mainForm._comService.LogFileUpdate("Send email from registration form. Sent=" + (_code != -1).ToString());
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

        /// <summary>
        /// Returns true only when the server registration and both registry writes succeed. The
        /// tracking event is sent only in that case. A failed registry write returns false even
        /// though the server has already registered the user.
        /// </summary>
        public bool RegisterUser()
        {
            if (_mainForm._comService.RegisterUser(_info))
            {
                if (SaveToRegistry()) {
                    sendEventRegister();
                    return true;
                }
            }
            return false;
        }

        private LanbeTor.RegisterInfo GetRegisterInfo()
        {
            // This local shadows the field; the caller assigns the result to the field.
            LanbeTor.RegisterInfo _info = new LanbeTor.RegisterInfo
            {
                firstName = textBoxFirstName.Text,
                lastName = "",
                email = textBoxEmail.Text,
                password = GeneratePassword(),
                organization = "",
                title = "",
                country = ""
            };

            return _info;
        }

        private bool SaveToRegistry()
        {         
            string protect = DataProtection.Protect(_info.password);
            if(protect == null) 
            {
                protect = _info.password;
            }
            // Both writes are attempted before either result is checked; the password goes under
            // the value name "EP".
            bool usernameSaved = ClientUtilities.MyRegistry.WriteStr(MyRegistry.Root.HKEY_CURRENT_USER, _registryPath, "Username", _info.email);
            bool passwordSaved = ClientUtilities.MyRegistry.WriteStr(MyRegistry.Root.HKEY_CURRENT_USER, _registryPath, "EP", protect);
            if (!usernameSaved || !passwordSaved)
            {
                // error saving password
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.RegistrationFailSave, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERROR, JalviRo.Properties.Resources.RegistrationFailSave);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds six characters, each drawn from 65–121 with the upper bound excluded. Draws of
        /// 91–96 fall between 'Z' and 'a' and are moved up by 6 to 97–102, so each character is a
        /// letter. Example: 93 becomes 99, 'c'.
        /// </summary>
        private string GeneratePassword()
        {
            string pass = "";

            using (RandomNumberGenerator randObj = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < 6; i++)
                {
                    int charRand = NextRandom(randObj, 65, 122);

                    if (charRand >= 91 && charRand <= 96)
                    {
                        charRand = charRand + 6;
                    }
                    pass = pass + Convert.ToChar(charRand);
                }
            }
            return pass;
        }

        /// <summary>
        /// Returns a value from minValue up to but excluding maxValue; maxValue must exceed
        /// minValue. Draws at or above limit, the largest multiple of range that fits in a uint,
        /// are drawn again so the modulo favours no value. For range 57, uint.MaxValue % 57 is 24,
        /// so limit is 4294967271.
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            uint range = (uint)(maxValue - minValue);
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);
            return (int)(minValue + value % range);
        }

        private void textBoxFirstName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves on to the email box instead of being typed.
            if (e.KeyChar == (char)(13))
            {
                textBoxEmail.Focus();
            }
        }

        private void textBoxEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(13))
            {
                // Enter moves focus to the Register button; it does not click it.
                buttonRegister.Focus();
            }
        }

        private int GetUserCode()
        {
            // Stays -1 when the token is empty, not a number or out of int range.
            int code = -1;
            try
            {
                code = Convert.ToInt32(textBoxToken.Text);
            }
            catch
            {

            }
            return code;
        }

        /// <summary>
        /// Returns "" while no registration data has been set.
        /// </summary>
        public string GetNewUsername()
        {
            if (_info != null)
            {
                return _info.email;
            }
            return "";
        }

        private bool isValidActivationCode()
        {
            // The local format check runs first, so a malformed code never reaches the server.
            if (!ClientUtilities.Voucher.Valid(textBoxActivationCode.Text))
            {
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.InvalidActivationCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (!_mainForm._comService.isVoucherValid(textBoxActivationCode.Text))
            {
                // Activation Code doesn't exist
                System.Windows.Forms.MessageBox.Show(JalviRo.Properties.Resources.ActivationCodeExist, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        private bool ActivateCode()
        {
            return _mainForm._comService.ReedemVoucher(textBoxActivationCode.Text);            
        }

        private void textBoxToken_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(13))
            {
                // Passes the real sender, so the rejection of -1 applies here as it does to a
                // click.
                buttonConfirmation_Click(sender, e);
            }
        }

        /// <summary>
        /// Fills _info from outside the form with a fresh generated password; the phone value goes
        /// into organization. A later buttonRegister_Click replaces this data with the form's
        /// fields.
        /// </summary>
        public void SetInfo(string email, string name, string phone)
        {
            _info = new LanbeTor.RegisterInfo();
            _info.firstName = name;
            _info.lastName = "";
            _info.email = email;
            _info.password = GeneratePassword();
            _info.organization = phone;
            _info.title = "";
            _info.country = "";
        }

    }
}
