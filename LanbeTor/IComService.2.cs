using System.Linq;


namespace LanbeTor
{
  /// <summary>
  /// the com interface
  /// </summary>
  public interface IComService
  {
    /// <summary>
    /// i need to login to the system first, to get to the com server, the com server will send all the data that need to send from now on
    /// </summary>
    ComResponse Login(LoginParams loginData);

    /// <summary>
    /// the the mighty com server i want to logout
    /// </summary>
    ComResponse Logout(int token);

    /// <summary>
    /// this is the first function the client need to call, inorder to make sure we are ok
    /// </summary>
    bool OpenConnection();

    /// <summary>
    ///  check if teh connection is ok
    /// </summary>
    bool CheckConnection(int token);

    /// <summary>
    /// Every call below takes the token returned by Login.
    /// </summary>
    ComResponse SendRegisterEmail(int token, RegisterInfo registerInfo);
    ComResponse RegisterUser(int token,RegisterInfo info);
    ComResponse SendLogFileEmail(int token, string localLogFilename);
    ComResponse SendMsgEmail(int token, string subject, string body);
    /// <summary>
    /// Success and failure come back as the matching Responses value, and any extra payload goes in
    /// ComResponse.Data.
    /// </summary>
    ComResponse isPaymentDone(int token);
    ComResponse ReedemVoucher(int token, string voucher);
    ComResponse isVoucherValid(int token, string voucher);
    ComResponse SetUserPromotion(int token, ShowPromotion.PromotionTypeEnum promotionType);
    /// <summary>
    /// This call takes no token and returns nothing, so the caller gets no result.
    /// </summary>
    void ReciveIPN(string ipn);
    /// <summary>
    /// The statistics and log calls are one-way and return nothing, so the client cannot tell
    /// whether they succeeded.
    /// </summary>
    void UpdateClientStat_Login(int token, StatLoginType loginType);
    void UpdateClientStat_StartEnhance(int token, bool isEnhance, bool keepImg, bool keepTmp, bool internalFlag, int style);
    void UpdateClientStat_EnhanceDone(int token);
    /// <summary>
    /// The amount travels as a string, not as a number.
    /// </summary>
    void UpdateClientStat_Pay(int token, string amount);
    void UpdateClientStat_SavePresentation(int token, int numOfSlides);
    void UpdateClientStat_Share(int token, ShareType type);
    /// <summary>
    /// mainMsg carries the summary and detailMsg the details, with the level taken from LogMsgType.
    /// </summary>
    void LogUpdate(int token, LogMsgType type, string mainMsg, string detailMsg);
    void LogFileUpdate(int token, string msg);
  }

  /// <summary>
  /// what type of log message
  /// </summary>
  public enum LogMsgType
  {
    /// <summary>
    /// Log levels in increasing severity.
    /// </summary>
    INFO,
    WARNING,
    ERROR
  }

  /// <summary>
  /// How to show that type of message
  /// </summary>
  public enum MessageType
  {
    /// <summary>
    /// Tells the client how to handle a ServiceMessage. DisplayAndAbort shows the message and then
    /// stops.
    /// </summary>
    Display,
    DisplayAndAbort,
    ChangeCSN,
    ShowPromotion
  }

  /// <summary>
  /// The target of a share, reported through UpdateClientStat_Share.
  /// </summary>
  public enum ShareType
  {
    FaceBook,
    Twitter,
    SlideShare
  }

  /// <summary>
  /// What is the response to each request
  /// </summary>
  public enum Responses
  {
    /// <summary>
    /// Values are matched by name across the wire, so renaming one breaks existing peers.
    /// </summary>
    LoginSuccess,
    LoginFail,
    LogoutSuccess,
    LogoutFail,
    ReRoute,
    AuthenticationSuccess,
    AuthenticationFail,
    GetMessageYes,
    GetMessageNo,
    GetMessageFail,
    GetServersInfoSuccess,
    GetServersInfoFail,
    OpenFileSuccess,
    OpenFileFail,
    BlockReadSuccess,
    BlockReadFail,
    BlockReadEnd,
    FileCloseSuccess,
    FileCloseFail,
    OpenSessionSuccess,
    OpenSessionFail,
    CloseSessionSuccess,
    CloseSessionFail,
    BlockWriteFail,
    BlockWriteSuccess,
    SendEmailSuccess,
    SendEmailFail,
    RegisterSuccess,
    RegisterFail,
    GetPriceSuccess,
    GetPriceFail,
    GetBalanceSuccess,
    GetBalanceFail,
    DeductBalanceSuccess,
    DeductBalanceFail,
    ReedemVoucherSuccess,
    ReedemVoucherFail,
    isPaymentDoneFail,
    isPaymentDoneSuccess,
    isVoucherValidSuccess,
    isVoucherValidFail,
    SendLogFileEmailFail,
    SendLogFileEmailSuccess,
    CreateZipFileFail,
    CreateZipFileSuccess,
    SendMsgEmailSuccess,
    SendMsgEmailFail,
    SetPremiumPromotionFail,
    SetPremiumPromotionSuccess
  }

  /// <summary>
  /// Identifies which client area a login statistic comes from.
  /// </summary>
  public enum StatLoginType
  {
    Enhance,
    ReEnhance,
    Library,
    MyAccount,
    MyLogo,
    PreEnhance,
    ImageGallery
  }
}
