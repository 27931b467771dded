namespace SybeLix
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.Office.Interop.PowerPoint;
    using N_Share;
    using ClientUtilities;

  public partial class ControlSearchPresentations : UserControl
  {
    private enum SearchStates
    {
      PRESENTATIONS,
      WEB
    }

    private const string DEFAULT_TEXT = "Enter presentation keywords";

    /// <summary>
    /// Starts as PRESENTATIONS, the first member, which matches the orange label set in the
    /// designer.
    /// </summary>
    private SearchStates searchState;

    private string _tempDir;
    private Microsoft.Office.Interop.PowerPoint.Application _application;
    private int _csn;

    public ControlSearchPresentations(string tempDir, Microsoft.Office.Interop.PowerPoint.Application application, int csn)
    {
      InitializeComponent();
      this.textBoxSearch.Text = DEFAULT_TEXT;
      this._application = application;
      this._tempDir = tempDir;
      this._csn = csn;

      this.textBoxSearch.Focus();
    }

    private void search()
    {
      // While the box holds the placeholder or nothing, no search runs and no usage event is sent.
      if (isTextDefault() || this.textBoxSearch.Text == "")
        return;

      // Spaces become '+', so "sales deck" is sent as "sales+deck"; the query also escapes the
      // other special characters.
      string searchTxt = this.textBoxSearch.Text.Replace(' ', '+');
      string queryTxt = Uri.EscapeDataString(this.textBoxSearch.Text).Replace("%20", "+");

      if (this.searchState == SearchStates.PRESENTATIONS)
      {
        this.browser.Url = new Uri("http://search.conduit.com/Results.aspx?ctid=CTID_PLACEHOLDER&searchsource=46&q=filetype%3Appt+" + queryTxt);
        this.labelClinkLinkToOpen.Visible = true;
      }
      else
        this.browser.Url = new Uri("http://search.conduit.com/Results.aspx?ctid=CTID_PLACEHOLDER&searchsource=46&q=" + queryTxt);

      sendEventSearch(_csn, searchTxt);
    }

    private bool isTextDefault()
    {
      if (this.textBoxSearch.Text == DEFAULT_TEXT)
        return true;

      return false;
    }

    private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      // Lowercased so that "DECK.PPTX" also matches.
      string link = e.Url.ToString().ToLower();

      if (link.EndsWith(".ppt") || link.EndsWith(".pptx") || link.EndsWith(".pps"))
      {
        // Cancelling keeps the browser on the results page. The open-or-save window takes the file
        // instead, and the loading indicator is not shown.
        e.Cancel = true;

        FormOpenSave openSave = new FormOpenSave(e.Url.ToString(), _tempDir, _application);
        openSave.Visible = true;
      }
      else
        this.pictureBoxLoading.Visible = true;
    }

    private void sendEventSearch(int csn, string ur)
    {
      // Reporting failures are only logged, so they never interrupt a search.
      try
      {
        HttpSendEvent sendEvent = new HttpSendEvent();
        sendEvent.SendEvent("Search", csn, 0, "", "", ur, 0f, Environment.MachineName);
      }
      catch (Exception e)
      {
        Log.WriteLine(Log.MsgType.TRACE_ERROR, "Exception at sendEventSearch. Error=" + e.Message);
      }
    }

    private void pictureBoxMagGlass_Click(object sender, EventArgs e)
    {
      if (this.textBoxSearch.Text == "")
        return;

      search();
    }

    private void textBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
    {
      this.textBoxSearch.ForeColor = Color.Black;

      // KeyPress fires before the character is inserted, so the first typed key lands in the box
      // after the placeholder is cleared.
      if (isTextDefault())
        this.textBoxSearch.Text = "";

      if (e.KeyChar == '\r' && this.textBoxSearch.Text != "")
      {
        e.Handled = true;
        search();
      }
    }

    private void LabelSearchWeb_Click(object sender, EventArgs e)
    {
      if (this.searchState == SearchStates.WEB)
        return;

      this.labelSearchPresentations.ForeColor = Color.White;
      this.LabelSearchWeb.ForeColor = Color.DarkOrange;
      this.labelClinkLinkToOpen.Visible = false;

      this.searchState = SearchStates.WEB;

      // Switching modes re-runs the current text in the new mode.
      search();
    }

    private void labelSearchPresentations_Click(object sender, EventArgs e)
    {
      if (this.searchState == SearchStates.PRESENTATIONS)
        return;

      this.labelSearchPresentations.ForeColor = Color.DarkOrange;
      this.LabelSearchWeb.ForeColor = Color.White;

      this.searchState = SearchStates.PRESENTATIONS;

      search();
    }

    private void textBoxSearch_Click(object sender, System.EventArgs e)
    {
      if (isTextDefault())
        this.textBoxSearch.Text = "";
    }

    private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      this.pictureBoxLoading.Visible = false;
    }
  }
}
