/*
 * Runs a two-step sharing offer. The yes button enlarges the window, shows the embedded browser
 * and loads a prefilled tweet page. The revealed Facebook button then loads a share page, and the
 * done button closes the dialog. After closing, callers read the outcome through isPromotion and
 * isNeverAgain; each flag reflects only the button that ended the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace N_Share
{
    public partial class FormPromotion : Form
    {
        /// <summary>
        /// Set only by the done-posting button, so closing any other way, including the title bar,
        /// leaves it false.
        /// </summary>
        private bool _isPromotion;
        /// <summary>
        /// Set only by the don't-show-again button.
        /// </summary>
        private bool _neverAgain;

        public FormPromotion()
        {
            InitializeComponent();
            _isPromotion = false;
            _neverAgain = false;

            // Centers a fixed 622 by 610 box on the primary screen, so on 1920 by 1080 Left is
            // (1920-622)/2 = 649 and Top is (1080-610)/2 = 235.
            Rectangle resolution = Screen.PrimaryScreen.Bounds;
            Top = (resolution.Height - 610) / 2;
            Left = (resolution.Width - 622) / 2;
        }

        public bool isPromotion()
        {
            return _isPromotion;
        }
        public bool isNeverAgain()
        {
            return _neverAgain;
        }

        private void doTwitter()
        {
            // Opens the tweet composer with the text prefilled; the user must still post it inside
            // the page.
            Uri url = new Uri("http://twitter.com/intent/tweet?original_referer=http://velletec.com/" +
          "&text=Automatic design tool for your Powerpoint. Create amazing presentations! Free Download: http://www.velletec.com");

            webBrowser.Navigate(url);
        }

        private void doFacebook()
        {
            Uri url = new Uri("http://www.facebook.com/sharer.php?u=http://www.velletec.com");

            webBrowser.Navigate(url);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.pictureBoxLoading.Visible = false;
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Shown on every navigation and hidden again by DocumentCompleted.
            this.pictureBoxLoading.Visible = true;
        }

        private void buttonYespost_Click(object sender, EventArgs e)
        {
            // Grows the window past its 249-pixel client height so the browser (top 57, height
            // 358) and the button row at 429 come into view; the Facebook button was visible all
            // along but below the edge.
            this.Height = 504;
            this.buttonYespost.Visible = false;
            this.buttonNot.Visible = false;
            this.buttonNotagain.Visible = false;
            this.webBrowser.Visible = true;

            doTwitter();
        }

        private void buttonNot_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonNotagain_Click(object sender, EventArgs e)
        {
            _neverAgain = true;
            this.Close();
        }

        private void buttonContinueFB_Click(object sender, EventArgs e)
        {
            // Swapping the buttons means posting can be confirmed only after the Facebook step is
            // reached.
            this.buttonContinueFB.Visible = false;
            this.buttonDonePosting.Visible = true;

            doFacebook();
        }

        private void buttonDonePosting_Click(object sender, EventArgs e)
        {
            // Completion rests on the click alone; nothing here checks that either page was
            // posted.
            _isPromotion = true;
            this.Close();
        }

        private void buttonYespost_MouseEnter(object sender, EventArgs e)
        {
            // Each hover image is restored by the matching MouseLeave handler.
            this.buttonYespost.Image = N_Share.Properties.Resources.btn_yesgetit_hov;
        }
        private void buttonYespost_MouseLeave(object sender, EventArgs e)
        {
            this.buttonYespost.Image = N_Share.Properties.Resources.btn_yesgetit;
        }
        private void buttonNot_MouseEnter(object sender, EventArgs e)
        {
            this.buttonNot.Image = N_Share.Properties.Resources.btn_notnow_hov;
        }
        private void buttonNot_MouseLeave(object sender, EventArgs e)
        {
            this.buttonNot.Image = N_Share.Properties.Resources.btn_notnow;
        }
        private void buttonNotagain_MouseEnter(object sender, EventArgs e)
        {
            this.buttonNotagain.Image = N_Share.Properties.Resources.btn_dontshowagain_hov;
        }
        private void buttonNotagain_MouseLeave(object sender, EventArgs e)
        {
            this.buttonNotagain.Image = N_Share.Properties.Resources.btn_dontshowagain;
        }
    }
}
