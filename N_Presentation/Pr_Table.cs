/*
 * Describes a copied table shape, handing its original ID, msoTable shape type and geometry to
 * Pr_CopiedShape.
 */
using N_EngineGlobals;

using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;


namespace N_Presentation
{
    public class Pr_Table : Pr_CopiedShape
    {
        public Pr_Table(int originalID, float left, float top, float width, float height)
            : base(originalID, Office.MsoShapeType.msoTable, left, top, width, height)
        {
            // Runs after the base constructor, so this value overrides any object type set there.
            _type = ObjectType.TABLE;
        }
    }
}
