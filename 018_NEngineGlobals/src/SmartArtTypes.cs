namespace N_EngineGlobals
{
    /// <summary>
    /// UNKNOWN is 0, so a default or uninitialised value of this type reads as UNKNOWN. The other
    /// values follow in declaration order.
    /// </summary>
    public enum SmartArtTypes
    {
        UNKNOWN = 0,
        HORIZONTAL_BULLET_LIST,
        VERTICAL_BULLET_LIST,
        HORIZONTAL_PICTURE_LIST,
        VERTICAL_PICTURE_LIST,
        BASIC_BLOCK_LIST,
        PICTURE_CAPTION_LIST,
        VERTICAL_BOX_LIST,
        PICTURE_ACCENT_LIST,
        BENDING_PICTURE_ACCENT_LIST,
        STACKED_LIST,
        DETAILED_PROCESS,
        GROUPED_LIST,
        CONTINUOUS_PICTURE_LIST,
        VERTICAL_PICTURE_ACCENT_LIST,
        VERTICAL_BLOCK_LIST,
        VERTICAL_CHEVRON_LIST,
        VERTICAL_ARROW_LIST,
        TRAPEZOID_LIST,
        TABLE_LIST,
        SEGMENTED_PROCESS,
        PYRAMID_LIST,
        TARGET_LIST,
        HIERARCHY_LIST,
        TABLE_HIERARCHY
    };
}
