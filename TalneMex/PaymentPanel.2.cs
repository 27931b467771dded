using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace TalneMex
{
    public partial class PaymentPanel : UserControl
    {
        private const string PAYMENT_PANEL_BACKGROUNG_IMAGE = "PaymentPanel-Background_v35.png";
        
        private ClientComServices.ClientComService _comService;
        private LanbeTor.PricingOptions[] _pricingOptions;
        private Action _paymentRcvUpdateAccount;

        #region Constructor

        public PaymentPanel(ClientComServices.ClientComService comService, Action paymentRcvUpdateAccount)
        {
            InitializeComponent();
            _comService = comService;
            _paymentRcvUpdateAccount = paymentRcvUpdateAccount;
        }

        #endregion

        #region PaymentPanel - Setup 

        /// <summary>
        /// Options must be stored before AddPictureBoxes, which reads their count.
        /// </summary>
        public void Setup(LanbeTor.PricingOptions[] pricingOptions, string domainDir, int paymentProfile)
        {
            _pricingOptions = pricingOptions;
            
            SetBackgroundImage(domainDir);            

            AddPictureBoxes(domainDir, paymentProfile);
        }
     
        private void SetBackgroundImage (string localDir)
        {            
            try
            {
                // localDir must end with a separator. A missing or unreadable file falls back to
                // the built-in background.
                this.BackgroundImage = System.Drawing.Image.FromFile(localDir + PAYMENT_PANEL_BACKGROUNG_IMAGE);
            }
            catch (Exception ex)
            {
                this.BackgroundImage = Properties.Resources.PaymentPanel_Background;
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Payment background panel image not found. Error=" + ex.Message);
            }            
        }

        /// <summary>
        /// Each button's Tag is its index into _pricingOptions. Basic gets -1, so the click range
        /// check always ignores it. Profile 1 marks Basic as current and offers Standard and Pro.
        /// The free option appears only with exactly three options whose third URL contains the
        /// marker. Profiles 2, 4 and 16 show only Pro, as current, with everything disabled.
        /// Profile 32 marks Standard as current and offers Pro. Any other profile keeps the
        /// designer images, with every button enabled.
        /// </summary>
        private void AddPictureBoxes(string localDir, int paymentProfile)
        {
            pictureBoxBasic.Tag = -1;
            pictureBoxStandart.Tag = 0;
            pictureBoxPro.Tag = 1;
            pictureBoxGetFree.Tag = 2;

            if (paymentProfile == 1)
            {
                pictureBoxBasic.Image = Properties.Resources.btn_currentplan_gray;                
                pictureBoxStandart.Image = Properties.Resources.btn_chooseplan_green;
                pictureBoxPro.Image = Properties.Resources.btn_chooseplan_orange;

                pictureBoxBasic.Enabled = false;
                pictureBoxStandart.Enabled = true;
                pictureBoxPro.Enabled = true;

                if (_pricingOptions.Length == 3 && _pricingOptions[2].PayPalURL.Contains("trialpay"))
                {
                    pictureBoxGetFree.Image = Properties.Resources.btn_get_it_free;
                    pictureBoxGetFree.Enabled = true;
                }
                else
                {
                    pictureBoxGetFree.Image = null;
                    pictureBoxGetFree.Enabled = false;
                }
            }
            else if (paymentProfile == 4 || paymentProfile == 2 || paymentProfile == 16)
            {
                pictureBoxBasic.Image = null;                
                pictureBoxStandart.Image = null;
                pictureBoxGetFree.Image = null;
                pictureBoxPro.Image = Properties.Resources.btn_currentplan_gray;
                
                pictureBoxBasic.Enabled = false;                
                pictureBoxStandart.Enabled = false;
                pictureBoxGetFree.Enabled = false;
                pictureBoxPro.Enabled = false;
            }
            else if (paymentProfile == 32)
            {
                pictureBoxBasic.Image = null;
                pictureBoxStandart.Image = Properties.Resources.btn_currentplan_gray;
                pictureBoxGetFree.Image = null;
                pictureBoxPro.Image = Properties.Resources.btn_chooseplan_orange;
                
                pictureBoxBasic.Enabled = false;
                pictureBoxStandart.Enabled = false;
                pictureBoxGetFree.Enabled = false;
                pictureBoxPro.Enabled = true;
            }
        }        

        #endregion

        private void PaymentPicture_Click(object sender, EventArgs e)
        {
            PictureBox tempPictureBox = sender as PictureBox;
            if (tempPictureBox == null) return;

            int paymentIndex = (int)tempPictureBox.Tag;
            // Guards against fewer pricing options than buttons.
            if (paymentIndex < 0 || paymentIndex >= _pricingOptions.Length) return;

            // en-US keeps a dot decimal whatever the user's culture: 9.5 becomes "9.50", not
            // "9,50".
            string paymentAmount = _pricingOptions[paymentIndex].payAmount.ToString("F2", new System.Globalization.CultureInfo("en-US"));

            sendEventPaymentPanel("Payment-Form:PayButtonClicked", "button#"+paymentIndex.ToString(), _pricingOptions[paymentIndex].payAmount);

            string paymentURL = GetPaymentURL(_pricingOptions[paymentIndex].PayPalURL, paymentAmount, paymentIndex);

            string windowTitle;
            int windowWidth, windowHight;
            if (paymentURL.Contains("paypal"))
            {

                windowTitle = "PayPal Web Site";
                windowWidth = 992;
                windowHight = 709;
            }
            else          
            {
                windowTitle = "VelleTec Payment Store";
                windowWidth = 992;
                windowHight = 709;
            }

            WebBrowserForm payForm = new WebBrowserForm(paymentURL, windowTitle, _comService, 
                                        detectNewWindows: false, 
                                        displayRefreshButton: true, 
                                        maximizeForm: true,
                                        userWidth: windowWidth,
                                        userHeight: windowHight);
            
            payForm.ShowDialog();

            // A payment seen inside the browser skips the wait dialog. Otherwise the account is
            // refreshed only if the wait dialog reports a premium user.
            if (payForm.hasPaid() == true)
            {
                MessageBox.Show(Properties.Resources.PaymentPrimumRcv, "Upgraded to Premium", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _paymentRcvUpdateAccount();
                
                return;
            }

            WaitForPayment waitForPayment = new WaitForPayment(_comService);
            waitForPayment.ShowDialog();

            if (waitForPayment.GetResult() == WaitForPayment.PaymentRcvStatus.PremiumUser) 
            {  
                _paymentRcvUpdateAccount();
            }            
        }

        public void ReleaseImages()
        {            
            this.BackgroundImage = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Appends with "&amp;", so url must already carry a query string. The custom value is
        /// "userId@index", so user 1234 choosing button 1 gives "1234@1". The two branches use
        /// different parameter names for the same data.
        /// </summary>
        private string GetPaymentURL(string url, string amount, int index)
        {            
           string sURL;

           if (url.Contains("paypal"))
           {
               sURL = url + "&amount=" + amount + "&custom=" + _comService.GetUserId().ToString() + "@" + index.ToString();
           }
           else
           {
               sURL = url + "&overridePrice=" + amount + "&overrideRecurringPrice="+ amount + "&custom1=" + _comService.GetUserId().ToString() + "@" + index.ToString();
           }
          
            return sURL;
        }
      
        #region UI Functions

        private void mouseEnterButtonStandard(object sender, EventArgs e)
        {
            pictureBoxStandart.Image = Properties.Resources.btn_chooseplan_green_hover;
            return;
        }

        private void mouseLeaveButtonStandard(object sender, EventArgs e)
        {
            pictureBoxStandart.Image = Properties.Resources.btn_chooseplan_green;
            return;
        }

        private void mouseEnterButtonPro(object sender, EventArgs e)
        {
            pictureBoxPro.Image = Properties.Resources.btn_chooseplan_orange_hover;
            return;
        }

        private void mouseLeaveButtonPro(object sender, EventArgs e)
        {
            pictureBoxPro.Image = Properties.Resources.btn_chooseplan_orange;
            return;
        }
      
        #endregion

        #region TrialPay

        private void GetItFreePicture_Click(object sender, EventArgs e)
        {
            PictureBox tempPictureBox = sender as PictureBox;
            if (tempPictureBox == null) return;

            int paymentIndex = (int)tempPictureBox.Tag;
            // GetFree's Tag is 2, so this needs at least three options.
            if (paymentIndex < 0 || paymentIndex >= _pricingOptions.Length) return;
            
            sendEventPaymentPanel("Payment-Form:GetItFreeClicked", "", 0);

            string paymentURL = _pricingOptions[paymentIndex].PayPalURL;

            Uri paymentUri;
            // Only absolute http or https addresses are handed to the shell, so a file path or
            // other scheme is never launched.
            if (!Uri.TryCreate(paymentURL, UriKind.Absolute, out paymentUri) ||
                (paymentUri.Scheme != Uri.UriSchemeHttp && paymentUri.Scheme != Uri.UriSchemeHttps))
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Get it free URL is not a web address. URL=" + paymentURL);
                return;
            }

            try
            {
                Process thread = new Process();
                // Opens the address in the user's default browser through the shell association.
                Process.Start(paymentUri.AbsoluteUri);
            }
            catch (Exception e1)
            {
                MessageBox.Show(Properties.Resources.ErrorRuningBrowser + "\n" + e1.Message);
            }            
        }
        #endregion
      
        #region tracking

        /// <summary>
        /// Tracking errors are logged and swallowed so a failed send never stops the payment flow.
        /// </summary>
        private void sendEventPaymentPanel(string eventType, string label, float amount)
        {
            try
            {
                ClientUtilities.HttpSendEvent trackSendEvent = new ClientUtilities.HttpSendEvent();
                trackSendEvent.SendEvent(eventType, 0, _comService.GetUserId(), _comService.GetUsername(),
                                                                        "", label, amount, Environment.MachineName);
            }
            catch (Exception e)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Error, "Exception at sendEventPaymentPanel. Error="+e.Message);
            }
        }

        #endregion

    }
}
