using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// Subtitle is a special class of textbox. Subtitle placeholder is not a necceary 
    /// part of a presentation
    /// </summary>
    public class Pr_Subtitle : Pr_SlideObject
    {
        #region Properties
        public Pr_Text Text;
        public N_Analysis.An_Subtitle _analysisInfo;
        public N_Design.De_SubTitle _designInfo;
        #endregion

        #region Constructors
        public Pr_Subtitle()
            : base(ObjectType.SUBTITLE)
        {
            // Zeroed ID and geometry mark a subtitle built without shape data.
            this.ID = 0;
            base.Top = base.Left = base.Width = base.Height = 0;
            Text = new Pr_Text();
            this._designInfo = new N_Design.De_SubTitle();
        }

        public Pr_Subtitle(int id, float top, float left, float width, float height)
            : base(ObjectType.SUBTITLE, id, top, left, width, height)
        {
            Text = new Pr_Text();
            this._designInfo = new N_Design.De_SubTitle();
        }
        #endregion
    
        #region methods
        public string getTextLine()
        {
            if (Text == null || Text._pParagraphs == null ||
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
            // Replaces any earlier text with a single joined paragraph.
            Text = new Pr_Text();
            Text._pParagraphs.Add(Pr_Text.getJoinedParagraphs(text._pParagraphs));
        }
        #endregion
    }
}
