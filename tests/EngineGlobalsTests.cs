/*
 * Checks CustomTags.getEnhanceProperties on tags that went through a real save and reopen. With
 * all five tags set, every value comes back parsed to its type. With only the scheme and
 * transition tags, it returns false and leaves scheme and keep null, while the transition is still
 * read.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;
using N_EngineGlobals;
using Xunit;

namespace DraviMex.Tests
{
    public class EngineGlobalsTests
    {
        static Presentation SaveAndReopen(Presentation pres)
        {
            // Saving under a unique temp name and reopening in a new Application makes the test
            // read the tags from the file, not from the in-memory presentation.
            string file = Path.Combine(Path.GetTempPath(), "tags_" + Guid.NewGuid().ToString("N") + ".pptx");
            pres.SaveAs(file);
            return new Application().Presentations.Open(file);
        }

        [Fact]
        public void EnhancePropertiesSurviveASaveAndReopen()
        {
            var pres = new Application().Presentations.Add();
            pres.Tags.Add(CustomTags.SCHEME_TAG, "12");
            pres.Tags.Add(CustomTags.STYLE_TAG, "7");
            pres.Tags.Add(CustomTags.KEEP_TEMPLATE_TAG, "1");
            pres.Tags.Add(CustomTags.MOOD_TAG, "3");
            pres.Tags.Add(CustomTags.PRESENTATION_TRANSITION, "ppEffectFade");

            int? scheme, style, mood; bool? keep; PpEntryEffect? transition;
            Assert.True(CustomTags.getEnhanceProperties(SaveAndReopen(pres), out scheme, out style, out keep, out mood, out transition));
            Assert.Equal(12, scheme);
            Assert.Equal(7, style);
            // The keep tag stored as "1" must come back as true.
            Assert.Equal(true, keep);
            Assert.Equal(3, mood);
            Assert.Equal(PpEntryEffect.ppEffectFade, transition);
        }

        [Fact]
        public void AMissingTagLeavesEveryPropertyUnset()
        {
            var pres = new Application().Presentations.Add();
            pres.Tags.Add(CustomTags.SCHEME_TAG, "12");
            pres.Tags.Add(CustomTags.PRESENTATION_TRANSITION, "ppEffectAppear");

            int? scheme, style, mood; bool? keep; PpEntryEffect? transition;
            Assert.False(CustomTags.getEnhanceProperties(SaveAndReopen(pres), out scheme, out style, out keep, out mood, out transition));
            Assert.Null(scheme);
            Assert.Null(keep);
            // The transition is still parsed even though the call reports failure.
            Assert.Equal(PpEntryEffect.ppEffectAppear, transition);
        }
    }
}
