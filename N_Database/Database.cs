/*
 * Keeps an in-memory copy of the design library and refreshes it from local XML files and the
 * server. ReadDatabase compares the server's seven checksums with those saved in Checksum.txt.
 * When nothing differs it parses the local files on the calling thread; otherwise it starts a
 * worker thread that asks the server for the changed files, downloads them through the temp
 * folder, parses all seven, and only then saves the new checksums. The worker reports completion
 * through _dbDoneReadingEvent, and GetStatus and GetErrMessage tell how it went. _lock guards only
 * the subscriber list and the done flag. Once loaded, images can be added, replaced or removed in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using ClientComServices;
using ClientUtilities;
using LanbeTor;
using N_Design;
using N_EngineGlobals;
using N_WordNetHelper;

namespace N_Database
{
    /// <summary>
    /// The client's local copy of the design library. The server's checksums are compared with
    /// the ones kept beside the local XML files; only the changed parts are made by the server,
    /// downloaded into the local DB folder and read into the lists below.
    /// </summary>
    public class Database
    {
        // One file per part of the library, in the order of GetChecksum's answer and of
        // MakeXMLFiles' flags.
        public static readonly string[] XML_FILES = { "PublicImages.xml", "PublicImagesKeywords.xml", "UsersImages.xml",
                                                      "Layouts.xml", "Schemes.xml", "Slides.xml", "SlidesKeywords.xml" };
        /// <summary>
        /// Holds the seven server checksums as comma-separated integers in XML_FILES order, for
        /// example "5,5,9,5,5,5,5". It is rewritten only after a download and a parse have both
        /// succeeded.
        /// </summary>
        private const string CHECKSUM_FILE = "Checksum.txt";

        /// <summary>
        /// SUCCESS is an alias of OK with the same value, so either name matches the same status.
        /// </summary>
        public enum DBStatus { Reading, OK, Error, SUCCESS = OK }

        public delegate void DBReadingDoneDelegate();
        private DBReadingDoneDelegate _dbDoneReading;
        /// <summary>
        /// Set to false before each worker starts and to true when it ends, whether or not the read
        /// succeeded. The no-change path of ReadDatabase leaves it alone, so subscribing after a
        /// false return fires nothing.
        /// </summary>
        private bool _readingDone;
        private readonly object _lock = new object();

        /// <summary>
        /// Callers subscribe right after ReadDatabase returns true, so a read that ended before
        /// that is handed to each new subscriber as it subscribes.
        /// </summary>
        public event DBReadingDoneDelegate _dbDoneReadingEvent
        {
            add
            {
                bool done;
                lock (_lock) { _dbDoneReading += value; done = _readingDone; }
                // The handler is called outside the lock, so the worker thread is not held up
                // while it runs. A late subscriber is called on its own thread, not on the worker.
                if (done) value();
            }
            remove { lock (_lock) { _dbDoneReading -= value; } }
        }

        private ClientComService _comService;
        private string _localDBDirectory;
        private string _tempDirectory;
        private string _errMsg;
        private DBStatus _dbStatus;
        private bool _loaded;
        /// <summary>
        /// Only assigned here; nothing else in this class joins or checks the thread.
        /// </summary>
        private Thread _dbThread;

        public List<DeC_SchemeData> _schemesList;
        public Dictionary<int, HashSet<int>> _schemesLayoutStyle;
        public List<DeC_LayoutData> _layoutsList;
        public List<DeC_ImageData> _imagesList;
        public Dictionary<int, HashSet<int>> _imageGroups;
        public Dictionary<int, bool> _imageGroupsEx;
        public HashSet<string> _uniqueKeywords;
        public List<DeC_SlideGalleryData> _slidesGalleryList;

        /// <summary>
        /// Both directory strings are joined to file names without a separator, so each must
        /// already end with one.
        /// </summary>
        public Database(ClientComService comService, string localDBDirectory, string tempDirectory)
        {
            _comService = comService;
            _localDBDirectory = localDBDirectory;
            _tempDirectory = tempDirectory;
            _errMsg = "";
            _dbStatus = DBStatus.Reading;
            // Sets up the empty lists so callers can read counts before any load. The old lists
            // are still null here, so no item's freeMemory runs.
            freeMemory();
        }

        public DBStatus GetStatus()
        {
            return _dbStatus;
        }

        public string GetErrMessage()
        {
            return _errMsg;
        }

        /// <summary>
        /// True: the changed parts are downloaded on a worker thread, which ends with
        /// _dbDoneReadingEvent. False: finished here, GetStatus() tells how.
        /// </summary>
        public bool ReadDatabase()
        {
            _errMsg = "";
            // A synchronous server call on the caller's thread, made before any worker starts.
            int[] serverChecksum = _comService._dbService.GetChecksum();
            // A null answer or one whose length is not seven is treated as a server failure.
            // Checksums are matched to files by position, so a different count cannot be mapped.
            if (serverChecksum == null || serverChecksum.Length != XML_FILES.Length)
            {
                return SetError("Cannot read the library checksums. " + _comService._dbService.GetErrorMsg());
            }
            // Null when there is no usable local checksum file, which marks every part as changed.
            int[] localChecksum = ReadLocalChecksum();
            bool[] changed = new bool[XML_FILES.Length];
            bool anyChanged = false;
            for (int i = 0; i < XML_FILES.Length; i++)
            {
                // Example: server {5,5,5,5,5,5,5}, local {5,5,9,5,5,5,5} with all files present
                // gives only changed[2] true, so only UsersImages.xml is requested. A deleted
                // local file forces its part even when the checksums match.
                changed[i] = localChecksum == null || localChecksum[i] != serverChecksum[i] || !File.Exists(_localDBDirectory + XML_FILES[i]);
                anyChanged |= changed[i];
            }

            if (!anyChanged)
            {
                // Nothing changed: the local files are parsed only if the lists are not already
                // loaded. A parse failure has already set Error through SetError.
                if (!_loaded && !ParseFiles())
                {
                    return false;
                }
                _dbStatus = DBStatus.OK;
                // Returns false on success too, because no worker was started and no event will
                // follow; the caller tells success from failure by GetStatus.
                return false;
            }

            _dbStatus = DBStatus.Reading;
            // Cleared before the thread starts, so a subscriber added after this call returns true
            // is not fired by an earlier completed read.
            lock (_lock) { _readingDone = false; }
            // The lambda captures the two arrays made in this call, so the worker uses exactly the
            // flags and checksums compared here.
            _dbThread = new Thread(() => DBReadingThread(changed, serverChecksum));
            _dbThread.Name = "Database Thread";
            _dbThread.Start();
            return true;
        }

        private void DBReadingThread(bool[] changed, int[] serverChecksum)
        {
            try
            {
                // The seven flags are passed in XML_FILES order. The server returns the paths of
                // the files it made, and the downloads follow that list.
                string[] files = _comService._dbService.MakeXMLFiles(changed[0], changed[1], changed[2], changed[3], changed[4], changed[5], changed[6]);
                if (files == null)
                {
                    SetError("Cannot make the library files. " + _comService._dbService.GetErrorMsg());
                }
                else if (DownloadFiles(files) && ParseFiles())
                {
                    // Written last, so a failed run keeps the old checksums. The next ReadDatabase
                    // then sees a mismatch again and repeats the download.
                    File.WriteAllText(_localDBDirectory + CHECKSUM_FILE, string.Join(",", serverChecksum));
                    _dbStatus = DBStatus.OK;
                    Log.WriteLine(Log.MsgType.TYPE_INFO, "Library database read");
                }
            }
            catch (ThreadAbortException)
            {
                SetError("Database Thread aborted");
            }
            catch (Exception e)
            {
                SetError("Exception at reading the library database. Error=" + e.Message);
            }
            // The subscribers are copied under the lock and called outside it, on this worker
            // thread. They run after both success and failure and must check GetStatus.
            DBReadingDoneDelegate done;
            lock (_lock) { _readingDone = true; done = _dbDoneReading; }
            if (done != null)
            {
                done();
            }
        }

        private bool DownloadFiles(string[] files)
        {
            foreach (string file in files)
            {
                string name = Path.GetFileName(file.Replace('\\', '/'));
                string tempFile = _tempDirectory + name;
                // Stops at the first failed download. Files already copied in this loop stay in
                // the local folder, and the old checksum file makes the next run fetch them again.
                if (!_comService._httpFileService.Downloadfile(file, tempFile))
                {
                    return SetError("Cannot download " + name + ". " + _comService._httpFileService.GetErrorMsg());
                }
                // Downloading to the temp folder first means a failed download never touches the
                // local copy. The overwrite flag replaces the previous version of the file.
                File.Copy(tempFile, _localDBDirectory + name, true);
                File.Delete(tempFile);
            }
            return true;
        }

        private int[] ReadLocalChecksum()
        {
            try
            {
                string[] parts = File.ReadAllText(_localDBDirectory + CHECKSUM_FILE).Split(',');
                // Example: "5,5,9,5,5,5,5" gives seven integers. Six values give null, so all
                // parts are fetched. A non-numeric entry makes int.Parse throw, and the catch also
                // returns null.
                return parts.Length == XML_FILES.Length ? Array.ConvertAll(parts, int.Parse) : null;
            }
            catch (Exception)
            {
                return null; // none yet: everything is read from the server
            }
        }

        /// <summary>
        /// Returns false so that callers can write "return SetError(...)" to fail and record the
        /// reason in one step.
        /// </summary>
        private bool SetError(string msg)
        {
            _errMsg = msg;
            _dbStatus = DBStatus.Error;
            Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
            return false;
        }

        private DataSet ReadFile(int index)
        {
            DataSet ds = new DataSet();
            // Reads the schema embedded in the file along with the data. A missing or malformed
            // file throws, and ParseFiles catches it.
            ds.ReadXml(_localDBDirectory + XML_FILES[index], XmlReadMode.ReadSchema);
            return ds;
        }

        private static DataRowCollection Rows(DataSet ds, string table)
        {
            // A missing table gives an empty row collection, so the loops over it run zero times
            // instead of failing.
            return ds.Tables.Contains(table) ? ds.Tables[table].Rows : new DataTable().Rows;
        }

        /// <summary>
        /// Reads the seven local files into new lists, which replace the old ones only when all read.
        /// </summary>
        private bool ParseFiles()
        {
            try
            {
                ClientDBService db = _comService._dbService;
                // The indexes follow XML_FILES: 0 public images, 2 user images, 3 layouts, 4
                // schemes.
                DataSet publicImages = ReadFile(0), usersImages = ReadFile(2), layouts = ReadFile(3), schemes = ReadFile(4);

                var keywords = ReadKeywords(ReadFile(1), "ImageID");
                foreach (var item in ReadKeywords(usersImages, "ImageID"))
                {
                    // An image ID found in both keyword sets takes the user file's whole list; the
                    // two lists are not merged.
                    keywords[item.Key] = item.Value;
                }
                var imagesList = new List<DeC_ImageData>();
                var uniqueKeywords = new HashSet<string>();
                foreach (DataSet ds in new[] { publicImages, usersImages })
                {
                    foreach (DataRow row in Rows(ds, "Images"))
                    {
                        DeC_ImageData image = new DeC_ImageData();
                        image._imageID = db.GetInt("ImageID", row);
                        image._imageName = db.GetString("Name", row);
                        image._filename = db.GetString("Filename", row);
                        image._path = db.GetString("Path", row);
                        image._size._width = db.GetInt("Width", row);
                        image._size._height = db.GetInt("Height", row);
                        image._domainID = db.GetInt("DomainID", row);
                        image._userID = db.GetInt("UserID", row);
                        image._mood = db.GetInt("Mood", row);
                        image._cutout = db.GetBool("Cutout", row) ? DeC_ImageData.EnumCutout.Cutout : DeC_ImageData.EnumCutout.NoCutout;
                        image._contrast = DeC_ImageData.GetContrast(db.GetString("Contrast", row));
                        image._imageType = DeC_ImageData.GetImageType(db.GetString("ImageType", row));
                        image._priceType = DeC_ImageData.GetPriceType(db.GetString("PriceType", row));
                        image._source = db.GetString("Source", row);
                        image._dateAdded = db.GetDateTime("DateAdded", row);
                        image._dateModified = db.GetDateTime("DateModified", row);
                        List<Keyword> imageKeywords;
                        if (keywords.TryGetValue(image._imageID, out imageKeywords))
                        {
                            image._keywords = imageKeywords;
                        }
                        foreach (Keyword keyword in image._keywords)
                        {
                            // Words are lowercased, so "Sky" and "sky" count as one unique
                            // keyword.
                            uniqueKeywords.Add(keyword._word.ToLower());
                        }
                        imagesList.Add(image);
                    }
                }

                // Image groups: which groups an image belongs to, and which groups are exclusive
                Dictionary<int, HashSet<int>> imageGroups = null;
                Dictionary<int, bool> imageGroupsEx = null;
                // Both group dictionaries stay null when the public file has no ImageGroups rows,
                // so users of _imageGroups must expect null rather than an empty dictionary. The
                // Groups table is read only in this case.
                if (Rows(publicImages, "ImageGroups").Count > 0)
                {
                    imageGroups = new Dictionary<int, HashSet<int>>();
                    imageGroupsEx = new Dictionary<int, bool>();
                    foreach (DataRow row in Rows(publicImages, "ImageGroups"))
                    {
                        AddToSet(imageGroups, db.GetInt("ImageID", row), db.GetInt("GroupID", row));
                    }
                    foreach (DataRow row in Rows(publicImages, "Groups"))
                    {
                        // A later row for the same GroupID overwrites the earlier Exclusive flag.
                        imageGroupsEx[db.GetInt("GroupID", row)] = db.GetBool("Exclusive", row);
                    }
                }

                var layoutsList = new List<DeC_LayoutData>();
                foreach (DataRow row in Rows(layouts, "Layouts"))
                {
                    DeC_LayoutData layout = new DeC_LayoutData();
                    layout.LayoutID = db.GetInt("LayoutID", row);
                    layout.Filename = db.GetString("Filename", row);
                    layout.Path = db.GetString("Path", row);
                    layout.StyleID = db.GetInt("StyleID", row);
                    layout.Type = db.GetString("Type", row);
                    layoutsList.Add(layout);
                }
                // Objects are attached only after all layouts exist, so an object can come before
                // its layout in the file.
                foreach (DataRow row in Rows(layouts, "LayoutObjects"))
                {
                    int layoutID = db.GetInt("LayoutID", row);
                    LayoutObjectData obj = new LayoutObjectData();
                    obj.ObjectId = db.GetInt("ObjectId", row);
                    obj.ObjectType = db.GetString("ObjectType", row);
                    obj.PositionTop = db.GetFloat("PositionTop", row);
                    obj.PositionLeft = db.GetFloat("PositionLeft", row);
                    obj.SizeWidth = db.GetFloat("SizeWidth", row);
                    obj.SizeHeight = db.GetFloat("SizeHeight", row);
                    obj.FontSize = db.GetInt("FontSize", row);
                    obj.FontStyle = db.GetInt("FontStyle", row);
                    obj.BulletSignType = db.GetString("BulletSignType", row);
                    obj.SpecialType = SpecialTypes.convert(db.GetString("SpecialType", row));
                    LayoutSmartArtData smartArt = null;
                    // Every SmartArt row is scanned for each object and the last match wins. With
                    // no match, smartArt stays null and the object is added without SmartArt data.
                    foreach (DataRow saRow in Rows(layouts, "LayoutSmartArts"))
                    {
                        if (db.GetInt("LayoutID", saRow) == layoutID && db.GetInt("ObjectId", saRow) == obj.ObjectId)
                        {
                            smartArt = new LayoutSmartArtData();
                            smartArt.PPTSmartArtType = db.GetString("PPTSmartArtType", saRow);
                            smartArt.PictureType = db.GetString("PictureType", saRow);
                            smartArt.MaxBullets = db.GetInt("MaxBullets", saRow);
                            smartArt.PicSizes = db.GetString("PicSizes", saRow);
                            smartArt.TextSizes = db.GetString("TextSizes", saRow);
                        }
                    }
                    // An object whose LayoutID has no layout in the list is dropped without error.
                    DeC_LayoutData layout = layoutsList.Find(l => l.LayoutID == layoutID);
                    if (layout != null) layout.addObject(obj, smartArt);
                }

                var schemesList = new List<DeC_SchemeData>();
                foreach (DataRow row in Rows(schemes, "Schemes"))
                {
                    DeC_SchemeData scheme = new DeC_SchemeData();
                    scheme._schemeID = db.GetInt("SchemeID", row);
                    scheme._mood = db.GetInt("Mood", row);
                    scheme._themeFilename = db.GetString("ThemeFilename", row);
                    scheme._themePath = db.GetString("ThemePath", row);
                    scheme._background = db.GetString("Background", row);
                    scheme._headerFontName = db.GetString("HeaderFontName", row);
                    scheme._bodyFontName = db.GetString("BodyFontName", row);
                    scheme._tableStyle = db.GetString("TableStyle", row);
                    scheme._title = db.GetString("Title", row);
                    scheme._description = db.GetString("Description", row);
                    scheme._priceType = DeC_SchemeData.GetPriceType(db.GetString("PriceType", row));
                    scheme.setTransitions(db.GetString("Transition2007", row), db.GetString("Transition2010", row));
                    schemesList.Add(scheme);
                }
                var schemesLayoutStyle = new Dictionary<int, HashSet<int>>();
                foreach (DataRow row in Rows(schemes, "SchemeLayoutStyles"))
                {
                    // AddToSet collapses repeated scheme and style pairs into one set per scheme.
                    AddToSet(schemesLayoutStyle, db.GetInt("SchemeID", row), db.GetInt("LayoutStyleID", row));
                }

                // Slide keywords come from file 6 and the slides from file 5, matched by SlideID.
                var slideKeywords = ReadKeywords(ReadFile(6), "SlideID");
                var slidesList = new List<DeC_SlideGalleryData>();
                foreach (DataRow row in Rows(ReadFile(5), "Slides"))
                {
                    DeC_SlideGalleryData slide = new DeC_SlideGalleryData();
                    slide._slideID = db.GetInt("SlideID", row);
                    slide._slideName = db.GetString("Name", row);
                    slide._filename = db.GetString("Filename", row);
                    slide._path = db.GetString("Path", row);
                    slide._domainID = db.GetInt("DomainID", row);
                    slide._source = db.GetString("Source", row);
                    slide._priceType = DeC_SlideGalleryData.GetPriceType(db.GetString("PriceType", row));
                    slide._dateAdded = db.GetDateTime("DateAdded", row);
                    slide._dateModified = db.GetDateTime("DateModified", row);
                    List<Keyword> words;
                    if (slideKeywords.TryGetValue(slide._slideID, out words))
                    {
                        slide._keywords = words;
                    }
                    slidesList.Add(slide);
                }

                // The fields are replaced only after every part is built, so an exception anywhere
                // above leaves the previous lists and _loaded unchanged.
                _imagesList = imagesList;
                _uniqueKeywords = uniqueKeywords;
                _imageGroups = imageGroups;
                _imageGroupsEx = imageGroupsEx;
                _layoutsList = layoutsList;
                _schemesList = schemesList;
                _schemesLayoutStyle = schemesLayoutStyle;
                _slidesGalleryList = slidesList;
                _loaded = true;
                return true;
            }
            catch (Exception e)
            {
                return SetError("Exception at parsing the library database. Error=" + e.Message);
            }
        }

        /// <summary>
        /// Groups the keyword rows by the given ID column and keeps their order from the file. For
        /// example, rows (4,"sky"), (7,"sea"), (4,"sun") give {4: [sky, sun], 7: [sea]}.
        /// </summary>
        private Dictionary<int, List<Keyword>> ReadKeywords(DataSet ds, string idColumn)
        {
            var keywords = new Dictionary<int, List<Keyword>>();
            foreach (DataRow row in Rows(ds, "Keywords"))
            {
                int id = _comService._dbService.GetInt(idColumn, row);
                if (!keywords.ContainsKey(id))
                {
                    keywords[id] = new List<Keyword>();
                }
                keywords[id].Add(new Keyword { _word = _comService._dbService.GetString("Word", row), _weight = _comService._dbService.GetInt("Weight", row), _pos = _comService._dbService.GetString("Pos", row) });
            }
            return keywords;
        }

        /// <summary>
        /// Example: adding (3,7), (3,7) and (3,9) leaves {3: {7, 9}}; the duplicate is ignored by
        /// the set.
        /// </summary>
        private static void AddToSet(Dictionary<int, HashSet<int>> sets, int key, int value)
        {
            if (!sets.ContainsKey(key))
            {
                sets[key] = new HashSet<int>();
            }
            sets[key].Add(value);
        }

        public bool isSchemeListEmpty()
        {
            // The lists are never null, because both freeMemory and ParseFiles assign new ones.
            return _schemesList.Count == 0;
        }

        public bool isLayoutListEmpty()
        {
            return _layoutsList.Count == 0;
        }

        /// <summary>
        /// Empties the lists; the next ReadDatabase reads the local files (or the server) again.
        /// </summary>
        public void freeMemory()
        {
            // Each image and layout releases its own data before the lists holding them are
            // dropped.
            if (_imagesList != null)
            {
                foreach (DeC_ImageData image in _imagesList)
                {
                    image.freeMemory();
                }
            }
            if (_layoutsList != null)
            {
                foreach (DeC_LayoutData layout in _layoutsList)
                {
                    layout.freeMemory();
                }
            }
            _schemesList = new List<DeC_SchemeData>();
            _schemesLayoutStyle = new Dictionary<int, HashSet<int>>();
            _layoutsList = new List<DeC_LayoutData>();
            _imagesList = new List<DeC_ImageData>();
            // Null matches the "no image groups" state that ParseFiles produces.
            _imageGroups = null;
            _imageGroupsEx = null;
            _uniqueKeywords = new HashSet<string>();
            _slidesGalleryList = new List<DeC_SlideGalleryData>();
            _loaded = false;
        }

        /// <summary>
        /// The ID of the user's own image that carries the default-logo keyword; 0 = no logo.
        /// </summary>
        public int getLogoImageID()
        {
            // Returns the first match in list order. The keyword is compared exactly and is
            // case-sensitive.
            int userID = _comService.GetUserId();
            foreach (DeC_ImageData image in _imagesList)
            {
                if (image._userID == userID && image._keywords.Exists(k => k._word == ImageInfoKeyword.MY_DEFUALT_LOGO_KEYWORD))
                {
                    return image._imageID;
                }
            }
            return 0;
        }

        /// <summary>
        /// The image's path on the file server, or null when there is no image of that ID.
        /// </summary>
        public string getImagePathByID(int imageID)
        {
            DeC_ImageData image = _imagesList.Find(i => i._imageID == imageID);
            // Path and filename are joined directly, so the stored path must end with a separator.
            // With duplicate IDs the first one wins.
            return image == null ? null : image._path + image._filename;
        }

        /// <summary>
        /// Only builds the object; it does not add it to any list. The price type comes from
        /// GetPriceType(null), both dates are set to the current time, and null keywords add none.
        /// </summary>
        public DeC_ImageData ConvertToImageData(ImageInfo imageInfo)
        {
            DeC_ImageData image = new DeC_ImageData();
            image._imageID = imageInfo.ID;
            image._imageName = imageInfo.Name;
            image._filename = imageInfo.Filename;
            image._path = imageInfo.Path;
            image._size._width = imageInfo.Width;
            image._size._height = imageInfo.Height;
            image._domainID = imageInfo.DomainID;
            image._userID = imageInfo.UserID;
            image._mood = imageInfo.Mood;
            image._cutout = imageInfo.Cutout ? DeC_ImageData.EnumCutout.Cutout : DeC_ImageData.EnumCutout.NoCutout;
            image._contrast = DeC_ImageData.GetContrast(imageInfo.Contrast);
            image._imageType = DeC_ImageData.GetImageType(imageInfo.ImageType);
            image._priceType = DeC_ImageData.GetPriceType(null);
            image._source = imageInfo.Source;
            image._dateAdded = image._dateModified = DateTime.Now;
            if (imageInfo.Keywords != null)
            {
                foreach (ImageInfoKeyword keyword in imageInfo.Keywords)
                {
                    image._keywords.Add(new Keyword { _word = keyword.Word, _weight = keyword.Weight, _pos = keyword.Pos });
                }
            }
            return image;
        }

        /// <summary>
        /// Changes here stay in memory only. The next ParseFiles rebuilds _imagesList from the
        /// local files.
        /// </summary>
        public void AddImage(ImageInfo imageInfo)
        {
            DeC_ImageData image = ConvertToImageData(imageInfo);
            _imagesList.Add(image);
            foreach (Keyword keyword in image._keywords)
            {
                _uniqueKeywords.Add(keyword._word.ToLower());
            }
        }

        public void UpdateImage(ImageInfo imageInfo)
        {
            // Removes every entry with this ID and then appends, so the updated image moves to the
            // end of the list.
            DeleteImage(imageInfo);
            AddImage(imageInfo);
        }

        public void DeleteImage(ImageInfo imageInfo)
        {
            // Removes all entries with the ID; an unknown ID removes nothing and raises no error.
            _imagesList.RemoveAll(i => i._imageID == imageInfo.ID);
        }
    }
}
