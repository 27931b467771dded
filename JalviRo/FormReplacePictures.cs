using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using ClientUtilities;
using N_ImageManipulator;
using N_Downloader;
using N_Database;
using N_EngineGlobals;
using N_Design;
using N_WordNetHelper;
using System.Threading;

namespace JalviRo
{
    public partial class FormReplacePictures : Form
    {
        /// <summary>
        /// This is the sentinel file name for a slide without pictures. It is never downloaded or
        /// listed.
        /// </summary>
        private const string NO_IMAGES = "~NO_IMAGES";
        private readonly int _slideNum;
        /// <summary>
        /// This is the page size. Page p covers indices (p - 1) * 10 to p * 10 - 1.
        /// </summary>
        private readonly int MAX_IMAGES_TO_SHOW = 10;
        private bool _okPushed;
        private int _originalImageIndex;
        private int _maxPage;
        private int _page;
        private int[] _startIndex;
        private int[] _stopIndex;
        private Downloader _downloader;
        private List<ReplacementImage> _imagesOriginal;
        private List<ReplacementImage> _imagesReplace;
        private HashSet<string> _imagesToDownload;
        private List<ReplacementImage> _imagesSearch;
        private SearchState _searchState;
        private MainForm _mainForm;
        public bool _wasUpgraded;

        private enum SearchState
        {
            ON,
            OFF
        }

        public FormReplacePictures(int slideNum, MainForm mainForm)
        {
            InitializeComponent();

            _mainForm = mainForm;
            _slideNum = slideNum;
            _downloader = new Downloader(mainForm._comService);
            textboxSearch.Text = global::JalviRo.Properties.Resources.SearchInstructions;
            textboxSearch.ForeColor = Color.Gray;
            _searchState = SearchState.OFF;
            _imagesOriginal = null;
            _imagesReplace = null;
            _imagesToDownload = null;
            _imagesSearch = null;
            pictureBoxNoImages.Visible = false;
            labelNoImages.Visible = false;
            // Focus is sent back from the search buttons to the text box, so Enter and Escape keep
            // reaching its key handler.
            buttonSearch.GotFocus += new EventHandler(noButtonFocus);
            buttonSuggestedPics.GotFocus += new EventHandler(noButtonFocus);
        }

        /// <summary>
        /// A slide with fewer than two originals gets singular tooltips. The placeholder counts as
        /// one.
        /// </summary>
        private void setToolTips()
        {
            toolTip1.SetToolTip(textboxSearch, global::JalviRo.Properties.Resources.ToolTipSelectPicturesSearch);
            toolTip1.SetToolTip(buttonSearch, global::JalviRo.Properties.Resources.ToolTipSelectPicturesSearch);
            toolTip1.SetToolTip(buttonSuggestedPics, global::JalviRo.Properties.Resources.ToolTipSelectPicturesCloseSearch);
            toolTip1.SetToolTip(buttonNextPage, global::JalviRo.Properties.Resources.ToolTipSelectPicturesNextPage);
            toolTip1.SetToolTip(buttonPreviousPage, global::JalviRo.Properties.Resources.ToolTipSelectPicturesPrevPage);
            toolTip1.SetToolTip(textBoxPageNum, global::JalviRo.Properties.Resources.ToolTipSelectPicturesPageTextbox);
            if (_imagesOriginal.Count < 2)
            {
                toolTip1.SetToolTip(buttonOK2, global::JalviRo.Properties.Resources.ToolTipSelectPicturesOK);
                toolTip1.SetToolTip(buttonCancel2, global::JalviRo.Properties.Resources.ToolTipSelectPicturesCancel);
            }
            else
            {
                toolTip1.SetToolTip(buttonOK2, global::JalviRo.Properties.Resources.ToolTipSelectPicturesOK_plural);
                toolTip1.SetToolTip(buttonCancel2, global::JalviRo.Properties.Resources.ToolTipSelectPicturesCancel_plural);
            }
        }

        private void noButtonFocus(object sender, EventArgs e)
        {
            textboxSearch.Focus();
        }
        
