using System;





namespace LanbeTor
{
  /// <summary>
  /// we need to return all the servers inforamtion after we succefully login
  /// </summary>
  [Serializable]
  public class ServersInfo
  {
    /// <summary>
    /// Each server has a URI with its own username and password. These come back after login, so
    /// the client does not store them beforehand.
    /// </summary>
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
}
