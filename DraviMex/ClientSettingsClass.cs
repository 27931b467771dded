/*
 * Builds the client's Settings object once from registry values, built-in defaults, application
 * settings and the executing assembly's version, and makes sure its per-user working folders
 * exist. ReadSettings fills _settings field by field. For several keys it prefers LOCAL_MACHINE
 * over CURRENT_USER, and it derives folder paths from the install directory or from the local
 * application data folder. CreateDirectories builds the same application-data folders on its own
 * from the same constants, so both methods must keep using those constants for the paths to agree.
 * Folder-creation failures come back through the boolean result and GetErrorMsg instead of an
 * exception.
 */
using System;
using System.Windows.Forms;

using ClientUtilities;

namespace DraviMex
{
    /// <summary>
    /// Callers read the configuration through the public _settings field, which stays null until
    /// ReadSettings runs.
    /// </summary>
    public class ClientSettingsClass
    {

        /// <summary>
        /// The folder names below are written with backslashes; this gives them the platform's separator.
        /// </summary>
        private static String Native(String path)
        {
            return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Each folder is appended directly to the local application data path, so the leading
        /// separator is what makes it a subfolder. The log, temp, database, update and domain
        /// folders all sit under DIR.
        /// </summary>
        private static readonly String DIR = Native(@"\VisualBeeClient\");
        private static readonly String LOG_DIR = Native(@"\VisualBeeClient\Log\");
        private static readonly String TEMP_DIR = Native(@"\VisualBeeClient\Temp\");
        private static readonly String LOCALDB_DIR = Native(@"\VisualBeeClient\LocalDB\");
        private static readonly String SW_UPDATE_TEMP_DIR = Native(@"\VisualBeeClient\SwUpdate\");
        private static readonly String DOMAIN_DIR = Native(@"\VisualBeeClient\Domain\");

        /// <summary>
        /// Used only when the matching value is absent under LOCAL_MACHINE.
        /// </summary>
        private const String COM_SERVICE_URI = @"http://www.services.example/LanbeTor/ComService.rem";
        private const String SOFTWARE_UPDATE_SERVICE_URI = @"http://www.services.example/LanbeTor/SwUpdateService.rem";

        /// <summary>
        /// These fallback folders are used only when no install directory is found in either
        /// registry hive.
        /// </summary>
        private const String LOCAL_GUIDE_PATH = @"c:\velletec\develop\DraviMex\V2.1\DraviMex\DraviMex\GuideFiles\";
        private const String LOCAL_WORDNET_PATH = @"C:\VelleTec\3rd_party\Wordnet\2.1_dict\";
        private const String LOCAL_HUNPOS_PATH = @"C:\VelleTec\3rd_party\hunpos-1.0-win\";

        private const string REGISTRY_PATH = @"Software\VelleTec\Client";
        private const string REGISTRY_REGISTER_PATH = @"Software\VelleTec\Register";
        public ClientUtilities.Settings _settings = null;

        /// <summary>
        /// Set by CreateDirectories: empty after success, the exception message after failure, and
        /// null before it first runs.
        /// </summary>
        private String _errMsg;


        public String GetErrorMsg()
        {
            return _errMsg;
        }


        public void ReadSettings()
        {
            // Runs once per instance. A second call keeps the settings already read, so registry
            // changes made after the first call are not picked up.
            if (!(_settings == null)) return;

            _settings = new ClientUtilities.Settings();
            _settings.RegistryPath = REGISTRY_PATH;
            _settings.RegistryRegisterPath = REGISTRY_REGISTER_PATH;
            // The machine-wide value wins; the per-user hive is consulted only when the machine
            // value comes back null.
            _settings.InstallDirectory = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "InstallDir");
            if (_settings.InstallDirectory == null)
                _settings.InstallDirectory = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "InstallDir");

            if (_settings.InstallDirectory == null)
            {
                _settings.GuideDirectory = LOCAL_GUIDE_PATH;
                _settings.WordNetDirectory = LOCAL_WORDNET_PATH;
                _settings.HunPosDirectory = LOCAL_HUNPOS_PATH;
            }
            else
            {
                // InstallDir is concatenated as read, so it is expected to have no trailing
                // separator. WordNet and HunPos both point at the same dictionary folder here.
                _settings.GuideDirectory = _settings.InstallDirectory + Native(@"\GuideFiles\");
                _settings.WordNetDirectory = _settings.InstallDirectory + Native(@"\Dic-Eng\");
                _settings.HunPosDirectory = _settings.InstallDirectory + Native(@"\Dic-Eng\");
            }

            // The track id is taken from the text between braces in this value; with no value in
            // either hive the track id is empty.
            String filename = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "Filename");
            if (filename == null)
            {
                filename = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "Filename");
            }

            if ( filename == null)
            {
                _settings.TrackId = "";
            }
            else
            {
                _settings.TrackId = GetTrackId( filename );
            }

            // read CSN
            _settings.ClientSN = ClientUtilities.MyRegistry.ReadInt(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "CSN");

            String appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);            
            _settings.LogDirectory = appDataDir + LOG_DIR;
            _settings.TempDirectory = appDataDir + TEMP_DIR;            
            _settings.LocalDBDirectory = appDataDir + LOCALDB_DIR;
            _settings.DomainDirectory = appDataDir + DOMAIN_DIR;

            _settings.DownloadToDirectory = appDataDir + SW_UPDATE_TEMP_DIR;

            // RunFromDirectory is the same folder as TempDirectory, so CreateDirectories with
            // erasing enabled clears it as well.
            _settings.RunFromDirectory = appDataDir + TEMP_DIR;

            _settings.UserDirectory = appDataDir + DIR;

            _settings.SoftwareUpdateURI = MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "SoftwareUpdateURI") ?? SOFTWARE_UPDATE_SERVICE_URI;
            _settings.Username = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "Username") ?? ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "Username");
            // A missing or empty name falls back to one derived from the track id; a stored name
            // is lowercased.
            if (_settings.Username == null || _settings.Username == "")
            {
                _settings.Username = GetUnRegistredUsername(_settings.TrackId);
            }
            else
            {
                _settings.Username = _settings.Username.ToLower();
            }
            // The stored value is passed to Unprotect, and a null result sends the raw text
            // through as the password unchanged.
            String ep = ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "EP") ?? ClientUtilities.MyRegistry.ReadStr(MyRegistry.Root.CURRENT_USER, REGISTRY_PATH, "EP");
            if (ep == null)
            {
                _settings.Password = "";
            }
            else
            {
                _settings.Password = ClientUtilities.DataProtection.Unprotect(ep);
                if (_settings.Password == null)
                    _settings.Password = ep; // user date from old version, which is not protected
            }

            // Only the exact value 1 sets the flag; any other value read gives false.
            int acFlag = MyRegistry.ReadInt(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "ActivationCode");
            if (acFlag == 1)
                _settings.ActivationCode = true;
            else
                _settings.ActivationCode = false;

            _settings.ComServiceURI = MyRegistry.ReadStr(MyRegistry.Root.LOCAL_MACHINE, REGISTRY_PATH, "ComServiceURI") ?? COM_SERVICE_URI;

            // Both application settings work as switches that only one exact number turns on; any
            // other value leaves the feature off.
            if (DraviMex.Properties.Settings.Default.DesignerMode == 285) // hopefully nobody hacks it
                _settings.DesignerMode = true;
            else
                _settings.DesignerMode = false;

            if (DraviMex.Properties.Settings.Default.UploadByCSV == 285) // focused to improve CSV output
                _settings.UploadByCSV = true;
            else
                _settings.UploadByCSV = false;

            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = assembly.GetName();

            _settings.VersionMajor = assemblyName.Version.Major;
            _settings.VersionMinor = assemblyName.Version.Minor;
            _settings.VersionBuild = assemblyName.Version.Build;
            _settings.VersionRevision = assemblyName.Version.Revision;

            // 2010-05-18 Proxy settings in registry
            ClientUtilities.ProxyInfo proxyInfo = ClientUtilities.ProxySettings.ReadProxySettings( _settings.RegistryPath );
            // The proxy values are read under the RegistryPath stored above, so that assignment
            // must come before this call.
            _settings.ProxyServer = proxyInfo._server;
            _settings.ProxyPort = proxyInfo._port;

        }

        /// <summary>
        /// Creates each working folder that is missing; when the temp folder already exists and
        /// eraseTemps is true, its files are deleted instead. Directory.CreateDirectory also
        /// creates missing parent folders, so the shared base folder needs no step of its own. Any
        /// exception stops the remaining steps, records its message and returns false.
        /// </summary>
        public bool CreateDirectories( bool eraseTemps )
        {   
            try
            {
                String appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                if (!System.IO.Directory.Exists(appDataDir + TEMP_DIR))
                {
                    System.IO.Directory.CreateDirectory(appDataDir + TEMP_DIR);
                }
                else
                {                                        
                    if (eraseTemps == true)
                        FileUtil.DeleteAllFiles(appDataDir + TEMP_DIR);
                }

                if (!System.IO.Directory.Exists(appDataDir + ClientSettingsClass.SW_UPDATE_TEMP_DIR))
                {
                    System.IO.Directory.CreateDirectory(appDataDir + ClientSettingsClass.SW_UPDATE_TEMP_DIR);
                }

                if (!System.IO.Directory.Exists(appDataDir + ClientSettingsClass.LOCALDB_DIR))
                {
                    System.IO.Directory.CreateDirectory(appDataDir + ClientSettingsClass.LOCALDB_DIR);
                }

                if (!System.IO.Directory.Exists(appDataDir + ClientSettingsClass.DOMAIN_DIR))
                {
                    System.IO.Directory.CreateDirectory(appDataDir + ClientSettingsClass.DOMAIN_DIR);
                }

                if (!System.IO.Directory.Exists(appDataDir + ClientSettingsClass.LOG_DIR))
                {
                    System.IO.Directory.CreateDirectory(appDataDir + ClientSettingsClass.LOG_DIR);
                }

                _errMsg = "";
                return true;

            }
            catch (System.Exception ex)
            {
                _errMsg = ex.Message;
                Log.WriteLine(Log.MsgType.ERROR, "Exception at CreateDirectories. Exception=" + _errMsg);
                return false;
            }
        }

        /// <summary>
        /// Defaults to erasing existing temp files.
        /// </summary>
        public bool CreateDirectories()
        {
            return CreateDirectories(true);
        }

        /// <summary>
        /// Returns the text strictly between the first '{' and the next '}' after it, or an empty
        /// string when either brace is missing. Example: "setup{AB12}.exe" gives i = 5, j = 10 and
        /// the id "AB12"; "{}" gives an empty id.
        /// </summary>
        private String GetTrackId(String filename)
        {
            int i;
            for (i = 0; i < filename.Length; ++i)
            {
                if (filename[i] == '{') break;
            }

            if (i == filename.Length)
                return "";

            int j;
            // The search starts just after the opening brace, so a '}' that comes before it is
            // ignored.
            for (j = i + 1; j < filename.Length; ++j)
            {
                if (filename[j] == '}') break;
            }

            if (j == filename.Length)
                return "";

            if (i >= j)
                return "";

            // Characters are appended one by one from i + 1 up to but not including j.
            String id = "";
            for (int k = i + 1; k < j; ++k)
            {
                id = id + filename[k];
            }

            return id;

        }

        /// <summary>
        /// A track id that UnRegistredUsers accepts becomes the lowercased user name; otherwise the
        /// shared name "public" is used.
        /// </summary>
        private String GetUnRegistredUsername(String trackId)
        {
            if (UnRegistredUsers.isUserUnRegistred(trackId))
            {
                return trackId.ToLower();
            }
            else
            {
                return "public";
            }            
        }


    }
}