        private void ReplacePicturesForm_Shown(object sender, EventArgs e)
        {
            // setOriginalImages must run first. It sizes _startIndex and _stopIndex, which
            // setReplacementImages indexes.
            setOriginalImages();
            _searchState = SearchState.OFF;
            setReplacementImages();
            DownloadAndShowImages();
            // This runs before the background download reports back, while _imagesOriginal still
            // holds the slide's pictures. ShowImagesView later replaces that list with an empty
            // one, so the singular/plural choice has to be made here.
            setToolTips();
        }

        private void DownloadAndShowImages()
        {
            // This is the union of thumbnails for the original pictures and for the current page
            // of replacements. The set drops names that appear in both.
            _imagesToDownload = new HashSet<string>();
            HashSet<string> thumbs = transformToThumbs(_imagesOriginal);
            foreach (string path in thumbs)
                _imagesToDownload.Add(path);
            thumbs = transformToThumbs(_imagesReplace);
            foreach (string path in thumbs)
                _imagesToDownload.Add(path);
            if (_imagesToDownload.Count > 0)
            {
                textBoxDownloading.Text = global::JalviRo.Properties.Resources.DownloadingPictures;
                panelDownloadingImages.Visible = true;
                // Paging, the original list and search are disabled while the worker thread runs,
                // so that no second download starts over the same fields. Cancel stays available.
                SetViewDownloadON();
                Thread download = new Thread(new ThreadStart(this.DownloadImagesThread));
                // Name the thread, to facilitate debugging.
                download.Name = "Download Thread";
                download.Start();
            }
            else
            {
                SetViewNoImagesToShow();
            }
        }

        delegate void DownloadImages_Done(bool downloadOK);

        /// <summary>
        /// This runs on a worker thread and only reads _imagesToDownload. It must not touch any
        /// control directly.
        /// </summary>
        private void DownloadImagesThread()
        {
            bool downloadOk;
            if (_downloader.Download(_imagesToDownload, null))
                downloadOk = true;
            else
                downloadOk = false;
            try
            {
                // Controls may only be touched on the UI thread, so the result is marshalled back
                // to it. BeginInvoke throws if the window handle no longer exists, for example
                // when the dialog was closed during the download. That case is logged and the
                // result is dropped.
                this.BeginInvoke(new DownloadImages_Done(this.DownloadImagesDone), downloadOk);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception in DownloadImagesThread - BeginInvoke! Error = " + e.Message);
            }
        }

        private void DownloadImagesDone(bool downloadOK)
        {
            panelDownloadingImages.Visible = false;
            _imagesToDownload = null;
            if (downloadOK)
            {
                ShowImagesView();
            }
            else
            {
                N_MessageForm.MessageForm messageForm = new N_MessageForm.MessageForm(_mainForm._comService, null);
                messageForm.Message(global::JalviRo.Properties.Resources.ErrorWhileDownloadPictures, " Error=" + _downloader.GetErrorMsg());
                messageForm.ShowDialog();
                Close();
            }
            selectSearchText();
        }

