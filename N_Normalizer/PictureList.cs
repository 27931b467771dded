/*
 * Gathers three or more non-overlapping pictures, each optionally paired with a caption text box,
 * into one Pr_PictureList object. Execute requires any text boxes to match the pictures in number.
 * It also requires the slide to hold nothing besides text boxes, pictures, a title, and slide or
 * page numbers. Sort orders the pictures row by row; each picture is then removed from the slide
 * and paired with the text box whose top-left corner is nearest. That box is taken out of both the
 * candidate list and the slide, so no box captions two pictures. The new list object gets a fresh
 * ID and is added at the end.
 */
using System.Linq;
using N_Design;
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;
using System;

namespace N_Normalizer
{
    public class PictureList : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> pictures = slide.getObjects(ObjectType.PICTURE);

            if (pictures == null || pictures.Count < 3)
                return false;
            List<Pr_SlideObject> textboxes = slide.getObjects(ObjectType.TEXT_BOX);
            // With no text boxes the pictures are accepted without captions. With, for example,
            // four pictures and three boxes the slide is rejected.
            if (textboxes != null && textboxes.Count > 0 && pictures.Count != textboxes.Count)
                return false;

            List<ObjectType> otherObjectsToExclude = new List<ObjectType> 
            { 
                ObjectType.TEXT_BOX, 
                ObjectType.PICTURE, 
                ObjectType.TITLE, 
                ObjectType.SlideNumber 
                , ObjectType.PageNumber 
            };
            if (slide.hasOtherObjects(otherObjectsToExclude))
                return false;
            if (picturesOverlap(pictures))
                return false;
            Pr_PictureList prPictureList = new Pr_PictureList(slide.GetObjectNewID());

            pictures = Sort(pictures);
            foreach (Pr_SlideObject picture in pictures)
            {
                Pr_PictureList.Caption caption = new Pr_PictureList.Caption();
                caption._picture = picture as Pr_Picture;
                slide._pObjects.Remove(picture);
                if (textboxes != null)
                {
                    Pr_TextBox textbox = FindNearstTextbox(caption._picture, textboxes);
                    if (textbox != null)
                    {
                        caption._text = textbox._text;
                        textboxes.Remove(textbox);
                        slide._pObjects.Remove(textbox);
                    }
                }
                prPictureList._pictureList.Add(caption);
            }

            slide._pObjects.Add(prPictureList);
            return true;
        }

        /// <summary>
        /// Tests every pair of pictures for bounding-box overlap and returns true at the first pair
        /// that overlaps on both axes. Touching edges count as overlap because every comparison
        /// uses &lt;= or &gt;=; for example, A at Left 0 with Width 100 and B at Left 100 overlap
        /// in x.
        /// </summary>
        private bool picturesOverlap(List<Pr_SlideObject> pictures)
        {
            for (int i = 0; i < pictures.Count; i++)
            {
                for (int j = i + 1; j < pictures.Count; j++)
                {
                    Pr_SlideObject pictureA = pictures[i];
                    float leftA = pictureA.Left;
                    float rightA = leftA + pictureA.Width;
                    float topA = pictureA.Top;
                    float bottomA = topA + pictureA.Height;

                    Pr_SlideObject pictureB = pictures[j];
                    float leftB = pictureB.Left;
                    float rightB = leftB + pictureB.Width;
                    float topB = pictureB.Top;
                    float bottomB = topB + pictureB.Height;

                    bool xOverlap = false;
                    // The four tests cover B's left edge inside A, B's right edge inside A, A
                    // inside B, and B inside A.
                    if (leftA <= leftB && rightA >= leftB)
                        xOverlap = true;
                    if (leftA <= rightB && rightA >= rightB)
                        xOverlap = true;
                    if (leftA >= leftB && rightA <= rightB)
                        xOverlap = true;
                    if(leftA <= leftB && rightA >= rightB)
                        xOverlap = true;

                    if (xOverlap)
                    {
                        bool yOverlap = false;
                        if (topA <= topB && bottomA >= topB)
                            yOverlap = true;
                        if (topA <= bottomB && bottomA >= bottomB)
                            yOverlap = true;
                        if (topA >= topB && bottomA <= bottomB)
                            yOverlap = true;
                        if (topA <= topB && bottomA >= bottomB)
                            yOverlap = true;

                        if (yOverlap)
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Picks the box whose top-left corner is closest to the picture's top-left corner. On a
        /// tie the earlier box is kept because the comparison is strict. An empty list gives null.
        /// </summary>
        private Pr_TextBox FindNearstTextbox(Pr_Picture picture, List<Pr_SlideObject> textboxs)
        {
            Pr_TextBox res = null;
            float minDistance = float.MaxValue;
            foreach (Pr_SlideObject slideObject in textboxs)
            {
                float dist = calcDistance(picture.Top, picture.Left, slideObject.Top, slideObject.Left);
                if (dist < minDistance)
                {
                    minDistance = dist;
                    res = slideObject as Pr_TextBox;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the squared distance without a square root, which keeps the ordering used for
        /// comparison. For example, offsets of 3 and 4 give 25.
        /// </summary>
        private float calcDistance(float y, float x, float y1, float x1)
        {
            float dist = (float)(Math.Pow(Math.Abs(y - y1), 2) + Math.Pow(Math.Abs(x - x1), 2));
            return dist;
        }

        /// <summary>
        /// Sorts by Top and then splits the pictures into rows. A picture starts a new row when its
        /// Top is 20 or more away from the first Top of the current row, and each row is then
        /// sorted by Left. For example, tops 100, 110 and 125 give the rows [100, 110] and [125].
        /// </summary>
        private List<Pr_SlideObject> Sort(List<Pr_SlideObject> pictures)
        {
            List<Pr_SlideObject> res = new List<Pr_SlideObject>();
            List<Pr_SlideObject> temp = new List<Pr_SlideObject>();
            // The caller's list is sorted in place before the rows are built.
            pictures.Sort(SortByTop);
            // Indexing [0] relies on Execute having already required at least three pictures.
            float currTop = pictures[0].Top;
            foreach (Pr_SlideObject slideObject in pictures)
            {
                if (Math.Abs(slideObject.Top - currTop) < 20)
                {
                    temp.Add(slideObject);
                }
                else
                {
                    temp.Sort(SortByLeft);
                    res.AddRange(temp);
                    temp.Clear();
                    temp.Add(slideObject);

                    currTop = slideObject.Top;
                }
            }

            // The last row is flushed here because the loop only flushes a row when the next one
            // starts.
            if (temp.Count > 0)
            {
                temp.Sort(SortByLeft);
                res.AddRange(temp);
            }

            return res;
        }
        /// <summary>
        /// Ascending Top comparer for List.Sort. List.Sort is not stable, so pictures with equal
        /// values can come out in either order.
        /// </summary>
        private int SortByTop(Pr_SlideObject a, Pr_SlideObject b)
        {
            if (a.Top == b.Top)
                return 0;
            if (a.Top > b.Top)
                return 1;
            if (a.Top < b.Top)
                return -1;
            return 0;
        }
        private int SortByLeft(Pr_SlideObject a, Pr_SlideObject b)
        {
            if (a.Left == b.Left)
                return 0;
            if (a.Left > b.Left)
                return 1;
            if (a.Left < b.Left)
                return -1;
            return 0;
        }
    }
}
