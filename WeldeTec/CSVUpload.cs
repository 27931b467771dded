using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using ClientComServices;
using LanbeTor;
using N_MessageForm;

namespace WeldeTec
{
    public partial class CSVUpload : Form
    {
        enum Status { Running, NotRunning }
        delegate void PrintMsgDelegate(string s);
        delegate void SetButtonDelegate();

        private ClientComService _comService;
        private Thread _thread;
        private string _errMsg;
        private DataTable _table;
        private int _rowCounter;
        private bool _stopRunning;
        private Status _status;

        public CSVUpload(ClientComService comService)
        {
            InitializeComponent();
            _comService = comService;
            _errMsg = null;
            _table = null;
            _status = Status.NotRunning;
            _stopRunning = false;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = @"c:\";
            fileDialog.Filter = "CSV (*.csv)|*.csv;|All files (*.*)|*.*";
            fileDialog.RestoreDirectory = true;
            fileDialog.Multiselect = false;
            fileDialog.ShowHelp = false;
            fileDialog.Title = "Choose CSV File:";
            // Open the dialog box modally 
            DialogResult dlgResult = fileDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                textBoxCSVFilename.Text = fileDialog.FileName;
            }
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            // One upload at a time: the chain shares the table, the row counter and _errMsg.
            if (_status == Status.Running) return;
            // Read CSV file
            string filename = textBoxCSVFilename.Text.Trim();
            // The file name becomes the table name in ReadCSVFile's SELECT.
            if (Path.GetFileName(filename).Contains(' '))
            {
                ShowMessageBox("CSV filename can not be with space!", "");
                return;
            }
            _table = ReadCSVFile(filename);
            if (_table == null)
            {
                ShowMessageBox("Error while reading CSV file!", _errMsg);
                return;
            }
            // Start uploading one by one
            _errMsg = null;
            _stopRunning = false;
            // Starts at -1 so the first increment in StartUploadOneImage gives row 0.
            _rowCounter = -1;
            PrintMsg("Start uploading images...");
            SetButtonCancel();
            _status = Status.Running;
            StartUploadOneImage();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // While running, this button acts as Cancel. It is disabled after the first click and
            // only re-enabled by SetButtonOK once the chain stops.
            if (_status == Status.NotRunning)
            {
                Close();
            }
            if (_status == Status.Running)
            {
                PrintMsg("Cancel button clicked. Stop running upload");
                _stopRunning = true;
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// Drives the upload as a chain. The first call runs on the UI thread, and each worker
        /// thread calls this again when it finishes, which starts the thread for the next row.
        /// Because of that, all UI updates here go through BeginInvoke.
        /// </summary>
        private void StartUploadOneImage()
        {
            // The window was closed: its handle is gone, BeginInvoke would throw, so the chain ends.
            if (!IsHandleCreated) return;
            // Print error message of last image
            if (_errMsg != null)
            {
                this.BeginInvoke(new PrintMsgDelegate(PrintMsg), new object[] { _errMsg });
            }
            else if (_rowCounter >= 0)
            {
                this.BeginInvoke(new PrintMsgDelegate(PrintMsg), new object[] { "Upload image success" + (_rowCounter + 1).ToString() });
            }
            // Cancel is only checked between images, so an upload already under way runs to the
            // end.
            if (_stopRunning)
            {
                this.BeginInvoke(new PrintMsgDelegate(PrintMsg), new object[] { "Stopped uploading images !" });
                this.BeginInvoke(new SetButtonDelegate(SetButtonOK));
                _status = Status.NotRunning;
                return;
            }
            // Start uploading one image
            if (_rowCounter < _table.Rows.Count - 1)
            {
                _rowCounter++;
                _thread = new Thread(new ThreadStart(UploadOneImageThread));
                _thread.Name = "Image Upload Thread";
                _thread.Priority = ThreadPriority.Highest;
                _thread.Start();
            }
            else  // Finish uploading last image
            {
                this.BeginInvoke(new PrintMsgDelegate(PrintMsg), new object[] { "Done uploading images !" });
                this.BeginInvoke(new SetButtonDelegate(SetButtonOK));
                _status = Status.NotRunning;
            }
        }

        private void UploadOneImageThread()
        {
            _errMsg = null;
            LanbeTor.ImageInfo image = new LanbeTor.ImageInfo();
            string columnName, value;
            for (int i = 0; i < _table.Columns.Count; i++)
            {
                // Headers are matched after trimming and lowercasing. Other columns are ignored,
                // and if a name repeats, the last column wins.
                columnName = _table.Columns[i].ColumnName.Trim().ToLower();
                // A DBNull cell becomes an empty string.
                value = _table.Rows[_rowCounter].ItemArray.GetValue(i).ToString();
                if (columnName == "filename")
                {
                    image.Filename = value;
                }
                if (columnName == "description")
                {
                    image.Name = value;
                }
                if (columnName == "keywords")
                {
                    image.Keywords = GetKeywords(value);
                }
            }
            // Check if file exist
            if (!File.Exists(image.Filename))
            {
                _errMsg = "Could not find image file! Filename = " + image.Filename;
                StartUploadOneImage();
                return;
            }
            // A file that is no image, or a failing service call, is reported as this row's error.
            try
            {
                // Check library access
                ClientComServices.UserSecurityProfile userSecurityProfile = _comService.GetUserSecurityProfile();
                // Uses the private library when the user has one, otherwise the domain library. UserID
                // is set to 0 for the domain library.
                LanbeTor.LibraryType library = userSecurityProfile.HasPrivateLibrary ? LanbeTor.LibraryType.USERLIB : LanbeTor.LibraryType.DomainLibrary;
                // Set remaining fields of image
                image.ID = 0;
                image.Mood = 0;
                image.Path = "";
                image.Active = true;
                image.Contrast = "Natural";
                image.Cutout = false;
                image.DomainID = _comService.GetUserDomainID();
                using (System.Drawing.Image picture = System.Drawing.Image.FromFile(image.Filename))
                {
                    image.Height = picture.Height;
                    image.Width = picture.Width;
                }
                image.Source = "";
                image.UserID = (library == LibraryType.USERLIB) ? _comService.GetUserId() : 0;
                image.ImageType = "image";
                // Create dir
                string root = _comService.CreateUploadDir();
                if (root == null)
                {
                    _errMsg = WeldeTec.Properties.Resources.UploadFilesError + " " + _comService.GetErrMessage();
                    StartUploadOneImage();
                    return;
                }
                // Upload file to server
                if (!_comService._httpFileService.Uploadfile(image.Filename, root))
                {
                    _errMsg = WeldeTec.Properties.Resources.UploadFilesError + " " + _comService._httpFileService.GetErrorMsg();
                    StartUploadOneImage();
                    return;
                }
                // After the upload, Filename holds the server path. root is joined directly, with no
                // separator added.
                image.Filename = root + Path.GetFileName(image.Filename);
                // Save to DB
                LanbeTor.ImageInfo imageInfo = _comService._dbService.Library_AddImage(image, _comService.GetUserDomainName(), library);
                if (imageInfo == null)
                {
                    _errMsg = WeldeTec.Properties.Resources.DatabaseAddImageError + " " + _comService._dbService.GetErrorMsg();
                    StartUploadOneImage();
                    return;
                }
                // Finish
                _errMsg = null;
                StartUploadOneImage();
            }
            catch (Exception exception)
            {
                _errMsg = WeldeTec.Properties.Resources.UploadFilesError + " " + exception.Message;
                StartUploadOneImage();
            }
        }

        /// <summary>
        /// Returns null and sets _errMsg on any failure.
        /// </summary>
        private DataTable ReadCSVFile(string filename)
        {
            try
            {
                // _table.Column[i].ColumnName: "Filename", "Description", "Keywords"
                // First line or row of the CSV must contain those column names.
                System.Data.OleDb.OleDbConnectionStringBuilder connBuilder = new System.Data.OleDb.OleDbConnectionStringBuilder();
                connBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                // The Jet text driver treats the folder as the database and the file name as the
                // table.
                connBuilder.DataSource = Path.GetDirectoryName(filename);
                // With HDR=Yes, the first line supplies the column names Filename, Description and
                // Keywords.
                connBuilder["Extended Properties"] = "text;HDR=Yes;FMT=Delimited";
                string connString = connBuilder.ConnectionString;
                System.Data.OleDb.OleDbConnection sourceConn = new System.Data.OleDb.OleDbConnection(connString);
                sourceConn.Open();
                DataTable table = new DataTable();
                string tableName = Path.GetFileName(filename);
                // A ']' would end the bracketed table name in the query below.
                if (tableName.Contains(']'))
                {
                    sourceConn.Close();
                    _errMsg = "Error while reading CSV file. Error= Invalid CSV filename";
                    return null;
                }
                string selString = "SELECT * FROM [" + tableName + "]";
                System.Data.OleDb.OleDbCommand selCommand = new System.Data.OleDb.OleDbCommand(selString, sourceConn);
                System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
                adapter.SelectCommand = selCommand;
                adapter.Fill(table);
                sourceConn.Close();
                return table;
            }
            catch (Exception exception)
            {
                _errMsg = "Error while reading CSV file. Error= " + exception.Message;
                return null;
            }
        }

        /// <summary>
        /// Example: ";red car, blue;" is trimmed to "red car, blue" and split into "red car"
        /// (Collocation) and "blue" (Noun), each with weight 3.
        /// </summary>
        private ImageInfoKeyword[] GetKeywords(string value)
        {
            // A null or empty value gives null, not an empty array.
            if (value == null || value == "") return null;
            string str = value.Trim(new char[]{',', ';'});
            string[] words = str.Split(new char[] { ',', ';' });
            if (words.Length == 0) return null;
            // Construct keyword array
            ImageInfoKeyword[] keywords = new ImageInfoKeyword[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                keywords[i] = new ImageInfoKeyword();
                keywords[i].Word = words[i].Trim();
                keywords[i].Weight = 3;
                if (keywords[i].Word.Split(new char[] { ' ' }).Length >= 2)
                    keywords[i].Pos = "Collocation";
                else
                    keywords[i].Pos = "Noun";
            }
            return keywords;
        }

        private void PrintMsg(string s)
        {
            // Null or empty messages are skipped, so a null _errMsg never adds a blank line.
            if (s == null || s == "") return;
            textBoxMsg.Text += s + "\r\n";
            // Forces a repaint so each line shows as soon as it is added.
            textBoxMsg.Refresh();
        }

        private void SetButtonOK()
        {
            this.buttonOK.Text = "OK";
            this.buttonOK.Enabled = true;
        }

        private void SetButtonCancel()
        {
            this.buttonOK.Text = "CANCEL";
            this.buttonOK.Enabled = true;
        }

        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            // Logs the message before showing the modal box.
            _comService.LogUpdate(mainMessage, detailMessage);
            MessageForm messageBoxForm = new MessageForm(_comService, null);
            messageBoxForm.Message(mainMessage, detailMessage);
            messageBoxForm.ShowDialog();
        }

    }
}
