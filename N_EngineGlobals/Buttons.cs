namespace N_EngineGlobals
{
    /// <summary>
    /// GUIparams.skipRebuild treats the theme, transition and animation-off buttons as needing no
    /// rebuild.
    /// </summary>
    public enum Buttons {  REDESIGN_LAYOUT = 0, REDESIGN_SLIDE, CHOOSE_PICTURES, REDESIGN_PICTURES, REDESIGN_PICTURE_LIST,
    REDESIGN_NO_PICTURES, DEBUG_CHOOSE_DESIGN, RETAIN_COLORS, COPY, UNDO, REDO, NONE, CHOOSE_PICTURES_FROM_DISK, CHOOSE_THEME,
    CHOOSE_TRANSITION, ANIMATE_SLIDE_OFF, ANIMATE_SLIDE_ON, ANIMATE_PRESENTATION_OFF,
    // Buttons the designer and builder name that have no member above.
    choosePictures, copyOriginalWithAnimation, removeOrder, changeBalance, chooseLayout, LAYOUTS,
    undo = UNDO, redo = REDO,
    };
}
