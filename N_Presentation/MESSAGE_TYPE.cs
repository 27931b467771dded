namespace N_Presentation
{
    /// <summary>
    /// Kinds of tip message; NONE is one of the values, not a missing type.
    /// </summary>
    public enum MESSAGE_TYPE { CLEANER, ADVISOR, DESIGN_RETAINED, NONE, ATTENTION_NO_LINK,
        // Kinds the preview's remark panel shows (JalviRo.SlideRemarkPanel), with no member above.
        REMARK, INFO, COPY_SLIDE, NEW_AND_REPEAT, REPEAT_SLIDE};
}
