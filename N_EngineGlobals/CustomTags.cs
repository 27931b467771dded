/*
 * Reads enhancement settings stored as string tags on a presentation: scheme, style, keep-template
 * flag, mood and transition. The one-argument getEnhanceProperties writes the results into the
 * shared static fields, and the overload hands them back through out parameters.
 * getPresentationTitle tries the first slide's title placeholder first. If that yields nothing, it
 * falls back to the built-in "title" document property, which
 * GetPowerPointPresentationPropertyValue reads by reflection. Both of those methods catch every
 * exception and return an empty string.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;

namespace N_EngineGlobals
{
    public static class CustomTags
    {
        /// <summary>
        /// These stay null until getEnhanceProperties(pres) runs, and they go back to null whenever
        /// one of the four tags is empty.
        /// </summary>
        public static int? _schemeID = null;
        public static int? _styleID = null;
        public static int? _mood = null;
        public static bool? _keepTemplate = null;
        public static PpEntryEffect? _transition = null;

        public static List<int> _selectedSlides = null;

        public const string ANIMATE_TAG = "VBANIMATE";
        public const string PIC_IDS_TAG = "VBPICTUREIDS";
        public const string LAYOUT_TAG = "VBLAYOUTID";
        public const string SCHEME_TAG = "VBSchemeID";
        public const string STYLE_TAG = "VBStyleID";
        public const string KEEP_TEMPLATE_TAG = "VBKeepTemplate";
        public const string MOOD_TAG = "VBMood";
        public const string PRESENTATION_TRANSITION = "VBPresentationTransition";

        public static bool getEnhanceProperties(Presentation pres)
        {
            // Passing the static fields as out arguments overwrites all five of them on every
            // call, including the transition.
            return getEnhanceProperties(pres, out _schemeID, out _styleID, out _keepTemplate, out _mood, out _transition); 
        }

        public static bool getEnhanceProperties(
            Presentation pres,
            out int? schemeID,
            out int? styleID,
            out bool? keepTemplate,
            out int? moodID,
            out PpEntryEffect? presentationTransition)
        {
            string scheme = pres.Tags[SCHEME_TAG];
            string style = pres.Tags[STYLE_TAG];
            string ktemplate = pres.Tags[KEEP_TEMPLATE_TAG];
            string mood = pres.Tags[MOOD_TAG];

            presentationTransition = null;
            // The transition is handled apart from the other four tags, so it can be set even when
            // the method returns false. IsDefined matches member names exactly, so the
            // case-insensitive Parse only ever receives a valid name.
            if (Enum.IsDefined(typeof(PpEntryEffect), pres.Tags[PRESENTATION_TRANSITION]))
            {
                presentationTransition = (PpEntryEffect)Enum.Parse(typeof(PpEntryEffect), pres.Tags[PRESENTATION_TRANSITION], true);
            }

            // If any one of the four tags is empty, all four outputs are null and the method
            // returns false. Non-empty scheme, style and mood values must be numeric strings for
            // the conversions below.
            if ((scheme == "") || (style == "") || (ktemplate == "") || (mood == ""))
            {
                schemeID = null;
                styleID = null;
                keepTemplate = null;
                moodID = null;
                return false;
            }

            int sid = Convert.ToInt32(scheme);
            int stid = Convert.ToInt32(style);
            bool kt;
            // Only the exact string "1" gives true; for example, "true" and "0" both give false.
            if (ktemplate == "1")
                kt = true;
            else
                kt = false;
            int moodid = Convert.ToInt32(mood);

            schemeID = sid;
            styleID = stid;
            keepTemplate = kt;
            moodID = moodid;

            return true;
        }

        /// <summary>
        /// Get presentation title.
        /// First place search for text in first slide title placeholder.
        /// If fails, use presentation property "title".
        /// </summary>
        public static String getPresentationTitle(Presentation presentation)
        {
            try
            {
                String title = "";

                // Only the first slide (index 1) is searched, and only its title or centered-title
                // placeholders count.
                if (presentation.Slides != null && presentation.Slides.Count > 0)
                {
                    foreach (Shape shp in presentation.Slides[1].Shapes)
                    {
                        if (shp.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder)  // Shape isn't placeholder
                            continue;

                        if ((shp.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderTitle) ||
                            (shp.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderCenterTitle))
                        {
                            if ((shp.HasTextFrame != Microsoft.Office.Core.MsoTriState.msoTrue) ||
                                (shp.TextFrame.HasText != Microsoft.Office.Core.MsoTriState.msoTrue))
                            {
                                // A title placeholder without text ends the search, so the
                                // document property is used instead.
                                break;
                            }

                            title = shp.TextFrame.TextRange.Text;
                            break;
                        }
                    }
                }

                if (title != "")
                    return title;

                // A property value that is not a string fails the cast and lands in the catch,
                // which yields "".
                String prop = (String)GetPowerPointPresentationPropertyValue(presentation, "title");
                return prop;

            }
            catch (Exception)
            {
                return "";
            }
        }

        public static object GetPowerPointPresentationPropertyValue(Presentation presentation, string propertyName)
        {
            try
            {
                var properties = presentation.BuiltInDocumentProperties;
                var propertyType = properties.GetType();
                // The collection is read through late-bound InvokeMember calls: Item by property
                // name, then Value on the returned property. An unknown name throws, and the catch
                // turns that into "".
                var result =
                    propertyType.InvokeMember(
                        "Item",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        properties,
                        new object[] { propertyName });
                var valueType = result.GetType();
                var value = valueType.InvokeMember(
                    "Value",
                    System.Reflection.BindingFlags.GetProperty,
                    null,
                    result,
                    new object[] { });
                return value;
            }
            catch (Exception)
            {
                string value = "";
                return value;
            }
        }

        public static bool reenhancePresentation = false;
    }
}
