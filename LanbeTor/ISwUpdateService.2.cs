/*
 * Declares the serializable types exchanged with a software update service, and the interface that
 * service exposes. A client calls one of the CheckUpdates overloads with a four-part version and
 * gets back a response whose type says whether and how an update applies, along with file pairs
 * and an int token. CheckUpdates_v2 returns the derived SwUpdateResponse1, which adds two more
 * locations. The promotion checks return a separate message type.
 */
using System;
using System.Security.Permissions;

namespace LanbeTor
{
#region IN CLIENT PROGRAM
    [Serializable]
    public class SwUpdateResponse
    {
        /// <summary>
        /// A default of 0 is Available, which the enum also calls FORCE_UPDATE, so a response whose
        /// type is never set reads as a forced update.
        /// </summary>
        public SwUpdateResponseTypes _type = 0;
        public int _numFiles;
        public UpdateFile[] _files = null;
        public int _token = 0;
        public string _fileServiceURI = null;
        public string _windowsUsername = null;
        public string _windowsPassword = null;

        public string _messageBefore = null;
        public string _messageAfter = null;
    }

    [Serializable]
    public class SwUpdateResponse1 : SwUpdateResponse
    {
        public string _httpFileServiceURI = null;
        public string _zipFileURI = null;
    }

    [Serializable]
    public class UpdateFile
    {
        public string _source = null;
        public string _dest = null;
    }

    [Serializable]
    public class PromotionMsg
    {
        public enum PromotionTypeEnum { OpenURL, RunFile };
        public PromotionTypeEnum PromotionType;
        public string Msg;
        public string URL;
        public string ImageName = null;
        public string Filename = null;
        public int WindowWidth;
        public int WindowHeight;
    }


    public interface ISwUpdateService
    {
        bool OpenConnection();
        void CloseConnection(int token);
        SwUpdateResponse CheckUpdates(int csn, int vMajor, int vMinor, int vBuild, int vRevision);
        SwUpdateResponse CheckUpdates_v1(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName);
        /// <summary>
        /// Only this overload declares SwUpdateResponse1 as its return type; the other two declare
        /// the base class.
        /// </summary>
        SwUpdateResponse1 CheckUpdates_v2(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName);
        void LogFileUpdate(int token, string msg);
        PromotionMsg CheckPromotion();
        PromotionMsg CheckPromotion_v1(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName);
    }

    public enum SwUpdateResponseTypes
    {
        Available,
        AvailableWithQuestion,
        AvailableWithMessage,
        NoUpdate,
        /// <summary>
        /// The upper-case names are aliases for the first three members: FORCE_UPDATE is 0,
        /// VOLUNTARY_UPDATE is 1 and FORCE_UPDATE_WITH_MESSAGE is 2, so each of these values has
        /// two names, and NoUpdate stays 3.
        /// </summary>
        FORCE_UPDATE = Available, VOLUNTARY_UPDATE = AvailableWithQuestion, FORCE_UPDATE_WITH_MESSAGE = AvailableWithMessage
    };
#endregion // IN CLIENT PROGRAM
}
