/*
 * Defines the service contract: each method takes an int token first, Create reports failure
 * through a bool plus an out message, and every other method returns a DBResponse carrying a
 * status code.
 */
using System;

namespace LanbeTor
{
    public interface IDBService
    {
        bool Create(int token, out string errMsg);

        DBResponse MakeXMLFiles(int token, MakeXMLInfo info);

        DBResponse GetChecksum(int token, int[] imagesDomainsID, int[] layoutsDomainsID, int[] schemesDomainsID, int[] userID);


        /// <summary>
        /// Only the add call takes a domain name; update and delete take just the ImageInfo and
        /// library type.
        /// </summary>
        DBResponse Library_AddImage(int token, ImageInfo imageInfo, string domainName, LibraryType type);

        DBResponse Library_UpdateImage(int token, ImageInfo imageInfo, LibraryType type);

        DBResponse Library_DeleteImage(int token, ImageInfo imageInfo, LibraryType type);

        DBResponse SetMyDefaultLogo(int token, int prevImageID, int newImageID);

        DBResponse GetMyDefaultLogo(int token, int userID);
    }

    /// <summary>
    /// Selects which library the Library_ methods act on.
    /// </summary>
    [Serializable]
    public enum LibraryType
    {
        PrivateLibrary,
        DomainLibrary
    }
}
