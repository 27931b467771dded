namespace N_Presentation
{
    /// <summary>
    /// This class is not useful yet, because our old HTML and Flash output
    /// doesn't support it. Maybe we should consider output it as a 
    /// SmartArt-like object because they look exactly same
    /// </summary>
    public class Pr_Group : Pr_SlideObject
    {
        /// <summary>
        /// ID and geometry stay at zero here.
        /// </summary>
        public Pr_Group()
            : base(N_EngineGlobals.ObjectType.GROUP)
        {
        }
    }
}
