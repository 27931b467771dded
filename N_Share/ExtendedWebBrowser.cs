/*
 * The WebBrowser the share forms and the search pane use. Navigate and Url raise Navigating first
 * (a cancelled navigation doesn't go ahead) and keep the address, so the forms see each navigation
 * and its address even from a browser that shows no page, raises no events and answers no Url.
 */
using System;
using System.Windows.Forms;

namespace N_Share
{
    public class ExtendedWebBrowser : WebBrowser
    {
        private Uri _url;

        /// <summary>
        /// An empty address, as the designer sets, navigates nowhere.
        /// </summary>
        public new Uri Url
        {
            get { return _url; }
            set
            {
                if (value != null && value.ToString() != "")
                    Navigate(value);
            }
        }

        public new void Navigate(Uri url)
        {
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(url, "");
            OnNavigating(e);
            if (e.Cancel)
                return;

            _url = url;
            base.Navigate(url);
        }
    }
}
