namespace N_Presentation
{
    /// <summary>
    /// This class is not useful, because some background color could be null
    /// any fplaceholder's text body part could have default style of any size
    /// The class is necessary only for parsing purpose, because last slide of a
    /// XML file for a pptx is slideMaster#.xml
    /// </summary>
    public class Pr_SlideMaster
    {
        public System.Drawing.Color _backgroundForeColor;

        public Pr_TextStyle _bodyTextStyle;
        public Pr_TextStyle _titleTextStyle;
        public Pr_TextStyle _defaultTextStyle;

        public bool isBackgroundLight()
        {
            // Brightness is 0 to 1; only values above 0.5 count as light.
            return this._backgroundForeColor.GetBrightness() > 0.5;
        }

        public void freeMemory()
        {
           
        }
    }
}
