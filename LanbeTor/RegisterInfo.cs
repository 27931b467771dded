using System;


namespace LanbeTor
{
  /// <summary>
  ///this structure will be passed once we try to register
  /// </summary>
  [Serializable]
  public class RegisterInfo
  {
    /// <summary>
    /// Plain registration fields, passed to both SendRegisterEmail and RegisterUser.
    /// </summary>
    public string firstName;
    public string lastName;
    public string email;
    public string password;
    public string organization;
    public string title;
    public string country;
  }
}
