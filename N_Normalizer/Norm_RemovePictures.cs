/*
 * Removes every picture from a slide when re-enhancement is on, the slide tags carry a nonzero
 * layout ID, and each picture entry in the tags can be matched to a distinct slide picture by
 * original width and height. Any failed check returns false before the slide is touched.
 */
using System.Collections.Generic;
using System.Linq;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class Norm_RemovePictures : INormalizer
    {
        /// <summary>
        /// Removes unnecessary pictures from the slide.
        /// </summary>
        /// <param name="slide">Slide to be examined.</param>
        public bool Execute(Pr_Slide slide)
        {
            if (!CustomTags.reenhancePresentation)
                return false;

            bool flag = (slide._slideTags != null && slide._slideTags.getLayoutID() != 0);
            if (!flag)
                return false;

            List<Pr_SlideObject> picList = slide.getObjects(ObjectType.PICTURE);

            if (picList == null || picList.Count == 0)
                return false;

            Dictionary<int, PicTags> allPicInfos = slide._slideTags.getPictureInfos();
            // An empty dictionary, or one containing key 0, stops the pass.
            if (allPicInfos == null || allPicInfos.Count == 0 || allPicInfos.ContainsKey(0))
                return false;

            List<Pr_SlideObject> removedPicList = new List<Pr_SlideObject>();
            removedPicList.AddRange(picList);

            foreach (KeyValuePair<int, PicTags> dirPicInfo in allPicInfos)
            {
                bool found = false;
                foreach (Pr_SlideObject picObj in removedPicList)
                {
                    if (((Pr_Picture)picObj)._origWidth == dirPicInfo.Value._origWidth 
                        && ((Pr_Picture)picObj)._origHeight == dirPicInfo.Value._origHeight)
                    {
                        found = true;
                        // The matched picture is taken out of the working copy so a later tag
                        // entry cannot match it again. The break follows at once, so the list is
                        // not enumerated after it changes.
                        removedPicList.Remove(picObj);
                        break;
                    }
                }
                // One unmatched tag entry is enough to keep all pictures.
                if (!found)
                    return false;
            }

            // The loop walks picList, so pictures left unmatched in removedPicList are removed
            // too.
            foreach (Pr_SlideObject picObj in picList)
                slide._pObjects.Remove(picObj);

            return true;
        }
    }
}
