using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// An object Pr_SlideObject can be placed on a Slide
    /// Note all Pr_SlideObject has hidden Id just like in C# GUI
    /// </summary>
    public class Pr_SlideObject : Pr_Object
    {
        #region Properties
        public float Top;
        public float Left;
        public float Width;
        public float Height;

        public int ID;

        public SpecialType _specialType;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves ID and geometry at zero for callers that fill them in later.
        /// </summary>
        public Pr_SlideObject(ObjectType type)
            : base(type)
        {
        }

        /// <summary>
        /// Argument order is top, left, width, height; callers with left-first signatures must
        /// reorder.
        /// </summary>
        public Pr_SlideObject(ObjectType type,
                              int id, float t, float l, float w, float h)
            : base(type)
        {
            this.ID = id;
            this.Top = t;
            this.Left = l;
            this.Width = w;
            this.Height = h;
        }
        #endregion
    }
}
