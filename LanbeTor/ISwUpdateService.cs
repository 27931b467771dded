/*
 * Declares the serializable data carriers and the service contract with which a client opens a
 * connection, checks for updates by serial number and four-part version, logs file updates and
 * fetches a promotion. Three CheckUpdates variants coexist, and only the newest returns the
 * derived response type.
 */
using System;

namespace LanbeTor
{
    [Serializable]
    public class SwUpdateResponse
    {
        public SwUpdateResponseTypes _type;
        public int _numFiles;
        public UpdateFile[] _files;
        public int _token;
        public string _fileServiceURI;
        public string _windowsUsername;
        public string _windowsPassword;
        public string _messageBefore;
        public string _messageAfter;
    }
    [Serializable]
    public class SwUpdateResponse1 : SwUpdateResponse
    {
        public string _httpFileServiceURI;
        public string _zipFileURI;
    }
    [Serializable]
    public class UpdateFile
    {
        public string _source;
        public string _dest;
    }
    [Serializable]
    public class PromotionMsg
    {
        public PromotionTypeEnum PromotionType;
        public string Msg;   
        public string URL;
        public string ImageName;
        public string Filename;
        public int WindowWidth;
        public int WindowHeight;
        public enum PromotionTypeEnum
        {
            OpenURL,
            RunFile
        };  
    }
    public interface ISwUpdateService
    {
        bool OpenConnection();
        /// <summary>
        /// OpenConnection returns only a bool, so the int token here can only come from
        /// SwUpdateResponse._token.
        /// </summary>
        void CloseConnection(int token);
        SwUpdateResponse CheckUpdates(int csn, int vMajor, int vMinor, int vBuild, int vRevision);
        SwUpdateResponse CheckUpdates_v1(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName);
        /// <summary>
        /// Only this variant is declared to return SwUpdateResponse1, so only it carries the HTTP
        /// and zip locations.
        /// </summary>
        SwUpdateResponse1 CheckUpdates_v2(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName);
        void LogFileUpdate(int token, string msg);
        PromotionMsg CheckPromotion(); 
    }
    public enum SwUpdateResponseTypes
    {
        Available,
        AvailableWithQuestion,
        AvailableWithMessage,
        NoUpdate,

    }
}
