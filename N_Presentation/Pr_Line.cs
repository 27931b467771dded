/*
 * A slide object tagged LINE that keeps only the ID, position and size it is given.
 */
using N_EngineGlobals;

namespace N_Presentation
{
    public class Pr_Line : Pr_SlideObject
    {
        public Pr_Line(int id, float top, float left, float width, float height)
            : base(ObjectType.LINE, id, top, left, width, height)
        {
        }
    }
}
