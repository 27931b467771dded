/*
 * Defines a serializable holder for one block of file bytes, sized by the 100 KB constants, and
 * the contract clients call with an integer token. The token ties each call to a session, and each
 * file is named by a path string. Only signatures are declared here.
 */
using System;
using LanbeTor;


namespace LanbeTor
{
    /// <summary>
    /// Marked Serializable so instances can be sent between client and server; _byteRead gives how
    /// many bytes of _buffer hold data.
    /// </summary>
    [Serializable]
    public class Buffer
    {
        /// <summary>
        /// const int BUFFER_SIZE_TO_DOWNLOAD is uese for client when download file
        /// </summary>
        public const int BUFFER_SIZE_TO_DOWNLOAD = 102400; //  =100kb
        /// <summary>
        /// const int BUFFER_SIZE_TO_UPLOAD is uese for client when before upload new block to server
        /// </summary>
        public const int BUFFER_SIZE_TO_UPLOAD = 102400; //  =100kb

        /// <summary>
        /// read from 1 file
        /// </summary>
        public byte[] _buffer;
        /// <summary>
        /// byte read
        /// </summary>
        public int _byteRead;
    }

    public interface IFileService
    {
        bool Create(int token);

        ComResponse OpenSession(int token);

        /// <summary>
        /// The read flag picks whether the file opens for reading or for writing.
        /// </summary>
        ComResponse NewOpenFile(int token, string filename, bool read);

        ComResponse ReadBlock(int token, string filename);

        /// <summary>
        /// procedure close file for both Read/write
        /// </summary>
        ComResponse CloseFile(int token, string filename);
        /// <summary>
        /// close session
        /// </summary>
        ComResponse CloseSession(int token);
        /// <summary>
        /// procceed "filename" have been opened with write=true
        /// </summary>
        ComResponse WriteBlock(int token, string filename, byte[] data, bool lastBlock);
        /// <summary>
        /// proccceed Client Upgrading when someone else in server have upgraded suseccful
        /// </summary>
        void ClientUpgradeSucess(int token);

        ComResponse OpenFile(int token, string filename);

        /// <summary>
        /// Returns a plain string, while NewCreateZipFile returns a ComResponse for the same
        /// inputs.
        /// </summary>
        string CreateZipFile(int token, string[] files);

        ComResponse NewCreateZipFile(int token, string[] files);
    }
}
