using System.Collections.Generic;
using System.Linq;
using N_Database;
using N_Design;
using N_Designer;
using N_HunposHelper;
using N_WordNetHelper;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>The designer's rules over a library filled in the test.</summary>
    public class DesignerTests
    {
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

        static DeC_ImageData Image(int id, string word, DeC_ImageData.EnumCutout cutout)
        {
            return new DeC_ImageData { _imageID = id, _domainID = 2, _cutout = cutout, _contrast = DeC_ImageData.EnumContrast.Natural,
                _keywords = new List<Keyword> { new Keyword { _word = word, _pos = "NN", _weight = 1 } } };
        }

        [Fact]
        public void PickSchemeTakesASchemeOfTheMoodAndItsLayoutStyle()
        {
            var pick = new PickScheme(Library());
            Assert.True(pick.Pick(2, 0));
            Assert.Equal(20, pick._pickedSchemeData._schemeID);
            Assert.Equal(2, pick._pickedLayoutStyleID);
            Assert.False(new PickScheme(Library()).Pick(3, 0));
        }

        [Fact]
        public void BulletImagesAreCutoutsMatchingTheBulletKeyword()
        {
            var images = new GetImages(Library()).GetBullets(new List<List<string>> { new List<string> { "server" } }, POS.NOUN);
            Assert.Equal(new[] { 1 }, images.Single().Select(i => i._imageData._imageID).ToArray());
            Assert.Null(new GetImages(Library()).GetBullets(new List<List<string>> { new List<string> { "garden" } }, POS.NOUN));
        }
    }
}
