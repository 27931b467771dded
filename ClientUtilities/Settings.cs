using System;

namespace ClientUtilities
{
    /// <summary>
    /// The client's settings as ClientSettingsClass.ReadSettings fills them from the registry,
    /// the assembly version and the local application data folder; every form shares one copy.
    /// </summary>
    public class Settings
    {
        public String RegistryPath;
        public String RegistryRegisterPath;

        public String InstallDirectory;
        public String GuideDirectory;
        public String WordNetDirectory;
        public String HunPosDirectory;
        public String LogDirectory;
        public String TempDirectory;
        public String LocalDBDirectory;
        public String DomainDirectory;
        public String DownloadToDirectory;
        public String RunFromDirectory;
        public String UserDirectory;

        public String SoftwareUpdateURI;
        public String ComServiceURI;

        public String TrackId;
        public int ClientSN;
        public String Username;
        public String Password;

        public int VersionMajor;
        public int VersionMinor;
        public int VersionBuild;
        public int VersionRevision;

        public bool ActivationCode;
        public bool DesignerMode;
        public bool UploadByCSV;

        // Both null when no proxy is set.
        public String ProxyServer;
        public String ProxyPort;
    }
}
