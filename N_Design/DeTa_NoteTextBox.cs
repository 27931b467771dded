/*
 * A text box that passes NOTE_TEXT_BOX as its object type, with the geometry unchanged.
 */
namespace N_Design
{
    public class DeTa_NoteTextBox : DeTa_TextBox
    {
        public DeTa_NoteTextBox(int id, float top, float left, float width, float height) :
            base(N_EngineGlobals.ObjectType.NOTE_TEXT_BOX, id, top, left, width, height)
        {
        }
    }
}
