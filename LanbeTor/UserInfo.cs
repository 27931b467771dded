using System;



namespace LanbeTor
{
  /// <summary>
  /// User data returned at login. The flag fields are bit sets built from the UserSecurityFlags and
  /// UserPaymentProfiles constants.
  /// </summary>
  [Serializable]
  public class UserInfo
  {
    public int UserId;
    public string Username;
    public int DomainID;
    public string DomainName;
    public string DomainFilesPath;
    public string[] StylesName;

    /// <summary>
    /// all the default rules for that client
    /// </summary>
    public int DomainRules;

    /// <summary>
    /// BitRank flag, check this class on the UserSecurityFlags
    /// </summary>
    public int SecurityFlags;

    /// <summary>
    /// BitRank flag, check this class on the UserPaymentProfiles
    /// </summary>    
    public int PaymentProfile;


    /// <summary>
    /// The subscription window runs from SubscriptionStart to SubscriptionEnd.
    /// </summary>
    public DateTime SubscriptionEnd;
    public DateTime SubscriptionStart;

    /// <summary>
    /// the idea here will be that teh user will get some credits, he uses before he must pay
    /// </summary>
    public float Balance;
    /// <summary>
    /// The currency in which Balance is counted.
    /// </summary>
    public string Currency;


    /// <summary>
    /// user level
    /// </summary>
    public int UserLevel;
  }
}