        private void ShowImagesView()
        {
            int index = 0;
            imageListOriginal.ImageSize = new Size(100, 100);
            SysFunctions.SetListViewSpacing(listViewOriginal, 114, 126);
            if (_imagesOriginal != null)
            {
                foreach (ReplacementImage image in _imagesOriginal)
                {
                    if (image._filename != NO_IMAGES)
                    {
                        string path;
                        // A name containing ':' is treated as a local file and thumbnailed here.
                        // Any other name is expected to have its downloaded 100-pixel thumbnail in
                        // the temp directory. If thumbnailing fails, the full-size file is loaded
                        // instead.
                        if (image._filename.Contains(":"))
                        {
                            try
                            {
                                string thumb = EngineSettings.TempDirectory + Path.GetFileNameWithoutExtension(image._filename) + "_" + 100 + Path.GetExtension(image._filename);
                                N_ImageManipulator.ImageManipulator.createThumbnail(image._filename, thumb, 100, 100, false, EngineSettings.TempDirectory);
                                path = thumb;
                            }
                            catch (Exception)
                            {
                                path = image._filename;
                            }
                        }
                        else
                        {
                            path = EngineSettings.TempDirectory + Path.GetFileNameWithoutExtension(image._filename) + "_100" + Path.GetExtension(image._filename);
                        }
                        try
                        {
                            using (Image loaded = Image.FromFile(path))
                                imageListOriginal.Images.Add(new Bitmap(loaded));
                        }
                        catch
                        {
                            // When loading fails, a placeholder image is added so that image-list
                            // positions stay in step with the list items created below.
                            imageListOriginal.Images.Add(global::JalviRo.Properties.Resources.imageNotFound);
                        }
                        ListViewItem item = new ListViewItem();
                        // Only non-placeholder entries get an item, so the image index counts
                        // those entries alone.
                        item.ImageIndex = index++;
                        listViewOriginal.Items.Add(item);
                    }
                }
            }
            index = 0;
            if (_imagesReplace != null)
            {
                flowPanelThumbs.Controls.Clear();
                foreach (ReplacementImage image in _imagesReplace)
                {
                    string path = EngineSettings.TempDirectory + Path.GetFileNameWithoutExtension(image._filename) + "_100" + Path.GetExtension(image._filename);
                    try
                    {
                        string imageProvider = translateImageProvider(image._imageProvider);
                        ControlReplacePicture controlReplace = new ControlReplacePicture(index++, path, imageProvider, image._premium, !(_mainForm._comService.GetUserPaymentProfile() == 1),
                            new Action<int, Image>(picSelected), new Action(upgradeAction), _mainForm._comService, _mainForm._settings.DomainDirectory);
                        flowPanelThumbs.Controls.Add(controlReplace);
                    }
                    catch
                    {
                        // A blank control is still added when building a thumbnail fails. This
                        // keeps each control's position equal to its index in _imagesReplace,
                        // which picSelected relies on.
                        ControlReplacePicture controlReplace = new ControlReplacePicture(index++, null,"", false, false, null, null, _mainForm._comService, _mainForm._settings.DomainDirectory);
                        flowPanelThumbs.Controls.Add(controlReplace);
                    }
                }
            }
            _imagesOriginal = new List<ReplacementImage>();
            _imagesReplace = new List<ReplacementImage>();
            SetViewDownloadOFF();
            // The page number is derived from the start index of the selected original image's
            // window. Start 0 is page 1, and start 20 is page 3.
            _page = _startIndex[_originalImageIndex] / MAX_IMAGES_TO_SHOW + 1;
            textBoxPageNum.Text = _page.ToString();
            labelPageOf.Text = "of " + _maxPage.ToString();
            textBoxPageNum.Refresh();
            labelPageOf.Refresh();
            if (_page < _maxPage)
                buttonNextPage.Visible = true;
            else
                buttonNextPage.Visible = false;
            if (_page > 1)
                buttonPreviousPage.Visible = true;
            else
                buttonPreviousPage.Visible = false;
        }

        /// <summary>
        /// The provider name is matched ignoring case. A null or unknown provider gives an empty
        /// caption.
        /// </summary>
        private string translateImageProvider(string imageProvider)
        {
            if (imageProvider == null)
                return "";
            if (imageProvider.ToLower() == "fotolia")
                return "Image by Fotolia";
            return "";
        }
 
        private HashSet<string> transformToThumbs(List<ReplacementImage> images)
        {
            HashSet<string> thumbs = new HashSet<string>();
            if (images != null)
            {
                foreach (ReplacementImage image in images)
                    thumbs.Add(image._filename);
            }
                return transformToThumbs(thumbs);
        }

        private HashSet<string> transformToThumbs(HashSet<string> images)
        {
            HashSet<string> thumbs = new HashSet<string>();
            if (images ==null || images.Count==0)
                return thumbs;
            foreach (string image in images)
            {
                if (image == NO_IMAGES)
                    continue;
                // This builds the thumbnail location next to the image. For example, "a\b.jpg"
                // becomes "a\Thumbnails_100\b_100.jpg". The placeholder name is skipped because it
                // has no file.
                string thumb = Path.GetDirectoryName(image) + "\\Thumbnails_100\\" + Path.GetFileNameWithoutExtension(image) + "_100" + Path.GetExtension(image);
                thumbs.Add(thumb);
            }
            return thumbs;
        }

