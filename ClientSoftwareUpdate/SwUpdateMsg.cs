/*
 * Carries the settings for one update run: where to fetch the zip, where to stage and install it,
 * plus token, credentials, proxy and file-list fields. SwUpdateForm reads FileServiceURI,
 * zipFileURI, TempDir and InstallDir.
 */
using System;
using System.Collections.Generic;
using LanbeTor;

namespace ClientSoftwareUpdate
{
    public class SwUpdateMsg
    {
        public Int32 Token = 0;
        public String FileServiceURI = null;
        public String WindowsUsername = null;
        public String WindowsPassword = null;

        public String TempDir = null;
        public String InstallDir = null;
        public List<UpdateFile> Files = null;

        public String ProxyServer = null;
        public String ProxyPort = null;
        public String zipFileURI = null;
        public String _errMessage = null;
    }
}
