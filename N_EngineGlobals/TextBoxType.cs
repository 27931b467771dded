/*
 * Text box kinds; the lowercase members are other names for the uppercase ones.
 */
namespace N_EngineGlobals
{
    public enum TextBoxType { ANY_OBJECT = 0, TEXTBOX, PUNCHLINE, NOTELINE,
        none = ANY_OBJECT, normal = TEXTBOX, punchline = PUNCHLINE, noteline = NOTELINE }
}
