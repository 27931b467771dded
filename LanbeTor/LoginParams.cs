using System;


namespace LanbeTor
{
  /// <summary>
  /// this structure will be passed once we try to login
  /// </summary>
  [Serializable]
  public class LoginParams
  {
    /// <summary>
    /// the username
    /// </summary>
    public string Username;

    /// <summary>
    /// the password
    /// </summary>
    public string Password;

    /// <summary>
    /// the ip address
    /// </summary>
    public int[] IPAdress = new int[4];

    /// <summary>
    /// CSN
    /// </summary>
    public int CSN;

    /// <summary>
    /// Custom string
    /// </summary>
    public string CUS;

    /// <summary>
    /// is the program running in TEST mode
    /// </summary>
    public bool isTest;

    /// <summary>
    /// Major version
    /// </summary>
    public int VersionMajor;
    /// <summary>
    /// Minor version
    /// </summary>
    public int VersionMinor;
    /// <summary>
    /// Build version
    /// </summary>
    public int VersionBuild;
    /// <summary>
    /// Revision version
    /// </summary>
    public int VersionRevision;
    /// <summary>
    /// An affiliate name
    /// </summary>
    public string Affiliate;
    /// <summary>
    /// an id to track users
    /// </summary>
    public string TrackID;
  }
}
