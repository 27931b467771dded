/*
 * Tests the designer's scheme picking, bullet image choice, layout qualification and title fitting
 * on data built in memory. Library creates a Database with no communication service and empty
 * paths, then fills its schemes, scheme-to-style sets and images directly, so no read or server is
 * involved. The layout test builds its own Database holding only a layouts list. The non-public
 * computeQualifiedLayouts is called by reflection, and TextStatistic.CheckTitle is tested on its
 * own.
 */
using System.Collections.Generic;
using System.Linq;
using N_Database;
using N_Design;
using N_Designer;
using N_EngineGlobals;
using N_HunposHelper;
using N_Presentation;
using N_WordNetHelper;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>The designer's rules over a library filled in the test.</summary>
    public class DesignerTests
    {
        /// <summary>
        /// Two schemes with moods 1 and 2, each allowing one style (10 to 1, 20 to 2), plus three
        /// domain-2 images: cutouts "server" (1) and "flower" (2), and a non-cutout "server" (3).
        /// </summary>
        static Database Library()
        {
            var db = new Database(null, "", "");
            db._schemesList = new List<DeC_SchemeData>
            {
                new DeC_SchemeData { _schemeID = 10, _mood = 1, _themeFilename = "calm.pptx" },
                new DeC_SchemeData { _schemeID = 20, _mood = 2, _themeFilename = "bold.pptx" },
            };
            db._schemesLayoutStyle = new Dictionary<int, HashSet<int>> { { 10, new HashSet<int> { 1 } }, { 20, new HashSet<int> { 2 } } };
            db._imagesList = new List<DeC_ImageData>
            {
                Image(1, "server", DeC_ImageData.EnumCutout.Cutout),
                Image(2, "flower", DeC_ImageData.EnumCutout.Cutout),
                Image(3, "server", DeC_ImageData.EnumCutout.NoCutout),
            };
            return db;
        }

        /// <summary>
        /// Every image gets a single noun keyword of weight 1 and natural contrast, so only the
        /// word and the cutout flag tell them apart.
        /// </summary>
        static DeC_ImageData Image(int id, string word, DeC_ImageData.EnumCutout cutout)
        {
            return new DeC_ImageData { _imageID = id, _domainID = 2, _cutout = cutout, _contrast = DeC_ImageData.EnumContrast.Natural,
                _keywords = new List<Keyword> { new Keyword { _word = word, _pos = "NN", _weight = 1 } } };
        }

        [Fact]
        public void PickSchemeTakesASchemeOfTheMoodAndItsLayoutStyle()
        {
            var pick = new PickScheme(Library());
            // Mood 2 matches only scheme 20, so its style 2 is picked; no scheme has mood 3, so
            // that pick fails.
            Assert.True(pick.Pick(2, 0));
            Assert.Equal(20, pick._pickedSchemeData._schemeID);
            Assert.Equal(2, pick._pickedLayoutStyleID);
            Assert.False(new PickScheme(Library()).Pick(3, 0));
        }

        [Fact]
        public void BulletImagesAreCutoutsMatchingTheBulletKeyword()
        {
            // Of the two "server" images only id 1 is a cutout, so the single bullet gets image 1
            // and the non-cutout id 3 is left out.
            var images = new GetImages(Library()).GetBullets(new List<List<string>> { new List<string> { "server" } }, POS.NOUN);
            Assert.Equal(new[] { 1 }, images.Single().Select(i => i._imageData._imageID).ToArray());
            // No image has the keyword "garden", and GetBullets then returns null rather than an
            // empty list.
            Assert.Null(new GetImages(Library()).GetBullets(new List<List<string>> { new List<string> { "garden" } }, POS.NOUN));
        }
    
        static DeC_LayoutData Layout(int id, int style, params LayoutObjectData[] objects)
        {
            var layout = new DeC_LayoutData { LayoutID = id, StyleID = style };
            foreach (var o in objects) layout.addObject(o, null);
            return layout;
        }

        static LayoutObjectData Obj(int id, string type, float top, float width, float height)
        {
            // Every object sits 40 from the left; text boxes get size 24 with UNNUMBERED bullets,
            // any other type size 36 with none.
            return new LayoutObjectData { ObjectId = id, ObjectType = type, PositionTop = top, PositionLeft = 40, SizeWidth = width, SizeHeight = height,
                FontSize = type == "TEXT_BOX" ? 24 : 36, BulletSignType = type == "TEXT_BOX" ? "UNNUMBERED" : "NONE" };
        }

        [Fact]
        public void GetLayoutsQualifiesOnlyLayoutsOfTheStyleWhoseObjectsHoldTheSlides()
        {
            var db = new Database(null, "", "");
            // Only layout 2 is expected to qualify: layout 1 has no TEXT_BOX, layout 3's text box
            // is only 60 by 20, far too small for two bullets, and layout 4 is style 2.
            db._layoutsList = new List<DeC_LayoutData>
            {
                Layout(1, 1, Obj(2, "CENTERTITLE", 150, 600, 90), Obj(3, "SUBTITLE", 260, 600, 60)),
                Layout(2, 1, Obj(2, "TITLE", 30, 640, 70), Obj(3, "TEXT_BOX", 120, 640, 380)),
                Layout(3, 1, Obj(2, "TITLE", 30, 640, 70), Obj(3, "TEXT_BOX", 120, 60, 20)),
                Layout(4, 2, Obj(2, "TITLE", 30, 640, 70), Obj(3, "TEXT_BOX", 120, 640, 380)),
            };
            // The slide's title and text box take ids 2 and 3, the same object ids the layouts
            // use.
            var title = new Pr_Title(2, 20, 36, 648, 80);
            title.Text._pParagraphs.Add(new Pr_Paragraph(1) { _pRuns = { new Pr_Run("Server plans") } });
            var box = new Pr_TextBox(3, 120, 36, 648, 300);
            foreach (string t in new[] { "Servers run the applications", "Servers keep the data" })
                box._text._pParagraphs.Add(new Pr_Paragraph(1) { _bulletType = BulletSignType.UNNUMBERED, _pRuns = { new Pr_Run(t) } });

            var get = new GetLayouts(db);
            // computeQualifiedLayouts is internal to the designer.
            var compute = typeof(GetLayouts).GetMethod("computeQualifiedLayouts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Style 1 is requested, which excludes layout 4 whatever its objects hold.
            Assert.True((bool)compute.Invoke(get, new object[] { new List<Pr_SlideObject> { title, box }, 1, new HashSet<int> { 1 }, "Calibri", "Calibri", false }));
            Assert.Equal(new[] { 2 }, get._qualifiedLayouts.Select(l => l.LayoutID).ToArray());
            // The qualified layout's TEXT_BOX must be matched to slide object 3, the bullets box.
            Assert.Equal(3, get._qualifiedLayouts[0].Objects.Single(o => o.Type == ObjectType.TEXT_BOX).MatchSlideObjectID);
        }

        /// <summary>
        /// -1 is CheckTitle's answer for a title that cannot be fitted; the case below uses a box
        /// 20 high and a start size of 60.
        /// </summary>
        [Fact]
        public void TitleThatStillOverflowsAfterTheTenSmallerSizesDoesNotFit()
        {
            // Ten one-point steps down from 60 stay above the 70% a title needs, but no line fits 20 high.
            Assert.Equal(-1, new TextStatistic().CheckTitle("Quarterly results", 300, 20, 60, 0, "Calibri"));
        }
    }
}
