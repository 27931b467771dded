using System;
using System.Windows.Forms;
using System.Drawing;
using ClientComServices;
using N_Database;
using ClientUtilities;
using TalneMex.Properties;
using LanbeTor;
using N_MessageForm;
using N_SendLogFile;

namespace TalneMex
{
    public partial class AccountPanel : UserControl
    {
        /// <summary>
        /// Profile codes as returned by GetUserPaymentProfile. They are powers of two but are only
        /// ever compared for equality here, never combined or masked as flags.
        /// </summary>
        private const int SubscriptionBasic = 1;
        private const int SubscriptionProMonthly = 2;
        private const int SubscriptionProMonthlyNonRecurring = 4;
        private const int SubscriptionContract = 8;
        private const int SubscriptionProAnnuaNonRecurring = 16;
        private const int SubscriptionStandard = 32;

        /// <summary>
        /// All fields are set in the constructor or in SetPanel. The two payment panels stay null
        /// until the account tab first builds one.
        /// </summary>
        private ClientComService _comService = null;
        private Database _database = null;
        private Settings _settings = null;
        private PricingOptions[] _pricingOptions;
        private String _username = "";
        private Action<DialogResult> _closeForm;
        private KeyPaymentPanel _payByKeyPanel = null;
        private PaymentPanel _payPanel = null;
        private Action _releaseLogoImage;
        private string _domainDir = "";
        private bool _paymentPanelOn = false;

        /// <summary>
        /// AccountPanel Constructor
        /// </summary>
        public AccountPanel(ClientComService comService, Database database, Settings settings, Action<DialogResult> closeForm, Action releaseLogoImage)
        {
            InitializeComponent();
            _comService = comService;
            _database = database;
            _settings = settings;
            _closeForm = closeForm;
            _releaseLogoImage = releaseLogoImage;
            // Pricing options are fetched once and reused by every payment panel this control
            // creates, including those built later when the activation-code button toggles.
            _pricingOptions = _comService.GetPricingOptions();
            _username = "";
            _payByKeyPanel = null;
            _payPanel = null;
            _domainDir = "";

            setToolTips();
        }

