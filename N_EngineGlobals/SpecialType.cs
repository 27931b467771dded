/*
 * Marks slides of special kinds and converts between the enum and bracketed text markers. The
 * SLIDE_* members are second names for the picture members. Markers are parsed case-insensitively,
 * and the reverse conversion writes them in lowercase, so NONE and the four picture kinds
 * round-trip.
 */
using System;

namespace N_EngineGlobals
{
    public enum SpecialType { NONE = 0, TITLE_PICTURE, DIVIDER_PICTURE, ERROR, THANKYOU_PICTURE, AGENDA_PICTURE,
        SLIDE_TITLE = TITLE_PICTURE, SLIDE_DIVIDER = DIVIDER_PICTURE, SLIDE_THANKYOU = THANKYOU_PICTURE, SLIDE_AGENDA = AGENDA_PICTURE }

    public class SpecialTypes
    {
        public static SpecialType convert(String mark)
        {
            // Comparison is on the lowercased text, so "[Title Picture]" matches; a null mark
            // throws on ToLower.
            switch (mark.ToLower())
            {
                case "[divider picture]" :
                    return SpecialType.DIVIDER_PICTURE;
                case "[title picture]" :
                    return SpecialType.TITLE_PICTURE;
                case "[thankyou picture]":
                    return SpecialType.THANKYOU_PICTURE;
                case "[agenda picture]":
                    return SpecialType.AGENDA_PICTURE;
                // An empty mark means the slide has no special kind.
                case "":
                    return SpecialType.NONE;
                // Any other text, such as "[title picture ]" with a trailing space, is printed to
                // the console and mapped to ERROR.
                default:
                    Console.WriteLine(mark);
                    return SpecialType.ERROR;
            }
        }

        public static String convert(SpecialType mark)
        {
            switch (mark)
            {
                case SpecialType.TITLE_PICTURE:
                    return "[title picture]";
                case SpecialType.DIVIDER_PICTURE:
                    return "[divider picture]";
                case SpecialType.THANKYOU_PICTURE:
                    return "[thankyou picture]";
                case SpecialType.AGENDA_PICTURE:
                    return "[agenda picture]";
                case SpecialType.NONE:
                    return "";
                // ERROR and any undefined value give null rather than "", so they cannot be turned
                // back into a marker.
                default:
                    return null;
            }
        }
    }
}
