using System;


namespace LanbeTor
{
  /// <summary>
  /// In case we want to show the promotion to the user, otherwise he might not see it and we dont want that!
  /// </summary>
  [Serializable]
  public class ShowPromotion
  {
    /// <summary>
    /// Twitter is currently the only promotion kind, and it is the value passed to
    /// SetUserPromotion.
    /// </summary>
    public enum PromotionTypeEnum
    {
      Twitter
    }

    /// <summary>
    /// Msg, URL and ImageName hold what the client shows for this promotion.
    /// </summary>
    public PromotionTypeEnum PromotionType;
    public string Msg;
    public string URL;
    public string ImageName;
  }
}
