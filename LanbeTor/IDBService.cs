/*
 * Defines the data contract between callers and a picture-library database service. ImageInfo
 * records, each holding ImageInfoKeyword entries, go to the add, update and delete operations.
 * Every operation except Create reports its outcome through a DBResponse, which pairs a
 * DBResponses code with an untyped Data payload. MakeXMLInfo chooses which domain and user IDs and
 * which kinds of content an XML export includes. GetChecksum takes the same four ID arrays as
 * separate parameters.
 */
using System;

namespace LanbeTor
{
    /// <summary>
    /// The Serializable attribute lets the runtime serialize an instance together with its Keywords
    /// array.
    /// </summary>
    [Serializable]
    public class ImageInfo
    {
        //Info fields for an image
        public int ID;
        public string Name;
        public string Filename;
        public string Path;
        public bool Active;
        public int Width;
        public int Height;
        public int DomainID;
        public bool Cutout;
        public int Mood;
        public string Source;
        public string Contrast;
        public ImageInfoKeyword[] Keywords; //The image keywords entered by the user
        public int UserID;
        public string ImageType;

        public ImageInfo()
        {
        }
    }

    [Serializable]
    public class ImageInfoKeyword
    {
        /// <summary>
        /// Because this is a const, its value is compiled into every caller that references it, so
        /// changing it requires rebuilding those callers.
        /// </summary>
        public const string MY_DEFUALT_LOGO_KEYWORD = "[logo]"; //If an image is a logo, and this is default, you must add this word

        public string Word;
        public int Weight;
        public string Pos;
    }

    [Serializable]
    public class DBResponse
    {
        public DBResponses Response;
        /// <summary>
        /// Data is typed as object, so the caller must read Response to know whether there is a
        /// payload and cast it accordingly.
        /// </summary>
        public object Data;
    }

    [Serializable]
    public class MakeXMLInfo
    {
        public int[] ImagesDomainsID;
        public int[] LayoutsDomainsID;
        public int[] SchemesDomainsID;
        /// <summary>
        /// This is an array, unlike the single ImageInfo.UserID, so one request can cover several
        /// users.
        /// </summary>
        public int[] UserID;

        //Images
        public bool PublicImages;
        public bool PublicImagesKeywords;
        public bool UsersImages;
        
        public bool Layouts;
        public bool Schemes;

        //Slideshow
        public bool Slides;
        public bool SlidesKeywords;
    }

    /// <summary>
    /// Values are implicit and start at 0 in declaration order, so inserting or reordering members
    /// changes the numbers of the members after them.
    /// </summary>
    public enum DBResponses
    {
        AddImageSuccess,
        AddImageFail,
        DeleteImageSuccess,
        DeleteImageFail,
        UpdateImageSuccess,
        UpdateImageFail,
        MakeXMLFilesFail,
        MakeXMLFilesSuccess,
        GetChecksumFail,
        GetChecksumSuccess,
        SetMyDefaultLogoFailed,
        SetMyDefaultLogoSuccess,
        GetMyDefaultLogoFailed,
        GetMyDefaultLogoSuccess,
    }

    /// <summary>
    /// PrivateLibrary is 0 and DomainLibrary is 1, because the values are implicit.
    /// </summary>
    [Serializable]
    public enum LibraryType {
        PrivateLibrary,
        DomainLibrary,
        USERLIB = PrivateLibrary, Private = PrivateLibrary, Domain = DomainLibrary,
    }

    public interface IDBService
    {
        /// <summary>
        /// Inisialize the DB connection
        /// </summary>
        /// <returns>If the create succeeded or not</returns>
        bool Create(int token, out string errMsg);

        /// <summary>
        /// Request to create XML files
        /// </summary>
        /// <param name="token">User token</param>
        DBResponse MakeXMLFiles(int token, MakeXMLInfo info);

        /// <summary>
        /// Get the checksum of all DB
        /// </summary>
        /// <param name="token">User token</param>
        /// <returns>The chekcsum</returns>
        DBResponse GetChecksum(int token, int []imagesDomainsID, int []layoutsDomainsID, int []schemesDomainsID, int []userID);

        /// <summary>
        /// Adds a new image to the DB
        /// </summary>
        /// <param name="token">User token</param>
        /// <param name="imageInfo">The image info to add. The ID is filled automaticly with the new image ID</param>
        /// <param name="domainName">The domain name matching the image</param>
        /// <param name="type">Domain library Or Private library</param>
        DBResponse Library_AddImage(int token, ImageInfo imageInfo, string domainName, LibraryType type);

        /// <summary>
        /// Updates an existing image in the DB
        /// </summary>
        /// <param name="token">User token</param>
        /// <param name="imageInfo">The image info to update</param>
        /// <param name="type">Domain library Or Private library</param>
        DBResponse Library_UpdateImage(int token, ImageInfo imageInfo, LibraryType type);

        /// <summary>
        /// Deletes an existing image in the DB
        /// </summary>
        /// <param name="token">User token</param>
        /// <param name="imageInfo">The image info to delete</param>
        /// <param name="type">Domain library Or Private library</param>
        DBResponse Library_DeleteImage(int token, ImageInfo imageInfo, LibraryType type);

        /// <summary>
        /// Takes both the previous and the new logo image ID in one call, instead of only the new
        /// one.
        /// </summary>
        DBResponse SetMyDefaultLogo(int token, int prevImageID, int newImageID);

        /// <summary>
        /// Takes a userID separately from the token, so the user being queried is named explicitly.
        /// </summary>
        DBResponse GetMyDefaultLogo(int token, int userID);
    }
}
