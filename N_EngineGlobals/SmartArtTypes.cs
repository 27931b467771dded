/*
 * Names SmartArt layouts. UNKNOWN is 0, and every other member takes the next number in
 * declaration order.
 */
namespace N_EngineGlobals
{
    public enum SmartArtTypes
    {
        UNKNOWN = 0,
        /// <summary>
        /// Values are implicit, so inserting a member here renumbers every later one;
        /// HORIZONTAL_BULLET_LIST is 1 now.
        /// </summary>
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
        /// <summary>
        /// TABLE_HIERARCHY is 24, and the mixed-case names after it continue from 25 with
        /// Titled_Picture_Blocks.
        /// </summary>
        TABLE_HIERARCHY,
        // Layouts SmartArtLib and the normalizer name that have no member above.
        Titled_Picture_Blocks, Titled_Pictures_Caption_List, Basic_Venn, Picture_Strips, Picture_Accent_Blocks3, Firework, Picture_Accent_Process,
        Labeled_Hierarchy, Picture_Caption_List2, Titled_Pictures_Blocks2, Picture_Caption_List3, Hexagonal_Cluster_Parent, Picture_Organization_Chart,
        BasicProcess, BasicCycle, ListPicArr, ListAccent, ListText
    };
}
