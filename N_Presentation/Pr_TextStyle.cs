namespace N_Presentation
{
    /// <summary>
    /// This class is not useful
    /// </summary>
    public class Pr_TextStyle
    {
        public string _fontName;
        public float _fontSize;

        /// <summary>
        /// Font name stays null and size zero until set.
        /// </summary>
        public Pr_TextStyle()
        {

        }
    }
}
