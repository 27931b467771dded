/*
 * A text box tagged PUNCH_TEXT_BOX, so Pr_Slide lookups that filter on TEXT_BOX pass it over.
 */
using N_EngineGlobals;

namespace N_Presentation
{
    public class Pr_PunchTextBox : Pr_TextBox
    {
        public Pr_PunchTextBox(int id, float top, float left, float width, float height)
            : base(ObjectType.PUNCH_TEXT_BOX, id, top, left, width, height)
        {
        }
    }
}
