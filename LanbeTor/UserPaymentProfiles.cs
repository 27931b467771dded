using System;


namespace LanbeTor
{
  /// <summary>
  /// Each value is a distinct power of two, so profiles combine with OR. For example, FREE |
  /// CONTRACT is 9. Test a profile with (PaymentProfile &amp; X) != 0.
  /// </summary>
  [Serializable]
  public class UserPaymentProfiles
  {
    /// <summary>
    /// user has unlimmited slides and no watermarks
    /// </summary>
    public const int FREE = 1;

    /// <summary>
    /// user has looked to arrange and premiun
    /// </summary>
    public const int RecurringPREMIUM = 2;

    /// <summary>
    /// user has looked to arrange and premiun
    /// </summary>
    public const int NonRecurringPREMIUM = 4;

    /// <summary>
    /// user has contract, so not unlimitted use
    /// </summary>
    public const int CONTRACT = 8;

    /// <summary>
    /// user is getting premium if they tweeter for us!
    /// </summary>
    public const int PromotionPREMIUM = 16;
  }
}
