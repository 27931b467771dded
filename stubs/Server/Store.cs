/*
 * Stand-in for the company's server: its state. Users live in <data>/users.xml, each domain's
 * files under <data>/domains/<DomainID>/, uploads under <data>/uploads/, zips made for the client
 * under <data>/zips/. Every call is written to the console and to <data>/server.log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ServerStandIn
{
    public class ServerUser
    {
        public int UserId;
        public string Username;
        public string Password;
        public int DomainID;
        public string DomainName;
        public int PaymentProfile;
        public int SecurityFlags;
    }

    public class Store
    {
        public readonly string DataDir;
        private readonly string _usersFile;
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(List<ServerUser>));
        private List<ServerUser> _users;

        public Store(string dataDir, string seedUsersFile)
        {
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            _usersFile = Path.Combine(DataDir, "users.xml");
            if (!File.Exists(_usersFile) && File.Exists(seedUsersFile)) File.Copy(seedUsersFile, _usersFile);
            _users = new List<ServerUser>();
            if (File.Exists(_usersFile))
                using (FileStream stream = File.OpenRead(_usersFile)) _users = (List<ServerUser>)_serializer.Deserialize(stream);
        }

        /// <summary>
        /// Names are matched ignoring case, as on the company's Windows server (the library's
        /// downloader asks for its thumbnails in lower case): an existing entry of another case is taken.
        /// </summary>
        public string FullPath(string serverPath)
        {
            string found = DataDir;
            foreach (string part in serverPath.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(found, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(found))
                    foreach (string entry in Directory.GetFileSystemEntries(found))
                        if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) next = entry;
                found = next;
            }
            return found;
        }

        public ServerUser FindUser(string username)
        {
            lock (_users) return _users.Find(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase));
        }

        public ServerUser AddUser(string username, string password)
        {
            lock (_users)
            {
                ServerUser user = new ServerUser { Username = username.ToLower(), Password = password, DomainID = 1, DomainName = "public",
                    PaymentProfile = LanbeTor.UserPaymentProfiles.FREE, SecurityFlags = LanbeTor.UserSecurityFlags.FREE };
                foreach (ServerUser u in _users) user.UserId = Math.Max(user.UserId, u.UserId);
                user.UserId++;
                _users.Add(user);
                Save();
                return user;
            }
        }

        public void Save()
        {
            lock (_users)
                using (FileStream stream = File.Create(_usersFile)) _serializer.Serialize(stream, _users);
        }

        public void Log(string msg)
        {
            string line = DateTime.Now.ToString("s") + " " + msg;
            Console.WriteLine(line);
            lock (this) File.AppendAllText(Path.Combine(DataDir, "server.log"), line + Environment.NewLine);
        }
    }
}
