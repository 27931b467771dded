/*
 * Stand-in for the company's server: its IComService. Sign-in is plain: a registered user with
 * the right password logs in; an unregistered (incognito/public) name logs in as a guest so it
 * can register; a known address registers again (its password replaced). Billing answers unpaid,
 * vouchers (activation codes too) and promotion upgrades are refused; the service messages held
 * for a user are sent at login; statistics and log calls are only written to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using LanbeTor;

namespace ServerStandIn
{
    public class ComService : MarshalByRefObject, IComService
    {
        private readonly Store _store;
        private readonly ServersInfo _servers;
        private readonly Dictionary<int, UserInfo> _sessions = new Dictionary<int, UserInfo>();
        private readonly Random _random = new Random();
        private int _uploadDirs;

        public ComService(Store store, ServersInfo servers)
        {
            _store = store;
            _servers = servers;
        }

        /// <summary>
        /// Returning null gives this remoted object a lease that never runs out, so .NET Remoting
        /// does not disconnect it after idle time, unlike MarshalByRefObject's default lease, which
        /// expires after a few idle minutes.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private static ComResponse Answer(Responses response, object data)
        {
            return new ComResponse { Response = response, Data = data };
        }

        private string User(int token)
        {
            lock (_sessions) return _sessions.ContainsKey(token) ? _sessions[token].Username : "token " + token;
        }

        public ComResponse Login(LoginParams loginData)
        {
            string name = loginData.Username ?? "";
            ServerUser user = _store.FindUser(name);
            UserInfo info = new UserInfo { Username = name, DomainID = 1, DomainName = "public",
                PaymentProfile = UserPaymentProfiles.FREE, SecurityFlags = UserSecurityFlags.UNREGISTER };
            if (user != null && user.Password == loginData.Password)
            {
                info = new UserInfo { UserId = user.UserId, Username = user.Username, DomainID = user.DomainID, DomainName = user.DomainName,
                    PaymentProfile = user.PaymentProfile, SecurityFlags = user.SecurityFlags };
            }
            else if (!ClientUtilities.UnRegistredUsers.isUserUnRegistred(name))
            {
                _store.Log("Login failed: " + name);
                return Answer(Responses.LoginFail, "Login Failed! Incorrect Username or Password");
            }
            info.DomainFilesPath = "domains/" + info.DomainID + "/";
            info.StylesName = new string[0];
            List<DomainFileInfo> files = new List<DomainFileInfo>();
            string domainDir = _store.FullPath(info.DomainFilesPath);
            if (Directory.Exists(domainDir))
                foreach (string file in Directory.GetFiles(domainDir))
                    files.Add(new DomainFileInfo { Filename = Path.GetFileName(file), Datetime = File.GetLastWriteTime(file) });
            LoginResponse response = new LoginResponse { _serversInfo = _servers, _userInfo = info, _domainFilesInfo = files.ToArray(),
                _serviceMessages = ServiceMessages(info.Username), _pricingOptions = Billing.PricingOptions(_servers) };
            lock (_sessions)
            {
                response._token = _random.Next(1, int.MaxValue);
                _sessions[response._token] = info;
            }
            _store.Log("Login: " + name + " (CSN " + loginData.CSN + ", version " + loginData.VersionMajor + "." + loginData.VersionMinor + ")");
            return Answer(Responses.LoginSuccess, response);
        }

        /// <summary>
        /// The messages held for the user in messages/<username>.txt, a line each: the MessageType's
        /// name, a space, its data (ChangeCSN: the new CSN; ShowPromotion: Twitter or PremiumUpgrade;
        /// else a text). The file goes once they are sent: IComService has no call that deletes one.
        /// </summary>
        private ServiceMessage[] ServiceMessages(string username)
        {
            List<ServiceMessage> messages = new List<ServiceMessage>();
            string file = _store.FullPath("messages/" + username + ".txt");
            if (!File.Exists(file)) return messages.ToArray();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                if (parts.Length < 2) continue;
                ServiceMessage message = new ServiceMessage { Type = (MessageType)Enum.Parse(typeof(MessageType), parts[0]), Data = parts[1] };
                if (message.Type == MessageType.ChangeCSN) message.Data = int.Parse(parts[1]);
                if (message.Type == MessageType.ShowPromotion)
                    message.Data = new ShowPromotion { PromotionType = (ShowPromotion.PromotionTypeEnum)Enum.Parse(typeof(ShowPromotion.PromotionTypeEnum), parts[1]) };
                messages.Add(message);
            }
            File.Delete(file);
            _store.Log("Service messages sent to " + username + ": " + messages.Count);
            return messages.ToArray();
        }

        public ComResponse Logout(int token)
        {
            _store.Log("Logout: " + User(token));
            lock (_sessions) _sessions.Remove(token);
            return Answer(Responses.LogoutSuccess, null);
        }

        public bool OpenConnection()
        {
            return true;
        }

        public bool CheckConnection(int token)
        {
            lock (_sessions) return _sessions.ContainsKey(token);
        }

        /// <summary>
        /// No mail leaves this machine: the mail it would send is written to the log.
        /// </summary>
        public ComResponse SendRegisterEmail(int token, RegisterInfo registerInfo)
        {
            int code = _random.Next(1000, 10000);
            _store.Log("Mail to " + registerInfo.email + ": your registration code is " + code);
            return Answer(Responses.SendEmailSuccess, code);
        }

        public ComResponse isUsernameExist(int token, string username)
        {
            return Answer(Responses.isUsernameExistSuccess, _store.FindUser(username) != null);
        }

        /// <summary>
        /// A known address comes here once its mailed code is confirmed (also a sign-in on a new
        /// computer): the client's new password replaces the old one.
        /// </summary>
        public ComResponse RegisterUser(int token, RegisterInfo info)
        {
            ServerUser user = _store.FindUser(info.email);
            if (user == null) _store.AddUser(info.email, info.password);
            else
            {
                user.Password = info.password;
                _store.Save();
            }
            _store.Log((user == null ? "Registered: " : "Registered again: ") + info.email);
            return Answer(Responses.RegisterSuccess, null);
        }

        public ComResponse SendLogFileEmail(int token, string localLogFilename)
        {
            _store.Log("Log file from " + User(token) + ": " + localLogFilename);
            return Answer(Responses.SendLogFileEmailSuccess, null);
        }

        public ComResponse SendMsgEmail(int token, string subject, string body)
        {
            _store.Log("Message from " + User(token) + ": " + subject + " - " + body);
            return Answer(Responses.SendMsgEmailSuccess, null);
        }

        public ComResponse isPaymentDone(int token)
        {
            return Answer(Responses.isPaymentDoneFail, "No payment received.");
        }

        public ComResponse ReedemVoucher(int token, string voucher)
        {
            return Answer(Responses.ReedemVoucherFail, "Voucher refused.");
        }

        public ComResponse isVoucherValid(int token, string voucher)
        {
            return Answer(Responses.isVoucherValidFail, "Activation code refused.");
        }

        public ComResponse SetUserPromotion(int token, ShowPromotion.PromotionTypeEnum promotionType)
        {
            _store.Log("Promotion upgrade refused: " + User(token) + " " + promotionType);
            return Answer(Responses.SetPremiumPromotionFail, "No promotion offered.");
        }

        /// <summary>
        /// Zips the given server files (entries keep their times) and answers the zip's server path.
        /// Each entry takes the name its file is stored under, whatever case it was asked in.
        /// </summary>
        public ComResponse CreateZipFile(int token, string[] files)
        {
            try
            {
                string zipPath = "zips/" + Guid.NewGuid().ToString("N") + ".zip";
                Directory.CreateDirectory(_store.FullPath("zips"));
                using (ZipArchive zip = ZipFile.Open(_store.FullPath(zipPath), ZipArchiveMode.Create))
                    foreach (string file in files)
                        zip.CreateEntryFromFile(_store.FullPath(file), Path.GetFileName(_store.FullPath(file)));
                return Answer(Responses.CreateZipFileSuccess, zipPath);
            }
            catch (Exception ex)
            {
                return Answer(Responses.CreateZipFileFail, ex.Message);
            }
        }

        public ComResponse CreateUploadDir(int token)
        {
            string dir = "uploads/" + token + "-" + System.Threading.Interlocked.Increment(ref _uploadDirs) + "/";
            Directory.CreateDirectory(_store.FullPath(dir));
            return Answer(Responses.CreateUploadDirSuccess, dir);
        }

        public void ReciveIPN(string ipn) { _store.Log("IPN: " + ipn); }
        public void UpdateClientStat_Login(int token, StatLoginType loginType) { _store.Log("Stat login: " + User(token) + " " + loginType); }
        public void UpdateClientStat_StartEnhance(int token, bool isEnhance, bool keepImg, bool keepTmp, bool internalFlag, int style)
        {
            _store.Log("Stat enhance: " + User(token) + " enhance=" + isEnhance + " keepImg=" + keepImg + " keepTmp=" + keepTmp + " internal=" + internalFlag + " style=" + style);
        }
        public void UpdateClientStat_EnhanceDone(int token) { _store.Log("Stat enhance done: " + User(token)); }
        public void UpdateClientStat_Pay(int token, string amount) { _store.Log("Stat pay: " + User(token) + " " + amount); }
        public void UpdateClientStat_SavePresentation(int token, int numOfSlides) { _store.Log("Stat save: " + User(token) + " slides=" + numOfSlides); }
        public void UpdateClientStat_Share(int token, ShareType type) { _store.Log("Stat share: " + User(token) + " " + type); }
        public void InsertAction(int token, string action, string labelStr, int labelInt) { _store.Log("Action: " + User(token) + " " + action + " " + labelStr + " " + labelInt); }
        public void LogUpdate(int token, LogMsgType type, string mainMsg, string detailMsg) { _store.Log("Client " + type + ": " + User(token) + " " + mainMsg + " - " + detailMsg); }
        public void LogFileUpdate(int token, string msg) { _store.Log("Client log: " + User(token) + " " + msg); }
    }
}
