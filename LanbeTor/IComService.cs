/*
 * Defines the serializable data types, flag constants and result codes passed between a client and
 * a remote service, and the interface of operations that service offers. Each operation that
 * answers returns a ComResponse pairing a Responses code with an untyped payload. Login takes a
 * LoginParams, and nearly every later call takes an int token, so a session is expected to begin
 * with a login. The flag classes hold integer bit constants that are combined with bitwise OR and
 * tested with AND against UserInfo's integer fields.
 */
using System;

namespace LanbeTor
{
    /// <summary>
    /// The Serializable attribute lets instances be serialized field by field for transfer, so
    /// every public field here is part of the exchanged shape.
    /// </summary>
    [Serializable]
    public class ComResponse
    {
        public Responses Response;
        /// <summary>
        /// Data is typed as object, so the receiver must know from the call and the Response code
        /// which type to cast it to.
        /// </summary>
        public object Data;	
    }

    [Serializable]
    public class LoginParams
    {
        public string Username;
        public string Password;
        public int CSN;
        public string CUS;
        public bool isTest;
        public int VersionMajor;
        public int VersionMinor;
        public int VersionBuild;
        public int VersionRevision;
        /// <summary>
        /// The array is allocated with four elements on construction, so a new instance always
        /// carries a non-null array of zeros until filled.
        /// </summary>
        public int[] IPAdress = new int[4];
        public string Affiliate;
        public string TrackID;
    }

    [Serializable]
    public class LoginResponse
    {
        public int _token;
        public ServersInfo _serversInfo;
        public ServiceMessage[] _serviceMessages;
        public UserInfo _userInfo;
        public DomainFileInfo[] _domainFilesInfo;
        /// <summary>
        /// Array fields have no initializer, so they stay null unless the sender sets them.
        /// </summary>
        public PricingOptions[] _pricingOptions;
    }

    [Serializable]
    public class ServiceMessage
    {
        /// <summary>
        /// Type decides how a message is handled, while Data and ExtraData are untyped, like
        /// ComResponse.Data.
        /// </summary>
        public MessageType Type;
        public object Data;
        public object ExtraData;
    }

    [Serializable]
    public class ServersInfo
    {
        public string ComServerURI;
        public string ComServerUsername;
        public string ComServerPassword;

        public string DBServerURI;
        public string DBServerUsername;
        public string DBServerPassword;

        public string FileServerURI;
        public string FileServerUsername;
        public string FileServerPassword;
    }

    [Serializable]
    public class UserPaymentProfiles
    {
        /// <summary>
        /// Each value is a distinct power of two, so profiles can be combined into one int, e.g.
        /// RecurringPREMIUM | PromotionPREMIUM gives 18, and tested with a bitwise AND.
        /// </summary>
        public const int FREE = 1;
        public const int RecurringPREMIUM = 2;
        public const int NonRecurringPREMIUM = 4;
        public const int CONTRACT = 8;
        public const int PromotionPREMIUM = 16;
    }

    [Serializable]
    public class UserSecurityFlags
    {
        /// <summary>
        /// These values overlap: FREE and COMPANY both equal 3, DOMAIN_ADMIN is 59 and PREMIUM is
        /// 67, and each includes bits 1 and 2. A test such as (flags &amp; FREE) == FREE therefore
        /// also passes for the admin and premium values, and UNREGISTER (1) is the bit they all
        /// share.
        /// </summary>
        public const int FREE = 1 | 2;
        public const int COMPANY = 1 | 2;
        public const int DOMAIN_ADMIN = 8 | 16 | 32| 1|2;
        public const int PREMIUM = 64 | 1|2;
        public const int UNREGISTER = 1;
    }

    [Serializable]
    public class UserInfo
    {
        public int UserId;
        public string Username;
        public int DomainID;
        public string DomainName;

        public string DomainFilesPath;
        public string[] StylesName;

        public int DomainRules;
        public int SecurityFlags;

        public int PaymentProfile;

