using System;

namespace LanbeTor
{
    /// <summary>
    /// Marked serializable so its fields can be carried by .NET runtime serialization.
    /// </summary>
    [Serializable]
    public class Buffer
    {
        /// <summary>
        /// Both directions use 102400 bytes, that is 100 × 1024, or 100 KiB, per block.
        /// </summary>
        public const int BUFFER_SIZE_TO_DOWNLOAD = 102400;
        public const int BUFFER_SIZE_TO_UPLOAD = 102400;
        public byte[] _buffer;
        public int _byteRead;
    }

    public interface IFileService
    {
        bool Create(int token);
        ComResponse OpenSession(int token);
        ComResponse NewOpenFile(int token, string filename, bool read);
        ComResponse ReadBlock(int token, string filename);
        ComResponse CloseFile(int token, string filename);
        ComResponse CloseSession(int token);
        ComResponse WriteBlock(int token, string filename, byte[] data, bool lastBlock);
        void ClientUpgradeSucess(int token);
        ComResponse OpenFile(int token, string filename);
        string CreateZipFile(int token, string[] files);
        ComResponse NewCreateZipFile(int token, string[] files);
    }
}