        private void setOriginalImages()
        {
            listViewOriginal.Items.Clear();
            imageListOriginal.Images.Clear();
            // This starts as the slide's current pictures, one entry per original. Entries are
            // overwritten as the user picks replacements.
            GUIparams._replacementImages = new List<ReplacementImage>();
            // _slideNum is 1-based, and the per-slide lists are 0-based.
            foreach (string image in GUIparams._currentImages[_slideNum -1])
            {
                GUIparams._replacementImages.Add(new ReplacementImage()
                {
                    _filename = image,
                    _premium = false
                });
            }
            // A slide without pictures gets one placeholder entry. This keeps the per-image arrays
            // non-empty, so index 0 is always valid.
            if (GUIparams._currentImages[_slideNum - 1].Count==0)
                GUIparams._replacementImages.Add(new ReplacementImage()
                {
                    _filename = NO_IMAGES,
                    _premium = false
                });
            _imagesOriginal = new List<ReplacementImage>();
            // There is one inclusive start/stop window per original image, so each image keeps its
            // own page position. All windows begin on the first page (0 to 9).
            _startIndex = new int[GUIparams._replacementImages.Count];
            _stopIndex = new int[GUIparams._replacementImages.Count];
            for (int index = 0; index < GUIparams._replacementImages.Count; index++)
            {
                _startIndex[index] = 0;
                _stopIndex[index] = MAX_IMAGES_TO_SHOW - 1;
            }
            for (int index = 0; index < GUIparams._replacementImages.Count; index++)
            {
                _imagesOriginal.Add(GUIparams._replacementImages[index]);
            }
        }

        private void setReplacementImages()
        {
            flowPanelThumbs.Controls.Clear();
            ListView.SelectedIndexCollection indexSelected = listViewOriginal.SelectedIndices;
            // With nothing selected, the first original image is used.
            _originalImageIndex = (indexSelected.Count == 0) ? 0 : indexSelected[0];
            switch (_searchState)
            {
                case SearchState.OFF:
                    setReplacementImagesFromTextAnalsis();
                    break;
                case SearchState.ON:
                    setReplacementImagesFromSearch();
                    break;
            }
        }

        private void setReplacementImagesFromTextAnalsis()
        {
            switch (GUIparams._pictureState[_slideNum - 1])
            {
                case PictureState.BULLET_PICTURES:
                    setReplacementImagesBullets();
                    break;
                case PictureState.SIDE_PICTURES:
                    setReplacementImagesSide();
                    break;
            }
        }

        private void setReplacementImagesBullets()
        {
            _imagesReplace = new List<ReplacementImage>();
            if (GUIparams._bulletImages != null)
            {
                int indexStop;
                // The stop index is clamped to the last available image so that a short last page
                // reads no further. With 23 images, page 3 runs from 20 to min(29, 22) = 22, which
                // is 3 thumbnails.
                if (_stopIndex[_originalImageIndex] > GUIparams._bulletImages[_slideNum - 1][_originalImageIndex].Count - 1)
                    indexStop = GUIparams._bulletImages[_slideNum - 1][_originalImageIndex].Count - 1;
                else
                    indexStop = _stopIndex[_originalImageIndex];
                for (int index = _startIndex[_originalImageIndex]; index <= indexStop; index++)
                    _imagesReplace.Add(GUIparams._bulletImages[_slideNum - 1][_originalImageIndex][index]);
                // This is the page count, rounded up so a partial last page still counts. For
                // example, 23 images give 3 pages and 20 images give 2.
                _maxPage = (int)Math.Ceiling((decimal)GUIparams._bulletImages[_slideNum - 1][_originalImageIndex].Count / (decimal)MAX_IMAGES_TO_SHOW); ;
            }
        }

        private void setReplacementImagesSide()
        {
            _imagesReplace = new List<ReplacementImage>();
            if (GUIparams._sideImages != null)
            {
                if (GUIparams._sideImages[_slideNum - 1].Count > 0)
                {
                    int indexStop;
                    if (_stopIndex[_originalImageIndex] > GUIparams._sideImages[_slideNum - 1].Count - 1)
                        indexStop = GUIparams._sideImages[_slideNum - 1].Count - 1;
                    else
                        indexStop = _stopIndex[_originalImageIndex];
                    for (int index = _startIndex[_originalImageIndex]; index <= indexStop; index++)
                        _imagesReplace.Add(GUIparams._sideImages[_slideNum - 1][index]);
                    _maxPage = (int)Math.Ceiling((decimal)GUIparams._sideImages[_slideNum - 1].Count / (decimal)MAX_IMAGES_TO_SHOW);
                }
            }
        }

