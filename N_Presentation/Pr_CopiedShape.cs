using Microsoft.Office.Core;
using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// The main function for this class is to cache the original shapes for outputs 
    /// such that the (HTML or Flash) engine just uses the cache of the shape image
    /// </summary>
    public class Pr_CopiedShape : Pr_SlideObject
    {
        public MsoShapeType _originalType;

        /// <summary>
        /// Parameters come left before top, and are swapped into the base top-first order.
        /// </summary>
        public Pr_CopiedShape(int originalID, MsoShapeType originalType,
                            float left, float top, float width, float height)
            : base(ObjectType.COPIED, originalID, top, left, width, height)
        {
            this._originalType = originalType;
        }

        public Pr_CopiedShape(int originalID,
                        float left, float top, float width, float height)
            : base(ObjectType.COPIED, originalID, top, left, width, height)
        {
        }
    }

    /// <summary>
    /// Special copied shape - Chart
    /// </summary>
    public class Pr_Chart : Pr_CopiedShape
    {
        public Pr_Chart(int originalID,
                        float left, float top, float width, float height)
            : base(originalID, MsoShapeType.msoChart, left, top, width, height)
        {
            // Base sets the copied-shape type; this overwrites it so charts can be found by type.
            this._type = ObjectType.CHART;
        }
    }
}
