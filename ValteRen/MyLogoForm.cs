/*
 * Runs as a chain of callbacks. The constructor starts the session, and the sign-in result and
 * then the database read come back through events that are posted to the form's thread with
 * BeginInvoke; only after both is the chooser page shown. The current logo is fetched on a worker
 * thread, and a picked file is uploaded through LibraryDB, whose completion returns the same way.
 * Three full-size panels act as the sign-in, chooser and upgrade pages, and _logoImageID carries
 * the current logo between the steps.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using LanbeTor;
using N_Database;
using ValteRen.Properties;
using WeldeTec;

namespace ValteRen
{
    /// <summary>
    /// My Logo and My Templates (isTemplate). Signs in through the shared session, reads the
    /// library database and shows the user's current logo; the user browses for an image file,
    /// which is added to the private library and, for the logo, set as the default logo. A user
    /// whose security profile has no private library gets the upgrade page instead.
    /// </summary>
    public class MyLogoForm : Form
    {
        /// <summary>
        /// Matches the login-done event's bool argument, so LoginDone can be posted with
        /// BeginInvoke.
        /// </summary>
        private delegate void LoginDoneDelegate(bool isLoginSuccess);

        private Microsoft.Office.Interop.PowerPoint.Application _application;
        private Settings _settings;
        private ClientComService _comService;
        private Database _database;
        private bool _isTemplate;
        private LibraryDB _libraryDB;
        /// <summary>
        /// Zero means no current logo. It stays zero for templates, which skips the download in
        /// ShowCurrentImage.
        /// </summary>
        private int _logoImageID;
        /// <summary>
        /// Set between a valid pick and its Save or Discard. A logo download that finishes
        /// meanwhile checks it and leaves the pick on screen.
        /// </summary>
        private string _selectedFile;

        private System.ComponentModel.IContainer components;
        private Panel panelLogin;
        private PictureBox pictureBoxLoading;
        private Label labelLogin;
        private Panel panelChooser;
        private Label labelHeader;
        private Label labelMsg;
        private PictureBox pictureBoxImage;
        private Label labelStatus;
        private Button buttonSelect;
        private Button buttonSave;
        private Button buttonDiscard;
        private Panel panelUpgrade;
        private Label labelUpgrade;
        private Button buttonUpgrade;
        private ToolTip toolTip1;

        #region Constructor

        /// <summary>
        /// Shows the sign-in page while the session logs in. DialogResult is Abort when the
        /// session can't be started; the ribbon then doesn't show the form.
        /// </summary>
        public MyLogoForm(Microsoft.Office.Interop.PowerPoint.Application application, Settings settings,
                          ClientComService comService, Database database, bool isTemplate)
        {
            InitializeComponent();

            _application = application;
            _settings = settings;
            _comService = comService;
            _database = database;
            _isTemplate = isTemplate;
            // Uploads go to the user's private library. The completion callback is set here,
            // before any Save can start an upload.
            _libraryDB = new LibraryDB(_comService, _database, LibraryDB.TypeOfLibrary.Private);
            _libraryDB._uploadDone = UploadDone;

            // The form caption and the header share one string, picked by isTemplate like the
            // message below.
            Text = labelHeader.Text = isTemplate ? Resources.MyTemplateHeadr : Resources.MyLogoHeadr;
            labelMsg.Text = isTemplate ? Resources.MyTemplateMsg : Resources.MyLogoMsg;
            toolTip1.SetToolTip(buttonSelect, Resources.TooltipSelect);
            toolTip1.SetToolTip(buttonSave, Resources.TooltipSave);
            toolTip1.SetToolTip(buttonDiscard, Resources.TooltipDiscard);

            Log.OpenLogFile(_settings.LogDirectory);
            // The handle is made before sign-in starts, so a result raised at once can be posted
            // to the UI thread.
            CreateHandle();
            labelLogin.Text = Resources.LoginInProcess;
            try
            {
                // Start's result decides the path: true waits for the login-done event, while
                // false goes straight on as a successful sign-in.
                if (_comService.Start(_settings.ComServiceURI, _settings.Username, _settings.Password, _settings.ClientSN, _settings.TrackId,
                                      _settings.VersionMajor, _settings.VersionMinor, _settings.VersionBuild, _settings.VersionRevision,
                                      PowerPointVersion.GetPowerpointVersion(application), _settings.ProxyServer, _settings.ProxyPort))
                {
                    _comService._loginDoneEvent += LoginFinished;
                }
                else
                {
                    LoginDone(true);
                }
            }
            catch (Exception ex)
            {
                // Only an exception here aborts the form; a sign-in that fails later only changes
                // the sign-in page.
                Log.WriteError("Exception at starting the session of " + Text, ex);
                MessageBox.Show(Resources.LoginFailed + " " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Abort;
            }
        }

        #endregion

        #region Login and database

        /// <summary>
        /// Handler of the session's login-done event. It only posts the result to the form's
        /// thread, where LoginDone touches the controls.
        /// </summary>
        private void LoginFinished(bool isLoginSuccess)
        {
            try
            {
                BeginInvoke(new LoginDoneDelegate(LoginDone), isLoginSuccess);
            }
            catch (Exception ex)
            {
                // BeginInvoke throws when the form's handle is gone, e.g. after the form was
                // closed; the result is then dropped and logged.
                Log.WriteLine(Log.MsgType.Error, "Exception in LoginFinished - BeginInvoke! Error = " + ex.Message);
            }
        }

        /// <summary>
        /// Without a private library the upgrade page is shown; otherwise the database is read
        /// (on its own thread when parts changed) before the chooser opens.
        /// </summary>
        private void LoginDone(bool isLoginSuccess)
        {
            if (!isLoginSuccess)
            {
                ShowFailed(Resources.LoginFailed + "\n" + _comService.GetErrMessage());
                return;
            }
            // Checked before the database is read, so a user without a private library never waits
            // for the read.
            if (!_comService.GetUserSecurityProfile().HasPrivateLibrary)
            {
                panelLogin.Visible = false;
                panelUpgrade.Visible = true;
                return;
            }
            labelLogin.Text = Resources.UpdatingDatabase;
            // A true return means the read finishes later and raises the done event; false means
            // there is nothing to wait for.
            if (_database.ReadDatabase())
            {
                _database._dbDoneReadingEvent += DatabaseFinished;
            }
            else
            {
                DatabaseDone();
            }
        }

        private void DatabaseFinished()
        {
            // Removed first, so this handler runs for one read only, even if the database raises
            // the event again later.
            _database._dbDoneReadingEvent -= DatabaseFinished;
            try
            {
                BeginInvoke(new MethodInvoker(DatabaseDone));
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception in DatabaseFinished - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void DatabaseDone()
        {
            // Any status other than OK leaves the sign-in page up, with the failure image and the
            // database's message.
            if (_database.GetStatus() != Database.DBStatus.OK)
            {
                ShowFailed(_database.GetErrMessage());
                return;
            }
            _logoImageID = _isTemplate ? 0 : _database.getLogoImageID();
            ShowCurrentImage();
            panelLogin.Visible = false;
            panelChooser.Visible = true;
        }

        /// <summary>
        /// Nothing is re-enabled here, and the form stays on the sign-in page.
        /// </summary>
        private void ShowFailed(string msg)
        {
            pictureBoxLoading.Image = Resources.loadingFailed;
            labelLogin.Text = msg;
        }

        #endregion

        #region Chooser

        /// <summary>
        /// The current logo is downloaded from the file server into the temp folder; no logo shows
        /// the empty image, a failed download the not-found image. Downloadfile waits for a
        /// completion WebClient posts to the calling thread's context, so it runs on a worker
        /// thread, never on the UI thread.
        /// </summary>
        private void ShowCurrentImage()
        {
            // Resets to the stored logo: any pick is dropped, Save and Discard are turned off, and
            // the empty image shows until the download answers.
            _selectedFile = null;
            buttonSave.Enabled = buttonDiscard.Enabled = false;
            labelStatus.Text = "";
            SetImage(Resources.noImage);
            if (_logoImageID == 0)
                return;
            string path = _database.getImagePathByID(_logoImageID);
            Thread downloadThread = new Thread(() => DownloadCurrentImage(path));
            downloadThread.Name = "Logo Download Thread";
            downloadThread.IsBackground = true;
            downloadThread.Start();
        }

        private void DownloadCurrentImage(string path)
        {
            // TempDirectory is concatenated directly, so it must end with a separator. A null path
            // yields no download, and the not-found image is shown.
            string local = _settings.TempDirectory + Path.GetFileName(path);
            bool isDownloaded = path != null && _comService._httpFileService.Downloadfile(path, local);
            try
            {
                // The result is posted back because the picture box and the status label belong to
                // the UI thread.
                BeginInvoke(new Action<bool, string>(CurrentImageDownloaded), isDownloaded, local);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception in DownloadCurrentImage - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void CurrentImageDownloaded(bool isDownloaded, string local)
        {
            // An image the user picked meanwhile stays shown.
            if (_selectedFile != null)
                return;
            if (isDownloaded)
            {
                // LoadImage returns null for a file that is not an image, which leaves the box
                // empty with no status message.
                SetImage(LoadImage(local));
            }
            else
            {
                SetImage(Resources.imageNotFound);
                labelStatus.Text = Resources.imageNotFoundMsg;
            }
        }

        private void SetImage(Image image)
        {
            // The replaced image is disposed to free its memory. Setting the image already shown
            // keeps it, because disposing it would break the picture box.
            Image old = pictureBoxImage.Image;
            pictureBoxImage.Image = image;
            if (old != null && old != image)
                old.Dispose();
        }

        /// <summary>
        /// A copy of the file's image, so the file is not kept open; null when it is no image.
        /// </summary>
        private static Image LoadImage(string filename)
        {
            try
            {
                using (Image image = Image.FromFile(filename))
                {
                    // The copy is made inside the using block, so the original, and with it the
                    // lock on the file, is released on return.
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Resources.BrowseImageFilesFormMsg;
                // The filter only steers the dialog; SelectImageFile checks the extension again,
                // since the user can still type any name.
                dialog.Filter = "Image files (*.png, *.jpeg, *.jpg)|*.png;*.jpeg;*.jpg";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectImageFile(dialog.FileName);
            }
        }

        /// <summary>
        /// Only .png, .jpeg and .jpg files that load as images are taken; the image is shown and
        /// waits for Save or Discard.
        /// </summary>
        private bool SelectImageFile(string filename)
        {
            // Lower-casing lets Logo.PNG pass. A name without an extension gives an empty string
            // and is refused.
            string ext = Path.GetExtension(filename).ToLower();
            Image image = (ext == ".png" || ext == ".jpeg" || ext == ".jpg") ? LoadImage(filename) : null;
            if (image == null)
            {
                // infoOnly is true, so a bad pick is only shown to the user and is not logged at
                // the server.
                ShowMessage(Resources.MessageInvalidImageFile, filename, true);
                return false;
            }
            _selectedFile = filename;
            SetImage(image);
            labelStatus.Text = "";
            buttonSave.Enabled = buttonDiscard.Enabled = true;
            return true;
        }

        private void buttonDiscard_Click(object sender, EventArgs e)
        {
            ShowCurrentImage();
        }

        /// <summary>
        /// The selected image is uploaded to the private library on LibraryDB's thread; UploadDone
        /// continues.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (_selectedFile == null)
                return;
            ImageInfo image = new ImageInfo();
            image.Name = Path.GetFileNameWithoutExtension(_selectedFile);
            image.Filename = _selectedFile;
            image.Path = "";
            image.Active = true;
            image.Contrast = "Natural";
            image.Source = "";
            // The size comes from the copy in the picture box, which at this point is the selected
            // image set by SelectImageFile.
            image.Width = pictureBoxImage.Image.Width;
            image.Height = pictureBoxImage.Image.Height;
            image.DomainID = _comService.GetUserDomainID();
            image.UserID = _comService.GetUserId();
            image.ImageType = "image";
            image.Keywords = new ImageInfoKeyword[0];

            // All three buttons stay off until UploadDoneOnForm runs, so no second Save or new
            // pick can overlap the upload.
            buttonSelect.Enabled = buttonSave.Enabled = buttonDiscard.Enabled = false;
            labelStatus.Text = Resources.UpdatingDatabase;
            if (!_libraryDB.AddToDatabase(image))
            {
                // A refused start takes the same path as a failed upload, so the buttons come back
                // and the error is shown.
                UploadDoneOnForm(null);
            }
        }

        private void UploadDone(ImageInfo uploaded)
        {
            try
            {
                // This is LibraryDB's callback. The result is handled on the form's thread, and a
                // null result means failure.
                BeginInvoke(new Action<ImageInfo>(UploadDoneOnForm), uploaded);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception in UploadDone - BeginInvoke! Error = " + ex.Message);
            }
        }

        /// <summary>
        /// The uploaded image becomes the default logo (the server moves the logo keyword from the
        /// previous one); a template stays in the private library.
        /// </summary>
        private void UploadDoneOnForm(ImageInfo uploaded)
        {
            buttonSelect.Enabled = true;
            labelStatus.Text = "";
            if (uploaded == null)
            {
                // Save and Discard come back with the pick still shown, so the user can try the
                // same image again.
                buttonSave.Enabled = buttonDiscard.Enabled = true;
                ShowMessage(Resources.AddImageToDBFailed, _libraryDB.GetErrorMsg(), false);
                return;
            }
            // After success, the uploaded image stays on screen while Save and Discard remain
            // disabled from the Save click.
            _selectedFile = null;
            if (_isTemplate)
                return;
            // Passes the old and the new ID. On success the new ID is kept, so a later Discard
            // reloads the new logo.
            if (_comService._dbService.SetMyDefaultLogo(_logoImageID, uploaded.ID))
            {
                _logoImageID = uploaded.ID;
                labelStatus.Text = Resources.SetLogoSuccess;
            }
            else
            {
                ShowMessage(Resources.SetLogoFailed, _comService._dbService.GetErrorMsg(), false);
            }
        }

        /// <summary>
        /// infoOnly: advice to the user; otherwise a failure that is logged at the server and can
        /// be sent to support.
        /// </summary>
        private void ShowMessage(string mainMessage, string detailMessage, bool infoOnly)
        {
            // Only failures reach the server log; advice goes to the dialog alone.
            if (!infoOnly)
                _comService.LogUpdate(mainMessage, detailMessage);
            using (N_MessageForm.MessageForm dlg = new N_MessageForm.MessageForm(_comService, null, infoOnly))
            {
                dlg.Message(mainMessage, detailMessage);
                dlg.ShowDialog(this);
            }
        }

        #endregion

        #region Upgrade

        /// <summary>
        /// The upgrade is made in the account form, as from the ribbon's other upgrade buttons.
        /// </summary>
        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            Close();
            // The account form gets the same application, settings, session and database, and it
            // is disposed when its dialog returns.
            using (TalneMex.AccountForm account = new TalneMex.AccountForm(_application, _settings, _comService, _database))
            {
                account.ShowDialog();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing keeps a sign-in or database read that ends after the form is gone
                // from calling into it. Removing a handler that was never added does nothing.
                _comService._loginDoneEvent -= LoginFinished;
                _database._dbDoneReadingEvent -= DatabaseFinished;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three panels fill the form, and only panelLogin starts visible; the code switches
        /// pages by setting Visible alone.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelLogin = new Panel();
            this.pictureBoxLoading = new PictureBox();
            this.labelLogin = new Label();
            this.panelChooser = new Panel();
            this.labelHeader = new Label();
            this.labelMsg = new Label();
            this.pictureBoxImage = new PictureBox();
            this.labelStatus = new Label();
            this.buttonSelect = new Button();
            this.buttonSave = new Button();
            this.buttonDiscard = new Button();
            this.panelUpgrade = new Panel();
            this.labelUpgrade = new Label();
            this.buttonUpgrade = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // panelLogin
            // 
            this.panelLogin.BackgroundImage = Resources.bg_login;
            this.panelLogin.BackgroundImageLayout = ImageLayout.Center;
            this.panelLogin.Controls.Add(this.pictureBoxLoading);
            this.panelLogin.Controls.Add(this.labelLogin);
            this.panelLogin.Dock = DockStyle.Fill;
            this.panelLogin.Name = "panelLogin";
            this.pictureBoxLoading.Image = Resources.loading;
            this.pictureBoxLoading.Location = new Point(200, 90);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new Size(120, 120);
            this.pictureBoxLoading.SizeMode = PictureBoxSizeMode.CenterImage;
            this.labelLogin.Location = new Point(60, 220);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new Size(400, 60);
            this.labelLogin.TextAlign = ContentAlignment.TopCenter;
            // 
            // panelChooser
            // 
            this.panelChooser.BackgroundImage = Resources.bg_editBasic;
            this.panelChooser.Controls.AddRange(new Control[] { this.labelHeader, this.labelMsg, this.pictureBoxImage, this.labelStatus,
                                                                 this.buttonSelect, this.buttonSave, this.buttonDiscard });
            this.panelChooser.Dock = DockStyle.Fill;
            this.panelChooser.Name = "panelChooser";
            this.panelChooser.Visible = false;
            this.labelHeader.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelHeader.Location = new Point(20, 12);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new Size(480, 26);
            this.labelMsg.Location = new Point(20, 42);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new Size(480, 40);
            this.pictureBoxImage.BackgroundImage = Resources.bg_imageThumb;
            this.pictureBoxImage.Location = new Point(20, 90);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new Size(320, 200);
            this.pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.labelStatus.Location = new Point(20, 300);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(480, 20);
            this.buttonSelect.Location = new Point(360, 90);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new Size(140, 28);
            this.buttonSelect.Text = "Browse...";
            this.buttonSelect.Click += new EventHandler(this.buttonSelect_Click);
            this.buttonSave.Enabled = false;
            this.buttonSave.Image = Resources.btn_save;
            this.buttonSave.Location = new Point(360, 226);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(140, 28);
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonDiscard.Enabled = false;
            this.buttonDiscard.Location = new Point(360, 262);
            this.buttonDiscard.Name = "buttonDiscard";
            this.buttonDiscard.Size = new Size(140, 28);
            this.buttonDiscard.Text = "Discard";
            this.buttonDiscard.Click += new EventHandler(this.buttonDiscard_Click);
            // 
            // panelUpgrade
            // 
            this.panelUpgrade.Controls.Add(this.labelUpgrade);
            this.panelUpgrade.Controls.Add(this.buttonUpgrade);
            this.panelUpgrade.Dock = DockStyle.Fill;
            this.panelUpgrade.Name = "panelUpgrade";
            this.panelUpgrade.Visible = false;
            this.labelUpgrade.Location = new Point(60, 90);
            this.labelUpgrade.Name = "labelUpgrade";
            this.labelUpgrade.Size = new Size(400, 60);
            this.labelUpgrade.Text = Resources.UpgradeMsg;
            this.labelUpgrade.TextAlign = ContentAlignment.TopCenter;
            this.buttonUpgrade.BackgroundImage = Resources.btn_upgrade;
            this.buttonUpgrade.Location = new Point(190, 170);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new Size(140, 32);
            this.buttonUpgrade.Text = "Upgrade";
            this.buttonUpgrade.Click += new EventHandler(this.buttonUpgrade_Click);
            // 
            // MyLogoForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(520, 330);
            this.Controls.Add(this.panelChooser);
            this.Controls.Add(this.panelUpgrade);
            this.Controls.Add(this.panelLogin);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MyLogoForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
