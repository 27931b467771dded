using System;



namespace LanbeTor
{
  /// <summary>
  /// Levels are unions of bits, and every level includes UNREGISTER. FREE is 3, DOMAIN_ADMIN is 59
  /// and PREMIUM is 67, so test them with (flags &amp; X) == X.
  /// </summary>
  [Serializable]
  public class UserSecurityFlags
  {
    /// <summary>
    /// user only allow to make conversion, he denied to save or share etc...
    /// </summary>
    public const int UNREGISTER = 1;



    /// <summary>
    /// user is free
    /// </summary>
    public const int FREE = UNREGISTER|2;

    /// <summary>
    /// a company account, let him do anything but no premium
    /// </summary>
    public const int COMPANY = UNREGISTER | 2;

    /// <summary>
    /// a domain admin, let him see everything
    /// </summary>
    public const int DOMAIN_ADMIN = 2|8| 16|UNREGISTER| 32;

    /// <summary>
    /// a premium user, let do the same like the company but with more feature and shit
    /// </summary>
    public const int PREMIUM = 2 |64|UNREGISTER;

    
  }
}
