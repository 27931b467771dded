/*
 * A slide object type with no members of its own.
 */
namespace N_Design
{
    public class De_Title : De_SlideObject
    {
        public De_Title() { }
    }
}
