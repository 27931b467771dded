/*
 * The upgrade offer: a head line, a message and an optional picture above the account part's
 * payment panel. wasPaid tells the caller whether the payment panel reported a received payment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;
using TalneMex;

namespace JalviRo
{
    public class FormUpgrade : Form
    {
        private readonly PaymentPanel _paymentPanel;
        private Label labelHead;
        private Label labelMessage;
        private PictureBox pictureBox;
        private bool _wasPaid = false;

        public FormUpgrade(ClientComService comService, string domainDir)
        {
            Text = "Upgrade";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            BackColor = Color.White;
            labelHead = new Label { Location = new Point(10, 10), Size = new Size(560, 24), Font = new Font("Arial", 12F, FontStyle.Bold) };
            labelMessage = new Label { Location = new Point(10, 38), Size = new Size(440, 60) };
            pictureBox = new PictureBox { Location = new Point(460, 38), Size = new Size(110, 60), SizeMode = PictureBoxSizeMode.Zoom };
            // paymentReceived is handed to the panel as its callback, and it is the only place
            // _wasPaid becomes true.
            _paymentPanel = new PaymentPanel(comService, paymentReceived);
            _paymentPanel.Location = new Point(0, 104);
            // Each new window queries the service for pricing options and the user's payment
            // profile while it is being built.
            _paymentPanel.Setup(comService.GetPricingOptions(), domainDir, comService.GetUserPaymentProfile());
            Controls.Add(labelHead);
            Controls.Add(labelMessage);
            Controls.Add(pictureBox);
            Controls.Add(_paymentPanel);
            // The width is at least 580 and the height leaves the 104-pixel header above the
            // panel. For example, a 500x300 panel gives a 580x404 client area.
            ClientSize = new Size(Math.Max(580, _paymentPanel.Width), 104 + _paymentPanel.Height);
            // The panel's images are released when the window closes, whether or not anything was
            // paid.
            FormClosed += (s, e) => _paymentPanel.ReleaseImages();
        }

        public void setVisualParams(string head, string msg, Image image)
        {
            labelHead.Text = head;
            labelMessage.Text = msg;
            pictureBox.Image = image;
            // A null image hides the picture box, leaving only the text.
            pictureBox.Visible = image != null;
        }

        /// <summary>
        /// Read after ShowDialog returns. It is false unless the panel's callback fired.
        /// </summary>
        public bool wasPaid()
        {
            return _wasPaid;
        }

        private void paymentReceived()
        {
            _wasPaid = true;
        }
    }
}
