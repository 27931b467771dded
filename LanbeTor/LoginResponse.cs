using System;



namespace LanbeTor
{
  /// <summary>
  /// the response to the login will contain the serviceInfo
  /// </summary>
  [Serializable]
  public class LoginResponse
  {
    /// <summary>
    /// Token that the later service calls take as their first argument.
    /// </summary>
    public int _token;
    public ServersInfo _serversInfo;
    public ServiceMessage[] _serviceMessages;
    public UserInfo _userInfo;
    public DomainFileInfo[] _domainFilesInfo;
    /// <summary>
    /// Arrays here may be empty or null when there is nothing to send.
    /// </summary>
    public PricingOptions[] _pricingOptions;
  }
}
