using System;



namespace LanbeTor
{
  /// <summary>
  /// the response to all the client
  /// </summary>
  [Serializable]
  public class ComResponse
  {
    /// <summary>
    /// what is the service response
    /// </summary>
    public Responses Response;

    /// <summary>
    /// if needed we might put some extra data to send ot the client
    /// </summary>
    public object Data;
  }
}
