/*
 * Dialog around a WinForms WebBrowser: shows a web page (a promotion the software update sends,
 * the payment store) with back / forward / refresh buttons drawn from the part's
 * browser_buttons_* images. The caller shows it with ShowDialog and, for a payment, asks hasPaid
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;

namespace TalneMex
{
    public class WebBrowserForm : Form
    {
        /// <summary>
        /// The page of the company's site the payment providers send the buyer back to once paid.
        /// </summary>
        private const string PAYMENT_DONE_PAGE = "PaymentDone.aspx";

        private Panel panelButtons;
        private PictureBox pictureBoxBack;
        private PictureBox pictureBoxForward;
        private PictureBox pictureBoxRefresh;
        private WebBrowser webBrowser;

        private string _url;
        private ClientComService _comService;
        private bool _hasPaid = false;

        /// <summary>
        /// comService may be null (promotions). With detectNewWindows a link that asks for a new
        /// window opens in this one; with maximizeForm the form opens maximized, userWidth x
        /// userHeight being its normal size.
        /// </summary>
        public WebBrowserForm(string url, string title, ClientComService comService, bool detectNewWindows,
                              bool displayRefreshButton, bool maximizeForm, int userWidth, int userHeight)
        {
            _url = url;
            _comService = comService;
            InitializeComponent();

            this.Text = title;
            this.ClientSize = new Size(userWidth, userHeight);
            if (maximizeForm)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            pictureBoxRefresh.Visible = displayRefreshButton;
            if (detectNewWindows)
            {
                webBrowser.NewWindow += new CancelEventHandler(webBrowser_NewWindow);
            }
        }

        /// <summary>
        /// True only when the browser reached the payment providers' return page.
        /// </summary>
        public bool hasPaid()
        {
            return _hasPaid;
        }

        private void InitializeComponent()
        {
            this.panelButtons = new Panel();
            this.pictureBoxBack = new PictureBox();
            this.pictureBoxForward = new PictureBox();
            this.pictureBoxRefresh = new PictureBox();
            this.webBrowser = new WebBrowser();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            this.pictureBoxBack.Image = Properties.Resources.browser_buttons_prev_gray;
            this.pictureBoxBack.Location = new Point(6, 4);
            this.pictureBoxBack.Size = new Size(28, 28);
            this.pictureBoxBack.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxBack.Cursor = Cursors.Hand;
            this.pictureBoxBack.Click += new EventHandler(pictureBoxBack_Click);

            this.pictureBoxForward.Image = Properties.Resources.browser_buttons_next_gray;
            this.pictureBoxForward.Location = new Point(38, 4);
            this.pictureBoxForward.Size = new Size(28, 28);
            this.pictureBoxForward.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxForward.Cursor = Cursors.Hand;
            this.pictureBoxForward.Click += new EventHandler(pictureBoxForward_Click);

            this.pictureBoxRefresh.Image = Properties.Resources.browser_buttons_refresh;
            this.pictureBoxRefresh.Location = new Point(70, 4);
            this.pictureBoxRefresh.Size = new Size(28, 28);
            this.pictureBoxRefresh.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxRefresh.Cursor = Cursors.Hand;
            this.pictureBoxRefresh.Click += new EventHandler(pictureBoxRefresh_Click);

            this.panelButtons.BackgroundImage = Properties.Resources.browser_buttons_bg;
            this.panelButtons.BackgroundImageLayout = ImageLayout.Stretch;
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Height = 36;
            this.panelButtons.Controls.Add(this.pictureBoxBack);
            this.panelButtons.Controls.Add(this.pictureBoxForward);
            this.panelButtons.Controls.Add(this.pictureBoxRefresh);

            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.CanGoBackChanged += new EventHandler(webBrowser_CanGoBackChanged);
            this.webBrowser.CanGoForwardChanged += new EventHandler(webBrowser_CanGoForwardChanged);
            this.webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Navigated);

            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panelButtons);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(WebBrowserForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void WebBrowserForm_Load(object sender, EventArgs e)
        {
            webBrowser.Navigate(_url);
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if ((e.Url != null) && e.Url.AbsolutePath.EndsWith("/" + PAYMENT_DONE_PAGE, StringComparison.OrdinalIgnoreCase))
            {
                _hasPaid = true;
            }
        }

        /// <summary>
        /// The new window's address is the link under the mouse, which the browser shows as its status text.
        /// </summary>
        private void webBrowser_NewWindow(object sender, CancelEventArgs e)
        {
            Uri link;
            if (Uri.TryCreate(webBrowser.StatusText, UriKind.Absolute, out link))
            {
                e.Cancel = true;
                webBrowser.Navigate(link);
            }
        }

        private void webBrowser_CanGoBackChanged(object sender, EventArgs e)
        {
            pictureBoxBack.Image = webBrowser.CanGoBack ? Properties.Resources.browser_buttons_prev : Properties.Resources.browser_buttons_prev_gray;
        }

        private void webBrowser_CanGoForwardChanged(object sender, EventArgs e)
        {
            pictureBoxForward.Image = webBrowser.CanGoForward ? Properties.Resources.browser_buttons_next : Properties.Resources.browser_buttons_next_gray;
        }

        private void pictureBoxBack_Click(object sender, EventArgs e)
        {
            webBrowser.GoBack();
        }

        private void pictureBoxForward_Click(object sender, EventArgs e)
        {
            webBrowser.GoForward();
        }

        private void pictureBoxRefresh_Click(object sender, EventArgs e)
        {
            webBrowser.Refresh();
        }
    }
}
