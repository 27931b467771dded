using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ClientComServices;
using ClientUtilities;
using Microsoft.Office.Interop.PowerPoint;
using N_Design;
using N_Database;
using N_Presentation;
using N_Builder;
using N_MessageForm;
using N_WordNetHelper;
using System.IO;
using System.Linq;
using N_EngineGlobals;
using Log = ClientUtilities.Log;


namespace WeldeTec
{
    /// <summary>
    /// Controller for one library pane. It logs in, loads the catalog for its LIBRARY_TYPE, pages
    /// thumbnails into the GUI, and handles search, insert, edit, delete and logo actions.
    /// </summary>
    public class VBLibrary
    {
        public enum LIBRARY_TYPE { MyLibrary, ImageGallery, IconGallery, None, SlideGallery,
            MY_LIBRARY = MyLibrary, IMAGE_GALLERY = ImageGallery, ICON_GALLERY = IconGallery, NONE = None, SLIDE_GALLERY = SlideGallery }

        /// <summary>
        /// Number of thumbnail slots filled for each page or scroll position.
        /// </summary>
        private const int MAX_THUMBS = 20;
        private const int CACHE_SIZE = 500;

        private PictureDownloader _picDownloader;
        private VBLibraryGUI _vbLibraryGUI;
        private ClientComService _comService;
        private Database _database;
        private Settings _settings;
        private UserSecurityProfile _userSecurityProfile;

        /// <summary>
        /// Global indices into _displayedImagesList, not slot positions.
        /// </summary>
        private HashSet<int> _selectedIndices = new HashSet<int>();
        private Microsoft.Office.Interop.PowerPoint.Application _application = null;

        private List<DeC_ImageData> _allImagesList;
        private List<DeC_ImageData> _displayedImagesList;
        /// <summary>
        /// Starting at -1 makes the first scroll event always load.
        /// </summary>
        private int _prevScrollValue = -1;

        /// <summary>
        /// 0 means no default logo.
        /// </summary>
        private int _logoPicID;

        private readonly LIBRARY_TYPE _libraryType;

        public class Imager { public Image _image; public string _filename; }
        private class SearchScore { public DeC_ImageData _image; public int _score; }
        /// <summary>
        /// Ordered from least to most recently used.
        /// </summary>
        private List<Imager> _imageCache = new List<Imager>();
        private bool _abort = false;

        //==================================================================================================================================

        public void StopDownloading()
        {
            // Both fields may be null when the constructor returned early.
            if (_picDownloader != null)
                _picDownloader.StopDownloading();

            if (_vbLibraryGUI != null)
                _vbLibraryGUI.clearImages();
        }

        public VBLibrary(VBLibraryGUI vbLibraryGUI, Microsoft.Office.Interop.PowerPoint.Application application, Settings settings, ClientComService comService, Database database, LIBRARY_TYPE libraryType)
        {
            _vbLibraryGUI = vbLibraryGUI;
            _application = application;
            _settings = settings;
            _comService = comService;
            _database = database;
            _libraryType = libraryType;
            _isSlideGallery = _libraryType == LIBRARY_TYPE.SlideGallery;

            Log.OpenLogFile(_settings.LogDirectory);
            string powerpointVersion = PowerPointVersion.GetPowerpointVersion(application);
            // When Start returns true, login finishes later and LoginDone arrives through
            // _loginDoneEvent. When it returns false, LoginDone(true) runs at once, as if login
            // had succeeded.
            if (_comService.Start(_settings.ComServiceURI, _settings.Username, _settings.Password, _settings.ClientSN, _settings.TrackId,
                _settings.VersionMajor, _settings.VersionMinor, _settings.VersionBuild, _settings.VersionRevision, powerpointVersion, 
                _settings.ProxyServer, _settings.ProxyPort))
            {
                _comService._loginDoneEvent += new ClientComService.LoginDoneDelegate(LoginDone);
                _vbLibraryGUI.loadLoginPage();
            }
            else
            {
                LoginDone(true);
            }

            if (_abort) return;
                
            // LoginAndDbReadingSuccess uses the downloader. It is queued through BeginInvoke, so
            // when this constructor runs on the GUI thread it executes only after the downloader
            // exists.
            _picDownloader = new PictureDownloader(_settings.TempDirectory, _comService, new PictureDownloader.PictureDownloaded(picDownloaded), new PictureDownloader.PictureLoading(picLoading));

            _vbLibraryGUI.setEvents(search, scrollEvent, insertSelectedPicsToPP, AddImage, EditImage, DeleteImage, selectLogo, CSVUpload);

            EngineSettings.WordNetDirectory = _settings.WordNetDirectory;

            // Log start library
            string startLibraryTxt;
            switch (libraryType)
            {
                case LIBRARY_TYPE.MyLibrary: startLibraryTxt = "***** Start My Library  *****"; break;
                case LIBRARY_TYPE.ImageGallery: startLibraryTxt = "***** Start Image Gallery  *****"; break;
                case LIBRARY_TYPE.IconGallery: startLibraryTxt = "***** Start Icon Gallery  *****"; break;
                case LIBRARY_TYPE.SlideGallery: startLibraryTxt = "***** Start Slide Gallery  *****"; break;
                default: startLibraryTxt = "***** Start Unknown Gallery *****"; break;
            }
            Log.WriteLine(Log.MsgType.FORCED_LOG, startLibraryTxt);
            _comService.LogFileUpdate(startLibraryTxt);
        }

        //==================================================================================================================================