        private void setReplacementImagesFromSearch()
        {
            _imagesReplace = new List<ReplacementImage>();
            if (_imagesSearch != null)
            {
                int indexStop;
                if (_stopIndex[_originalImageIndex] > _imagesSearch.Count - 1)
                    indexStop = _imagesSearch.Count - 1;
                else
                    indexStop = _stopIndex[_originalImageIndex];
                for (int index = _startIndex[_originalImageIndex]; index <= indexStop; index++)
                    _imagesReplace.Add(_imagesSearch[index]);
                _maxPage = (int)Math.Ceiling((decimal)_imagesSearch.Count / (decimal)MAX_IMAGES_TO_SHOW);
            }
        }

        private void picSelected(int index, Image image)
        {
            for (int j = 0; j < flowPanelThumbs.Controls.Count; j++)
            {
                ControlReplacePicture item = (ControlReplacePicture)flowPanelThumbs.Controls[j];
                item.setSelected((j == index) ? true : false);
            }

            // When no original thumbnail is shown yet, the pick becomes item 0. Otherwise it
            // replaces the image of the selected original in place.
            if (imageListOriginal.Images.Count == 0)
            {
                imageListOriginal.Images.Add(image);
                ListViewItem item = new ListViewItem();
                item.ImageIndex = 0;
                listViewOriginal.Items.Add(item);
            }
            else
                imageListOriginal.Images[_originalImageIndex] = image;

            // Thumbnail indices restart at 0 on every page, so they are offset by the page start
            // to index the full list. For example, thumbnail 4 on page 3 gives 4 + 2 * 10 = 24.
            int indexAll = index + (_page - 1) * MAX_IMAGES_TO_SHOW;
            if (_searchState == SearchState.OFF)
            {
                // Bullet suggestions are kept per original image. Title suggestions are one list
                // shared by all pictures on the slide.
                if (GUIparams._pictureState[_slideNum - 1] == PictureState.BULLET_PICTURES)
                    GUIparams._replacementImages[_originalImageIndex] = GUIparams._bulletImages[_slideNum - 1][_originalImageIndex][indexAll];
                if (GUIparams._pictureState[_slideNum - 1] == PictureState.SIDE_PICTURES)
                    GUIparams._replacementImages[_originalImageIndex] = GUIparams._sideImages[_slideNum - 1][indexAll];
            }
            else
            {
                GUIparams._replacementImages[_originalImageIndex] = _imagesSearch[indexAll];
            }
            listViewOriginal.RedrawItems(_originalImageIndex, _originalImageIndex, false);
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            GUIparams._replacementImages = null;
            Close();
        }

        private void listViewOriginal_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection indexSelected = listViewOriginal.SelectedIndices;
            // This event also fires when the selection is cleared, which is ignored.
            if (indexSelected.Count != 0)
            {
                setReplacementImages();
                DownloadAndShowImages();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // If the slide only holds the no-images placeholder, the dialog reports no
            // replacements: the list is set to null before closing.
            if (GUIparams._replacementImages == null || (GUIparams._replacementImages.Count == 1 && GUIparams._replacementImages[0]._filename == NO_IMAGES))
            {
                cancel_Click(sender, e);
            }
            _okPushed = true;
            Close();
        }

        #region release images
        private void ReplacePicturesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            releaseImages();
            // Any close that is not through OK, such as the title-bar button or a download error,
            // leaves GUIparams._replacementImages null, which the caller reads as cancel.
            if (!_okPushed)
                cancel_Click(sender, e);
        }

