using N_EngineGlobals;
namespace N_Presentation
{
    /// <summary>
    /// Title is a special class of textbox. Title placeholder is not always needed
    /// when MS PowerPoint saves a Presentation to HTML. 
    /// If presence or absence of a title really makes a difference, over 80% of what
    /// we analyze is wrong
    /// </summary>
    public class Pr_Title : Pr_SlideObject
    {
        #region Properties
        public Pr_Text Text { get; set; }
        public N_Design.De_Title _designInfo;
        public N_Analysis.An_Title _analysisInfo { get; set; }
        #endregion

        #region Constructors
        public Pr_Title()
            : base(ObjectType.TITLE)
        {
            // Text and design info always exist after construction; analysis info stays null until
            // set.
            this.Text = new Pr_Text();
            this._designInfo = new N_Design.De_Title();
        }

        public Pr_Title(int id, float top, float left, float width, float height)
            : base(ObjectType.TITLE, id, top, left, width, height)
        {
            this.Text = new Pr_Text();
            this._designInfo = new N_Design.De_Title();
        }
        #endregion
    
        #region Methods
        public string getTextLine()
        {
            // Empty string rather than null when there is no text.
            if (Text == null  || Text._pParagraphs == null ||
                Text._pParagraphs.Count == 0)
                return "";

            return Text.getJoinedParagraphs().getText();
        }

        /// <summary>
        /// This function is neccessary, because N_PresentationConverter
        /// expect to see only one paragraph for a title and the bignews function 
        /// writes to color that one line only as if there is only one paragraph 
        /// in a title
        /// But then we also notice when there are multiple paragraphs in a title
        /// the native pptx to PowerPoint HTML converter colors all the paragraphs
        /// So in this case we do the same - collect all the paragraphs and treat that as
        /// a single paragraph
        /// </summary>
        public void CopyTextFromMultiParagraphs(Pr_Text text)
        {
            // Replaces any earlier text, so the title always ends up with exactly one paragraph.
            Text = new Pr_Text();
            Text._pParagraphs.Add(Pr_Text.getJoinedParagraphs(text._pParagraphs));
        }
        #endregion
    }
}
