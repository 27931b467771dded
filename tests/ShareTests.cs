/*
 * Exercises the share forms and the presentation search pane against the server fixture, calling
 * the private click handlers directly instead of pressing buttons. The Get and Click helpers reach
 * private fields and handlers by reflection, Login opens a session through the fixture, and Deck
 * creates real decks through PowerPoint automation. Each test shows a form or pane, clicks, and
 * then checks the browser URL, the text boxes, the downloaded bytes or the server log.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ClientComServices;
using N_Share;
using SybeLix;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace DraviMex.Tests
{
    /// <summary>Share forms and the search pane against the server stand-in, driven through the methods behind their buttons.</summary>
    public class ShareTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;
        /// <summary>
        /// Unique per test instance; the trailing "/" lets file names be appended directly, as in
        /// _dir + "publish_1.pptx".
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "share_" + Guid.NewGuid().ToString("N")) + "/";

        public ShareTests(ServerFixture server)
        {
            _server = server;
            Directory.CreateDirectory(_dir);
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelt name makes GetField return null, so
        /// the call fails with a NullReferenceException.
        /// </summary>
        private static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls a private event handler with a null sender and EventArgs.Empty; exceptions thrown
        /// inside it arrive wrapped in a TargetInvocationException.
        /// </summary>
        private static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        private ClientComService Login()
        {
            bool ok;
            // Fails the test at once if the fixture refuses the login, so later failures are not
            // caused by a missing session.
            ClientComService com = _server.Login("demo@example.com", "demo", out ok);
            Assert.True(ok);
            return com;
        }

        private string Deck(string path)
        {
            // Each call starts its own PowerPoint Application and saves an empty presentation at
            // the given path.
            new PowerPoint.Application().Presentations.Add().SaveAs(path);
            return path;
        }

        [Fact]
        public void TwitterShareUploadsTheCopyAndTweetsTitleAndLink()
        {
            string deck = Deck(_dir + "publish_1.pptx");
            using (FormTwitter form = new FormTwitter(deck, "Sales", false, Login()))
            {
                form.Show();
                Click(form, "ButtonShare_Click");
                string tweet = Get<ExtendedWebBrowser>(form, "webBrowser").Url.OriginalString;
                Assert.StartsWith("http://twitter.com/intent/tweet?", tweet);
                // The pattern needs an "&" after the value, so it only works while text is not the
                // last query parameter.
                Assert.Equal("Check out this presentation: Sales (shared using http://VelleTec.com).", WebUtility.UrlDecode(Regex.Match(tweet, "&text=([^&]*)&").Groups[1].Value));
                string link = WebUtility.UrlDecode(Regex.Match(tweet, "&url=([^&]*)&").Groups[1].Value);
                // Proves the uploaded copy is byte for byte the local deck, fetched back through
                // the link taken from the tweet URL.
                Assert.Equal(File.ReadAllBytes(deck), new WebClient().DownloadData(link));
                Assert.Contains("Stat share: demo@example.com Twitter", File.ReadAllText(Path.Combine(_server.DataDir, "server.log")));
            }
        }

        [Fact]
        public void FacebookShareOpensTheSharerOnTheLink()
        {
            string deck = Deck(_dir + "publish_3.pptx");
            using (FormFacebook form = new FormFacebook(deck, "Plan", true, _dir + "publish_3.png", Login()))
            {
                form.Show();
                Click(form, "ButtonShare_Click");
                Uri sharer = Get<ExtendedWebBrowser>(form, "webBrowser").Url;
                Assert.Equal("http://www.facebook.com/sharer.php", sharer.GetLeftPart(UriPartial.Path));
                // The u parameter must begin with the escaped file URI of the server, with any
                // path before the deck name, and t must carry the title; the match ignores case.
                Assert.Matches(new Regex("u=" + Regex.Escape(Uri.EscapeDataString(_server.FileUri)) + ".*publish_3.pptx&t=Plan", RegexOptions.IgnoreCase), sharer.OriginalString);
                Assert.Contains("Stat share: demo@example.com FaceBook", File.ReadAllText(Path.Combine(_server.DataDir, "server.log")));
            }
        }

        [Fact]
        public void SlideShareShowsTheServersLink()
        {
            using (FormSlideShare form = new FormSlideShare(Deck(_dir + "publish_2.pptx"), "Q3", true, Login()))
            {
                form.Show();
                Click(form, "ButtonShare_Click");
                TextBox link = Get<TextBox>(form, "textBoxLink");
                Assert.True(link.Visible);
                // Expects exactly one path segment between /uploads/ and the file name.
                Assert.Matches("^" + Regex.Escape(_server.FileUri) + "/uploads/[^/]+/publish_2.pptx$", link.Text);
            }
        }

        [Fact]
        public void FailedUploadShowsTheErrorAndOffersRetry()
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it can only fire while the modal
            // error box runs its message loop; it polls every 200 ms for the box.
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Upload Failed");
                if (box == null) return;
                answer.Stop();
                shown = box.Text;
                // Setting DialogResult closes the modal box and hands Retry back to the form's
                // code.
                box.DialogResult = DialogResult.Retry;
            };
            answer.Start();
            // The deck file does not exist, which is what makes the upload fail.
            using (FormSlideShare form = new FormSlideShare(_dir + "missing.pptx", "Q3", false, Login()))
            {
                form.Show();
                Click(form, "ButtonShare_Click");
                Assert.Equal("Upload Failed", shown);
                // After Retry the form stays open with the share button enabled and no link shown.
                Assert.False(form.IsDisposed);
                Assert.True(Get<PictureBox>(form, "buttonShare").Enabled);
                Assert.False(Get<TextBox>(form, "textBoxLink").Visible);
            }
        }

        /// <summary>
        /// The pane is placed on a shown Form so its controls get handles and its browser can
        /// navigate; the caller must close host.
        /// </summary>
        private static ControlSearchPresentations Pane(string tempDir, PowerPoint.Application app, out Form host)
        {
            ControlSearchPresentations pane = new ControlSearchPresentations(tempDir, app, 7);
            host = new Form();
            host.Controls.Add(pane);
            host.Show();
            return pane;
        }

        [Fact]
        public void SearchPaneQueriesTheKeywordsAndNotThePlaceholder()
        {
            Form host;
            ControlSearchPresentations pane = Pane(_dir, new PowerPoint.Application(), out host);
            ExtendedWebBrowser browser = Get<ExtendedWebBrowser>(pane, "browser");
            Click(pane, "pictureBoxMagGlass_Click");
            // With the box still in its starting state the click navigates nowhere.
            Assert.Null(browser.Url);

            Get<TextBox>(pane, "textBoxSearch").Text = "sales deck";
            Click(pane, "pictureBoxMagGlass_Click");
            // Keywords follow "filetype:ppt", with the colon escaped as %3A and spaces written as
            // "+".
            Assert.Equal("http://search.conduit.com/Results.aspx?ctid=CTID_PLACEHOLDER&searchsource=46&q=filetype%3Appt+sales+deck", browser.Url.OriginalString);
            host.Close();
        }

        [Fact]
        public void PresentationLinkDownloadsAndOpensInPowerPoint()
        {
            Directory.CreateDirectory(Path.Combine(_server.DataDir, "decks"));
            // Placed under the server data folder so the deck can be reached through the fixture's
            // file URI.
            Deck(Path.Combine(_server.DataDir, "decks", "sales.pptx"));
            PowerPoint.Application app = new PowerPoint.Application();
            Form host;
            ControlSearchPresentations pane = Pane(_dir, app, out host);

            Get<ExtendedWebBrowser>(pane, "browser").Navigate(new Uri(_server.FileUri + "/decks/sales.pptx"));
            // Navigating to a .pptx raises the open/save dialog; Single also asserts that exactly
            // one is open.
            FormOpenSave openSave = Application.OpenForms.OfType<FormOpenSave>().Single();
            Click(openSave, "buttonOpen_Click");

            // After Open, the browser is reset, the deck is copied into the pane's temp folder and
            // PowerPoint opens it from there.
            Assert.Null(Get<ExtendedWebBrowser>(pane, "browser").Url);
            Assert.Equal(1, app.Presentations.Count);
            Assert.Equal(Path.GetFullPath(_dir + "sales.pptx"), app.Presentations[1].FullName);
            Assert.True(openSave.IsDisposed);
            host.Close();
        }
    }
}