        private void search(string searchText)
        {
            // two cases:
            // 1 - searchText == null (i.e., show all)
            // 2 - searchText != null - do a search

            if (_allImagesList == null)
                return;

            if (searchText == null)
            {
                _vbLibraryGUI.setShowAllButton(false);
                // Selections are indices into _displayedImagesList, so they must be dropped
                // whenever that list is replaced.
                _selectedIndices.Clear();
                // This makes both fields share one list again, so edits and deletions through
                // either field affect both.
                _displayedImagesList = _allImagesList; // show them all

                int numPics = Math.Min(MAX_THUMBS, _displayedImagesList.Count);
                if (numPics > 0)
                {
                    List<PicIndex> picIndices = new List<PicIndex>();
                    for (int i = 0; i < numPics; i++)
                    {
                        picIndices.Add(new PicIndex(createThumbFilename(_displayedImagesList[i]._path, _displayedImagesList[i]._filename), i, i,
                            _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));

                        if (_isSlideGallery)
                        {
                            picIndices.Add(new PicIndex(createThumbFilenameLarge(_displayedImagesList[i]._path, _displayedImagesList[i]._filename), i, i,
                                _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));
                        }
                    }

                    _vbLibraryGUI.setPicPlaceholders(numPics, picIndices); // Now we can show them, otherwise icons are frozen
                    _vbLibraryGUI.setMaxItems(_displayedImagesList.Count);

                    downloadNow(picIndices);
                }
                else _vbLibraryGUI.reportLibraryIsEmpty();
            }
            else if (searchText != "")
            {
                // Clearing the thumbnails and resizing the list can raise scroll events. This flag
                // makes scrollEvent ignore them until the new result list is in place.
                _doNotUpdateScroll = true;
                _vbLibraryGUI.clearImages();

                string searchTextLower = searchText.ToLower();
                // Search text is split on spaces and commas, keywords only on spaces. Words match
                // only when they are equal after lowercasing.
                string[] words = searchText.ToLower().Split(new char[] { ' ', ',' });

                // First, calculate scores and only later sort according to the score
                List<SearchScore> matchAndScore = new List<SearchScore>();
                foreach (DeC_ImageData image in _allImagesList)
                {
                    if (image._keywords != null)
                    {
                        bool keyword_contains_space;
                        // Despite its name, this is a sum over all keywords of the image, not a
                        // maximum.
                        int maxScore = 0;
                        foreach (Keyword keyword in image._keywords)
                        {
                            string keywordLower = keyword._word.ToLower();
                            // A keyword equal to the whole search text scores its weight plus one.
                            // Otherwise, each search word that equals one word of the keyword adds
                            // the weight for a one-word keyword, but only 1 for a multi-word
                            // keyword. For "red car": keyword "red car" with weight 5 gives 6,
                            // "car" with weight 3 gives 3, and "sports car" with weight 4 gives 1.
                            if (keywordLower == searchTextLower)
                            {
                                maxScore += (keyword._weight + 1);
                            }
                            else
                            {
                                string[] x = keyword._word.ToLower().Split(new char[] { ' ' });
                                if (x.Length > 1)
                                    keyword_contains_space = true;
                                else
                                    keyword_contains_space = false;

                                foreach (string word in words)
                                {
                                    foreach (string aWord in x)
                                    {
                                        if (aWord == word)
                                        {
                                            if (keyword_contains_space)
                                                maxScore += 1;
                                            else
                                                maxScore += keyword._weight;
                                        }
                                    }
                                }

                            }
                        }

                        if (maxScore > 0)
                        {
                            // Found at least one match
                            matchAndScore.Add(new SearchScore { _image = image, _score = maxScore });
                        }
                    }
                }

                if (matchAndScore.Count > 0)
                {
                    // Sort in descending order
                    matchAndScore.Sort(delegate (SearchScore a, SearchScore b)
                    {
                        return (b._score.CompareTo(a._score));
                    });


                    // Convert tuples to displayable list
                    _displayedImagesList = new List<DeC_ImageData>();
                    foreach (SearchScore matchScore in matchAndScore)
                    {
                        _displayedImagesList.Add(matchScore._image);
                    }

                    // The slide gallery never shows the show-all button.
                    if (_libraryType != LIBRARY_TYPE.SlideGallery)
                        _vbLibraryGUI.setShowAllButton(true);

                    _selectedIndices.Clear();

                    int numPics = Math.Min(MAX_THUMBS, _displayedImagesList.Count);
                    _vbLibraryGUI.setMaxItems(_displayedImagesList.Count);


                    List<PicIndex> picIndices = new List<PicIndex>();
                    for (int i = 0; i < numPics; i++)
                    {
                        picIndices.Add(new PicIndex(createThumbFilename(_displayedImagesList[i]._path, _displayedImagesList[i]._filename), i, i,
                            _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));
                        if (_isSlideGallery)
                        {
                            picIndices.Add(new PicIndex(createThumbFilenameLarge(_displayedImagesList[i]._path, _displayedImagesList[i]._filename), i, i,
                                _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));
                        }
                    }

                    downloadNow(picIndices);
                }
                else
                {
                    if (_libraryType != LIBRARY_TYPE.SlideGallery)
                        _vbLibraryGUI.setShowAllButton(true);

                    // A count of zero with an empty list hides all thumbnail slots.
                    _vbLibraryGUI.setNumIcons(0, new List<PicIndex>(), _imageCache); // to hide them
                    _vbLibraryGUI.setMaxItems(0);
                    _vbLibraryGUI.reportNoImagesFound();
                }


                _doNotUpdateScroll = false;
            }
        }
        //--------------------------------------

        private void picLoading(int x)
        {
            // -1 is an insert download, which has no slot to reset.
            if (x != -1)
                _vbLibraryGUI.resetPic(x);
        }

        /// <summary>
        /// value is the global index of the top thumbnail, and each item goes to slot i - value.
        /// For example, value 40 shows items 40 to 59 in slots 0 to 19. forceRefresh redraws even
        /// when the position has not moved, as DeleteImage needs.
        /// </summary>
        private void scrollEvent(int value, bool forceRefresh)
        {
            if (_prevScrollValue == value && !forceRefresh)
                return;
            if (_doNotUpdateScroll) // search in progress - do not change

                return;

            _vbLibraryGUI.clearSelected();
            _prevScrollValue = value;
            int toDo = Math.Min(value + MAX_THUMBS, _displayedImagesList.Count);
            List<PicIndex> picIndices = new List<PicIndex>();
            for (int i = value; i < toDo; i++)
            {
                picIndices.Add(new PicIndex(createThumbFilename(_displayedImagesList[i]._path, _displayedImagesList[i]._filename),
                    i - value, i, _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));
                if (_isSlideGallery)
                {
                    picIndices.Add(new PicIndex(createThumbFilenameLarge(_displayedImagesList[i]._path, _displayedImagesList[i]._filename),
                        i - value, i, _displayedImagesList[i]._imageID == _logoPicID, _displayedImagesList[i]._source, _displayedImagesList[i]._priceType));
                }
            }
            downloadNow(picIndices);
        }

