using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// CenterTitle can only be a larger size title between a smaller subtitle
    /// and a bigger title like the following
    ///                       CENTER TITLE - BIGGER THAN TITLE
    /// -----------------------------    Title ------------------------------------
    ///                       SUBTITLE - SMALLER THAN TITLE
    ///                       
    /// </summary>
    public class Pr_CenterTitle : Pr_SlideObject
    {
        #region Properties
        public Pr_Text Text;
        public N_Analysis.An_CenterTitle _analysisInfo;
        public N_Design.De_CenterTitle _designInfo;
        #endregion

        #region Constructors
        public Pr_CenterTitle()
            : base(ObjectType.CENTERTITLE)
        {
            // Zeroed ID and geometry mark a centre title built without shape data.
            this.ID = 0;
            base.Top = base.Left = base.Width = base.Height = 0;
            Text = new Pr_Text();
            this._designInfo = new N_Design.De_CenterTitle();
        }

        public Pr_CenterTitle(int id, float top, float left, float width, float height)
            : base(ObjectType.CENTERTITLE, id, top, left, width, height)
        {
            Text = new Pr_Text();
            this._designInfo = new N_Design.De_CenterTitle();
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
