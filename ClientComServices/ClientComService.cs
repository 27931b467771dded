/*
 * The one session object every form shares: connects through .NET Remoting to the company's
 * IComService, logs in on a worker thread and keeps the login answer (token, servers, user,
 * domain files, pricing, service messages). On a successful login it opens the DB service and the
 * HTTP file service named in that answer. Every other member wraps the matching IComService call
 * with the session token; failures are logged and kept for GetErrMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using ClientUtilities;
using LanbeTor;
using ClientComServices.Properties;

namespace ClientComServices
{
  /// <summary>
  /// What the logged-in user may do, read from the user's security flags.
  /// </summary>
  public class UserSecurityProfile
  {
    public bool HasPrivateLibrary;
    public bool CanRunImageGallery;
    public bool CanAddDomainPictures;
    public bool CanEditDomainPictures;
    public bool CanDeleteDomainPictures;
  }

  public class ClientComService
  {
    public enum Status { Disconnected, Connecting, LoggedIn }

    public delegate void LoginDoneDelegate(bool isLoginSuccess);

    private LoginDoneDelegate _loginDone;
    private bool? _loginResult;
    private readonly object _lock = new object();

    /// <summary>
    /// Callers subscribe right after Start returns, so a login result reached before that is
    /// handed to each new subscriber as it subscribes. None unsubscribes: Start drops the earlier
    /// subscribers, so a login's result goes only to those who subscribed after the Start that began it.
    /// </summary>
    public event LoginDoneDelegate _loginDoneEvent
    {
      add
      {
        bool? result;
        lock (_lock) { _loginDone += value; result = _loginResult; }
        if (result != null) value(result.Value);
      }
      remove { lock (_lock) { _loginDone -= value; } }
    }

    public ClientDBService _dbService;
    public HTTPFileService _httpFileService;

    private IComService _service;
    private LoginParams _loginParams;
    private LoginResponse _loginResponse;
    private List<ServiceMessage> _serviceMessages = new List<ServiceMessage>();
    private Status _status = Status.Disconnected;
    private string _errMsg = "";
    private string _proxyServer;
    private string _proxyPort;

    public ClientComService()
    {
    }

    public static string GetWindowsUsername()
    {
      return Environment.UserName;
    }

    /// <summary>
    /// No Windows password can be read here; the channel goes without one.
    /// </summary>
    public static string GetWindowsPassword()
    {
      return "";
    }

    /// <summary>
    /// Returns false when this session is already logged in (nothing to wait for); otherwise
    /// starts the login thread and returns true, the result coming through _loginDoneEvent.
    /// </summary>
    public bool Start(string comUri, string username, string password, int csn, string trackId, int vMajor, int vMinor,
                      int vBuild, int vRev, string pptVersion, string proxyServer, string proxyPort)
    {
      if (_status == Status.LoggedIn) return false;
      lock (_lock) { _loginResult = null; _loginDone = null; }
      _status = Status.Connecting;
      _proxyServer = proxyServer;
      _proxyPort = proxyPort;
      _loginParams = new LoginParams();
      _loginParams.Username = username;
      _loginParams.Password = password;
      _loginParams.CSN = csn;
      _loginParams.CUS = pptVersion;
      _loginParams.TrackID = trackId;
      _loginParams.VersionMajor = vMajor;
      _loginParams.VersionMinor = vMinor;
      _loginParams.VersionBuild = vBuild;
      _loginParams.VersionRevision = vRev;
      RegisterHTTPChannel();
      Thread loginThread = new Thread(() => LoginThread(comUri));
      loginThread.Name = "Login Thread";
      loginThread.IsBackground = true;
      loginThread.Start();
      return true;
    }

    public static void RegisterHTTPChannel()
    {
      // The HttpChannel client can keep each call's connection busy for good, so the default
      // limit of two connections per host would stop the third call.
      System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
      try
      {
        foreach (IChannel channel in ChannelServices.RegisteredChannels)
        {
          if (channel.ChannelName == "http") return;
        }
        // Priority 2 puts it before the SOAP client channel the runtime registers by itself when the software update's
        // check at ribbon load reaches the server first (that channel cannot carry the login answer's lists).
        HttpChannel httpChannel = new HttpChannel(new Hashtable { { "priority", 2 } }, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider());
        ChannelServices.RegisterChannel(httpChannel, false);
      }
      catch (System.Runtime.Remoting.RemotingException ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_WARNING, "Remoting Exception while register. Error= " + ex.Message);
      }
    }

    private void LoginThread(string comUri)
    {
      bool success = false;
      try
      {
        Object obj = Activator.GetObject(typeof(IComService), comUri);
        IDictionary prop = ChannelServices.GetChannelSinkProperties(obj);
        try
        {
          prop["username"] = GetWindowsUsername();
          prop["password"] = GetWindowsPassword();
          if ((_proxyServer != null) && (_proxyPort != null))
          {
            prop["proxyName"] = _proxyServer;
            prop["proxyPort"] = _proxyPort;
          }
        }
        catch (NotSupportedException) { }
        _service = obj as IComService;
        if (!_service.OpenConnection())
        {
          _errMsg = Resources.CanNotOpenConnectionToCom;
        }
        else
        {
          ComResponse resp = _service.Login(_loginParams);
          if (resp.Response == Responses.LoginSuccess)
          {
            OpenServices(resp);
            success = true;
          }
          else
          {
            _errMsg = resp.Data as string;
          }
        }
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExceptionLogin + " " + ex.Message;
      }
      _status = success ? Status.LoggedIn : Status.Disconnected;
      Log.WriteLine(success ? Log.MsgType.TYPE_INFO : Log.MsgType.TYPE_ERROR, success ? "Login success" : "Login failed. Error=" + _errMsg);
      LoginDoneDelegate handlers;
      lock (_lock) { _loginResult = success; handlers = _loginDone; }
      if (handlers != null) handlers(success);
    }

    /// <summary>
    /// A successful login's answer becomes the session's: its service messages are kept and the DB and
    /// file services it names are opened for its user. A DB service that can't be opened is logged; its
    /// own status then fails each DB call.
    /// </summary>
    private void OpenServices(ComResponse resp)
    {
      _loginResponse = (LoginResponse)resp.Data;
      if (_loginResponse._serviceMessages != null) _serviceMessages.AddRange(_loginResponse._serviceMessages);
      ServersInfo servers = _loginResponse._serversInfo;
      UserInfo user = _loginResponse._userInfo;
      int[] domains = new int[] { user.DomainID };
      _dbService = new ClientDBService();
      if (!_dbService.Open(_loginResponse._token, servers.DBServerURI, servers.DBServerUsername, servers.DBServerPassword,
                           domains, domains, domains, new int[] { user.UserId }, _proxyServer, _proxyPort))
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, Resources.CanNotOpenConnectionToDB + " " + _dbService.GetErrorMsg());
      }
      _httpFileService = new HTTPFileService(servers.FileServerURI);
    }

    public Status GetConnectionStatus()
    {
      return _status;
    }

    public string GetErrMessage()
    {
      return _errMsg;
    }

    private int Token
    {
      get { return _loginResponse == null ? 0 : _loginResponse._token; }
    }

    private UserInfo User
    {
      get { return _loginResponse == null ? new UserInfo() : _loginResponse._userInfo; }
    }

    public int GetUserPaymentProfile() { return User.PaymentProfile; }
    public string GetUsername() { return User.Username; }
    public int GetUserId() { return User.UserId; }
    public int GetUserDomainID() { return User.DomainID; }
    public string GetUserDomainName() { return User.DomainName; }
    public DateTime GetUserSubscriptionEnd() { return User.SubscriptionEnd; }
    public string GetUserDomainFilesPath() { return User.DomainFilesPath; }
    public DomainFileInfo[] GetDomainFilesInfo() { return _loginResponse == null ? null : _loginResponse._domainFilesInfo; }
    public PricingOptions[] GetPricingOptions() { return _loginResponse == null ? null : _loginResponse._pricingOptions; }

    public UserSecurityProfile GetUserSecurityProfile()
    {
      int flags = User.SecurityFlags;
      UserSecurityProfile profile = new UserSecurityProfile();
      profile.CanRunImageGallery = (flags & 2) == 2;
      profile.CanAddDomainPictures = (flags & 8) == 8;
      profile.CanEditDomainPictures = (flags & 16) == 16;
      profile.CanDeleteDomainPictures = (flags & 32) == 32;
      profile.HasPrivateLibrary = (flags & 64) == 64;
      return profile;
    }

    /// <summary>
    /// Moods are the domain's style names; the DomainRules bits 1, 2 and 4 give the keep-image,
    /// keep-template and internal-use choices.
    /// </summary>
    public void UserInfo(out string[] moods, out bool keepImage, out bool keepTemplate, out bool internalUse)
    {
      UserInfo user = User;
      moods = user.StylesName;
      keepImage = (user.DomainRules & 1) == 1;
      keepTemplate = (user.DomainRules & 2) == 2;
      internalUse = (user.DomainRules & 4) == 4;
    }

    private ServiceMessage FindServiceMessage(MessageType type)
    {
      lock (_serviceMessages) { return _serviceMessages.Find(m => m.Type == type); }
    }

    public ServiceMessage isServiceMessages_ChangeCSN() { return FindServiceMessage(MessageType.ChangeCSN); }
    public ServiceMessage isServiceMessages_ShowPromotion() { return FindServiceMessage(MessageType.ShowPromotion); }

    public void DeleteServiceMessage(ServiceMessage msg)
    {
      lock (_serviceMessages) { _serviceMessages.Remove(msg); }
    }

    /// <summary>
    /// Runs one call; a failure answer or an exception sets the error text and gives null.
    /// </summary>
    private ComResponse Call(Func<ComResponse> call, Responses success, string exceptionMsg)
    {
      try
      {
        ComResponse resp = call();
        if (resp.Response == success) return resp;
        _errMsg = resp.Data as string;
      }
      catch (Exception ex)
      {
        _errMsg = exceptionMsg + " " + ex.Message;
      }
      Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
      return null;
    }

    /// <summary>
    /// Returns the confirmation code mailed to the user, -1 on failure.
    /// </summary>
    public int SendRegisterEmail(RegisterInfo info)
    {
      ComResponse resp = Call(() => _service.SendRegisterEmail(Token, info), Responses.SendEmailSuccess, Resources.ExceptionAtSendEmail);
      return resp == null ? -1 : (int)resp.Data;
    }

    public bool isUsernameExist(string username)
    {
      ComResponse resp = Call(() => _service.isUsernameExist(Token, username), Responses.isUsernameExistSuccess, Resources.ExceptionAtRegister);
      return resp != null && (bool)resp.Data;
    }

    /// <summary>
    /// Once registered, the session logs in again as the new user, who is then its user, with that
    /// login's service messages and services.
    /// </summary>
    public bool RegisterUser(RegisterInfo info)
    {
      if (Call(() => _service.RegisterUser(Token, info), Responses.RegisterSuccess, Resources.ExceptionAtRegister) == null) return false;
      _loginParams.Username = info.email;
      _loginParams.Password = info.password;
      ComResponse resp = Call(() => _service.Login(_loginParams), Responses.LoginSuccess, Resources.ExceptionLogin);
      if (resp != null) OpenServices(resp);
      return true;
    }

    public bool isPaymentDone()
    {
      return Call(() => _service.isPaymentDone(Token), Responses.isPaymentDoneSuccess, Resources.isPaymentDoneException) != null;
    }

    public bool ReedemVoucher(string voucher)
    {
      return Call(() => _service.ReedemVoucher(Token, voucher), Responses.ReedemVoucherSuccess, Resources.ExceptionAtReedemVoucher) != null;
    }

    public bool isVoucherValid(string voucher)
    {
      return Call(() => _service.isVoucherValid(Token, voucher), Responses.isVoucherValidSuccess, Resources.ExceptionAtisVoucherValid) != null;
    }

    public bool UpgradeUserToPremiumPromotion(ShowPromotion.PromotionTypeEnum promotionType)
    {
      return Call(() => _service.SetUserPromotion(Token, promotionType), Responses.SetPremiumPromotionSuccess, Resources.ExceptionAtSetPremiumPromotion) != null;
    }

    /// <summary>
    /// Has the server zip the given server files; returns the zip's server path or null.
    /// </summary>
    public string CreateZipFile(string[] files)
    {
      ComResponse resp = Call(() => _service.CreateZipFile(Token, files), Responses.CreateZipFileSuccess, Resources.ExceptionCreateZipFile);
      return resp == null ? null : (string)resp.Data;
    }

    public string CreateUploadDir()
    {
      ComResponse resp = Call(() => _service.CreateUploadDir(Token), Responses.CreateUploadDirSuccess, Resources.ExceptionCreateUploadDir);
      return resp == null ? null : (string)resp.Data;
    }

    /// <summary>
    /// Has the server mail the log file uploaded to it (its server path) to support.
    /// </summary>
    public bool SendLogFileEmail(string logFilename)
    {
      return Call(() => _service.SendLogFileEmail(Token, logFilename), Responses.SendLogFileEmailSuccess, Resources.ExceptionAtSendEmail) != null;
    }

    public bool SendMsgEmail(string subject, string body)
    {
      return Call(() => _service.SendMsgEmail(Token, subject, body), Responses.SendMsgEmailSuccess, Resources.ExceptionAtSendEmail) != null;
    }

    public void EndCommServices()
    {
      if (_status == Status.LoggedIn)
      {
        Call(() => _service.Logout(Token), Responses.LogoutSuccess, Resources.ExeptionLogout);
      }
      ResetConnection();
    }

    /// <summary>
    /// Drops the session, so the next Start logs in again.
    /// </summary>
    public void ResetConnection()
    {
      _status = Status.Disconnected;
      _loginResponse = null;
      lock (_serviceMessages) { _serviceMessages.Clear(); }
    }

    /// <summary>
    /// Runs a call that gives no answer; a failure is only logged.
    /// </summary>
    private void Send(Action call, string exceptionMsg)
    {
      try
      {
        if (_service != null) call();
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, exceptionMsg + " " + ex.Message);
      }
    }

    public void LogFileUpdate(string msg) { Send(() => _service.LogFileUpdate(Token, msg), Resources.ExceptionLogFileUpdate); }
    public void LogUpdate(string mainMsg, string detailMsg) { Send(() => _service.LogUpdate(Token, LogMsgType.ERROR, mainMsg, detailMsg), Resources.ExceptionLogUpdate); }
    public void InsertAction(string action, string labelStr, int labelInt) { Send(() => _service.InsertAction(Token, action, labelStr, labelInt), Resources.ExeptionInsertAction); }
    public void UpdateLoginStatistics(StatLoginType type) { Send(() => _service.UpdateClientStat_Login(Token, type), Resources.ExceptionUpdateLoginStat); }

    /// <summary>
    /// A name StatLoginType doesn't hold (a gallery without its own type) is only logged.
    /// </summary>
    public void UpdateLoginStatistics(string type)
    {
      StatLoginType loginType;
      if (Enum.TryParse(type, out loginType)) UpdateLoginStatistics(loginType);
      else LogFileUpdate("Login statistics: " + type);
    }

    public void UpdateEnhanceStatistics(bool isEnhance, bool keepImg, bool keepTmp, bool internalFlag, int style)
    {
      Send(() => _service.UpdateClientStat_StartEnhance(Token, isEnhance, keepImg, keepTmp, internalFlag, style), Resources.ExceptionUpdateEnhanceStat);
    }

    public void UpdateEnhanceDoneStatistics() { Send(() => _service.UpdateClientStat_EnhanceDone(Token), Resources.ExceptionUpdateEnhanceDoneStat); }
    public void UpdateSavePresStatistics(int numOfSlides) { Send(() => _service.UpdateClientStat_SavePresentation(Token, numOfSlides), Resources.ExceptionUpdateSavePresStat); }
    public void UpdateShareStatistics(ShareType type) { Send(() => _service.UpdateClientStat_Share(Token, type), Resources.ExceptionUpdateShareStat); }
  }
}
