using System;




namespace LanbeTor
{
  /// <summary>
  /// after we successfuly connect to the server we might get some messages to show to the user
  /// </summary>
  [Serializable]
  public class ServiceMessage
  {
    /// <summary>
    /// how to show that message
    /// </summary>
    public MessageType Type;

    /// <summary>
    /// the message itself
    /// </summary>
    public object Data;

    /// <summary>
    /// an extra data
    /// </summary>
    public object ExtraData;
  }
}
