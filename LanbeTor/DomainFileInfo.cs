/*
 * Serializable pairing of a file name with a timestamp, carried as an array inside LoginResponse.
 */
using System;



namespace LanbeTor
{
  [Serializable]
  public class DomainFileInfo
  {
    public string Filename;
    public DateTime Datetime;
  }
}
