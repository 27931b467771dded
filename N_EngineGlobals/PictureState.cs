namespace N_EngineGlobals
{
    /// <summary>
    /// UNKNOWN is the starting value for every slide in initGuiParams.
    /// </summary>
    public enum PictureState { UNKNOWN, IMAGE_LIST, IMAGES, NO_IMAGES, SLIDE_NOT_SELECTED, DONTCARE, SetVirtualImages,
        // The designer's names (its debug list prints MANY as IMAGE_LIST, SIDE as IMAGES, NONE as NO_IMAGES);
        // DONTCARE is its count-all query value, SetVirtualImages a state nothing sets yet; a layout starts
        // as NAType and stays so when nothing adds a picture, which the matcher's NO_PICTURES list takes.
        NAType = NO_IMAGES,
        SIDE = IMAGES, SIDE_PICTURES = IMAGES, SetPicturesToGivenLocation = IMAGES, MANY = IMAGE_LIST, BULLET_PICTURES = IMAGE_LIST,
        NONE = NO_IMAGES, NO_PICTURES = NO_IMAGES, RemovePictures = NO_IMAGES, UNSELECTED = SLIDE_NOT_SELECTED }
}