        private void downloadNow(List<PicIndex> picIndices)
        {
            if (_abort)
                return;

            // setNumIcons first because it hides the pics. would be only displayed after the images have been gathered
            if (_isSlideGallery)
            {
                List<PicIndex> tempPicIndices = new List<PicIndex>();
                // For the slide gallery the list is built in pairs: a thumbnail at each even
                // position and its _400 preview right after it. Only the even positions get a
                // slot, so the pair order has to be kept wherever the list is built.
                for (int i = 0; i < picIndices.Count; i += 2) //every second image is the large preview
                {
                    tempPicIndices.Add(picIndices[i]);
                }
                _vbLibraryGUI.setNumIcons(tempPicIndices.Count, tempPicIndices, _imageCache);
            }
            else
                _vbLibraryGUI.setNumIcons(picIndices.Count, picIndices, _imageCache);


            _picDownloader.downloadNow(picIndices);
        }

        /// <summary>
        /// Thumbnails sit under path\Thumbnails_100 with _100 before the extension, e.g. "a.png"
        /// gives "path\Thumbnails_100\a_100.png". Slide thumbnails are always .jpg, e.g.
        /// "deck.pptx" gives "deck_100.jpg".
        /// </summary>
        private string createThumbFilename(string path, string filename)
        {
            string filepath;
            if (_libraryType == LIBRARY_TYPE.SlideGallery)
            {
                filepath = path+"\\Thumbnails_100\\" +System.IO.Path.GetFileNameWithoutExtension(filename) + "_100.jpg";
            }
            else
                filepath = path + "\\Thumbnails_100\\" +System.IO.Path.GetFileNameWithoutExtension(filename) + "_100"+ System.IO.Path.GetExtension(filename);

            return filepath;
        }

        /// <summary>
        /// For example, "deck.pptx" gives "path\Thumbnails_400\deck_400.jpg".
        /// </summary>
        private string createThumbFilenameLarge(string path, string filename)
        {
            return path + "\\Thumbnails_400\\" +System.IO.Path.GetFileNameWithoutExtension(filename) + "_400.jpg";
        }

        /// <summary>
        /// TempDirectory is joined directly, so it must end with a separator. For example, "a.png"
        /// gives TempDirectory + "a_100.png".
        /// </summary>
        private string createLocalThumbFilename(string filename)
        {
            string filepath = _settings.TempDirectory +System.IO.Path.GetFileNameWithoutExtension(filename) + "_100" + System.IO.Path.GetExtension(filename);

            return filepath;
        }

        Dictionary<string, List<DeC_SlideGalleryData>> _slideCategories;
        private readonly bool _isSlideGallery;

        //==================================================================================================================================
        bool _doNotUpdateScroll;