        public DateTime SubscriptionEnd;
        public DateTime SubscriptionStart;

        public float Balance;
        public string Currency;

        public int UserLevel;
    }

    [Serializable]
    public class RegisterInfo
    {
        public string firstName;
        public string lastName;
        public string email;
        public string password;
        public string organization;
        public string title;
        public string country;
    }

    [Serializable]
    public class PricingOptions
    {
        public string label;
        public float payAmount;
        public string PayPalURL;
    }

    [Serializable]
    public class DomainFileInfo
    {
        public string Filename;
        public DateTime Datetime;
    }

    [Serializable]
    public class ShowPromotion
    {
        public enum PromotionTypeEnum { Twitter, PremiumUpgrade };

        public PromotionTypeEnum PromotionType;
        public string Msg;
        public string URL;
        public string ImageName;
    }

    public enum LogMsgType
    {
        INFO,
        WARNING,
        ERROR
    }

    public enum MessageType
    {
        Display,
        DisplayAndAbort,
        ChangeCSN,
        ShowPromotion
    }

    /// <summary>
    /// Members have implicit values counting up from 0, as the comment on LoginSuccess marks, so
    /// inserting or reordering a member renumbers every later code and changes any value compared
    /// as a number.
    /// </summary>
    public enum Responses
    {
        LoginSuccess, //0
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
        /// <summary>
        /// Success and Fail pairs are not in a fixed order: here Fail comes first, as in several
        /// later pairs, so a code's partner cannot be found by adding or subtracting one.
        /// </summary>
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
        SetPremiumPromotionSuccess,

        isUsernameExistSuccess,
        isUsernameExistFail,

        CreateUploadDirFail,
        CreateUploadDirSuccess
    }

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

    public enum ShareType
    {
        FaceBook,
        Twitter,
        SlideShare
    }

    public interface IComService
    {
        //Authentication
        ComResponse Login(LoginParams loginData);
        /// <summary>
        /// Most members take the int token as their first argument, while Login, OpenConnection and
        /// ReciveIPN take none.
        /// </summary>
        ComResponse Logout(int token);

        /// <summary>
        /// These two return a bare bool rather than a ComResponse, so they carry no Responses code
        /// or payload.
        /// </summary>
        bool OpenConnection();
        bool CheckConnection(int token);
        
        ComResponse SendRegisterEmail(int token, RegisterInfo registerInfo);
        ComResponse isUsernameExist(int token, string username);
        ComResponse RegisterUser(int token, RegisterInfo info);

        ComResponse SendLogFileEmail(int token, string localLogFilename);
        ComResponse SendMsgEmail(int token, string subject, string body);

        ComResponse isPaymentDone(int token);
        ComResponse ReedemVoucher(int token, string voucher);
        ComResponse isVoucherValid(int token, string voucher);
        ComResponse SetUserPromotion(int token, ShowPromotion.PromotionTypeEnum promotionType);
        ComResponse CreateZipFile(int token, string[] files);

        ComResponse CreateUploadDir(int token);

        /// <summary>
        /// The void members give the caller no result code, so a failure in them is not reported
        /// through the return value.
        /// </summary>
        void ReciveIPN(string ipn);

        void UpdateClientStat_Login(int token, StatLoginType loginType);
        /// <summary>
        /// The four bool arguments are positional, so callers must pass them in this exact order.
        /// </summary>
        void UpdateClientStat_StartEnhance(int token, bool isEnhance, bool keepImg, bool keepTmp, bool internalFlag, int style);
        void UpdateClientStat_EnhanceDone(int token);
        void UpdateClientStat_Pay(int token, string amount);
        void UpdateClientStat_SavePresentation(int token, int numOfSlides);
        void UpdateClientStat_Share(int token, ShareType type);

        void InsertAction(int token, string action, string labelStr, int labelInt);

        void LogUpdate(int token, LogMsgType type, string mainMsg, string detailMsg);
        void LogFileUpdate(int token, string msg);
    }
}
