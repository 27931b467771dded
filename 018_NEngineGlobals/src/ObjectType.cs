namespace N_EngineGlobals
{
    /// <summary>
    /// Names must match the stored text; ObjectType_Func maps any unmatched name to UNKNOWN.
    /// </summary>
    public enum ObjectType { TITLE = 0, CENTERTITLE, SUBTITLE, PRESENTATION, SLIDE, TEXT_BOX, PARAGRAPH, TEXT, SENTENCE, SMART_ART,
        SHAPE, PICTURE, CHART, TABLE, GROUP, LAYOUT, THEME, PUNCH_TEXT_BOX, NOTE_TEXT_BOX, UNKNOWN, COPIED, PICTURE_LIST, LINE, RUN};
}
