/*
 * The window the search pane opens for a presentation link. Open downloads the file into the temp
 * folder and opens it in PowerPoint; Save downloads it there too and copies it where the user
 * picks. A failed download is shown and leaves the window open.
 */
namespace SybeLix
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Net;
  using System.Windows.Forms;
  using ClientUtilities;

  public class FormOpenSave : Form
  {
    private Label labelFile;
    private Button buttonOpen;
    private Button buttonSave;
    private Button buttonCancel;

    /// <summary>
    /// Must be an absolute address, because fileName parses it with new Uri; a relative or
    /// malformed one throws already in the constructor, when the label is set.
    /// </summary>
    private string _url;
    /// <summary>
    /// Joined to the file name by plain concatenation, so it has to end with a separator, e.g.
    /// C:\Temp\ plus deck.pptx.
    /// </summary>
    private string _tempDir;
    private Microsoft.Office.Interop.PowerPoint.Application _application;

    public FormOpenSave(string url, string tempDir, Microsoft.Office.Interop.PowerPoint.Application application)
    {
      InitializeComponent();
      this._url = url;
      this._tempDir = tempDir;
      this._application = application;
      this.labelFile.Text = fileName();
    }

    private void InitializeComponent()
    {
      this.labelFile = new Label();
      this.buttonOpen = new Button();
      this.buttonSave = new Button();
      this.buttonCancel = new Button();
      this.SuspendLayout();
      this.labelFile.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.labelFile.Location = new Point(12, 12);
      this.labelFile.Name = "labelFile";
      this.labelFile.Size = new Size(336, 40);
      this.buttonOpen.Location = new Point(12, 60);
      this.buttonOpen.Name = "buttonOpen";
      this.buttonOpen.Size = new Size(108, 26);
      this.buttonOpen.Text = "Open";
      this.buttonOpen.Click += new EventHandler(this.buttonOpen_Click);
      this.buttonSave.Location = new Point(126, 60);
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.Size = new Size(108, 26);
      this.buttonSave.Text = "Save As...";
      this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
      this.buttonCancel.Location = new Point(240, 60);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new Size(108, 26);
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
      this.ClientSize = new Size(360, 98);
      this.Controls.Add(this.labelFile);
      this.Controls.Add(this.buttonOpen);
      this.Controls.Add(this.buttonSave);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormOpenSave";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Download Presentation";
      this.TopMost = true;
      this.ResumeLayout(false);
    }

    private string fileName()
    {
      // Only the last segment of the path is kept and the query is left out, e.g. the path
      // /files/deck.pptx with the query ?id=7 gives deck.pptx.
      return Path.GetFileName(new Uri(_url).LocalPath);
    }

    /// <summary>
    /// Returns the downloaded file in the temp folder, or null once the failure is shown.
    /// </summary>
    private string download()
    {
      string file = _tempDir + fileName();
      this.labelFile.Text = "Downloading " + fileName() + "...";
      // The download below blocks the UI thread, so pending messages are pumped once to paint the
      // new label text first.
      Application.DoEvents();
      try
      {
        using (WebClient client = new WebClient())
          client.DownloadFile(_url, file);
        return file;
      }
      catch (Exception e)
      {
        Log.WriteLine(Log.MsgType.TRACE_ERROR, "Exception at download presentation. Error=" + e.Message);
        // The label goes back to the bare file name, so the window is ready for another try.
        this.labelFile.Text = fileName();
        MessageBox.Show("Cannot download the presentation.\n" + e.Message, "Download Presentation", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }
    }

    private void buttonOpen_Click(object sender, EventArgs e)
    {
      string file = download();
      if (file == null)
        return;

      this._application.Presentations.Open(file);
      this.Close();
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
      SaveFileDialog dialog = new SaveFileDialog();
      dialog.FileName = fileName();
      dialog.Filter = "PowerPoint Presentations|*.ppt;*.pptx;*.pps|All Files|*.*";
      // The target is asked for before downloading, so a cancelled picker costs no download.
      if (dialog.ShowDialog() != DialogResult.OK)
        return;

      string file = download();
      if (file == null)
        return;

      // The temp copy stays behind. Overwriting is allowed because the save dialog already asks
      // before replacing an existing file.
      File.Copy(file, dialog.FileName, true);
      this.Close();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }
  }
}
