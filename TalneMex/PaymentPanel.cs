/*
 * Shows one clickable image per pricing option and turns a click into a payment attempt. The owner
 * builds the panel with the communication service and an upgrade callback, then calls Setup. Setup
 * loads the background and creates one image box per option; each box's Tag holds its index into
 * that same option array. A click logs the choice and opens a modal browser on a URL built for
 * that option. If the browser does not report payment, a modal polling dialog opens; the callback
 * runs only after one of the two confirms payment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace TalneMex
{
    public class PaymentPanel : UserControl
    {
        private const string PAYMENT_PANEL_BACKGROUNG_IMAGE = "PaymentPanel-Background.png";
        private IContainer components;
        private PictureBox pictureBoxBestValue;
        private FlowLayoutPanel flowLayoutPanelButtons;
        private ToolTip toolTip;
        /// <summary>
        /// Shared service used for click logging, pay statistics and the user id in payment URLs,
        /// and handed to both modal dialogs.
        /// </summary>
        private ClientComServices.ClientComService _comService;
        private LanbeTor.PricingOptions[] _pricingOptions;
        private PictureBox[] _pictureBoxs;
        /// <summary>
        /// Called on the UI thread once payment is confirmed, either by the browser form or by the
        /// polling dialog.
        /// </summary>
        private System.Action _paymentRcvUpdateAccount;

        protected override void Dispose(bool disposing)
        {
            // The components container owns the tool tip, so disposing it releases the tool tip
            // too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBoxBestValue = new PictureBox();
            this.flowLayoutPanelButtons = new FlowLayoutPanel();
            this.toolTip = new ToolTip(this.components);
            ((ISupportInitialize)(this.pictureBoxBestValue)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxBestValue
            // 
            this.pictureBoxBestValue.Image = Properties.Resources.best_value;
            this.pictureBoxBestValue.InitialImage = null;
            this.pictureBoxBestValue.Location = new Point(632, 93);
            this.pictureBoxBestValue.Name = "pictureBoxBestValue";
            this.pictureBoxBestValue.Size = new Size(50, 50);
            this.pictureBoxBestValue.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxBestValue.TabIndex = 46;
            this.pictureBoxBestValue.TabStop = false;
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.BackColor = Color.Transparent;
            this.flowLayoutPanelButtons.ForeColor = Color.Transparent;
            this.flowLayoutPanelButtons.Location = new Point(401, 92);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.Size = new Size(225, 231);
            this.flowLayoutPanelButtons.TabIndex = 49;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 700;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 700;
            this.toolTip.ShowAlways = true;
            // 
            // PaymentPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BackgroundImage = Properties.Resources.PaymentPanel_Background;
            this.Controls.Add(this.pictureBoxBestValue);
            this.Controls.Add(this.flowLayoutPanelButtons);
            this.DoubleBuffered = true;
            this.Name = "PaymentPanel";
            this.Size = new Size(713, 323);
            ((ISupportInitialize)(this.pictureBoxBestValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constractor
        /// </summary>
        public PaymentPanel(ClientComServices.ClientComService comService, System.Action paymentRcvUpdateAccount)
        {
            InitializeComponent();
            this._comService = comService;
            this._paymentRcvUpdateAccount = paymentRcvUpdateAccount;
        }

        public void Setup(LanbeTor.PricingOptions[] pricingOptions, string domainDir)
        {
            // Kept so AddPictureBoxes and the click handler can map a box index back to its
            // option; the array length fixes how many boxes are created.
            this._pricingOptions = pricingOptions;

            //Background
            SetBackgroundImage(domainDir);

            //PictureBoxs
            _pictureBoxs = new PictureBox[pricingOptions.Length];
            // Only the count of options matters in this loop, because each box reads its own
            // option by index.
            int i = 0;
            foreach (var option in pricingOptions)
            {
                AddPictureBoxes(i++, domainDir, Properties.Resources.ToolTipMyAccountUpgrade);
            }
        }

        private void SetBackgroundImage(string localDir)
        {
            try
            {
                // The directory and file name are joined by plain concatenation, so localDir must
                // end with a path separator. Any load failure falls back to the built-in image and
                // is logged.
                this.BackgroundImage = Image.FromFile(localDir + PAYMENT_PANEL_BACKGROUNG_IMAGE);
            }
            catch(Exception ex)
            {
                this.BackgroundImage = Properties.Resources.upgrade;
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Payment background panel image not found. Error=" + ex.Message);
            }
        }

        private void AddPictureBoxes(int index, string localDir, string toolTipText)
        {
            // Normal is the resting size mode; the mouse handlers switch it to Zoom on hover and
            // back again.
            _pictureBoxs[index] = new PictureBox { 
                TabIndex = index, TabStop = true, Size = new Size(222, 52), Visible = true, 
                SizeMode = PictureBoxSizeMode.Normal
            };

            _pictureBoxs[index].Click += new EventHandler(PaymentPicture_Click);
            // PaymentPicture_Click unboxes this int to find the chosen option.
            _pictureBoxs[index].Tag = index;
            if (!string.IsNullOrEmpty(toolTipText))
            {
                toolTip.SetToolTip(_pictureBoxs[index], toolTipText);
            }
            _pictureBoxs[index].MouseEnter += new EventHandler(mouseEnterButton);
            _pictureBoxs[index].MouseLeave += new EventHandler(mouseLeaveButton);

            try
            {
                // The option's label is used as a file name under localDir. On failure a
                // placeholder image is shown, so the box still appears and stays clickable.
                _pictureBoxs[index].Image = Image.FromFile(localDir + _pricingOptions[index].label);
            }
            catch (Exception ex)
            {
                _pictureBoxs[index].Image = Properties.Resources.imageNotFound;
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Payment payment image not found. Error=" + ex.Message);
            }

            flowLayoutPanelButtons.Controls.Add(_pictureBoxs[index]);
        }

        void mouseLeaveButton(object sender, EventArgs e)
        {
            PictureBox picBox = (PictureBox)sender;
            picBox.SizeMode = PictureBoxSizeMode.Normal;
        }

        void mouseEnterButton(object sender, EventArgs e)
        {
            PictureBox picBox = (PictureBox)sender;
            // Zoom scales the image to fit the 222x52 box and keeps its aspect ratio, while Normal
            // draws it unscaled from the top-left corner.
            picBox.SizeMode = PictureBoxSizeMode.Zoom;
        }

        private void PaymentPicture_Click(object sender, EventArgs e)
        {
            PictureBox picture = sender as PictureBox;
            if (picture == null) return;

            int index = (int)picture.Tag;
            // Two decimals and the en-US culture give a dot as decimal separator whatever the
            // user's locale, so a payAmount of 9.5 becomes "9.50".
            string amount = _pricingOptions[index].payAmount.ToString("F2", new CultureInfo("en-US"));
            this._comService.InsertAction("Payment-Form:Clicked", "button#" + index + " amount$" + amount, 900);
            this._comService.UpdatePayStatistics(amount);
            string url = BuildPaymentURL(_pricingOptions[index].PayPalURL, amount, index);
            string title;
            int width, height;
            // Both branches use the same window size; only the title differs.
            if (url.Contains("paypal"))
            {
                title = "PayPal Web Site";
                width = 992;
                height = 709;
            }
            else
            {
                title = "VelleTec Payment Store";
                width = 992;
                height = 709;
            }
            WebBrowserForm browserForm = new WebBrowserForm(url, title, _comService, false, true, true, width, height);
            browserForm.ShowDialog();

            // ShowDialog blocks until the browser closes. If the browser reports payment, the
            // polling dialog is skipped.
            if (browserForm.hasPaid())
            {
                MessageBox.Show(Properties.Resources.PaymentPrimumRcv, "Upgraded to Premium", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this._paymentRcvUpdateAccount();
                return;
            }

            // The callback runs only if the dialog ends with PremiumUser, so cancelling or a
            // timeout leaves the account unchanged.
            WaitForPayment waitForPaymentForm = new WaitForPayment(_comService);
            waitForPaymentForm.ShowDialog();

            if (waitForPaymentForm.GetResult() == WaitForPayment.PaymentRcvStatus.PremiumUser)
            {
                this._paymentRcvUpdateAccount();
            }
        }

        public void ReleaseImages()
        {
            // Image.FromFile keeps its file open until the image is released. Clearing the
            // references and forcing a collection with finalizers lets those images be freed. A
            // null box array, as before Setup, is skipped.
            this.BackgroundImage = null;
            if (_pictureBoxs != null)
            {
                foreach (var pictureBox in _pictureBoxs)
                {
                    pictureBox.Image = null;
                }
            }

            //Calling to garbage collector
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Build URL depending if it is paypal or VelleTec payment store
        /// </summary>
        private string BuildPaymentURL(string url, string amount, int index)
        {
            string retVal;
            // Example for a PayPal URL with amount "9.50", user id U and index 2: url +
            // "&amount=9.50&custom=U@2". Other URLs get the amount as both the price override and
            // the recurring-price override, with U@2 in custom1.
            if (url.Contains("paypal"))
                retVal = url + "&amount=" + amount + "&custom=" + _comService.GetUserId() + "@" + index;
            else
                retVal = url + "&overridePrice=" + amount + "&overrideRecurringPrice=" + amount + "&custom1=" + _comService.GetUserId() + "@" + index;
            return retVal;
        }
    }
}
