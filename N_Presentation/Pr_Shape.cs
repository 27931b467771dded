using N_EngineGlobals;
using Microsoft.Office.Interop.PowerPoint;

namespace N_Presentation
{
    /// <summary>
    /// This class is not useful yet, because our old HTML and Flash output
    /// doesn't support it. Maybe we should consider output it as a 
    /// SmartArt-like object because they look exactly same
    /// 3 corners of a triangle; 4 sides of a parallelgram etc.
    /// </summary>
    public class Pr_Shape : Pr_SlideObject
    {
        /// <summary>
        /// Mixed is the default until the constructor sets the real shape type.
        /// </summary>
        public Microsoft.Office.Core.MsoAutoShapeType _autoShapeType = Microsoft.Office.Core.MsoAutoShapeType.msoShapeMixed;

        public Pr_Shape(int id, float top, float left, float width, float height, Microsoft.Office.Core.MsoAutoShapeType autoShapeType)
            : base(ObjectType.SHAPE, id, top, left, width, height)
        {
            _autoShapeType = autoShapeType;
        }
    }
}
