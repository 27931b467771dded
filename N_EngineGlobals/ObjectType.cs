namespace N_EngineGlobals
{
    /// <summary>
    /// Names must match the stored text; ObjectType_Func maps any unmatched name to UNKNOWN.
    /// </summary>
    public enum ObjectType { TITLE = 0, CENTERTITLE, SUBTITLE, PRESENTATION, SLIDE, TEXT_BOX, PARAGRAPH, TEXT, SENTENCE, SMART_ART,
        SHAPE, PICTURE, CHART, TABLE, GROUP, LAYOUT, THEME, PUNCH_TEXT_BOX, NOTE_TEXT_BOX, UNKNOWN, COPIED, PICTURE_LIST, LINE, RUN,
        // Kinds the cleaner and normalizer name that the extractor never makes, and the analyzer's two weight keys.
        OT_IMAGE, OT_VIDEO, OT_AUDIO, OT_FLASH, SlideNumber, PageNumber, PR_LEMMA, PR_KEYWORDS,
        // The designer's and builder's names; GALLERY and the two picture slots have no member above.
        GALLERY, LAYOUT_PICTURE_FULL_SLIDE, LAYOUT_GROUPED_PIC_WITH_TEXT,
        TEXTBOX = TEXT_BOX, SMARTART = SMART_ART, CENTER_TITLE = CENTERTITLE, SUB_TITLE = SUBTITLE, PUNCH_TEXTBOX = PUNCH_TEXT_BOX, NOTES_TEXTBOX = NOTE_TEXT_BOX,
        HEADING = TITLE, LAYOUT_PICTURE = PICTURE, LAYOUT_SHAPE = COPIED, LAYOUT_BULLETSTEXT = TEXT_BOX, LAYOUT_PLAINTEXT = PUNCH_TEXT_BOX, LAYOUT_SUBTITLETEXT = NOTE_TEXT_BOX};
}
