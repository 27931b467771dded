namespace N_EngineGlobals
{
    /// <summary>
    /// UNKNOWN is the starting value for every slide in initGuiParams.
    /// </summary>
    public enum PictureState { UNKNOWN, IMAGE_LIST, IMAGES, NO_IMAGES, SLIDE_NOT_SELECTED, NAType }
}
