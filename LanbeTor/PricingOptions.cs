using System;



namespace LanbeTor
{
  /// <summary>
  /// will hold the pricing options
  /// </summary>
  [Serializable]
  public class PricingOptions
  {

    /// <summary>
    /// the pricing lable
    /// </summary>
    public string label;

    /// <summary>
    /// the amount of that pricing
    /// </summary>
    public float payAmount;

    /// <summary>
    /// the URL that should be used for payment
    /// </summary>
    public string PayPalURL;
  }
}
