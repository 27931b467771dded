/*
 * Replaces each SmartArt object on a slide with either a plain text box built from its text or a
 * Pr_CopiedShape with the same ID and bounds. Each SmartArt is removed first, and then the code
 * decides which replacement to add. In a re-enhancement scenario, where the slide tags carry a
 * nonzero layout ID, it compares the SmartArt's pictures with the picture info stored in those
 * tags. Text-only types, and image types when _maintainImages is off, also lead to text. A text
 * box is produced only when the slide holds exactly one SmartArt; in every other case a copied
 * shape is added.
 */
using N_Design;
using N_EngineGlobals;
using N_Presentation;
using System.Collections.Generic;
using System.Linq;

namespace N_Normalizer
{
    public class Norm_SmartArt : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> smartArts = slide.getObjects(ObjectType.SMART_ART);

            if (smartArts == null || smartArts.Count == 0)
                return false;

            foreach (Pr_SmartArt prSmartArt in smartArts)
            {
                slide._pObjects.Remove(prSmartArt);

                // Picture comparison happens only when the slide tags exist and report a nonzero
                // layout ID.
                bool reenhancementScenario = slide._slideTags != null && slide._slideTags.getLayoutID() != 0;
                bool differentPictures = true;
                bool textOnlySmartArt = prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.BasicProcess
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.VERTICAL_BULLET_LIST
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.HORIZONTAL_BULLET_LIST
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.BasicCycle;
                bool imageSmartArt = prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.ListPicArr
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.PYRAMID_LIST
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.ListAccent
                    || prSmartArt._smartArtType == N_EngineGlobals.SmartArtTypes.ListText;

                if (reenhancementScenario)
                {
                    // The flag starts as "same pictures", and each check below can switch it back
                    // to true.
                    differentPictures = false;
                    Dictionary<int, PicTags> prevPicingLayout = slide._slideTags.getPictureInfos();

                    // A key of 0 in the stored picture info counts as a difference on its own.
                    if (prevPicingLayout != null && prevPicingLayout.ContainsKey(0))
                        differentPictures = true;

                    //This layout has more pictures then the previous one
                    if (prSmartArt._pictures != null && (prevPicingLayout == null ? 0 : prevPicingLayout.Count) < prSmartArt._pictures.Count)
                        differentPictures = true;

                    // When the global reenhancePresentation flag is off, any picture in the
                    // SmartArt counts as different.
                    if (!N_EngineGlobals.CustomTags.reenhancePresentation && prSmartArt._pictures != null && prSmartArt._pictures.Count > 0)
                        differentPictures = true;

                    //Same amount of pictures - compare each one
                    if (!differentPictures && prSmartArt._pictures != null && prevPicingLayout != null && prevPicingLayout.Count == prSmartArt._pictures.Count)
                    {
                        // The stored pairs are copied into a list so that matched entries can be
                        // removed, which lets each stored picture match at most one current
                        // picture. For example, two current 400x300 pictures against stored
                        // 400x300 and 200x100 entries leave the second current picture unmatched,
                        // so differentPictures becomes true.
                        List<KeyValuePair<int, PicTags>> prevPics = prevPicingLayout.ToList();
                        foreach (Pr_Picture p in prSmartArt._pictures)
                        {
                            bool pictureFound = false;
                            foreach (KeyValuePair<int, PicTags> pair in prevPics)
                            {
                                if (p._origWidth == pair.Value._origWidth && p._origHeight == pair.Value._origHeight)
                                {
                                    pictureFound = true;
                                    prevPics.Remove(pair);
                                    break;
                                }
                            }
                            if (!pictureFound)
                                differentPictures = true;
                        }
                    }
                }

                // && binds tighter than ||. Text conversion is considered when re-enhancing with
                // unchanged pictures, or for a text-only type, or for an image type when
                // _maintainImages is off.
                if (reenhancementScenario && !differentPictures
                    || (textOnlySmartArt || !N_EngineGlobals.GUIparams._maintainImages && imageSmartArt))
                {
                    // With more than one SmartArt on the slide, every one falls through to the
                    // copied shape even when the text condition holds.
                    if (smartArts.Count == 1)
                    {
                        Pr_TextBox textbox = SmartArtToTextBox(prSmartArt);
                        slide._pObjects.Add(textbox);
                        continue;
                    }
                }

                Pr_CopiedShape copiedShape = new Pr_CopiedShape(prSmartArt.ID, Microsoft.Office.Core.MsoShapeType.msoSmartArt,
                    prSmartArt.Top, prSmartArt.Left, prSmartArt.Width, prSmartArt.Height);
                slide._pObjects.Add(copiedShape);
            }

            return true;

        }
        /// <summary>
        /// Builds a text box with the SmartArt's ID and bounds and gives it the SmartArt's text.
        /// Each paragraph is marked NUMBERED if it has a bullet number and UNNUMBERED otherwise.
        /// </summary>
        private Pr_TextBox SmartArtToTextBox(Pr_SmartArt prSmartArt)
        {
            Pr_TextBox textbox = new Pr_TextBox(prSmartArt.ID, prSmartArt.Top, prSmartArt.Left, prSmartArt.Width, prSmartArt.Height);
            textbox._text = prSmartArt._text;
            foreach (Pr_Paragraph paragraph in textbox._text._pParagraphs)
            {
                if (paragraph._bulletNumber != null)
                {
                    paragraph._bulletType = N_EngineGlobals.BulletSignType.NUMBERED;
                }
                else
                {
                    paragraph._bulletType = N_EngineGlobals.BulletSignType.UNNUMBERED;
                }
            }
            return textbox;
        }
    }
}