        private void releaseImages()
        {
            flowPanelThumbs.Controls.Clear();
            // Thumbnails are cleared, then a collection and finalizers are forced. This releases
            // the bitmaps held by the removed controls now rather than at some later collection.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion

        private void buttonNextPage_Click_1(object sender, EventArgs e)
        {
            if (_maxPage > _page)
            {
                // The window moves by one page. The stop index always stays start + 9.
                _startIndex[_originalImageIndex] += MAX_IMAGES_TO_SHOW;
                _stopIndex[_originalImageIndex] = _startIndex[_originalImageIndex] + (MAX_IMAGES_TO_SHOW - 1);
                setReplacementImages();
                DownloadAndShowImages();
            }
        }

        private void buttonPreviousPage_Click_1(object sender, EventArgs e)
        {
            if (_page > 1)
            {
                _startIndex[_originalImageIndex] -= MAX_IMAGES_TO_SHOW;
                _stopIndex[_originalImageIndex] = _startIndex[_originalImageIndex] + (MAX_IMAGES_TO_SHOW - 1);
                setReplacementImages();
                DownloadAndShowImages();
            }
        }

        private void textBoxPageNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                int nextPage;
                try
                {
                    nextPage = Convert.ToInt32(textBoxPageNum.Text);
                }
                catch
                {
                    nextPage = 0;
                }
                // Only pages 1 to _maxPage are accepted. Non-numeric text becomes 0 and is
                // rejected. A rejected entry restores the current page number.
                if (nextPage > 0 && nextPage <= _maxPage)
                {
                    JumpToPage(nextPage);
                }
                else
                    textBoxPageNum.Text = _page.ToString();
            }
        }

        private void JumpToPage(int newPage)
        {
            _startIndex[_originalImageIndex] = (newPage - 1) * MAX_IMAGES_TO_SHOW;
            _stopIndex[_originalImageIndex] = _startIndex[_originalImageIndex] + MAX_IMAGES_TO_SHOW - 1;
            setReplacementImages();
            DownloadAndShowImages();
        }

        private void textboxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                performSearch();
                // Marking the key handled keeps Enter from reaching the text box.
                e.Handled = true;
            }
            if (e.KeyChar == 27)
            {
                buttonAllPics_Click(null, null);
            }
        }

       private void performSearch()
        {
            string txtSearch;
            txtSearch = textboxSearch.Text;
            // An empty box, or the instruction text, starts no search.
            if (txtSearch == "" || txtSearch == global::JalviRo.Properties.Resources.SearchInstructions)
                return;

            string full = txtSearch.ToLower();
            string[] split = txtSearch.ToLower().Split(new Char[] { ' ', ',' });
            List<SearchScore> searchRes = new List<SearchScore>();
            foreach (DeC_ImageData image in _mainForm._database._imagesList)
            {
                int score = 0;
                if (image._keywords != null)
                {
                    foreach (Keyword keyword in image._keywords)
                    {
                        string word = keyword._word.ToLower();
                        bool moreThan1;
                        // A keyword equal to the whole query adds its full weight and skips the
                        // per-word matching below.
                        if (word == full)
                        {
                            score += keyword._weight;
                            continue;
                        }
                        string[] keywords = keyword._word.ToLower().Split(new Char[] { ' ' });
                        if (keywords.Length >1)
                            moreThan1=true;
                        else
                            moreThan1=false;

                        foreach (string term in split)
                        {
                            foreach (string key in keywords)
                            {
                                if (key == term)
                                {
                                    // When a multi-word keyword matches on one word, each matching
                                    // word adds only 1. A single-word keyword adds its full
                                    // weight. For the query "red car": keyword "red car" (weight
                                    // 5) adds 5, "sports car" (weight 5) adds 1, and "car" (weight
                                    // 3) adds 3.
                                    if (moreThan1)
                                        score ++;
                                    else
                                        score += keyword._weight;
                                }
                            }
                        }
                    }
                    // Images without keywords, or with no match at all, are left out of the
                    // results.
                    if (score > 0)
                        searchRes.Add(new SearchScore() { _image = image, _score = score });
                }
            }

            if (searchRes.Count > 0)
            {
                // Results are sorted by descending score. List.Sort is not stable, so images with
                // equal scores have no guaranteed order.
                Comparison<SearchScore> comp = delegate(SearchScore a, SearchScore b)
                {
                    return b._score.CompareTo(a._score);
                };
                searchRes.Sort(comp);
                _imagesSearch = new List<ReplacementImage>();
                foreach (SearchScore item in searchRes)
                {
                    // A result is premium when its price type is Premium. The file name joins the
                    // stored path and name directly.
                    _imagesSearch.Add(new ReplacementImage() { _filename = item._image._path + item._image._filename, _imageProvider = item._image._source, _premium=(item._image._priceType==PriceTypeEnum.Premium)});
                }
                // A new search always opens the selected original image on its first page.
                _startIndex[_originalImageIndex] = 0;
                _stopIndex[_originalImageIndex] = MAX_IMAGES_TO_SHOW - 1;
                _searchState = SearchState.ON;
                buttonSuggestedPics.Visible = true;
                pictureBoxNoImages.Visible = false;
                labelNoImages.Visible = false;
                setReplacementImages();
                DownloadAndShowImages();
            }
            else
            {
                SetViewNoImagesToShow();
                _searchState = SearchState.ON;
                buttonSuggestedPics.Visible = true;
                buttonSuggestedPics.Enabled = true;
                labelNoImages.Text = global::JalviRo.Properties.Resources.NoImagesFound1 + "\n" + global::JalviRo.Properties.Resources.NoImagesFound2;
                flowPanelThumbs.Controls.Clear();
                _imagesSearch = null;
                // When there are no results, the pager shows "0 of 0" and both page buttons are
                // disabled.
                _page = _maxPage = 0;
                textBoxPageNum.Text = _page.ToString();
                labelPageOf.Text = "of " + _maxPage.ToString();
                buttonNextPage.Enabled = false;
                buttonPreviousPage.Enabled = false;
                this.Refresh();
            }
            selectSearchText();
        }

        private void selectSearchText()
        {
            textboxSearch.SelectAll();
            textboxSearch.Focus(); 
        }

        private void textboxSearch_Enter(object sender, EventArgs e)
        {
            if (textboxSearch.Text == global::JalviRo.Properties.Resources.SearchInstructions)
            {
                textboxSearch.Text = "";
                textboxSearch.ForeColor = Color.Black;
            }
        }

        private void buttonAllPics_Click(object sender, EventArgs e)
        {
            // This applies only while search results are shown. It returns to the first page of
            // suggestions.
            if (_searchState == SearchState.ON)
            {

                textboxSearch.Text = global::JalviRo.Properties.Resources.SearchInstructions; 
                textboxSearch.ForeColor = Color.Gray;
                pictureBoxNoImages.Visible = false;
                labelNoImages.Visible = false;
                _startIndex[_originalImageIndex] = 0;
                _stopIndex[_originalImageIndex] = MAX_IMAGES_TO_SHOW - 1;
                _searchState = SearchState.OFF;
                buttonSuggestedPics.Visible = false;
                setReplacementImages();
                DownloadAndShowImages();
                selectSearchText();
            }
        }

        private void listViewOriginal_Resize(object sender, EventArgs e)
        {
            
        }

        #region auxialiry functions
        private void SetViewDownloadON()
        {
            buttonCancel2.Enabled=true;
            // OK is disabled until the thumbnails are shown. Cancel stays enabled.
            buttonOK2.Enabled=false;
            buttonNextPage.Enabled = false;
            buttonPreviousPage.Enabled = false;
            listViewOriginal.Enabled = false;
            buttonPreviousPage.Enabled = false;
            buttonNextPage.Enabled = false;
            textBoxPageNum.Enabled = false;
            textboxSearch.Enabled = false;
            Refresh();
        }

        private void SetViewDownloadOFF()
        {
            buttonCancel2.Enabled = true;
            buttonOK2.Enabled = true;
            buttonNextPage.Enabled = true;
            buttonPreviousPage.Enabled = true;
            listViewOriginal.Enabled = true;
            buttonPreviousPage.Enabled = true;
            buttonNextPage.Enabled = true;
            textBoxPageNum.Enabled = true;
            textboxSearch.Enabled = true;
            Refresh();
        }

        private void SetViewNoImagesToShow()
        {
            labelNoImages.Text = global::JalviRo.Properties.Resources.NoImagesPleaseSearch;
            labelNoImages.Visible = true;
            pictureBoxNoImages.Visible = true;
            // The download panel is reused as the frame for the no-images message.
            panelDownloadingImages.Visible = true;
        }

        #endregion

        private void buttonCancel2_Click(object sender, EventArgs e)
        {
            GUIparams._replacementImages = null;
            Close();
        }

        private void buttonOK2_Click(object sender, EventArgs e)
        {
            // If the slide only holds the no-images placeholder, the dialog reports no
            // replacements: the list is set to null before closing.
            if (GUIparams._replacementImages == null || (GUIparams._replacementImages.Count == 1 && GUIparams._replacementImages[0]._filename == NO_IMAGES))
            {
                cancel_Click(sender, e);
            }
            _okPushed = true;
            Close();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            performSearch();
        }

        private void textboxSearch_Click(object sender, EventArgs e)
        {
            // Only the instruction text is cleared, so clicking does not erase a query the user
            // typed.
            if (textboxSearch.Text == global::JalviRo.Properties.Resources.SearchInstructions)
            {
                textboxSearch.Text = "";
                textboxSearch.ForeColor = Color.Black;
            }
        }

        private void upgradeAction()
        {
            // The current page is reloaded so the thumbnails are rebuilt after an upgrade. The
            // main form is then told about it.
            setReplacementImages();
            DownloadAndShowImages();
            _wasUpgraded = true;
            _mainForm.setUpgraded();
        }

        private void buttonSearch_MouseEnter(object sender, EventArgs e)
        {
            buttonSearch.Image = global::JalviRo.Properties.Resources.btn_search_hov;
        }

        private void buttonSearch_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide((Control)sender);
            buttonSearch.Image = global::JalviRo.Properties.Resources.btn_search;
        }

        private void buttonNextPage_MouseEnter(object sender, EventArgs e)
        {
            buttonNextPage.Image = global::JalviRo.Properties.Resources.btn_nextImage_orange;
        }

        private void buttonNextPage_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide((Control)sender);
            buttonNextPage.Image = global::JalviRo.Properties.Resources.btn_nextImage;
        }

        private void buttonPreviousPage_MouseEnter(object sender, EventArgs e)
        {
            buttonPreviousPage.Image = global::JalviRo.Properties.Resources.btn_prevImage_orange;
        }

        private void buttonPreviousPage_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide((Control)sender);
            buttonPreviousPage.Image = global::JalviRo.Properties.Resources.btn_prevImage;
        }

        private void buttonOK2_MouseEnter(object sender, EventArgs e)
        {
            buttonOK2.BackgroundImage = global::JalviRo.Properties.Resources.btn_graybar_hov;
        }

        private void buttonOK2_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide((Control)sender);
            buttonOK2.BackgroundImage = JalviRo.Properties.Resources.btn_graybar;
        }

        private void buttonCancel2_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel2.BackgroundImage = global::JalviRo.Properties.Resources.btn_graybar_hov;
        }

        private void buttonCancel2_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide((Control)sender);
            buttonCancel2.BackgroundImage = global::JalviRo.Properties.Resources.btn_graybar;
        }

        private void pictureBoxLogo_Click(object sender, EventArgs e)
        {
            try
            {
                string url = @"http://www.velletec.example/";
                var psi = new System.Diagnostics.Process();
                System.Diagnostics.Process.Start(url);
                Log.WriteLine(Log.MsgType.Normal, "Activate browser for Homepage. URL= " + url);
            }
            catch (Exception e2)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception while activating browser to VelleTec. Error=" + e2.Message);
            }
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            try
            {
                string url = @"http://www.fotolia.com/partner/PARTNER_ID";
                var psi = new System.Diagnostics.Process();
                System.Diagnostics.Process.Start(url);
                Log.WriteLine(Log.MsgType.Normal, "Activate browser for Fotolia. URL= " + url);
            }
            catch (Exception e2)
            {
                Log.WriteLine(Log.MsgType.Error, "Exception while activating browser to Fotolia. Error=" + e2.Message);
            }
        }

        private class SearchScore
        {
            public DeC_ImageData _image;
            public int _score;
        }
    }
}
