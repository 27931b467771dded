namespace DraviMex
{
    /// <summary>Which of the ribbon's windows was opened last: the enhance form, the re-enhance form (both are the
    /// one MainForm), or another window (a library pane, My Logo, My Templates).</summary>
    public enum OpenForms
    {
        NONE,
        ENHANCE,
        RE_ENHANCE,
        OTHER
    }
}