        private void insertSelectedPicsToPP()
        {
            if (_selectedIndices.Count > 0)
            {
                // HashSet enumeration order is unspecified, so several selected items may be
                // inserted in any order.
                foreach (int index in _selectedIndices)
                {
                    insertPicToPP(index);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.NoImageToInsert, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// picNum indexes _displayedImagesList. Insertion is allowed only in Normal or Slide view.
        /// Reading ActiveWindow throws when there is no document window, and that case is reported
        /// as a view problem.
        /// </summary>
        private void insertPicToPP(int picNum)
        {
            bool flag = false;
            try
            {
                if ((_application.ActiveWindow.ViewType != PpViewType.ppViewNormal) && (_application.ActiveWindow.ViewType != PpViewType.ppViewSlide))
                    flag = true;
            }
            catch { MessageBox.Show("You need to be in Normal View.", "Incompatible View", MessageBoxButtons.OK); return; }
            
            if (_application.ActiveWindow.ViewType == PpViewType.ppViewNormal)
            {
                PpViewType tempViewType;
                // In Normal view, the second pane must also be in Normal or Slide view.
                tempViewType = _application.ActiveWindow.Panes[2].ViewType;

                if (tempViewType != PpViewType.ppViewNormal && tempViewType != PpViewType.ppViewSlide)
                    flag = true;
            }

            if (flag)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.ErrorInsertPicOnlyToRegularSlide, "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string url = _displayedImagesList[picNum]._path + _displayedImagesList[picNum]._filename;
            string filename = _settings.TempDirectory + System.IO.Path.GetFileName(url);

            // A file already in the temp directory is inserted at once. Otherwise a download with
            // slot -1 is queued, and picDownloaded inserts the file when it is done.
            if (File.Exists(filename))
                insertPicToPP_DownloadDone(filename);
            else
            {
                if (_isSlideGallery)
                {
                    _vbLibraryGUI.reportInsertingSlides();
                }
                else
                    _vbLibraryGUI.reportInsertingImages();
                var l = new List<PicIndex>();
                l.Add(new PicIndex(url, -1, picNum, false, _displayedImagesList[picNum]._source, _displayedImagesList[picNum]._priceType));
                _picDownloader.downloadNowInsertToPP(l);
                _picDownloader.startDownload();
                // after this one picture gets downloaded, this method: picDownloaded() will be called
            }
        }

        private void selectLogo()
        {
            if (_selectedIndices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.LogoNotSelected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (_selectedIndices.Count > 1)
            {
                MessageBox.Show(Properties.Resources.LogoOnlyOne, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // One index only
            int index = _selectedIndices.First();

            // Turn on logo GUI
            _vbLibraryGUI.setLogo(index);

            // Save in server
            if (_comService._dbService.SetMyDefaultLogo( _logoPicID, _displayedImagesList[index]._imageID))
            {
                _logoPicID = _displayedImagesList[index]._imageID;
            }
            else
            {
                ShowMessageBox(Properties.Resources.SetLogoFailed, _comService._dbService.GetErrorMsg());
            }
        }

        private void unSelectLogo()
        {
            if (_selectedIndices.Count == 0)
            {
                MessageBox.Show(Properties.Resources.LogoNotSelected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (_selectedIndices.Count > 1)
            {
                MessageBox.Show(Properties.Resources.LogoOnlyOne, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Turn off logo GUI
            _vbLibraryGUI.setLogo(-1);

            // Clear logo in server
            if (_comService._dbService.SetMyDefaultLogo(_logoPicID, 0))
            {
                _logoPicID = 0;
            }
            else
            {
                ShowMessageBox(Properties.Resources.SetLogoFailed, _comService._dbService.GetErrorMsg());
            }
        }

        /// <summary>
        /// This may run on the download thread, hence BeginInvoke for the scroll bar. Pictures need
        /// an existing slide, but the slide gallery can insert into an empty presentation.
        /// </summary>
        private void insertPicToPP_DownloadDone(string filename)

        {
            _vbLibraryGUI.BeginInvoke(new Action<bool>(_vbLibraryGUI.enableScrollBar), true);
            Presentation presentation = null;
            try
            {
                presentation = _application.ActivePresentation;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.CASUAL, "Active presentation error. Exception= " + e.Message);
            }
            if ((presentation == null) || (presentation.Slides == null) || ((presentation.Slides.Count == 0) && _libraryType != LIBRARY_TYPE.SlideGallery)) return;

            if (!File.Exists(filename))
            {
                Log.WriteLine(Log.MsgType.ERROR, Properties.Resources.DownloadImageFailed + _comService._httpFileService.GetErrorMsg());
                ShowMessageBox(Properties.Resources.DownloadImageFailed, _comService._httpFileService.GetErrorMsg());
                return;
            }
            if (_libraryType == LIBRARY_TYPE.SlideGallery)
            {
                insertDownloadedSlide(filename);
            }
            else
                insertDownloadedPicture(filename);
        }

        void insertDownloadedSlide(string filename)
        {
            DocumentWindow documentWindow = _application.ActiveWindow;
            Presentation presentation = _application.ActivePresentation;
            Microsoft.Office.Interop.PowerPoint.View view = _application.ActiveWindow.View;
            int slideIndex;
            PpViewType vType = documentWindow.ViewType;
            if (vType == PpViewType.ppViewSlide)
            {
                documentWindow.ViewType = PpViewType.ppViewSlideSorter;
            }
            else
            {
                documentWindow.ViewType = PpViewType.ppViewSlide;
            }
            
            documentWindow.ViewType = vType; // this fix a buggy of the add presenation with floating tab
            try
            {
                // The new slide goes after the current one. For example, current slide 3 gives new
                // slide 4, and the view moves there. With no current slide, it goes after the last
                // slide, or becomes slide 1 in an empty presentation.
                slideIndex = ((Slide)view.Slide).SlideIndex;
            }
            catch
            {
                slideIndex = presentation.Slides.Count;
            }
            // Only slide 1 of the downloaded file is inserted.
            presentation.Slides.InsertFromFile(filename, slideIndex, 1, 1);
            view.GotoSlide(slideIndex + 1);

            SendKeys.SendWait("%");
            SendKeys.SendWait("%");
        }

        void insertDownloadedPicture(string filename)
        {
            try
            {
                // Only the first slide of the selection receives the picture.
                var s = _application.ActiveWindow.Selection.SlideRange[1];
                Microsoft.Office.Interop.PowerPoint.Shape slideShape = null;
                Placeholders lph = s.Shapes.Placeholders;
                foreach (Microsoft.Office.Interop.PowerPoint.Shape ph in lph)
                {
                    // The first picture placeholder whose contained type is not msoPlaceholder is
                    // filled. Without one, the picture is added as a free shape.
                    if (ph.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderPicture
                        && ph.PlaceholderFormat.ContainedType != Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                    {
                        slideShape = ph;
                        break;
                    }
                }

                if (slideShape == null)
                {
                    // The picture is embedded rather than linked, so the presentation does not
                    // depend on the temp file. A width and height of -1 keep the file's own size.
                    s.Shapes.AddPicture(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
                        -1, -1, -1, -1);
                    return;
                }

                // The color image was downloaded, now insert it to the placeholder

                Size size;
                using (Image img = Image.FromFile(filename))
                    size = img.Size;

                Microsoft.Office.Interop.PowerPoint.Shape shape = slideShape;
                DeTa_Picture pdiPic = new DeTa_Picture(-1, shape.Top, shape.Left, shape.Width, shape.Height, SpecialType.NONE);
                pdiPic._picture = new De_Picture(-1, filename, size.Width, size.Height, DeC_ImageData.EnumCutout.USE_SERVER_DECISION);

                // Zero crops insert the whole picture.
                BuildPictureOM.insertOrigPictureOM(shape, pdiPic, s, new Pr_Picture("", 0, 0) { _cropLeft = 0, _cropRight = 0, _cropTop = 0, _cropBottom = 0 }, false);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, Properties.Resources.ErrorInsertPicToPP + e.Message);
                ShowMessageBox(Properties.Resources.ErrorInsertPicToPP, e.Message);
            }
        }

        public void AddImage(string filename)
        {
            // Every type except MyLibrary is handled as IMAGE_GALLERY, icons included.
            WeldeTec.LibraryDB.TypeOfLibrary type = (_libraryType == LIBRARY_TYPE.MyLibrary) ? WeldeTec.LibraryDB.TypeOfLibrary.MY_LIBRARY : WeldeTec.LibraryDB.TypeOfLibrary.IMAGE_GALLERY;

            EditBasic dlgAdd = new EditBasic(_comService, _database, type);
            dlgAdd.setAddImage(filename);
            var result = dlgAdd.ShowDialog();

            if (result == DialogResult.OK)
            {
                List<LanbeTor.ImageInfo> newImageInfo = dlgAdd.GetNewImagesInfo();
                if (newImageInfo != null)
                {
                    _vbLibraryGUI.noMessage();

                    // Only the first returned image is added. It goes to the end of
                    // _allImagesList, which is why the scroll bar is moved to the end afterwards.
                    DeC_ImageData imageData = _database.ConvertToImageData(newImageInfo.First());
                    _allImagesList.Add(imageData);

                    _vbLibraryGUI.zeroScrollBar();
                    search(null);
                    // This lets the GUI process the rebuilt view before the scroll bar is moved.
                    System.Windows.Forms.Application.DoEvents();
                    _vbLibraryGUI.setScrollBarToMax();
                }
            }
        }

        public void EditImage()
        {
            // update the _imagesList from the DB BEFORE we reset the view list by in most cases setting _displayedImagesList = _allImagesList 

            if (_selectedIndices.Count > 0)
            {
                List<LanbeTor.ImageInfo> imageInfoList = new List<LanbeTor.ImageInfo>();
                List<string> thumbnailFilenameList = new List<string>();
                List<int> indexList = new List<int>();
                foreach (int index in _selectedIndices)
                {
                    DeC_ImageData imageData = _displayedImagesList[index];
                    LanbeTor.ImageInfo imageInfo = ConvertToImageInfo(imageData);
                    imageInfoList.Add(imageInfo);
                    thumbnailFilenameList.Add(createLocalThumbFilename(imageInfo.Filename));
                    indexList.Add(index);
                }

                WeldeTec.LibraryDB.TypeOfLibrary type = (_libraryType == LIBRARY_TYPE.MyLibrary) ? WeldeTec.LibraryDB.TypeOfLibrary.MY_LIBRARY : WeldeTec.LibraryDB.TypeOfLibrary.IMAGE_GALLERY;
                EditBasic dlgEdit = new EditBasic(_comService, _database, type);
                dlgEdit.setEditImage(imageInfoList, thumbnailFilenameList);

                var result = dlgEdit.ShowDialog();
                if (result == DialogResult.OK)
                {
                    List<LanbeTor.ImageInfo> newImageInfo = dlgEdit.GetNewImagesInfo();
                    if (newImageInfo != null)
                    {
                        // Returned entries are matched to the selected items by position, so the
                        // dialog must return them in the order they were sent.
                        int newImageIndex = 0;
                        foreach (LanbeTor.ImageInfo imageInfo in newImageInfo)
                        {
                            DeC_ImageData imageData = _database.ConvertToImageData(imageInfo);
                            _displayedImagesList[indexList[newImageIndex++]] = imageData;

                            // The copy in _allImagesList is found by ID, because after a search
                            // the two lists differ.
                            for (int ii = 0; ii < _allImagesList.Count; ii++)
                            {
                                if (_allImagesList[ii]._imageID == imageData._imageID)
                                {
                                    _allImagesList[ii] = imageData;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.NoImageToEdit, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private LanbeTor.ImageInfo ConvertToImageInfo(DeC_ImageData imageData)
        {
            // Every image sent back is marked Active. Cutout is true only for EnumCutout.YES.
            LanbeTor.ImageInfo imageInfo = new LanbeTor.ImageInfo
            {
                Active = true,
                Contrast = imageData._contrast.ToString(),
                Cutout = (imageData._cutout == DeC_ImageData.EnumCutout.YES),
                DomainID = imageData._domainID,
                Filename = imageData._filename,
                Height = Convert.ToInt32(imageData._size._height),
                ID = imageData._imageID,
                Keywords = ConverToKeywords(imageData._keywords),
                Mood = imageData._mood,
                Name = imageData._imageName,
                Path = imageData._path,
                Source = imageData._source,
                UserID = imageData._userID,
                Width = Convert.ToInt32(imageData._size._width)
            };

            return imageInfo;
        }

        private LanbeTor.ImageInfoKeyword[] ConverToKeywords(List<Keyword> keywords)
        {
            // Missing or empty keywords give null, not an empty array.
            if (keywords == null || keywords.Count == 0)
            {
                return null;
            }

            LanbeTor.ImageInfoKeyword[] keywordResults = new LanbeTor.ImageInfoKeyword[keywords.Count];

            int ii = 0;
            foreach (Keyword keyword in keywords)
            {
                keywordResults[ii] = new LanbeTor.ImageInfoKeyword();

                keywordResults[ii].Word = keyword._word;
                keywordResults[ii].Weight = keyword._weight;
                keywordResults[ii].Pos = keyword._pos;

                ii++;
            }

            return keywordResults;
        }

        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            _comService.LogUpdate(mainMessage, detailMessage);

            N_MessageForm.MessageForm dlg = new N_MessageForm.MessageForm(_comService);
            dlg.Message(mainMessage, detailMessage);
            dlg.ShowDialog();
        }

        public void DeleteImage()
        {
            // update the _allImagesList from the server BEFORE we reset the view list by in most cases setting _displayedImagesList = _allImagesList 

            if (_selectedIndices.Count > 0)
            {
                string msg;
                if (_selectedIndices.Count > 1)
                    msg = "Delete " + _selectedIndices.Count + " Images?";
                else
                    msg = Properties.Resources.ToDelete;


                if (MessageBox.Show(msg, "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    WeldeTec.LibraryDB.TypeOfLibrary type = (_libraryType == LIBRARY_TYPE.MyLibrary) ? WeldeTec.LibraryDB.TypeOfLibrary.MY_LIBRARY : WeldeTec.LibraryDB.TypeOfLibrary.IMAGE_GALLERY;
                    LibraryDB lib = new LibraryDB(_comService, _database, type);

                    List<DeC_ImageData> deletedImageList = new List<DeC_ImageData>();
                    foreach (int index in _selectedIndices)
                    {
                        DeC_ImageData imageData = _displayedImagesList[index];
                        LanbeTor.ImageInfo imageInfo = ConvertToImageInfo(imageData);
                        // A failed delete is reported and the item stays in place. The remaining
                        // items are still tried.
                        if (lib.DeleteFromDatabase(imageInfo))
                        {
                            deletedImageList.Add(imageData);

                            if (imageData._imageID == _logoPicID)
                            {
                                _logoPicID = 0; // No logo
                            }
                        }
                        else
                        {
                            ShowMessageBox(Properties.Resources.DeleteImageFailed, lib.GetErrorMsg());
                        }
                    }

                    foreach (DeC_ImageData imageData in deletedImageList)
                    {
                        // Each item is removed by reference from the displayed list and by ID from
                        // the full list. These may be the same list.
                        _displayedImagesList.Remove(imageData);

                        for (int indexVisible = 0; indexVisible < _allImagesList.Count; indexVisible++)
                        {
                            if (_allImagesList[indexVisible]._imageID == imageData._imageID)
                            {
                                _allImagesList.RemoveAt(indexVisible);
                                break;
                            }
                        }
                    }

                    _selectedIndices.Clear();

                    if (_allImagesList.Count > 0 || _displayedImagesList.Count > 0)
                    {
                        _vbLibraryGUI.setMaxItems(_displayedImagesList.Count);
                    }
                    else
                        _vbLibraryGUI.reportLibraryIsEmpty();

                    // The view is redrawn from the current top position. forceRefresh is needed
                    // because the position itself has not changed.
                    scrollEvent(_vbLibraryGUI.getNumTopPic(), true);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.NoImageToDelete, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void CSVUpload()
        {
            CSVUpload dlg = new CSVUpload(_comService);
            dlg.ShowDialog();
        }

        delegate void LoginErrorDelegate(string msg);
        delegate void LoginMsgDelegate();

        public void closing()
        {
            // Downloads are stopped before _abort is set and the lists are emptied.
            StopDownloading();
            _vbLibraryGUI.closing();
            _abort = true;
            clearPointers();
        }

        private void clearPointers()
        {
            if (_allImagesList != null)
                _allImagesList.Clear();
            if (_displayedImagesList != null)
                _displayedImagesList.Clear();
            // Forces a collection and waits for finalizers before returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void LoginDone(bool isLoginSuccess)
        {
            if (isLoginSuccess)
            {
                ReadDatabase();
            }
            else
            {
                try
                {
                    _vbLibraryGUI.BeginInvoke(new LoginErrorDelegate(_vbLibraryGUI.reportLoginFailed), _comService.GetErrMessage());
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in LoginDone - BeginInvoke ! Error = " + e.Message);
                }
            }
        }

        //==================================================================================================================================

        private void ReadDatabase()
        {
            if (SecurityCheck())
            {
                // True means the read runs in the background and DBReadingDoneEvent arrives by
                // event. False goes straight to DBReadingDoneEvent, and LoginAndDbReadingSuccess
                // then checks the database status.
                if (_database.ReadDatabase())
                {
                    _database._dbDoneReadingEvent += new Database.DBReadingDoneDelegate(DBReadingDoneEvent);
                    // Earlier progress handlers are removed, so only DBProgress reports progress.
                    _comService._httpFileService.ClearDownloadProgressEvent();
                    _comService._httpFileService._downloadProgress += new Action<int>(DBProgress);

                    try
                    {
                        _vbLibraryGUI.BeginInvoke(new LoginMsgDelegate(_vbLibraryGUI.reportLoginReadDatabaseText));
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "Exception in ReadDatabase - BeginInvoke! Error = " + e.Message);
                    }
                }
                else
                {
                    DBReadingDoneEvent();
                }
            }
            else if (_settings.Username == "" || UnRegistredUsers.isUserUnRegistred(_settings.Username))
            {
                try
                {
                    _vbLibraryGUI.BeginInvoke(new LoginMsgDelegate(_vbLibraryGUI.reportRegister));
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in ReadDatabase - BeginInvoke 2! Error = " + e.Message);
                }
            }
            else
            {
                // Invite the user to update to premium
                try
                {
                    _vbLibraryGUI.BeginInvoke(new Action<bool, ClientComService, string, int>(_vbLibraryGUI.reportUpgardeToPremium),
                        false, _comService, _settings.DomainDirectory, -1);
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception in ReadDatabase - BeginInvoke 3! Error = " + e.Message);
                }
            }
        }

        void DBProgress(int precentage)
        {
            string s = Properties.Resources.LoadingDatabase + " (" + precentage.ToString() + "%)";
            try
            {
                _vbLibraryGUI.BeginInvoke(new LoginErrorDelegate(_vbLibraryGUI.reportUpdateCounterReadDatabase), s);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in Library DBProgress! Error = " + e.Message);
            }
        }

        private void DBReadingDoneEvent()
        {
            // A new delegate for the same method and target is equal to the subscribed one, so -=
            // removes it.
            _comService._httpFileService._downloadProgress -= new Action<int>(DBProgress);

            _database._dbDoneReadingEvent -= new Database.DBReadingDoneDelegate(DBReadingDoneEvent);
            try
            {
                _vbLibraryGUI.BeginInvoke(new LoginMsgDelegate(LoginAndDbReadingSuccess));
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in DBReadingDoneEvent - BeginInvoke! Error = " + e.Message);
            }
        }

        //==================================================================================================================================

        private void LoginAndDbReadingSuccess()
        {
            if (_database.GetStatus() == Database.DBStatus.SUCCESS)
            {
                if (_libraryType == LIBRARY_TYPE.MyLibrary)
                {
                    BuildImagesDatabase(GetUserDomain(), GetUserID(), _database);

                    // The fourth button flag is true only in My Library with a private library.
                    // Galleries always pass false.
                    if (_userSecurityProfile.HasPrivateLibrary)
                        _vbLibraryGUI.setButtons(true, true, true, true, _settings.UploadByCSV);
                    else
                        _vbLibraryGUI.setButtons(false, false, false, false, _settings.UploadByCSV);
                }
                else
                {
                    // Galleries list the items stored under user ID 0 in the user's domain, while
                    // My Library lists the user's own items.
                    BuildImagesDatabase(GetUserDomain(), GetUserIDZero(), _database);

                    _vbLibraryGUI.setButtons(_userSecurityProfile.CanAddDomainPictures, _userSecurityProfile.CanEditDomainPictures, _userSecurityProfile.CanDeleteDomainPictures, false, _settings.UploadByCSV);
                }


                sendEventLoginLibrary();

                _logoPicID = _comService._dbService.GetMyDefaultLogo(_comService.GetUserId());

                // Show initial state
                int numPics = Math.Min(MAX_THUMBS, _allImagesList.Count);
                if (numPics > 0)
                {
                    _vbLibraryGUI.removeMessage();

                    List<PicIndex> picIndices = new List<PicIndex>();
                    List<PicIndex> largeIndices = new List<PicIndex>();
                    for (int i = 0; i < numPics; i++)
                    {
                        // Here _displayedImagesList is the same list as _allImagesList, as set by
                        // BuildImagesDatabase.
                        picIndices.Add(new PicIndex(createThumbFilename(_allImagesList[i]._path, _allImagesList[i]._filename), i, i,
                            _displayedImagesList[i]._imageID == _logoPicID, _allImagesList[i]._source, _allImagesList[i]._priceType));
                        if (_isSlideGallery)
                        {
                            largeIndices.Add(new PicIndex(createThumbFilenameLarge(_allImagesList[i]._path, _allImagesList[i]._filename), i, i,
                                _displayedImagesList[i]._imageID == _logoPicID, _allImagesList[i]._source, _allImagesList[i]._priceType));
                        }
                    }

                    _vbLibraryGUI.setPicPlaceholders(numPics, picIndices); // Now we can show them, otherwise icons are frozen
                    _vbLibraryGUI.setMaxItems(_allImagesList.Count);

                    // Now start downloading the entire catalog   
                    var filenames = new List<string>();
                    // The downloader gets the whole catalog to fetch in the background, thumbnail
                    // then preview for each slide. The visible page is then pushed first through
                    // downloadNow.
                    foreach (var img in _allImagesList)
                    {
                        filenames.Add(createThumbFilename(img._path, img._filename));
                        if (_isSlideGallery)
                        {
                            filenames.Add(createThumbFilenameLarge(img._path, img._filename));
                        }
                    }

                    _picDownloader.setAll(filenames);
                    _picDownloader.startDownload();

                    // Download the first ones
                    var t = new List<PicIndex>();
                    // Thumbnail and preview are interleaved into the pair layout that downloadNow
                    // expects.
                    for (int i = 0; i < picIndices.Count; i++ )
                    {
                        t.Add(picIndices[i]);
                        if (_isSlideGallery)
                        {
                            t.Add(largeIndices[i]);
                        }
                    }
                    downloadNow(t);
                }
                else
                    _vbLibraryGUI.reportLibraryIsEmpty();
            }
            else
            {
                _vbLibraryGUI.reportLoginFailed(_database.GetErrMessage());
            }
        }

        //==================================================================================================================================
        // if index = -1 it means download in inserting to PP

        // This function can be invoked from different therads: 
        // 1 - _downloadThread
        // 2 - In insertPicToPP function from main thread
        private void picDownloaded(int index, string filename, int globalPicIndex, bool finishedInserts, bool isLogo, string source, PriceTypeEnum priceType)
        {
            // TempDirectory is joined without a separator, so it must end with one.
            string imageFilename = _settings.TempDirectory + filename;

            string previewFilename = null;
            if (_isSlideGallery && !filename.ToLower().EndsWith("pptx"))
            {
                // Slide files come in pairs named ..._100.jpg and ..._400.jpg. Cutting the 7
                // characters of "100.jpg" gives the same stem for either file. For example,
                // "deck_100.jpg" and "deck_400.jpg" both give "deck_", which leads back to
                // "deck_100.jpg" and "deck_400.jpg".
                string pptxFilename = filename.Substring(0,filename.Length- "100.jpg".Length); 
                imageFilename = _settings.TempDirectory + pptxFilename + "100.jpg";
                previewFilename = _settings.TempDirectory + pptxFilename + "400.jpg";
                bool imageExists = File.Exists(imageFilename);
                bool previewExists = File.Exists(previewFilename);
                // The call for whichever file of the pair arrives first returns here. The call for
                // the second file shows both.
                if (!imageExists || !previewExists)
                {
                    return;
                }
            }
            else if(!File.Exists(imageFilename))
            {
                return;
            }
            if (index != -1)
            {
                int vectorIndex = -1;
                // In case of scrollBar was moved meanwhile but still in the right place - set those pictures
                int numTopPic = _vbLibraryGUI.getNumTopPic();
                int numControls = _vbLibraryGUI.getNumControls();
                // Pictures for a page that has been scrolled away are dropped. For example, with
                // the top at 40 and 20 controls, global indices 40 to 59 pass this check.
                if (globalPicIndex < numTopPic || globalPicIndex >= numTopPic + numControls) return;
                vectorIndex = globalPicIndex - numTopPic;

                try
                {
                    bool found = false;
                    foreach (var imager in _imageCache)
                    {
                        // A cache hit is moved to the end of the list, which keeps the list
                        // ordered from least to most recently used.
                        if (imager._filename == imageFilename)
                        {                         
                            _vbLibraryGUI.BeginInvoke(new SetImageDelegate(_vbLibraryGUI.setImage), imager._image, vectorIndex, globalPicIndex, new Action<int, singlePicControl.GUIFuncs>(performGUIOperation), isLogo, source, PriceTypeEnum.Free, _comService.GetUserPaymentProfile() == 1, _isSlideGallery ? Image.FromFile(previewFilename) : null);

                            // Move to MRU in cache
                            _imageCache.Remove(imager);
                            _imageCache.Add(imager);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        var image = Image.FromFile(imageFilename);

                        _vbLibraryGUI.BeginInvoke(new SetImageDelegate(_vbLibraryGUI.setImage), image, vectorIndex, globalPicIndex, new Action<int, singlePicControl.GUIFuncs>(performGUIOperation), isLogo, source, PriceTypeEnum.Free, _comService.GetUserPaymentProfile() == 1, _isSlideGallery ? Image.FromFile(previewFilename) : null);
                        
                        // Eviction happens before the add, so the list can hold CACHE_SIZE + 1
                        // entries. The least recently used entry is always at position 0.
                        if (_imageCache.Count > CACHE_SIZE)
                            _imageCache.RemoveAt(0); // LRU
                        _imageCache.Add(new Imager { _image = image, _filename = imageFilename});
                    }
                }
                catch (Exception e) 
                {
                    _vbLibraryGUI.BeginInvoke(new Action<int>(_vbLibraryGUI.resetPic), vectorIndex);
                    Log.WriteLine(Log.MsgType.ERROR, "ERROR - could not SET image:" +
                        filename + ". Error:" + e);
                }
            }
            else
            {
                // An index of -1 marks a download started by insertPicToPP, so the file is
                // inserted into the presentation instead of being shown.
                insertPicToPP_DownloadDone(imageFilename);
                if (finishedInserts)
                {
                    _vbLibraryGUI.removeMessage();
                }
            }

            if (index != -1)
                _vbLibraryGUI.setSelected(index, _selectedIndices.Contains(globalPicIndex));
        }

        private void performGUIOperation(int globalIndex, singlePicControl.GUIFuncs guiFunc)
        {
            switch (guiFunc)
            {
                case singlePicControl.GUIFuncs.OPEN_UPDATE:
                    try
                    {
                        // This passes the clicked index, where ReadDatabase passes -1.
                        _vbLibraryGUI.BeginInvoke(new Action<bool, ClientComService, string, int>(_vbLibraryGUI.reportUpgardeToPremium),
                            true, _comService, _settings.DomainDirectory, globalIndex);
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine(Log.MsgType.ERROR, "Exception in ReadDatabase - BeginInvoke 3! Error = " + e.Message);
                    }
                    break;
                case singlePicControl.GUIFuncs.INSERT:
                    insertPicToPP(globalIndex);
                    break;
                case singlePicControl.GUIFuncs.SELECT:
                    // A plain select starts a new selection set, while MULTI_SELECT adds to the
                    // existing one.
                    _selectedIndices = new HashSet<int>();
                    _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    break;
                case singlePicControl.GUIFuncs.UNSELECT:
                    _selectedIndices.Remove(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    break;
                case singlePicControl.GUIFuncs.MULTI_SELECT:
                    _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    break;
                // Edit, delete and logo actions work on _selectedIndices, so the clicked item
                // becomes the only selection first.
                case singlePicControl.GUIFuncs.EDIT:
                    _selectedIndices = new HashSet<int>();
                    _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    EditImage();
                    break;
                case singlePicControl.GUIFuncs.DELETE:
                    _selectedIndices = new HashSet<int>();
                    _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    DeleteImage();
                    break;
                case singlePicControl.GUIFuncs.SELECT_LOGO:
                    _selectedIndices = new HashSet<int>(); _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    selectLogo();
                    break;
                case singlePicControl.GUIFuncs.UNSELECT_LOGO:
                    _selectedIndices = new HashSet<int>(); _selectedIndices.Add(globalIndex);
                    _vbLibraryGUI.setSelected(_selectedIndices);
                    unSelectLogo();
                    break;

            }
        }

        private delegate void SetImageDelegate(Image image, int index, int globalPicIndex, Action<int, singlePicControl.GUIFuncs> guiOperation, bool isLogo, string source, PriceTypeEnum priceType, bool isFreeUser, Image previewImage);

        //==================================================================================================================================
        bool BuildImagesDatabase(int[] domains, int[] userId, Database database)
        {
            // Resetting first means an early return leaves _allImagesList empty rather than
            // holding old items.
            _allImagesList = new List<DeC_ImageData>();

            if (domains == null || userId == null || database._imagesList == null)
                return false;

            if (_libraryType == LIBRARY_TYPE.SlideGallery)
            {
                _slideCategories = new Dictionary<string, List<DeC_SlideGalleryData>>();
                // Slides are not filtered by domain or user. Each slide is listed under every
                // keyword it has, and category keys are case-sensitive.
                foreach (DeC_SlideGalleryData sgData in database._slidesGalleryList)
                {
                    foreach (Keyword keyword in sgData._keywords)
                    {
                        if (!_slideCategories.ContainsKey(keyword._word))
                        {
                            _slideCategories.Add(keyword._word, new List<DeC_SlideGalleryData>());
                        }
                        _slideCategories[keyword._word].Add(sgData);
                    }
                    _allImagesList.Add(convertSlideDataToImageData(sgData));
                }
                _vbLibraryGUI.setCategoriesCombo(_slideCategories.Keys.ToList());
			}
            else // Icons, MyLibrary, ImageGallery
            {
                foreach (DeC_ImageData image in database._imagesList)
                {
                    // Only items in one of the given domains and owned by one of the given users
                    // are kept.
                    if (!(domains.Contains(image._domainID) && userId.Contains(image._userID)))
                        continue;

                    switch (_libraryType) // Icons, MyLibrary, ImageGallery
                    {
                        case LIBRARY_TYPE.IconGallery:
                            if (image._imageType != DeC_ImageData.EnumImageType.ICON) continue;
                            _allImagesList.Add(image);
                            break;
                        case LIBRARY_TYPE.ImageGallery:
                            if (image._imageType != DeC_ImageData.EnumImageType.REGULAR && image._imageType != DeC_ImageData.EnumImageType.TABLE) continue;
                            _allImagesList.Add(image);
                            break;
                        case LIBRARY_TYPE.MyLibrary:
                            _allImagesList.Add(image); // MyLibrary
                            break;
                    }
                }
            }

            // Both fields share one list until a search replaces _displayedImagesList.
            _displayedImagesList = _allImagesList;

            if (_allImagesList.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The slide ID becomes the image ID, so it is what selection, logo and edit lookups
        /// compare. Fields not copied keep their defaults.
        /// </summary>
        private DeC_ImageData convertSlideDataToImageData(DeC_SlideGalleryData slideData)
        {
            return new DeC_ImageData
            {
                _dateAdded = slideData._dateAdded,
                _dateModified = slideData._dateModified,
                _domainID = slideData._domainID,
                _filename = slideData._filename,
                _imageID = slideData._slideID,
                _imageName = slideData._slideName,
                _keywords = slideData._keywords,
                _path = slideData._path,
                _priceType = slideData._priceType,
                _source = slideData._source
            };
        }

        //==================================================================================================================================
        int[] GetUserDomain()
        {
            return new int[] { _comService.GetUserDomainID() };
        }

        int[] GetUserID()
        {
            return new int[] { _comService.GetUserId() };
        }

        int[] GetUserIDZero()
        {
            return new int[] { 0 };
        }

        /// <summary>
        /// Stores the profile that later drives the buttons. Galleries need CanRunImageGallery and
        /// My Library needs HasPrivateLibrary; None always fails.
        /// </summary>
        private bool SecurityCheck()
        {
            _userSecurityProfile = _comService.GetUserSecurityProfile();
            if ((_libraryType == LIBRARY_TYPE.ImageGallery || _libraryType == LIBRARY_TYPE.IconGallery || _libraryType == LIBRARY_TYPE.SlideGallery)
                && _userSecurityProfile.CanRunImageGallery)
                return true;

            if (_libraryType == LIBRARY_TYPE.MyLibrary && _userSecurityProfile.HasPrivateLibrary)
                return true;

            return false;
        }

        /// <summary>
        /// The name sent for login statistics; None is reported as "None".
        /// </summary>
        private void sendEventLoginLibrary()
        {
            string library = "";
            switch (_libraryType)
            {
                case LIBRARY_TYPE.MyLibrary:
                    library = "MyImages";
                    break;
                case LIBRARY_TYPE.ImageGallery:
                    library = "ImageGallery";
                    break;
                case LIBRARY_TYPE.IconGallery:
                    library = "IconGallery";
                    break;
                case LIBRARY_TYPE.SlideGallery:
                    library = "SlideGallery";
                    break;
                case LIBRARY_TYPE.None:
                    library = "None";
                    break;
            }
            _comService.UpdateLoginStatistics(library);
        }
    }
}