        private void setToolTips()
        {
            toolTip.SetToolTip(labelUsername, Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(textBoxUsername, Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(labelPassword, Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(textBoxPassword, Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(buttonSendLog, Resources.ToolTipMyAccountSettingsSendLog);
            toolTip.SetToolTip(buttonClearCache, Resources.ToolTipMyAccountSettingsClearCache);
            toolTip.SetToolTip(buttonSave, Resources.ToolTipMyAccountSettingsSave);
        }

        #region Account Panel

        /// <summary>
        /// Fills both tabs. The account tab is filled first; the settings tab is independent of its
        /// outcome, even when errMsg is set.
        /// </summary>
        public void SetPanel(string domainDir, string errMsg)
        {
            SetAccountPanel(domainDir, errMsg);
            SetSettingPanel();
        }

        private void SetAccountPanel(string domainDir, string errMsg)
        {
            _domainDir = domainDir;
            // A non-null errMsg replaces the whole account view with a message. The early return
            // means no payment panel is added.
            if (errMsg != null)
            {
                labelWelcomeUser.Visible = false;
                labelAccounttype.Visible = false;
                labelAccountTypeInfo.Visible = false;
                labelRecurring.Visible = false;
                labelSubEnd.Visible = false;
                labelEndDate.Visible = false;
                buttonActivationCode.Visible = false;

                // Only this exact text gets the register action. Any other error shows a message
                // with no action attached.
                if (errMsg == "Login Failed! Incorrect Username or Password")
                {
                    MessagePanel msgPanel = new MessagePanel(RegisterAction);
                    msgPanel.Location = new Point(0, 0);
                    msgPanel.SetMessage(
                        errMsg + ". \n\r" + "Please register again, it will FIX the problem.",
                        Resources.PaymentPanel_Background_noPassword);
                    panelPay.Controls.Add(msgPanel);
                }
                else
                {
                    MessagePanel mPanel = new MessagePanel(null);
                    mPanel.Location = new Point(0, 0);
                    mPanel.SetMessage(errMsg, Resources.PaymentPanel_Background_oops);
                    panelPay.Controls.Add(mPanel);
                }
                return;
            }

            // An empty or listed-as-unregistered name shows the register prompt instead of account
            // details.
            if (!isUserRegistred())
            {
                labelWelcomeUser.Text = "Unregistered User";
                labelAccounttype.Visible = false;
                labelAccountTypeInfo.Visible = false;
                labelSubEnd.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                buttonActivationCode.Visible = false;
                
                MessagePanel msgPanel2 = new MessagePanel(RegisterAction);
                msgPanel2.Location = new Point(0, 0);
                msgPanel2.SetMessage(Resources.UnRegistredUser,
                    Resources.PaymentPanel_Background_unregistered);
                panelPay.Controls.Add(msgPanel2);
            }
            else
            {
                int paymentProfile = _comService.GetUserPaymentProfile();

                UpdateLabels(paymentProfile);

                // Contract is deliberately left out of this list. A code matching none of the
                // constants leaves panelPay empty.
                if (paymentProfile == SubscriptionBasic
                    || paymentProfile == SubscriptionProMonthly
                    || paymentProfile == SubscriptionProMonthlyNonRecurring
                    || paymentProfile == SubscriptionProAnnuaNonRecurring
                    || paymentProfile == SubscriptionStandard)
                {
                    // Only domain 1 gets card payment and the toggle to activation codes. Every
                    // other domain gets the key panel alone, with the toggle hidden and disabled.
                    if (_comService.GetUserDomainID() != 1) 
                    {
                        _paymentPanelOn = false;
                        buttonActivationCode.Visible = false;
                        buttonActivationCode.Enabled = false;
                        _payByKeyPanel = new KeyPaymentPanel(_comService, PaymentRcvUpdateAccount);
                        _payByKeyPanel.Location = new Point(0, 0);
                        _payByKeyPanel.Setup(_pricingOptions, domainDir);
                        panelPay.Controls.Add(_payByKeyPanel);
                    }
                    else
                    {
                        // Tracks which panel is showing so buttonActivationCode_Click switches to
                        // the other one.
                        _paymentPanelOn = true;
                        buttonActivationCode.Image = Resources.activation_code;
                        buttonActivationCode.Visible = true;
                        buttonActivationCode.Enabled = true;
                        _payPanel = new PaymentPanel(_comService, PaymentRcvUpdateAccount);
                        _payPanel.Location = new Point(0, 0);
                        _payPanel.Setup(_pricingOptions, domainDir, paymentProfile);
                        panelPay.Controls.Add(_payPanel);
                    }
                }
                if  (paymentProfile == SubscriptionContract)
                {
                    MessagePanel msgPanel3 = new MessagePanel(null);
                    msgPanel3.Location = new Point(0, 0);
                    msgPanel3.SetMessage(null, Resources.PaymentPanel_ThankYou);
                    panelPay.Controls.Add(msgPanel3);
                }
            }
        }

        /// <summary>
        /// Shows name, account type and, for the Pro and Standard codes, the end date and whether
        /// it recurs. Basic keeps the activation-code button visible; Contract hides it.
        /// </summary>
        private void UpdateLabels(int paymentProfile)
        {
            labelWelcomeUser.Text = _comService.GetUsername();
            labelAccounttype.Visible = true;
            labelAccountTypeInfo.Text = UserProfile(_comService.GetUserPaymentProfile());
            
            if (paymentProfile == SubscriptionBasic)
            {
                labelSubEnd.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                buttonActivationCode.Visible = true;
            }
            if (paymentProfile == SubscriptionContract)
            {
                labelSubEnd.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                buttonActivationCode.Visible = false;
            }
            if (paymentProfile == SubscriptionProMonthly
                || paymentProfile == SubscriptionProMonthlyNonRecurring
                || paymentProfile == SubscriptionProAnnuaNonRecurring
                || paymentProfile == SubscriptionStandard)
            {
                labelSubEnd.Visible = true;
                labelEndDate.Visible = true;
                // The culture is fixed, so the end date reads the same whatever the user's locale:
                // day without a leading zero, English month abbreviation, four-digit year.
                labelSubEnd.Text = _comService.GetUserSubscriptionEnd().ToString(
                    "d MMM yyyy",
                    System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                
                labelRecurring.Visible = true;
                switch (paymentProfile)
                {
                    case SubscriptionProMonthly:
                        labelRecurring.Text = "(Recurring)";
                        break;
                    case SubscriptionProMonthlyNonRecurring:
                        labelRecurring.Text = "(Non Recurring)";
                        break;
                    case SubscriptionProAnnuaNonRecurring:
                        labelRecurring.Text = "(Non Recurring)";
                        break;
                    case SubscriptionStandard:
                        labelRecurring.Text = "(Recurring)";
                        break;
                    default:
                        labelRecurring.Text = "";
                        break;
                }
            }
        }

        /// <summary>
        /// All three Pro variants display as "Pro". Any code not listed falls through to "UnKnown".
        /// </summary>
        private string UserProfile(int profile)
        {
            switch (profile)
            {
                case SubscriptionBasic:
                    return "Basic";
                case SubscriptionProMonthly:
                    return "Pro";
                case SubscriptionProMonthlyNonRecurring:
                    return "Pro";
                case SubscriptionProAnnuaNonRecurring:
                    return "Pro";
                case SubscriptionContract:
                    return "Contract";
                case SubscriptionStandard:
                    return "Standard";
            }
            return "UnKnown";
        }

        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);
            MessageForm form = new MessageForm(_comService, null);
            form.Message(mainMessage, detailMessage);
            form.ShowDialog();
            form.Dispose();
        }
        
        #endregion

        #region Settings Panel

        /// <summary>
        /// Credentials come from the current user's registry under the "Username" and "EP" values.
        /// "EP" holds the protected password.
        /// </summary>
        private void SetSettingPanel()
        {
            _username = MyRegistry.ReadStr(MyRegistry.Root.CurrentUser, _settings.RegistryPath, "Username");
            string pass = MyRegistry.ReadStr(MyRegistry.Root.CurrentUser, _settings.RegistryPath, "EP");

            if (_username == null) { _username = ""; }
            
            string password;
            if (pass == null) 
            {
                password = "";
            }
            else 
            { 
                password = DataProtection.Unprotect(pass);
                // If the stored value cannot be unprotected, it is shown as stored.
                // SaveUsernameAndPassword may write it unprotected when Protect returns null.
                if (password == null) { password = pass; }
            }
            textBoxUsername.Text = _username;
            textBoxPassword.Text = password;
            if (_username == "")
            {
                labelNoteUsername.Text = Resources.NeedToRegister;
            }
            else
            {
                labelNoteUsername.Text = Resources.DoNotChangeUsername;
            }
            labelCacheNote.Text = Resources.CacheNote;
            labelLogNote.Text = Resources.LogNote;

            ProxyInfo proxyInfo = ProxySettings.ReadProxySettings(_settings.RegistryPath);
            // The box is ticked only when both server and port were read back. Missing either one
            // shows the proxy as off.
            if (proxyInfo == null || proxyInfo._server == null || proxyInfo._port == null)
            {
                checkBoxProxy.Checked = false;
                textBoxProxyServer.Text = "";
                textBoxProxyServer.Enabled = false;
                textBoxProxyServer.BackColor = Color.Gray;
                textBoxProxyPort.Text = "";
                textBoxProxyPort.Enabled = false;
                textBoxProxyPort.BackColor = Color.Gray;
            }
            else
            {
                // Checked is set before the texts. Changing it fires checkBoxProxy_CheckedChanged,
                // which blanks both boxes, so reversing the order would wipe the loaded values.
                checkBoxProxy.Checked = true;
                textBoxProxyServer.Text = proxyInfo._server;
                textBoxProxyServer.Enabled = true;
                textBoxProxyServer.BackColor = Color.White;
                textBoxProxyPort.Text = proxyInfo._port;
                textBoxProxyPort.Enabled = true;
                textBoxProxyPort.BackColor = Color.White;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (!SaveUsernameAndPassword())
                return;
            SaveProxySettings();
            MessageBox.Show(Resources.SaveSettings, "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Rejects the input with an error box and log entry, writing nothing, if either field
        /// fails validation. True only when both values were written.
        /// </summary>
        private bool SaveUsernameAndPassword()
        {
            string username = textBoxUsername.Text;
            string password = textBoxPassword.Text;

            if (!CheckValidUsername(username))
            {
                MessageBox.Show(Resources.InvalidUsername, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.Error, Resources.InvalidUsername);
                return false;
            }
            if (!CheckValidPassword(password))
            {
                MessageBox.Show(Resources.InvalidPassword, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.Error, Resources.InvalidPassword);
                return false;
            }

            string encPass = DataProtection.Protect(password);
            if (encPass == null) { encPass = password; }

            bool foundU = MyRegistry.WriteStr(MyRegistry.Root.CurrentUser, _settings.RegistryPath, "Username", username);
            bool foundP = MyRegistry.WriteStr(MyRegistry.Root.CurrentUser, _settings.RegistryPath, "EP", encPass);

            // Both registry values must be written before a username change is acted on.
            if (foundU && foundP)
            {
                // _username is the name read when the settings tab was filled. A different name
                // drops the cached data and ends communication services, so the next session
                // starts for the new account.
                if (username != _username)
                {
                    ClearCache();
                    _comService.EndCommServices();
                }
                return true;
            }
            else
            {
                MessageBox.Show(Resources.FailSaving, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.Error, Resources.FailSaving);
                return false;
            }
        }

        private bool CheckValidUsername(String username)
        {
            if (username.Contains("'") == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A single quote is refused. An empty password is allowed; otherwise at least four
        /// characters are needed, so "abc" fails and "abcd" passes.
        /// </summary>
        private bool CheckValidPassword(String password)
        {
            if (password.Contains("'") == true 
                || ((password.Length < 4) && (password != "")))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the name the communication service holds, not the one typed on the settings tab.
        /// </summary>
        private bool isUserRegistred()
        {
            string username = _comService.GetUsername();
            if (username == "" ||
                ClientUtilities.UnRegistredUsers.isUserUnRegistred(username))
            {
                return false;
            }
            return true;
        }

        private void buttonClearCache_Click(object sender, EventArgs e)
        {
            if (ClearCache())
            {
                MessageBox.Show(Resources.ClearCache, "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Resources.ClearCacheError, "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Images, the log file, the logo and database memory are all released before the user
        /// directory is deleted. The result reflects only whether the directory deletion succeeded.
        /// </summary>
        private bool ClearCache()
        {
            ReleaseImages();
            Log.CloseLogFile();
            if (_releaseLogoImage != null) { _releaseLogoImage(); }
            _database.freeMemory();
            if (FileUtil.DeleteDirectory(_settings.UserDirectory))
            {
                // This log entry is written after the log file was closed above.
                Log.WriteLine(Log.MsgType.Log, "Erased directory - " + _settings.UserDirectory);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Register prompts close the window with Yes; payment callbacks and settings actions close
        /// it with None.
        /// </summary>
        public void RegisterAction()
        {
            _closeForm(DialogResult.Yes);
        }

        public void PaymentRcvUpdateAccount()
        {
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Either panel may still be null if that payment mode was never shown.
        /// </summary>
        public void ReleaseImages()
        {
            if (_payPanel != null)
            {
                _payPanel.ReleaseImages();
            }

            if (_payByKeyPanel != null)
            {
                _payByKeyPanel.ReleaseImages();
            }

        }

        private void buttonSendLog_Click(object sender, EventArgs e)
        {
            SendLogForm form = new SendLogForm( _comService, null);
            form.Send();
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// Both branches blank the fields, so any toggle loses whatever was typed. SetSettingPanel
        /// relies on this by filling the boxes only after setting Checked.
        /// </summary>
        private void checkBoxProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxProxy.Checked == true)
            {
                textBoxProxyServer.Text = "";
                textBoxProxyServer.Enabled = true;
                textBoxProxyServer.BackColor = Color.White;
                textBoxProxyPort.Text = "";
                textBoxProxyPort.Enabled = true;
                textBoxProxyPort.BackColor = Color.White;
            }
            else
            {
                textBoxProxyServer.Text = "";
                textBoxProxyServer.Enabled = false;
                textBoxProxyServer.BackColor = Color.Gray;
                textBoxProxyPort.Text = "";
                textBoxProxyPort.Enabled = false;
                textBoxProxyPort.BackColor = Color.Gray;
            }
        }

        private void SaveProxySettings()
        {
            // Server and port are trimmed before being written. Unticking the box removes the
            // stored proxy rather than keeping it disabled.
            if (checkBoxProxy.Checked == true)
            {
                ProxyInfo proxyInfo = new ProxyInfo();
                proxyInfo._server = textBoxProxyServer.Text.Trim();
                proxyInfo._port = textBoxProxyPort.Text.Trim();

                if (ProxySettings.WriteProxySettings(_settings.RegistryPath, proxyInfo))
                { 
                    MessageBox.Show(Resources.ProxyResetPowerPoint, "Info",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Resources.ProxyInfoError, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                ProxySettings.ClearProxySettings(_settings.RegistryPath);
            }
        }

        /// <summary>
        /// panelPay's panels are released and disposed first, so only one payment panel is ever
        /// shown. Each toggle builds a fresh panel and swaps the button image.
        /// </summary>
        private void buttonActivationCode_Click(object sender, EventArgs e)
        {
            ReleaseImages();
            while (panelPay.Controls.Count > 0)
                panelPay.Controls[0].Dispose();
            _payPanel = null;
            _payByKeyPanel = null;
            panelPay.Controls.Clear();
            if (_paymentPanelOn)
            {
                _paymentPanelOn = false;
                buttonActivationCode.Image = Resources.activation_code_credit;
                _payByKeyPanel = new KeyPaymentPanel(_comService, PaymentRcvUpdateAccount);
                _payByKeyPanel.Location = new Point(0, 0);
                _payByKeyPanel.Setup(_pricingOptions, _domainDir);
                panelPay.Controls.Add(_payByKeyPanel);
            }
            else
            {
                _paymentPanelOn = true;
                buttonActivationCode.Image = Resources.activation_code;
                _payPanel = new PaymentPanel(_comService, PaymentRcvUpdateAccount);
                _payPanel.Location = new Point(0, 0);
                // The profile is fetched again here rather than reused from SetAccountPanel.
                _payPanel.Setup(_pricingOptions, _domainDir,
                    _comService.GetUserPaymentProfile());
                panelPay.Controls.Add(_payPanel);
            }
        }

        #endregion
    }
}
