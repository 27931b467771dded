/*
 * Stand-in for the company's server: its IDBService, the design library. The library (schemes,
 * layouts, images with keywords and groups, slide-gallery slides) is one DataSet kept in
 * <data>/library/library.xml, seeded with its files from the shipped data/library on first start.
 * MakeXMLFiles writes the asked parts, as DataSet XML with their schema, under <data>/db/<token>/;
 * a part's checksum is a hash of that XML. Resized copies (Images_<size>, Thumbnails_100/400)
 * are made at start and on every added image.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LanbeTor;

namespace ServerStandIn
{
    public class DBService : MarshalByRefObject, IDBService
    {
        // The parts, in the order of GetChecksum's answer and of MakeXMLInfo's flags
        private static readonly string[] PARTS = { "PublicImages.xml", "PublicImagesKeywords.xml", "UsersImages.xml",
                                                   "Layouts.xml", "Schemes.xml", "Slides.xml", "SlidesKeywords.xml" };
        private static readonly int[] IMAGE_SIZES = { 200, 400, 600, 750, 900 };
        private const int PUBLIC_DOMAIN = 1; // the public library every user sees

        private readonly Store _store;
        private readonly ComService _comService;
        private readonly string _libraryFile;
        private readonly DataSet _library = new DataSet("Library");

        public DBService(Store store, ComService comService)
        {
            _store = store;
            _comService = comService;
            Table("Images", "ImageID:i Name Filename Path Width:i Height:i DomainID:i UserID:i Mood:i Cutout:b Contrast ImageType PriceType Source DateAdded:t DateModified:t");
            Table("Keywords", "ImageID:i Word Weight:i Pos");
            Table("ImageGroups", "ImageID:i GroupID:i");
            Table("Groups", "GroupID:i Exclusive:b");
            Table("Layouts", "LayoutID:i DomainID:i Filename Path StyleID:i Type");
            Table("LayoutObjects", "LayoutID:i ObjectId:i ObjectType PositionTop:f PositionLeft:f SizeWidth:f SizeHeight:f FontSize:i FontStyle:i BulletSignType SpecialType");
            Table("LayoutSmartArts", "LayoutID:i ObjectId:i PPTSmartArtType PictureType MaxBullets:i PicSizes TextSizes");
            Table("Schemes", "SchemeID:i DomainID:i Mood:i ThemeFilename ThemePath Background HeaderFontName BodyFontName TableStyle Title Description PriceType Transition2007 Transition2010");
            Table("SchemeLayoutStyles", "SchemeID:i LayoutStyleID:i");
            Table("Slides", "SlideID:i Name Filename Path DomainID:i Source PriceType DateAdded:t DateModified:t");
            Table("SlideKeywords", "SlideID:i Word Weight:i Pos");

            string library = _store.FullPath("library");
            _libraryFile = Path.Combine(library, "library.xml");
            if (!File.Exists(_libraryFile))
                CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "library"), library);
            if (!Directory.Exists(_store.FullPath("domains")))
                CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "domains"), _store.FullPath("domains"));
            _library.ReadXml(_libraryFile, XmlReadMode.IgnoreSchema);
            foreach (DataRow row in _library.Tables["Images"].Rows) MakeSizes(row);
            foreach (DataRow row in _library.Tables["Slides"].Rows) MakeSlideThumbnails(row);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void Table(string name, string columns)
        {
            DataTable table = _library.Tables.Add(name);
            foreach (string column in columns.Split(' '))
            {
                string[] c = column.Split(':');
                Type type = c.Length == 1 ? typeof(string) : c[1] == "i" ? typeof(int) : c[1] == "b" ? typeof(bool) : c[1] == "f" ? typeof(double) : typeof(DateTime);
                table.Columns.Add(c[0], type).ColumnMapping = MappingType.Attribute;
            }
        }

        private static void CopyDirectory(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        private static DBResponse Answer(DBResponses response, object data)
        {
            return new DBResponse { Response = response, Data = data };
        }

        public bool Create(int token, out string errMsg)
        {
            errMsg = _comService.CheckConnection(token) ? null : "Not logged in.";
            return errMsg == null;
        }

        /// <summary>
        /// One part of the library: the rows the asked domains and users may see.
        /// </summary>
        private DataSet Part(int part, int[] imagesDomainsID, int[] layoutsDomainsID, int[] schemesDomainsID, int[] userID)
        {
            Func<int, int[], bool> visible = (domain, domains) => domain == PUBLIC_DOMAIN || domains.Contains(domain);
            Func<DataRow, bool> publicImage = r => (int)r["UserID"] == 0 && visible((int)r["DomainID"], imagesDomainsID);
            Func<DataRow, bool> userImage = r => (int)r["UserID"] != 0 && userID.Contains((int)r["UserID"]);
            HashSet<int> images = new HashSet<int>(Rows("Images", part == 2 ? userImage : publicImage).Select(r => (int)r["ImageID"]));
            HashSet<int> layouts = new HashSet<int>(Rows("Layouts", r => visible((int)r["DomainID"], layoutsDomainsID)).Select(r => (int)r["LayoutID"]));
            HashSet<int> schemes = new HashSet<int>(Rows("Schemes", r => visible((int)r["DomainID"], schemesDomainsID)).Select(r => (int)r["SchemeID"]));
            HashSet<int> slides = new HashSet<int>(Rows("Slides", r => visible((int)r["DomainID"], imagesDomainsID)).Select(r => (int)r["SlideID"]));
            DataSet ds = new DataSet(Path.GetFileNameWithoutExtension(PARTS[part]));
            switch (part)
            {
                case 0:
                    Copy(ds, "Images", "Images", r => images.Contains((int)r["ImageID"]));
                    Copy(ds, "ImageGroups", "ImageGroups", r => images.Contains((int)r["ImageID"]));
                    Copy(ds, "Groups", "Groups", r => true);
                    break;
                case 1:
                    Copy(ds, "Keywords", "Keywords", r => images.Contains((int)r["ImageID"]));
                    break;
                case 2:
                    Copy(ds, "Images", "Images", r => images.Contains((int)r["ImageID"]));
                    Copy(ds, "Keywords", "Keywords", r => images.Contains((int)r["ImageID"]));
                    break;
                case 3:
                    foreach (string table in new[] { "Layouts", "LayoutObjects", "LayoutSmartArts" })
                        Copy(ds, table, table, r => layouts.Contains((int)r["LayoutID"]));
                    break;
                case 4:
                    Copy(ds, "Schemes", "Schemes", r => schemes.Contains((int)r["SchemeID"]));
                    Copy(ds, "SchemeLayoutStyles", "SchemeLayoutStyles", r => schemes.Contains((int)r["SchemeID"]));
                    break;
                case 5:
                    Copy(ds, "Slides", "Slides", r => slides.Contains((int)r["SlideID"]));
                    break;
                default:
                    Copy(ds, "SlideKeywords", "Keywords", r => slides.Contains((int)r["SlideID"]));
                    break;
            }
            return ds;
        }

        private IEnumerable<DataRow> Rows(string table, Func<DataRow, bool> which)
        {
            return _library.Tables[table].Rows.Cast<DataRow>().Where(which).ToList();
        }

        private void Copy(DataSet ds, string from, string to, Func<DataRow, bool> which)
        {
            DataTable table = _library.Tables[from].Clone();
            table.TableName = to;
            foreach (DataRow row in Rows(from, which)) table.ImportRow(row);
            ds.Tables.Add(table);
        }

        private static string Xml(DataSet ds)
        {
            using (StringWriter writer = new StringWriter())
            {
                ds.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }

        public DBResponse GetChecksum(int token, int[] imagesDomainsID, int[] layoutsDomainsID, int[] schemesDomainsID, int[] userID)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.GetChecksumFail, "Not logged in.");
            if (imagesDomainsID == null || layoutsDomainsID == null || schemesDomainsID == null || userID == null)
                return Answer(DBResponses.GetChecksumFail, "No domains or users given.");
            int[] checksums = new int[PARTS.Length];
            lock (_library)
                using (MD5 md5 = MD5.Create())
                    for (int i = 0; i < PARTS.Length; i++)
                        checksums[i] = BitConverter.ToInt32(md5.ComputeHash(Encoding.UTF8.GetBytes(Xml(Part(i, imagesDomainsID, layoutsDomainsID, schemesDomainsID, userID)))), 0);
            return Answer(DBResponses.GetChecksumSuccess, checksums);
        }

        public DBResponse MakeXMLFiles(int token, MakeXMLInfo info)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.MakeXMLFilesFail, "Not logged in.");
            if (info.ImagesDomainsID == null || info.LayoutsDomainsID == null || info.SchemesDomainsID == null || info.UserID == null)
                return Answer(DBResponses.MakeXMLFilesFail, "No domains or users given.");
            bool[] asked = { info.PublicImages, info.PublicImagesKeywords, info.UsersImages, info.Layouts, info.Schemes, info.Slides, info.SlidesKeywords };
            List<string> files = new List<string>();
            string dir = "db/" + token + "/";
            Directory.CreateDirectory(_store.FullPath(dir));
            lock (_library)
                for (int i = 0; i < PARTS.Length; i++)
                {
                    if (!asked[i]) continue;
                    File.WriteAllText(_store.FullPath(dir + PARTS[i]), Xml(Part(i, info.ImagesDomainsID, info.LayoutsDomainsID, info.SchemesDomainsID, info.UserID)));
                    files.Add(dir + PARTS[i]);
                }
            _store.Log("MakeXMLFiles: " + string.Join(", ", files));
            return Answer(DBResponses.MakeXMLFilesSuccess, files.ToArray());
        }

        /// <summary>
        /// The uploaded file (imageInfo.Filename, a server path) moves into the library: a private
        /// image under library/users/<UserID>/, a domain image (UserID 0) under library/domains/<DomainID>/.
        /// </summary>
        public DBResponse Library_AddImage(int token, ImageInfo imageInfo, string domainName, LibraryType type)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.AddImageFail, "Not logged in.");
            string uploaded = _store.FullPath(imageInfo.Filename ?? "");
            if (!File.Exists(uploaded)) return Answer(DBResponses.AddImageFail, "No uploaded file " + imageInfo.Filename);
            if (type == LibraryType.DomainLibrary) imageInfo.UserID = 0;
            imageInfo.Path = type == LibraryType.DomainLibrary ? @"\library\domains\" + imageInfo.DomainID + @"\" : @"\library\users\" + imageInfo.UserID + @"\";
            imageInfo.Filename = Path.GetFileName(uploaded);
            Directory.CreateDirectory(_store.FullPath(imageInfo.Path));
            File.Copy(uploaded, _store.FullPath(imageInfo.Path + imageInfo.Filename), true);
            lock (_library)
            {
                DataTable images = _library.Tables["Images"];
                imageInfo.ID = images.Rows.Cast<DataRow>().Select(r => (int)r["ImageID"]).DefaultIfEmpty(0).Max() + 1;
                DataRow row = images.NewRow();
                row["DateAdded"] = DateTime.Now;
                row["PriceType"] = "free";
                images.Rows.Add(row);
                Fill(row, imageInfo);
                MakeSizes(row);
                Save();
            }
            _store.Log("AddImage " + imageInfo.ID + " " + imageInfo.Path + imageInfo.Filename + " (" + domainName + ")");
            return Answer(DBResponses.AddImageSuccess, imageInfo);
        }

        private void Fill(DataRow row, ImageInfo info)
        {
            row["ImageID"] = info.ID;
            row["Name"] = info.Name ?? "";
            row["Filename"] = info.Filename;
            row["Path"] = info.Path;
            row["Width"] = info.Width;
            row["Height"] = info.Height;
            row["DomainID"] = info.DomainID;
            row["UserID"] = info.UserID;
            row["Mood"] = info.Mood;
            row["Cutout"] = info.Cutout;
            row["Contrast"] = info.Contrast ?? "";
            row["ImageType"] = info.ImageType ?? "image";
            row["Source"] = info.Source ?? "";
            row["DateModified"] = DateTime.Now;
            DataTable keywords = _library.Tables["Keywords"];
            foreach (DataRow old in Rows("Keywords", r => (int)r["ImageID"] == info.ID)) keywords.Rows.Remove(old);
            foreach (ImageInfoKeyword keyword in info.Keywords ?? new ImageInfoKeyword[0])
                keywords.Rows.Add(info.ID, keyword.Word, keyword.Weight, keyword.Pos);
        }

        private DataRow FindImage(int id)
        {
            return Rows("Images", r => (int)r["ImageID"] == id).FirstOrDefault();
        }

        public DBResponse Library_UpdateImage(int token, ImageInfo imageInfo, LibraryType type)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.UpdateImageFail, "Not logged in.");
            lock (_library)
            {
                DataRow row = FindImage(imageInfo.ID);
                if (row == null) return Answer(DBResponses.UpdateImageFail, "No image " + imageInfo.ID);
                imageInfo.Path = (string)row["Path"];
                imageInfo.Filename = (string)row["Filename"];
                Fill(row, imageInfo);
                Save();
            }
            return Answer(DBResponses.UpdateImageSuccess, null);
        }

        public DBResponse Library_DeleteImage(int token, ImageInfo imageInfo, LibraryType type)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.DeleteImageFail, "Not logged in.");
            lock (_library)
            {
                DataRow row = FindImage(imageInfo.ID);
                if (row == null) return Answer(DBResponses.DeleteImageFail, "No image " + imageInfo.ID);
                foreach (DataRow keyword in Rows("Keywords", r => (int)r["ImageID"] == imageInfo.ID)) _library.Tables["Keywords"].Rows.Remove(keyword);
                _library.Tables["Images"].Rows.Remove(row);
                Save();
            }
            return Answer(DBResponses.DeleteImageSuccess, null);
        }

        /// <summary>
        /// The default logo is the user's image carrying the "[logo]" keyword.
        /// </summary>
        public DBResponse SetMyDefaultLogo(int token, int prevImageID, int newImageID)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.SetMyDefaultLogoFailed, "Not logged in.");
            lock (_library)
            {
                DataTable keywords = _library.Tables["Keywords"];
                foreach (DataRow old in Rows("Keywords", r => (int)r["ImageID"] == prevImageID && (string)r["Word"] == ImageInfoKeyword.MY_DEFUALT_LOGO_KEYWORD))
                    keywords.Rows.Remove(old);
                if (newImageID != 0) keywords.Rows.Add(newImageID, ImageInfoKeyword.MY_DEFUALT_LOGO_KEYWORD, 0, "");
                Save();
            }
            return Answer(DBResponses.SetMyDefaultLogoSuccess, null);
        }

        public DBResponse GetMyDefaultLogo(int token, int userID)
        {
            if (!_comService.CheckConnection(token)) return Answer(DBResponses.GetMyDefaultLogoFailed, "Not logged in.");
            lock (_library)
            {
                HashSet<int> mine = new HashSet<int>(Rows("Images", r => (int)r["UserID"] == userID).Select(r => (int)r["ImageID"]));
                DataRow logo = Rows("Keywords", r => mine.Contains((int)r["ImageID"]) && (string)r["Word"] == ImageInfoKeyword.MY_DEFUALT_LOGO_KEYWORD).FirstOrDefault();
                return Answer(DBResponses.GetMyDefaultLogoSuccess, logo == null ? 0 : (int)logo["ImageID"]);
            }
        }

        private void Save()
        {
            _library.WriteXml(_libraryFile, XmlWriteMode.IgnoreSchema);
        }

        /// <summary>
        /// path\Thumbnails_100\name_100.ext and path\Images_<size>\name_<size>.ext, where missing.
        /// </summary>
        private void MakeSizes(DataRow row)
        {
            string path = (string)row["Path"], name = Path.GetFileNameWithoutExtension((string)row["Filename"]), ext = Path.GetExtension((string)row["Filename"]);
            string original = _store.FullPath(path + row["Filename"]);
            if (!File.Exists(original)) return;
            Resize(original, _store.FullPath(path + @"Thumbnails_100\" + name + "_100" + ext), 100);
            foreach (int size in IMAGE_SIZES)
                Resize(original, _store.FullPath(path + @"Images_" + size + @"\" + name + "_" + size + ext), size);
        }

        private void MakeSlideThumbnails(DataRow row)
        {
            string path = (string)row["Path"], name = Path.GetFileNameWithoutExtension((string)row["Filename"]);
            foreach (int size in new[] { 100, 400 })
            {
                string target = _store.FullPath(path + @"Thumbnails_" + size + @"\" + name + "_" + size + ".jpg");
                if (File.Exists(target)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (Bitmap blank = new Bitmap(size, size * 3 / 4))
                {
                    using (Graphics g = Graphics.FromImage(blank)) g.Clear(Color.White);
                    blank.Save(target, ImageFormat.Jpeg);
                }
            }
        }

        /// <summary>
        /// The longer side becomes size, the ratio stays.
        /// </summary>
        private static void Resize(string original, string target, int size)
        {
            if (File.Exists(target)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (Image image = Image.FromFile(original))
            {
                float scale = (float)size / Math.Max(image.Width, image.Height);
                using (Bitmap resized = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                    resized.Save(target, image.RawFormat);
            }
        }
    }
}
