/*
 * Lets the user give a description and comma-separated keywords either to one new image file
 * before it is added to the library, or to a list of existing images shown one after another.
 * setAddImage or setEditImage must be called before the dialog is shown, because they choose the
 * mode and fill the fields. Save then goes to saveAdd or saveEdit. In add mode, completion comes
 * back through the uploadDone callback, which is marshalled to the UI thread; addDone then reports
 * the failure or closes with OK. The caller reads the outcome afterwards from GetNewImagesInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientComServices;
using LanbeTor;
using N_Database;
using N_MessageForm;
using WeldeTec.Properties;

namespace WeldeTec
{
    /// <summary>
    /// The add-image and edit-keywords dialog. Add: one new file gets a description and keywords
    /// and is uploaded and added through LibraryDB; the dialog closes with OK when the server has
    /// added it. Edit: the selected images are shown one at a time; Save updates the shown one and
    /// goes to the next. GetNewImagesInfo returns the images in the order they were given.
    /// </summary>
    public class EditBasic : Form
    {
        private const int KEYWORD_WEIGHT = 3;

        private readonly ClientComService _comService;
        private readonly LibraryDB _libraryDB;
        private readonly LibraryDB.TypeOfLibrary _typeOfLibrary;

        /// <summary>
        /// Chooses which path Save and GetNewImagesInfo take.
        /// </summary>
        private bool _addMode;
        private string _addFilename;
        private List<ImageInfo> _images;
        private List<string> _thumbnails;
        /// <summary>
        /// Index of the shown image; _images and _thumbnails are read in parallel with it.
        /// </summary>
        private int _current;
        /// <summary>
        /// Set once any edit has been stored; it makes Cancel return OK and GetNewImagesInfo return
        /// the list.
        /// </summary>
        private bool _saved;
        /// <summary>
        /// Only set in add mode, by a successful addDone.
        /// </summary>
        private List<ImageInfo> _newImagesInfo;

        private PictureBox pictureBoxImage;
        private Label labelMessage;
        private TextBox textBoxDescription, textBoxKeywords;
        private Button buttonSave, buttonCancel, buttonPrev, buttonNext;
        private ToolTip toolTip;

        public EditBasic(ClientComService comService, Database database, LibraryDB.TypeOfLibrary typeOfLibrary)
        {
            _comService = comService;
            _typeOfLibrary = typeOfLibrary;
            _libraryDB = new LibraryDB(comService, database, typeOfLibrary);
            // The callback is wired before any upload can start, so addDone is always reachable.
            _libraryDB._uploadDone = uploadDone;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            toolTip = new ToolTip();
            Text = "Keywords";
            ClientSize = new Size(360, 380);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            BackgroundImage = Resources.bg_editBasic;

            pictureBoxImage = new PictureBox { Location = new Point(80, 10), Size = new Size(200, 150), SizeMode = PictureBoxSizeMode.Zoom, BackgroundImage = Resources.bg_imageThumb };
            buttonPrev = new Button { Name = "buttonPrev", Image = Resources.btn_prevImage, Location = new Point(20, 70), Size = new Size(40, 30) };
            buttonNext = new Button { Name = "buttonNext", Image = Resources.btn_nextImage, Location = new Point(300, 70), Size = new Size(40, 30) };
            labelMessage = new Label { Name = "labelMessage", Location = new Point(20, 165), Size = new Size(320, 34) };
            Label labelDescription = new Label { Text = "Description:", Location = new Point(20, 205), AutoSize = true };
            textBoxDescription = new TextBox { Name = "textBoxDescription", Location = new Point(20, 225), Width = 320 };
            Label labelKeywords = new Label { Text = "Keywords (separated by commas):", Location = new Point(20, 255), AutoSize = true };
            textBoxKeywords = new TextBox { Name = "textBoxKeywords", Location = new Point(20, 275), Size = new Size(320, 50), Multiline = true };
            buttonSave = new Button { Name = "buttonSave", Text = "Save", Image = Resources.btn_grayBasic, ImageAlign = ContentAlignment.MiddleCenter, Location = new Point(150, 340), Size = new Size(90, 28) };
            buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(250, 340), Size = new Size(90, 28) };

            toolTip.SetToolTip(buttonPrev, Resources.ToolTipKeywordsPrevious);
            toolTip.SetToolTip(buttonNext, Resources.ToolTipKeywordsNext);
            toolTip.SetToolTip(buttonSave, Resources.ToolTipKeywordsSave);
            toolTip.SetToolTip(buttonCancel, Resources.ToolTipKeywordsCancel);
            toolTip.SetToolTip(textBoxDescription, Resources.ToolTipKeywordsDescription);
            toolTip.SetToolTip(textBoxKeywords, Resources.ToolTipKeywordsKeywords);

            buttonPrev.Click += (s, e) => showImage(_current - 1);
            buttonNext.Click += (s, e) => showImage(_current + 1);
            buttonSave.Click += buttonSave_Click;
            buttonCancel.Click += buttonCancel_Click;

            Controls.AddRange(new Control[] { pictureBoxImage, buttonPrev, buttonNext, labelMessage, labelDescription, textBoxDescription,
                labelKeywords, textBoxKeywords, buttonSave, buttonCancel });
        }

        public void setAddImage(string filename)
        {
            _addMode = true;
            _addFilename = filename;
            buttonPrev.Visible = buttonNext.Visible = false;
            // The default description is the bare file name, e.g. "C:\pics\Beach.JPG" gives
            // "Beach".
            textBoxDescription.Text = Path.GetFileNameWithoutExtension(filename);
            // Lower-cased so that ".JPG" passes the check below.
            string ext = Path.GetExtension(filename).ToLower();
            if ((ext != ".png" && ext != ".jpg" && ext != ".jpeg") || !File.Exists(filename))
            {
                labelMessage.Text = Resources.MessageInvalidImageFile;
                // Save stays disabled, so saveAdd never runs without a picture in the PictureBox
                // to take the width and height from.
                buttonSave.Enabled = false;
                return;
            }
            pictureBoxImage.Image = loadImage(filename);
        }

        public void setEditImage(List<ImageInfo> imageInfoList, List<string> thumbnails)
        {
            _addMode = false;
            _images = imageInfoList;
            _thumbnails = thumbnails;
            if (_images.Count > 1)
                labelMessage.Text = Resources.AddImageFilesFormMsg;
            showImage(0);
        }

        /// <summary>
        /// Null when nothing was added or saved.
        /// </summary>
        public List<ImageInfo> GetNewImagesInfo()
        {
            if (_addMode)
                return _newImagesInfo;
            // The edit list holds the same ImageInfo objects saveEdit changed in place, so its
            // items carry the new names and keywords. Images that were never saved are included
            // too.
            return _saved ? _images : null;
        }

        private void showImage(int index)
        {
            // Out-of-range requests are ignored, so Prev on the first image and Next on the last
            // do nothing.
            if (index < 0 || index >= _images.Count)
                return;
            _current = index;
            ImageInfo image = _images[index];
            textBoxDescription.Text = image.Name;
            textBoxKeywords.Text = keywordsText(image.Keywords);
            pictureBoxImage.Image = loadImage(_thumbnails[index]);
            buttonPrev.Enabled = index > 0;
            buttonNext.Enabled = index < _images.Count - 1;
            // E.g. index 1 of 3 images gives "Keywords (2/3)".
            Text = "Keywords (" + (index + 1) + "/" + _images.Count + ")";
        }

        private static Image loadImage(string filename)
        {
            try
            {
                // A copy, so the file is not kept locked.
                using (Image image = Image.FromFile(filename))
                    return new Bitmap(image);
            }
            catch (Exception)
            {
                // Any failure to read the file gives the resource image, so callers never get
                // null.
                return Resources.imageNotFound;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (_addMode)
                saveAdd();
            else
                saveEdit();
        }

        private void saveAdd()
        {
            ImageInfo image = new ImageInfo();
            image.ID = 0;
            image.Name = textBoxDescription.Text.Trim();
            image.Filename = _addFilename;
            image.Path = "";
            image.Active = true;
            image.Contrast = "Natural";
            image.Cutout = false;
            image.Mood = 0;
            image.Source = "";
            image.DomainID = _comService.GetUserDomainID();
            // Only MY_LIBRARY images are tied to the user; other library types store 0.
            image.UserID = (_typeOfLibrary == LibraryDB.TypeOfLibrary.MY_LIBRARY) ? _comService.GetUserId() : 0;
            image.ImageType = "image";
            image.Width = pictureBoxImage.Image.Width;
            image.Height = pictureBoxImage.Image.Height;
            // With no previous keywords, every word is built fresh with the default weight.
            image.Keywords = GetKeywords(textBoxKeywords.Text, null);

            // Both buttons stay off while the upload runs, so the image cannot be sent twice or
            // the dialog cancelled mid-upload; addDone turns them back on if it fails.
            buttonSave.Enabled = buttonCancel.Enabled = false;
            labelMessage.Text = Resources.LoadingImages;
            // A false return is handled like a failed upload, through addDone with null.
            if (!_libraryDB.AddToDatabase(image))
                addDone(null);
        }

        /// <summary>
        /// Runs on LibraryDB's upload thread.
        /// </summary>
        private void uploadDone(ImageInfo imageInfo)
        {
            // addDone touches controls, so it is posted to the UI thread; null means the upload
            // failed.
            BeginInvoke(new Action<ImageInfo>(addDone), imageInfo);
        }

        private void addDone(ImageInfo imageInfo)
        {
            if (imageInfo == null)
            {
                labelMessage.Text = "";
                // On failure the dialog stays open, so the user can retry or cancel.
                buttonSave.Enabled = buttonCancel.Enabled = true;
                ShowMessageBox(Resources.AddImageToDBFailed, _libraryDB.GetErrorMsg());
                return;
            }
            _newImagesInfo = new List<ImageInfo> { imageInfo };
            DialogResult = DialogResult.OK;
            Close();
        }

        private void saveEdit()
        {
            ImageInfo image = _images[_current];
            string name = image.Name;
            // The old values are kept because the ImageInfo is changed in place before the update.
            // On failure they are put back, so the list never holds text that was not stored.
            ImageInfoKeyword[] keywords = image.Keywords;
            image.Name = textBoxDescription.Text.Trim();
            // Passing the old keywords lets words that are kept keep their weight.
            image.Keywords = GetKeywords(textBoxKeywords.Text, keywords);
            if (!_libraryDB.UpdateDatabase(image))
            {
                image.Name = name;
                image.Keywords = keywords;
                ShowMessageBox(Resources.EditImageToDBFailed, _libraryDB.GetErrorMsg());
                return;
            }
            _saved = true;
            // Saving moves on to the next image; saving the last one closes with OK, e.g. with 3
            // images, saving index 2 closes.
            if (_current < _images.Count - 1)
            {
                showImage(_current + 1);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Images already saved are still handed back.
            DialogResult = _saved ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private static string keywordsText(ImageInfoKeyword[] keywords)
        {
            if (keywords == null)
                return "";
            // E.g. words "red" and "big car" give "red, big car".
            return string.Join(", ", Array.ConvertAll(keywords, k => k.Word));
        }

        /// <summary>
        /// Comma separated, as in a CSV upload: a word kept from before keeps its weight, a new
        /// one gets weight 3; two or more words make a Collocation, else a Noun. Empty gives null.
        /// </summary>
        private static ImageInfoKeyword[] GetKeywords(string value, ImageInfoKeyword[] previous)
        {
            List<ImageInfoKeyword> keywords = new List<ImageInfoKeyword>();
            // Semicolons split too. E.g. "car; red car,,sky" gives "car" as a Noun, "red car" as a
            // Collocation and "sky" as a Noun; the empty piece is dropped.
            foreach (string part in value.Split(new char[] { ',', ';' }))
            {
                string word = part.Trim();
                if (word == "")
                    continue;
                // The match is an exact, case-sensitive comparison, so "Car" does not reuse an old
                // "car". A word repeated in the text is added each time.
                ImageInfoKeyword old = previous == null ? null : Array.Find(previous, k => k.Word == word);
                keywords.Add(old ?? new ImageInfoKeyword { Word = word, Weight = KEYWORD_WEIGHT, Pos = word.Split(' ').Length >= 2 ? "Collocation" : "Noun" });
            }
            return keywords.Count == 0 ? null : keywords.ToArray();
        }

        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            // The message is logged first; the modal dialog then blocks until the user dismisses
            // it.
            _comService.LogUpdate(mainMessage, detailMessage);
            MessageForm dlg = new MessageForm(_comService);
            dlg.Message(mainMessage, detailMessage);
            dlg.ShowDialog();
        }
    }
}
