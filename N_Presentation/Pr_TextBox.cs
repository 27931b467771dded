using N_EngineGlobals;
using N_Analysis;

namespace N_Presentation
{
    /// <summary>
    /// texbox is always one of the normal slide placeholder in a PowerPoint
    /// presentation, unless it is user inserted
    /// </summary>
    public class Pr_TextBox : Pr_SlideObject
    {
        #region Properties

        public Pr_Text _text;                       // Text 
        public An_Textbox _analysisInfo;            // analysis info filled by module ContentAnalyzer
        public N_Design.De_TextBox _designInfo;     // design info filled by module DesignProducer
        
        public int _foreColor;
        public int _backColor;
        public ShapeSize _shapeSize;
        /// <summary>
        /// Starts true; only a later step can mark the box as unsuited to SmartArt.
        /// </summary>
        public bool _smartartCompatible = true;

        #endregion

        #region Constructors

        public Pr_TextBox(int id, float top, float left, float width, float height)
            : base(ObjectType.TEXT_BOX, id, top, left, width, height)
        {
            this._text = new Pr_Text();
            this._foreColor = 0;
            this._backColor = 0;
            this._designInfo = new N_Design.De_TextBox();
            this._shapeSize = new ShapeSize();

        }

        /// <summary>
        /// Lets subclasses such as punch text boxes keep the text box fields under their own type.
        /// </summary>
        public Pr_TextBox(ObjectType type,int id, float top, float left, float width, float height)
            : base(type, id, top, left, width, height)
        {
            this._text = new Pr_Text();
            this._foreColor = 0;
            this._backColor = 0;

            this._designInfo = new N_Design.De_TextBox();
            this._shapeSize = new ShapeSize();
        }
 
        #endregion

        #region Classes
        public class ShapeSize
        {
            public float _top;
            public float _left;
            public float _width;
            public float _height;
        }
        #endregion
    }
}
