/*
 * Builds a two-tab user control: an account tab that shows the subscription state and hosts a
 * message, payment or activation-key panel, and a settings tab that edits stored credentials and
 * proxy data, clears the user cache and sends logs. After construction the host must call
 * SetPanel, which fills both tabs from the communication service and the registry. Choices on
 * either tab end by calling the host's close callback with a DialogResult. Settings are read from
 * and written to the registry path given by Settings. The pay panels are created on demand and
 * their images are released before the cache directory is deleted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using N_Database;
using TalneMex;
using System.Globalization;
using N_SendLogFile;
using N_MessageForm;

namespace TalneMex
{
    /// <summary>
    /// User control whose account tab is rebuilt from the service state on every SetPanel call and
    /// whose settings tab mirrors registry values until Save is clicked.
    /// </summary>
    public class AccountPanel : UserControl
    {
        /// <summary>
        /// Source of user name, payment profile, domain ID, pricing and subscription end date; also
        /// receives log updates and is ended when the username changes.
        /// </summary>
        private ClientComService _comService;
        /// <summary>
        /// Used here only by ClearCache, whose freeMemory call runs before the user directory is
        /// deleted.
        /// </summary>
        private Database _database;
        /// <summary>
        /// Supplies RegistryPath, under which the credentials and proxy data are read and written,
        /// and UserDirectory, which ClearCache deletes.
        /// </summary>
        private Settings _settings;
        /// <summary>
        /// Fetched once in the constructor and passed to every PaymentPanel or KeyPaymentPanel
        /// built later, including each toggle.
        /// </summary>
        private LanbeTor.PricingOptions[] _pricingOptions;
        /// <summary>
        /// Username as read from the registry when the settings tab was filled;
        /// SaveUsernameAndPassword compares against it to detect a changed username.
        /// </summary>
        private String _username;
        /// <summary>
        /// Set by SaveUsernameAndPassword: true only when both registry writes succeeded.
        /// </summary>
        private bool _credentialsSaved;
        /// <summary>
        /// Host callback that closes the form: Yes asks for registration, None is used after save,
        /// cache clear or payment.
        /// </summary>
        private Action<DialogResult> _closeForm;
        /// <summary>
        /// Stays null until a key panel is built; labelActivationCode_Click sets it back to null
        /// before building a new panel, and ReleaseImages checks it for null.
        /// </summary>
        private KeyPaymentPanel _payByKeyPanel;
        /// <summary>
        /// Stays null until a payment panel is built; like the key panel field, it is reset on each
        /// toggle and checked for null in ReleaseImages.
        /// </summary>
        private PaymentPanel _payPanel;
        /// <summary>
        /// True while panelPay holds a PaymentPanel and false while it holds a KeyPaymentPanel;
        /// labelActivationCode_Click flips it.
        /// </summary>
        private bool _paymentPanelOn;
        /// <summary>
        /// Optional host callback, checked for null before use, that lets the caller drop its logo
        /// image before the cache is deleted.
        /// </summary>
        private Action _releaseLogoImage;
        /// <summary>
        /// Kept from SetPanel so that toggling between pay panels can call Setup with the same
        /// directory.
        /// </summary>
        private String _domainDir;
        /// <summary>
        /// Created by InitializeComponent as the owner of toolTip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Expects a usable comService, because GetPricingOptions is called on it during
        /// construction; closeForm is called without a null check, and releaseLogoImage may be
        /// null.
        /// </summary>
        public AccountPanel(ClientComService comService, Database database, Settings settings, Action<DialogResult> closeForm, Action releaseLogoImage)
        {
            // Must run first because it creates toolTip and the labels that setToolTips and later
            // calls touch.
            InitializeComponent();
            _comService = comService;
            _database = database;
            _settings = settings;
            _closeForm = closeForm;
            _releaseLogoImage = releaseLogoImage;
            // The options are read once, so every pay panel built later gets this same array,
            // however late SetPanel or a toggle happens.
            _pricingOptions = _comService.GetPricingOptions();
            // These defaults mean that, before SetPanel runs, ReleaseImages finds no panels to
            // release and the username comparison starts from an empty string.
            _username = "";
            _payByKeyPanel = null;
            _payPanel = null;
            _domainDir = "";

            setToolTips();
        }

        /// <summary>
        /// Name and password labels and boxes share one tip text; the three buttons each get their
        /// own.
        /// </summary>
        private void setToolTips()
        {
            // The same tip text goes on both the label and the box of each credential field, so
            // hovering over either one shows it.
            toolTip.SetToolTip(labelUsername, Properties.Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(textBoxUsername, Properties.Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(labelPassword, Properties.Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(textBoxPassword, Properties.Resources.ToolTipMyAccountSettingsNamePassword);
            toolTip.SetToolTip(buttonSendLog, Properties.Resources.ToolTipMyAccountSettingsSendLog);
            toolTip.SetToolTip(buttonClearCache, Properties.Resources.ToolTipMyAccountSettingsClearCache);
            toolTip.SetToolTip(buttonSave, Properties.Resources.ToolTipMyAccountSettingsSave);
        }

        /// <summary>
        /// Entry point for the host; the account tab is filled first, then the settings tab.
        /// </summary>
        public void SetPanel(String domainDir, String errMsg)
        {
            SetAccountPanel(domainDir, errMsg);
            SetSettingPanel();
        }

        /// <summary>
        /// Picks exactly one content for panelPay in this order: error message, unregistered
        /// message, then a panel chosen by payment profile. Controls are added without clearing
        /// panelPay first.
        /// </summary>
        private void SetAccountPanel(String domainDir, String errMsg)
        {
            // The directory is stored before any branch can return, so the value is the same
            // whichever content ends up in panelPay.
            _domainDir = domainDir;
            
            // Any non-null error hides every account label; only this exact login-failure text
            // gets a message panel wired to RegisterAction, other errors get a panel with no
            // action.
            if (errMsg != null)
            {
                labelWelcomeUser.Visible = false;
                labelAccounttype.Visible = false;
                labelAccountTypeInfo.Visible = false;
                labelSubEnd.Visible = false;
                labelCancelSub.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                labelActivationCode.Visible = false;
                // The comparison is exact and case-sensitive; any other wording of a login failure
                // falls through to the generic error panel, which has no action.
                if (errMsg == "Login Failed! Incorrect Username or Password")
                {
                    // With RegisterAction as its action, this panel ends in
                    // _closeForm(DialogResult.Yes), so the host can start registration.
                    MessagePanel messPanel = new MessagePanel(RegisterAction);
                    messPanel.Location = new System.Drawing.Point(0, 0);
                    // The service's text is followed by a prompt to register again and shown over
                    // the no-password background image.
                    messPanel.SetMessage(errMsg + ". \n\rPlease register again, it will FIX the problem.",
                                         Properties.Resources.PaymentPanel_Background_noPassword);
                    panelPay.Controls.Add(messPanel);
                }
                else
                {
                    // A null action gives a message panel that never calls back into this control.
                    MessagePanel messPanel = new MessagePanel(null);
                    messPanel.Location = new System.Drawing.Point(0, 0);
                    messPanel.SetMessage(errMsg, Properties.Resources.PaymentPanel_Background_oops);
                    panelPay.Controls.Add(messPanel);
                }
                return;
            }

            // Registration is checked only after the error path, so an error message always wins
            // over the unregistered view.
            if (isUserRegistred() == false)
            {
                // Unlike the error path, the welcome label stays visible here, but its text is
                // replaced; every other account label is hidden.
                labelWelcomeUser.Text = "Unregistered User";
                labelAccounttype.Visible = false;
                labelAccountTypeInfo.Visible = false;
                labelSubEnd.Visible = false;
                labelCancelSub.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                labelActivationCode.Visible = false;
                MessagePanel messPanel = new MessagePanel(RegisterAction);
                messPanel.Location = new System.Drawing.Point(0, 0);
                messPanel.SetMessage(Properties.Resources.UnRegistredUser, Properties.Resources.PaymentPanel_Background_unregistered);
                panelPay.Controls.Add(messPanel);
                return;
            }


            // Profiles 1, 2, 4 and 16 get a pay panel and 8 gets a thank-you panel; any other
            // value leaves panelPay empty with only the labels set.
            int paymentProfile = _comService.GetUserPaymentProfile();

            // UpdateLabels runs before the pay panel is chosen; for profile 1 it makes
            // labelActivationCode visible, and the domain check below then decides its final
            // visibility and text.
            UpdateLabels(paymentProfile);

            if ((paymentProfile == 1) || (paymentProfile == 2) ||
                (paymentProfile == 4) || (paymentProfile == 16))
            {
                // A domain ID other than 1 starts on the key panel and hides and disables the
                // toggle label, so these users cannot switch to the payment panel.
                if (_comService.GetUserDomainID() != 1)
                {
                    _paymentPanelOn = false;
                    labelActivationCode.Text = "";
                    labelActivationCode.Visible = false;
                    labelActivationCode.Enabled = false;
                    // PaymentRcvUpdateAccount is the callback the key panel runs when it finishes,
                    // which closes the host with DialogResult.None.
                    _payByKeyPanel = new KeyPaymentPanel(_comService, PaymentRcvUpdateAccount);
                    _payByKeyPanel.Location = new System.Drawing.Point(0, 0);
                    // Setup must run before the panel is added, so that it shows the pricing
                    // options and domain directory when it first appears.
                    _payByKeyPanel.Setup(_pricingOptions, domainDir);
                    panelPay.Controls.Add(_payByKeyPanel);
                }
                else
                {
                    // Domain ID 1 starts on the payment panel, and the label then offers the
                    // switch to activation by key.
                    _paymentPanelOn = true;
                    labelActivationCode.Text = Properties.Resources.LabelActivationPanel;
                    labelActivationCode.Visible = true;
                    labelActivationCode.Enabled = true;
                    // The payment panel gets the same callback and the same Setup data as the key
                    // panel, so the two can be swapped without other changes.
                    _payPanel = new PaymentPanel(_comService, PaymentRcvUpdateAccount);
                    _payPanel.Location = new System.Drawing.Point(0, 0);
                    _payPanel.Setup(_pricingOptions, domainDir);
                    panelPay.Controls.Add(_payPanel);
                }
            }
            // This is a separate if, not an else; because 8 is not in the set above, at most one
            // of the two blocks adds a control.
            if ((paymentProfile == 8))
            {
                MessagePanel messPanel = new MessagePanel(null);
                messPanel.Location = new System.Drawing.Point(0, 0);
                // A null message with the thank-you image gives a panel that shows only the image.
                messPanel.SetMessage(null, Properties.Resources.PaymentPanel_ThankYou);
                panelPay.Controls.Add(messPanel);
            }
        }

        /// <summary>
        /// Name and account type are always shown; the subscription-end row is shown only for
        /// profiles 2, 4 and 16 and is hidden for 1 and 8.
        /// </summary>
        private void UpdateLabels(int paymentProfile)
        {
            // The welcome label always takes the service's current username here, which replaces
            // any "Unregistered User" text set earlier.
            labelWelcomeUser.Text = _comService.GetUsername();
            labelAccounttype.Visible = true;
            // The account type text comes from its own call to the service, not from the
            // paymentProfile parameter.
            labelAccountTypeInfo.Text = UserProfile(_comService.GetUserPaymentProfile());
            // Profile 1 (Free) hides the whole subscription-end row but shows the activation link;
            // SetAccountPanel can hide the link again based on the domain ID.
            if (paymentProfile == 1)
            {
                labelSubEnd.Visible = false;
                labelCancelSub.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                labelActivationCode.Visible = true;
            }
            // Profile 8 (Contract) hides both the subscription row and the activation link,
            // leaving only the name and account type.
            if (paymentProfile == 8)
            {
                labelSubEnd.Visible = false;
                labelCancelSub.Visible = false;
                labelRecurring.Visible = false;
                labelEndDate.Visible = false;
                labelActivationCode.Visible = false;
            }
            // labelCancelSub is hidden for every profile handled here, so it never becomes visible
            // through this method.
            if ((paymentProfile == 2) ||
                (paymentProfile == 4) || 
                (paymentProfile == 16))
            {
                labelCancelSub.Visible = false;
                labelSubEnd.Visible = true;
                labelEndDate.Visible = true;
                // Fixed en-US culture with pattern "d MMM yyyy" gives a day without leading zero,
                // an abbreviated English month and a four-digit year, whatever the user's locale.
                labelSubEnd.Text = _comService.GetUserSubscriptionEnd().ToString("d MMM yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                labelRecurring.Visible = true;
                // Profile 2 shows "(Recurring)", 4 shows "(Non Recurring)" and 16 leaves the label
                // empty.
                if (paymentProfile == 2)
                    labelRecurring.Text = "(Recurring)";
                else if (paymentProfile == 4)
                    labelRecurring.Text = "(Non Recurring)";
                else
                    labelRecurring.Text = "";
            }
        }

	    /// <summary>
	    /// Maps the numeric profile to display text; 2, 4 and 16 all read "Premium", and unlisted
	    /// values give "UnKnown".
	    /// </summary>
	    private String UserProfile(int profile)
	    {
		    // Each case returns a value, so there is no fall-through; for example, 16 returns
		    // "Premium" and 3 reaches the default and returns "UnKnown".
		    switch (profile)
		    {
			    case 1:			 
                    return "Free";
			    case 2:			 
				    return "Premium";
			    case 4:			 
				    return "Premium";
			    case 16:			 
				    return "Premium";
			    case 8:			 
                    return "Contract";
			    default:			 
                    return "UnKnown";
		    }
        }

        private void ShowMessageBox(String mainMessage, String detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);
            N_MessageForm.MessageForm messageWindow = new N_MessageForm.MessageForm(_comService, null);
            messageWindow.Message(mainMessage, detailMessage);
            messageWindow.ShowDialog();
            messageWindow.Dispose();
        }

        /// <summary>
        /// Fills the settings tab from the registry: a missing username or stored value becomes an
        /// empty string, and the note text depends on whether a username exists.
        /// </summary>
        private void SetSettingPanel()
        {
            String pass;
            // Both credentials are read from HKEY_CURRENT_USER under the same RegistryPath that
            // SaveUsernameAndPassword writes to.
            _username = MyRegistry.ReadStr(MyRegistry.Root.HKEY_CURRENT_USER, _settings.RegistryPath, "Username");
            // The password is kept in the "EP" value in protected form; a null result means that
            // no value is stored.
            pass = MyRegistry.ReadStr(MyRegistry.Root.HKEY_CURRENT_USER, _settings.RegistryPath, "EP");
            // _username is set to an empty string instead of null, so later string comparisons and
            // the registration note check can treat "no username" as an empty string.
            if (_username == null) _username = "";
            String password;
            if (pass == null)
                password = "";
            else
            {
                // The stored "EP" value is passed through DataProtection.Unprotect before it is
                // shown.
                password = DataProtection.Unprotect(pass);
                // When Unprotect returns null, the stored text is shown unchanged; this matches
                // SaveUsernameAndPassword, which writes the plain password when Protect returns
                // null.
                if (password == null)
                    password = pass;
            }
            textBoxUsername.Text = _username;
            textBoxPassword.Text = password;
            // An empty username shows the need-to-register note; any stored name shows the note
            // against changing it.
            if (_username == "")
                labelNoteUsername.Text = Properties.Resources.NeedToRegister;
            else
                labelNoteUsername.Text = Properties.Resources.DoNotChangeUsername;
            labelCacheNote.Text = Properties.Resources.CacheNote;
            labelLogNote.Text = Properties.Resources.LogNote;
            // The proxy data comes from the same RegistryPath; SaveProxySettings writes it back or
            // clears it.
            ProxyInfo proxyInfo = ProxySettings.ReadProxySettings(_settings.RegistryPath);
            // Proxy fields count as set only when both server and port are non-null; otherwise the
            // box is unchecked and both fields are emptied and greyed.
            if ((proxyInfo == null) || (proxyInfo._server == null) || (proxyInfo._port == null))
            {
                // If the box was already unchecked, setting it to false raises no CheckedChanged
                // event, so these lines apply the disabled grey state directly.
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
                // Checked is set before the text boxes are filled because the CheckedChanged
                // handler blanks both boxes; with the opposite order the loaded server and port
                // would be wiped.
                checkBoxProxy.Checked = true;
                textBoxProxyServer.Text = proxyInfo._server;
                textBoxProxyServer.Enabled = true;
                textBoxProxyServer.BackColor = Color.White;
                textBoxProxyPort.Text = proxyInfo._port;
                textBoxProxyPort.Enabled = true;
                textBoxProxyPort.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Saves credentials, then proxy data, then closes the form with DialogResult.None.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // This call sets _credentialsSaved, which is read immediately below; it is the only
            // link between the two methods.
            SaveUsernameAndPassword();
            // If validation or a registry write failed, the error has already been shown, the
            // proxy settings are left untouched and the form stays open.
            if (!_credentialsSaved)
                return;
            // The proxy data is saved only after the credentials are saved; a failed proxy write
            // shows its own error, but the method still goes on to close the form.
            SaveProxySettings();

            // This message appears after any proxy message, and the form then closes whatever the
            // proxy result was.
            MessageBox.Show(Properties.Resources.SaveSettings,
                "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Both checks must pass before anything is written; the username and "EP" values are
        /// written separately and each result is checked.
        /// </summary>
        private void SaveUsernameAndPassword()
        {
            String username = textBoxUsername.Text;
            String password = textBoxPassword.Text;
            bool res1, res2;
            String passProtected;
            // The flag is cleared first, so an early return on invalid input leaves it false even
            // when an earlier save succeeded.
            _credentialsSaved = false;

            // The username is checked before the password, so when both are invalid only the
            // username error is shown and logged.
            if (CheckValidUsername(username) == false)
            {
                MessageBox.Show(Properties.Resources.InvalidUsername,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.ERROR, Properties.Resources.InvalidUsername);
                return;
            }

            if (CheckValidPassword(password) == false)
            {
                MessageBox.Show(Properties.Resources.InvalidPassword,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.ERROR, Properties.Resources.InvalidPassword);
                return;
            }

            // The password is protected before it is written; if Protect returns null, the plain
            // text is stored instead, and SetSettingPanel reads that form back.
            passProtected = DataProtection.Protect(password);
            if (passProtected == null) 
                passProtected = password;

            // The two writes are independent; if only one succeeds, that value stays written while
            // the failure message is shown.
            res1 = MyRegistry.WriteStr(MyRegistry.Root.HKEY_CURRENT_USER, _settings.RegistryPath, "Username", username);
            res2 = MyRegistry.WriteStr(MyRegistry.Root.HKEY_CURRENT_USER, _settings.RegistryPath, "EP", passProtected);
            if ((res1 == true) && (res2 == true))
            {
                _credentialsSaved = true;
                // A changed username only takes effect after both writes succeed; the cache for
                // the old user is deleted and the service is ended. An unchanged username keeps
                // both.
                if (username != _username)
                {
                    ClearCache();
                    // This runs after ClearCache, so the cache of the previous user is removed
                    // before the service is stopped.
                    _comService.EndCommServices();
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.FailSaving,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteLine(Log.MsgType.ERROR, Properties.Resources.FailSaving);
            }
        }

        /// <summary>
        /// Only an apostrophe is rejected, so an empty username passes.
        /// </summary>
        private bool CheckValidUsername(String username)
        {
            // Only the apostrophe is checked; every other character, including spaces, is
            // accepted.
            if (username.Contains('\''))
                return false;
            return true;
        }
        
        private bool CheckValidPassword(String password)
        {
            // An apostrophe is always rejected; length is checked only when the password is
            // non-empty. For example "" and "abcd" pass, "abc" fails at length 3 < 4.
            if (password.Contains('\'') || (password.Length < 4 && password != ""))
                return false;
            return true;
        }
        
        /// <summary>
        /// False for an empty name or one that UnRegistredUsers lists; any other name counts as
        /// registered.
        /// </summary>
        private bool isUserRegistred()
        {
            // The name comes from the communication service, not from the registry value shown on
            // the settings tab, so the two can differ.
            String username = _comService.GetUsername();

            // Both tests give the same result, an unregistered view, whether the name is empty or
            // is on the unregistered list.
            if (username == "" || UnRegistredUsers.isUserUnRegistred(username) == true)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The form is closed with DialogResult.None whether deletion succeeded or not.
        /// </summary>
        private void buttonClearCache_Click(object sender, EventArgs e)
        {
            // ClearCache releases images, the log file, the logo and database memory before it
            // deletes, so those resources are released even when the deletion fails.
            if (ClearCache())
            {
                MessageBox.Show(Properties.Resources.ClearCache,
                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Properties.Resources.ClearCacheError,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The form closes after either message, so the user sees the result before the panel
            // goes away.
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Everything this panel can reach that may still use cached data is released first: pay
        /// panel images, the log file, the host logo and database memory. Only then is
        /// UserDirectory deleted. The result is the deletion result, which is logged only on
        /// success.
        /// </summary>
        private bool ClearCache()
        {
            // The pay panel images are released first, so the panels no longer use the cached
            // images when the directory is deleted.
            ReleaseImages();
            // The log file is closed before the deletion, so the log is not held open while its
            // directory is removed.
            Log.CloseLogFile();
            // The callback is optional, so a host that passed null skips this step.
            if (_releaseLogoImage != null)
                _releaseLogoImage();
            // Database memory is freed before the deletion, so the database no longer uses cached
            // data when the files go.
            _database.freeMemory();
            // The whole UserDirectory is removed; its boolean result becomes the return value of
            // this method.
            if (FileUtil.DeleteDirectory(_settings.UserDirectory))
            {
                Log.WriteLine(Log.MsgType.INFORMATION, "Erased directory - " + _settings.UserDirectory);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Passed to MessagePanel as its action; closing with Yes lets the host run registration.
        /// </summary>
        public void RegisterAction()
        {
            _closeForm(DialogResult.Yes);
        }

        /// <summary>
        /// Passed to both pay panels as the callback they run after a payment or activation.
        /// </summary>
        public void PaymentRcvUpdateAccount()
        {
            _closeForm(DialogResult.None);
        }

        /// <summary>
        /// Either panel may be null if it was never built, so each is checked separately.
        /// </summary>
        public void ReleaseImages()
        {
            // Each panel releases its own images through its own ReleaseImages method.
            if (_payPanel != null)
                _payPanel.ReleaseImages();
            if (_payByKeyPanel != null)
                _payByKeyPanel.ReleaseImages();
        }

        /// <summary>
        /// Send runs before the dialog is shown, so the form opens with the sending already started
        /// or done.
        /// </summary>
        private void buttonSendLog_Click(object sender, EventArgs e)
        {
            // The form gets the communication service and a null second argument, the same
            // arguments used to build MessageForm elsewhere in this control.
            SendLogForm sendLogForm = new SendLogForm(_comService, null);
            sendLogForm.Send();
            sendLogForm.ShowDialog();
            // The form is disposed as soon as its modal dialog closes.
            sendLogForm.Dispose();
        }

        /// <summary>
        /// Empties panelPay first so only one pay panel is ever hosted, then builds the other kind.
        /// Each click creates a new instance and overwrites the matching field.
        /// </summary>
        private void labelActivationCode_Click(object sender, EventArgs e)
        {
            // The images are released before the panels are disposed, matching the order
            // ClearCache uses.
            ReleaseImages();
            // Disposing a child control removes it from panelPay.Controls, so this loop ends once
            // no child is left.
            while (panelPay.Controls.Count > 0)
                panelPay.Controls[0].Dispose();
            // Both fields are cleared so ReleaseImages does not call panels that have been
            // disposed; only the panel built below is assigned again.
            _payPanel = null;
            _payByKeyPanel = null;
            panelPay.Controls.Clear();
            // The flag says which panel is showing now, so the other kind is built and the flag is
            // flipped to match.
            if (_paymentPanelOn)
            {
                _paymentPanelOn = false;
                // While the key panel is shown, the label offers the switch back to the payment
                // panel.
                labelActivationCode.Text = Properties.Resources.LabelPaymentPanel;
                _payByKeyPanel = new KeyPaymentPanel(_comService, PaymentRcvUpdateAccount);
                _payByKeyPanel.Location = new System.Drawing.Point(0, 0);
                _payByKeyPanel.Setup(_pricingOptions, _domainDir);
                panelPay.Controls.Add(_payByKeyPanel);
            }
            else
            {
                _paymentPanelOn = true;
                // While the payment panel is shown, the label offers the switch to activation by
                // key.
                labelActivationCode.Text = Properties.Resources.LabelActivationPanel;
                _payPanel = new PaymentPanel(_comService, PaymentRcvUpdateAccount);
                _payPanel.Location = new System.Drawing.Point(0, 0);
                _payPanel.Setup(_pricingOptions, _domainDir);
                panelPay.Controls.Add(_payPanel);
            }
        }

        /// <summary>
        /// Both branches empty the boxes; only the enabled state and colour differ, so re-checking
        /// the box never restores old values.
        /// </summary>
        private void checkBoxProxy_CheckedChanged(object sender, EventArgs e)
        {
            // The event fires on user clicks and on the Checked assignments in SetSettingPanel,
            // which is why that method fills the text boxes only after setting Checked.
            if (checkBoxProxy.Checked)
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

        /// <summary>
        /// Checked saves the trimmed server and port and shows the result message; unchecked
        /// removes the stored proxy settings.
        /// </summary>
        private void SaveProxySettings()
        {
            // The checkbox state, not the contents of the text boxes, decides whether the proxy
            // data is written or removed.
            if (checkBoxProxy.Checked)
            {
                ProxyInfo proxyInfo = new ProxyInfo();
                // Whitespace is trimmed from both values; empty boxes give empty strings, not
                // null.
                proxyInfo._server = textBoxProxyServer.Text.Trim();
                proxyInfo._port = textBoxProxyPort.Text.Trim();
                // The proxy data is written under the same RegistryPath that SetSettingPanel reads
                // it from.
                bool res = ProxySettings.WriteProxySettings(_settings.RegistryPath, proxyInfo);
                if (res == true)
                {
                    // The success message is shown only when the write returns true.
                    MessageBox.Show(Properties.Resources.ProxyResetPowerPoint,
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ProxyInfoError,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // An unchecked box removes the stored proxy data, so on the next load
                // SetSettingPanel shows the disabled grey proxy fields.
                ProxySettings.ClearProxySettings(_settings.RegistryPath);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip, then the base control and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a call from Dispose, with disposing set to true, releases the designer
            // container; a call from the finalizer skips it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tabs: panelPay sits under the account labels, and the settings tab stacks
        /// the credential, log, cache and proxy panels above the Save button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelCancelSub = new System.Windows.Forms.Label();
            this.labelSubEnd = new System.Windows.Forms.Label();
            this.labelAccountTypeInfo = new System.Windows.Forms.Label();
            this.labelAccounttype = new System.Windows.Forms.Label();
            this.labelWelcomeUser = new System.Windows.Forms.Label();
            this.labelRecurring = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMyAccount = new System.Windows.Forms.TabPage();
            this.labelActivationCode = new System.Windows.Forms.Label();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelPay = new System.Windows.Forms.Panel();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.panelProxy = new System.Windows.Forms.Panel();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.textBoxProxyServer = new System.Windows.Forms.TextBox();
            this.labelProxyPort = new System.Windows.Forms.Label();
            this.labelProxyServer = new System.Windows.Forms.Label();
            this.checkBoxProxy = new System.Windows.Forms.CheckBox();
            this.labelProxy = new System.Windows.Forms.Label();
            this.panelCache = new System.Windows.Forms.Panel();
            this.labelCache = new System.Windows.Forms.Label();
            this.buttonClearCache = new System.Windows.Forms.Button();
            this.labelCacheNote = new System.Windows.Forms.Label();
            this.panelLogFile = new System.Windows.Forms.Panel();
            this.labelLogFile = new System.Windows.Forms.Label();
            this.buttonSendLog = new System.Windows.Forms.Button();
            this.labelLogNote = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelUserDetails = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelNoteUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageMyAccount.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.panelProxy.SuspendLayout();
            this.panelCache.SuspendLayout();
            this.panelLogFile.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCancelSub
            // 
            this.labelCancelSub.AutoSize = true;
            this.labelCancelSub.BackColor = System.Drawing.Color.White;
            this.labelCancelSub.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCancelSub.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelCancelSub.Location = new System.Drawing.Point(345, 80);
            this.labelCancelSub.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelCancelSub.Name = "labelCancelSub";
            this.labelCancelSub.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelCancelSub.Size = new System.Drawing.Size(117, 18);
            this.labelCancelSub.TabIndex = 40;
            this.labelCancelSub.Text = "Cancel subscription";
            // 
            // labelSubEnd
            // 
            this.labelSubEnd.AutoSize = true;
            this.labelSubEnd.BackColor = System.Drawing.Color.White;
            this.labelSubEnd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubEnd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelSubEnd.Location = new System.Drawing.Point(159, 79);
            this.labelSubEnd.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelSubEnd.Name = "labelSubEnd";
            this.labelSubEnd.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelSubEnd.Size = new System.Drawing.Size(64, 19);
            this.labelSubEnd.TabIndex = 39;
            this.labelSubEnd.Text = "28/9/2011";
            // 
            // labelAccountTypeInfo
            // 
            this.labelAccountTypeInfo.AutoSize = true;
            this.labelAccountTypeInfo.BackColor = System.Drawing.Color.White;
            this.labelAccountTypeInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAccountTypeInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelAccountTypeInfo.Location = new System.Drawing.Point(159, 51);
            this.labelAccountTypeInfo.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelAccountTypeInfo.Name = "labelAccountTypeInfo";
            this.labelAccountTypeInfo.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelAccountTypeInfo.Size = new System.Drawing.Size(87, 19);
            this.labelAccountTypeInfo.TabIndex = 38;
            this.labelAccountTypeInfo.Text = "Subscription";
            // 
            // labelAccounttype
            // 
            this.labelAccounttype.AutoSize = true;
            this.labelAccounttype.BackColor = System.Drawing.Color.White;
            this.labelAccounttype.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAccounttype.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelAccounttype.Location = new System.Drawing.Point(51, 51);
            this.labelAccounttype.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelAccounttype.Name = "labelAccounttype";
            this.labelAccounttype.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.labelAccounttype.Size = new System.Drawing.Size(97, 20);
            this.labelAccounttype.TabIndex = 37;
            this.labelAccounttype.Text = "Account Type:";
            // 
            // labelWelcomeUser
            // 
            this.labelWelcomeUser.AutoSize = true;
            this.labelWelcomeUser.BackColor = System.Drawing.Color.White;
            this.labelWelcomeUser.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelWelcomeUser.Location = new System.Drawing.Point(158, 27);
            this.labelWelcomeUser.Name = "labelWelcomeUser";
            this.labelWelcomeUser.Size = new System.Drawing.Size(100, 16);
            this.labelWelcomeUser.TabIndex = 36;
            this.labelWelcomeUser.Text = "John Sample";
            // 
            // labelRecurring
            // 
            this.labelRecurring.AutoSize = true;
            this.labelRecurring.BackColor = System.Drawing.Color.White;
            this.labelRecurring.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRecurring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelRecurring.Location = new System.Drawing.Point(247, 80);
            this.labelRecurring.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelRecurring.Name = "labelRecurring";
            this.labelRecurring.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelRecurring.Size = new System.Drawing.Size(64, 18);
            this.labelRecurring.TabIndex = 44;
            this.labelRecurring.Text = "(recurring)";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageMyAccount);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.ItemSize = new System.Drawing.Size(365, 30);
            this.tabControl.Location = new System.Drawing.Point(-10, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(735, 480);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 1;
            // 
            // tabPageMyAccount
            // 
            this.tabPageMyAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(73)))), ((int)(((byte)(62)))));
            this.tabPageMyAccount.BackgroundImage = global::TalneMex.Properties.Resources.bg_white;
            this.tabPageMyAccount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tabPageMyAccount.Controls.Add(this.labelActivationCode);
            this.tabPageMyAccount.Controls.Add(this.labelEndDate);
            this.tabPageMyAccount.Controls.Add(this.label1);
            this.tabPageMyAccount.Controls.Add(this.panelPay);
            this.tabPageMyAccount.Controls.Add(this.labelRecurring);
            this.tabPageMyAccount.Controls.Add(this.labelWelcomeUser);
            this.tabPageMyAccount.Controls.Add(this.labelAccounttype);
            this.tabPageMyAccount.Controls.Add(this.labelCancelSub);
            this.tabPageMyAccount.Controls.Add(this.labelAccountTypeInfo);
            this.tabPageMyAccount.Controls.Add(this.labelSubEnd);
            this.tabPageMyAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tabPageMyAccount.Location = new System.Drawing.Point(4, 34);
            this.tabPageMyAccount.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMyAccount.Name = "tabPageMyAccount";
            this.tabPageMyAccount.Size = new System.Drawing.Size(727, 442);
            this.tabPageMyAccount.TabIndex = 0;
            this.tabPageMyAccount.Text = "My Account";
            // 
            // labelActivationCode
            // 
            this.labelActivationCode.AutoSize = true;
            this.labelActivationCode.BackColor = System.Drawing.Color.White;
            this.labelActivationCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActivationCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelActivationCode.Location = new System.Drawing.Point(597, 81);
            this.labelActivationCode.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelActivationCode.Name = "labelActivationCode";
            this.labelActivationCode.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelActivationCode.Size = new System.Drawing.Size(91, 18);
            this.labelActivationCode.TabIndex = 48;
            this.labelActivationCode.Text = "Activation Code";
            this.labelActivationCode.Click += new System.EventHandler(this.labelActivationCode_Click);
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.BackColor = System.Drawing.Color.White;
            this.labelEndDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEndDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelEndDate.Location = new System.Drawing.Point(51, 79);
            this.labelEndDate.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.labelEndDate.Size = new System.Drawing.Size(77, 20);
            this.labelEndDate.TabIndex = 47;
            this.labelEndDate.Text = "Valid Until:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(51, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label1.Size = new System.Drawing.Size(104, 20);
            this.label1.TabIndex = 46;
            this.label1.Text = "Account Name:";
            // 
            // panelPay
            // 
            this.panelPay.BackColor = System.Drawing.Color.Transparent;
            this.panelPay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelPay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.panelPay.Location = new System.Drawing.Point(7, 114);
            this.panelPay.Name = "panelPay";
            this.panelPay.Size = new System.Drawing.Size(713, 323);
            this.panelPay.TabIndex = 45;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(73)))), ((int)(((byte)(62)))));
            this.tabPageSettings.BackgroundImage = global::TalneMex.Properties.Resources.bg_black;
            this.tabPageSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tabPageSettings.Controls.Add(this.panelProxy);
            this.tabPageSettings.Controls.Add(this.panelCache);
            this.tabPageSettings.Controls.Add(this.panelLogFile);
            this.tabPageSettings.Controls.Add(this.buttonSave);
            this.tabPageSettings.Controls.Add(this.panel1);
            this.tabPageSettings.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tabPageSettings.Location = new System.Drawing.Point(4, 34);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(727, 442);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            // 
            // panelProxy
            // 
            this.panelProxy.BackColor = System.Drawing.Color.Transparent;
            this.panelProxy.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelProxy.Controls.Add(this.textBoxProxyPort);
            this.panelProxy.Controls.Add(this.textBoxProxyServer);
            this.panelProxy.Controls.Add(this.labelProxyPort);
            this.panelProxy.Controls.Add(this.labelProxyServer);
            this.panelProxy.Controls.Add(this.checkBoxProxy);
            this.panelProxy.Controls.Add(this.labelProxy);
            this.panelProxy.Location = new System.Drawing.Point(24, 298);
            this.panelProxy.Name = "panelProxy";
            this.panelProxy.Size = new System.Drawing.Size(678, 70);
            this.panelProxy.TabIndex = 20;
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.textBoxProxyPort.Location = new System.Drawing.Point(386, 36);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(100, 21);
            this.textBoxProxyPort.TabIndex = 14;
            // 
            // textBoxProxyServer
            // 
            this.textBoxProxyServer.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.textBoxProxyServer.Location = new System.Drawing.Point(195, 33);
            this.textBoxProxyServer.Name = "textBoxProxyServer";
            this.textBoxProxyServer.Size = new System.Drawing.Size(122, 21);
            this.textBoxProxyServer.TabIndex = 13;
            // 
            // labelProxyPort
            // 
            this.labelProxyPort.AutoSize = true;
            this.labelProxyPort.Location = new System.Drawing.Point(338, 36);
            this.labelProxyPort.Name = "labelProxyPort";
            this.labelProxyPort.Size = new System.Drawing.Size(32, 15);
            this.labelProxyPort.TabIndex = 12;
            this.labelProxyPort.Text = "Port:";
            // 
            // labelProxyServer
            // 
            this.labelProxyServer.AutoSize = true;
            this.labelProxyServer.Location = new System.Drawing.Point(148, 35);
            this.labelProxyServer.Name = "labelProxyServer";
            this.labelProxyServer.Size = new System.Drawing.Size(45, 15);
            this.labelProxyServer.TabIndex = 11;
            this.labelProxyServer.Text = "Server:";
            // 
            // checkBoxProxy
            // 
            this.checkBoxProxy.AutoSize = true;
            this.checkBoxProxy.Location = new System.Drawing.Point(149, 6);
            this.checkBoxProxy.Name = "checkBoxProxy";
            this.checkBoxProxy.Size = new System.Drawing.Size(197, 19);
            this.checkBoxProxy.TabIndex = 10;
            this.checkBoxProxy.Text = "Use Proxy to connect to Internet";
            this.checkBoxProxy.UseVisualStyleBackColor = true;
            this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.checkBoxProxy_CheckedChanged);
            // 
            // labelProxy
            // 
            this.labelProxy.AutoSize = true;
            this.labelProxy.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProxy.Location = new System.Drawing.Point(18, 6);
            this.labelProxy.Name = "labelProxy";
            this.labelProxy.Size = new System.Drawing.Size(53, 16);
            this.labelProxy.TabIndex = 9;
            this.labelProxy.Text = "PROXY";
            // 
            // panelCache
            // 
            this.panelCache.BackColor = System.Drawing.Color.Transparent;
            this.panelCache.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelCache.Controls.Add(this.labelCache);
            this.panelCache.Controls.Add(this.buttonClearCache);
            this.panelCache.Controls.Add(this.labelCacheNote);
            this.panelCache.Location = new System.Drawing.Point(24, 220);
            this.panelCache.Name = "panelCache";
            this.panelCache.Size = new System.Drawing.Size(678, 70);
            this.panelCache.TabIndex = 19;
            // 
            // labelCache
            // 
            this.labelCache.AutoSize = true;
            this.labelCache.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCache.Location = new System.Drawing.Point(18, 4);
            this.labelCache.Name = "labelCache";
            this.labelCache.Size = new System.Drawing.Size(89, 16);
            this.labelCache.TabIndex = 9;
            this.labelCache.Text = "CACHE DATA";
            // 
            // buttonClearCache
            // 
            this.buttonClearCache.BackColor = System.Drawing.Color.Transparent;
            this.buttonClearCache.ForeColor = System.Drawing.Color.Black;
            this.buttonClearCache.Location = new System.Drawing.Point(18, 24);
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.Size = new System.Drawing.Size(100, 23);
            this.buttonClearCache.TabIndex = 10;
            this.buttonClearCache.Text = "Clear Cache";
            this.buttonClearCache.UseVisualStyleBackColor = false;
            this.buttonClearCache.Click += new System.EventHandler(this.buttonClearCache_Click);
            // 
            // labelCacheNote
            // 
            this.labelCacheNote.BackColor = System.Drawing.Color.Transparent;
            this.labelCacheNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCacheNote.Location = new System.Drawing.Point(154, 12);
            this.labelCacheNote.Name = "labelCacheNote";
            this.labelCacheNote.Size = new System.Drawing.Size(479, 48);
            this.labelCacheNote.TabIndex = 15;
            this.labelCacheNote.Text = "Note regarding cache files";
            // 
            // panelLogFile
            // 
            this.panelLogFile.BackColor = System.Drawing.Color.Transparent;
            this.panelLogFile.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panelLogFile.Controls.Add(this.labelLogFile);
            this.panelLogFile.Controls.Add(this.buttonSendLog);
            this.panelLogFile.Controls.Add(this.labelLogNote);
            this.panelLogFile.Location = new System.Drawing.Point(24, 142);
            this.panelLogFile.Name = "panelLogFile";
            this.panelLogFile.Size = new System.Drawing.Size(678, 70);
            this.panelLogFile.TabIndex = 18;
            // 
            // labelLogFile
            // 
            this.labelLogFile.AutoSize = true;
            this.labelLogFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogFile.Location = new System.Drawing.Point(19, 7);
            this.labelLogFile.Name = "labelLogFile";
            this.labelLogFile.Size = new System.Drawing.Size(68, 16);
            this.labelLogFile.TabIndex = 6;
            this.labelLogFile.Text = "LOG FILE";
            // 
            // buttonSendLog
            // 
            this.buttonSendLog.BackColor = System.Drawing.Color.Transparent;
            this.buttonSendLog.ForeColor = System.Drawing.Color.Black;
            this.buttonSendLog.Location = new System.Drawing.Point(18, 28);
            this.buttonSendLog.Name = "buttonSendLog";
            this.buttonSendLog.Size = new System.Drawing.Size(100, 23);
            this.buttonSendLog.TabIndex = 8;
            this.buttonSendLog.Text = "Send Log";
            this.buttonSendLog.UseVisualStyleBackColor = false;
            this.buttonSendLog.Click += new System.EventHandler(this.buttonSendLog_Click);
            // 
            // labelLogNote
            // 
            this.labelLogNote.BackColor = System.Drawing.Color.Transparent;
            this.labelLogNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLogNote.Location = new System.Drawing.Point(157, 16);
            this.labelLogNote.Name = "labelLogNote";
            this.labelLogNote.Size = new System.Drawing.Size(476, 43);
            this.labelLogNote.TabIndex = 14;
            this.labelLogNote.Text = "Note regarding log file";
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(12)))), ((int)(((byte)(12)))));
            this.buttonSave.FlatAppearance.BorderSize = 0;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Image = global::TalneMex.Properties.Resources.save_settings_button;
            this.buttonSave.Location = new System.Drawing.Point(499, 386);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(205, 38);
            this.buttonSave.TabIndex = 16;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::TalneMex.Properties.Resources.bg_gray_settings;
            this.panel1.Controls.Add(this.labelUserDetails);
            this.panel1.Controls.Add(this.labelUsername);
            this.panel1.Controls.Add(this.labelPassword);
            this.panel1.Controls.Add(this.labelNoteUsername);
            this.panel1.Controls.Add(this.textBoxUsername);
            this.panel1.Controls.Add(this.textBoxPassword);
            this.panel1.Location = new System.Drawing.Point(24, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(678, 113);
            this.panel1.TabIndex = 17;
            // 
            // labelUserDetails
            // 
            this.labelUserDetails.AutoSize = true;
            this.labelUserDetails.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserDetails.Location = new System.Drawing.Point(18, 19);
            this.labelUserDetails.Name = "labelUserDetails";
            this.labelUserDetails.Size = new System.Drawing.Size(101, 16);
            this.labelUserDetails.TabIndex = 0;
            this.labelUserDetails.Text = "USER DETAILS";
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUsername.Location = new System.Drawing.Point(18, 48);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(74, 15);
            this.labelUsername.TabIndex = 1;
            this.labelUsername.Text = "User Name:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPassword.Location = new System.Drawing.Point(18, 75);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(66, 15);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // labelNoteUsername
            // 
            this.labelNoteUsername.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.labelNoteUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoteUsername.Location = new System.Drawing.Point(308, 29);
            this.labelNoteUsername.Name = "labelNoteUsername";
            this.labelNoteUsername.Size = new System.Drawing.Size(356, 71);
            this.labelNoteUsername.TabIndex = 13;
            this.labelNoteUsername.Text = "Note regarding username and password";
            this.labelNoteUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.textBoxUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxUsername.ForeColor = System.Drawing.SystemColors.Window;
            this.textBoxUsername.Location = new System.Drawing.Point(99, 45);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(191, 21);
            this.textBoxUsername.TabIndex = 11;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.textBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPassword.ForeColor = System.Drawing.SystemColors.Window;
            this.textBoxPassword.Location = new System.Drawing.Point(99, 72);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(191, 21);
            this.textBoxPassword.TabIndex = 12;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 700;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 700;
            this.toolTip.ShowAlways = true;
            // 
            // AccountPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AccountPanel";
            this.Size = new System.Drawing.Size(724, 474);
            this.tabControl.ResumeLayout(false);
            this.tabPageMyAccount.ResumeLayout(false);
            this.tabPageMyAccount.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.panelProxy.ResumeLayout(false);
            this.panelProxy.PerformLayout();
            this.panelCache.ResumeLayout(false);
            this.panelCache.PerformLayout();
            this.panelLogFile.ResumeLayout(false);
            this.panelLogFile.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private Label labelCancelSub;
        private Label labelSubEnd;
        private Label labelAccountTypeInfo;
        /// <summary>
        /// Static "Account Type:" caption; the error and unregistered paths hide it, and
        /// UpdateLabels shows it again.
        /// </summary>
        private Label labelAccounttype;
        private Label labelWelcomeUser;
        /// <summary>
        /// Shows "(Recurring)", "(Non Recurring)" or nothing, and is visible only for profiles 2, 4
        /// and 16.
        /// </summary>
        private Label labelRecurring;
        private TabControl tabControl;
        private TabPage tabPageMyAccount;
        private TabPage tabPageSettings;
        /// <summary>
        /// Host for whichever message, payment or key panel SetAccountPanel or
        /// labelActivationCode_Click places at its origin.
        /// </summary>
        private Panel panelPay;
        private Label labelPassword;
        private Label labelUsername;
        private Label labelUserDetails;
        private Button buttonClearCache;
        private Label labelCache;
        private Button buttonSendLog;
        private Label labelLogFile;
        private TextBox textBoxPassword;
        private TextBox textBoxUsername;
        private Label labelCacheNote;
        private Label labelLogNote;
        private Label labelNoteUsername;
        private Button buttonSave;
        private Label labelEndDate;
        /// <summary>
        /// Static "Account Name:" caption; no code path in this control hides it.
        /// </summary>
        private Label label1;
        /// <summary>
        /// Groups the username and password fields and the note that SetSettingPanel fills.
        /// </summary>
        private Panel panel1;
        private Panel panelLogFile;
        private Panel panelCache;
        private ToolTip toolTip;
        /// <summary>
        /// Underlined label used as a link that switches between payment and activation-key panels.
        /// </summary>
        private Label labelActivationCode;
        private Panel panelProxy;
        private Label labelProxy;
        private TextBox textBoxProxyPort;
        private TextBox textBoxProxyServer;
        private Label labelProxyPort;
        private Label labelProxyServer;
        /// <summary>
        /// Its CheckedChanged event drives the enabled state of the two proxy text boxes.
        /// </summary>
        private CheckBox checkBoxProxy;
    }
}
