/*
 * Turns candidate images and layouts into ranked DeC_SlideDesignMatch lists for three slide kinds:
 * side pictures, bullet pictures and no pictures. Side matching moves a window of consecutive
 * images along the ranked image list, tries each frame assignment from Permutation for each layout
 * of the right size and scores the fit. Bullet matching samples one image per bullet group, drops
 * combinations that break image-group rules or repeat a file, and keeps layouts whose smart-art
 * frames roughly fit every image's shape. Every candidate gets a Score whose _index is its
 * position in a parallel list. sortByScore orders by descending score and then randomly swaps
 * close neighbours, so the same input can give different orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Design;
using N_Presentation;
using N_EngineGlobals;
using ClientUtilities;
using N_ExtraGlobals;
using N_ImageManipulator;


namespace N_Designer
{
    class Match
    {
        const bool NEUTRALIZE_BULLET_PICTURE_FILTER = false;
        public List<DeC_SlideDesignMatch> matchSideImages(List<DeC_ScoredImage> images, List<DeC_LayoutData> layouts, int numOfImagesToFind, int slideIndex)
        {
            return matchSideImages(images, layouts, numOfImagesToFind, slideIndex, false);
        }
        /// <summary>
        /// Each window of numOfImagesToFind consecutive images yields its own ranked layouts. The
        /// top layout of every window is listed first, in window order, followed by all other
        /// window/layout pairs ordered by fit score times the window's mean image score.
        /// </summary>
        public List<DeC_SlideDesignMatch> matchSideImages(List<DeC_ScoredImage> images, List<DeC_LayoutData> layouts, int numOfImagesToFind, int slideIndex, bool originalPictures)
        {
            List<DeC_SlideDesignMatch> bestResults = new List<DeC_SlideDesignMatch>();
            List<DeC_SlideDesignMatch> allPossibleLayouts = new List<DeC_SlideDesignMatch>();
            if ((images == null) || (layouts == null) || (images.Count == 0) || (layouts.Count == 0))
            {
                Log.WriteLine(Log.MsgType.ERROR, "No images or No layout to perform match");
                return(bestResults);
            }
            int imageNum = images.Count;
            List<Score> allPossibleLayoutsScores = new List<Score>();
            int scoreCounter = 0;
            for (int i = 0; i < imageNum; i++)
            {
                // A window starts at every index that still leaves room for a full window, e.g. 5
                // images and 2 per slide give starts 0 to 3.
                if ((imageNum - i) < numOfImagesToFind)
                    break;
                List<DeC_ScoredImage> selectedImages;
                List<ImageSize> imagesSize = getImagesSize(images, i, numOfImagesToFind, out selectedImages);
                List<int[]> imagesOrder;
                List<Score> allScores;
                // The first image's _imageFromDisk flag chooses the size-scoring method for the
                // whole window.
                List<int> layoutsIndex = findLayoutsToSideImages(layouts, imagesSize, selectedImages, 
                                                                 out imagesOrder, out allScores, originalPictures, selectedImages[0]._imageData._imageFromDisk);
                float averageScore = averageImageScore(images, numOfImagesToFind, i);

                // allScores was sorted together with layoutsIndex, so entry s belongs to
                // layoutsIndex[s]. One Score and one result are added per layout in the same
                // order, which keeps each Score's index equal to its match's position in
                // allPossibleLayouts. E.g. a fit score of 803 with image scores 0.8 and 0.4 gives
                // 803 × 0.6 = 481.8.
                for (int s = 0; s < allScores.Count; s++)
                {
                    allPossibleLayoutsScores.Add(new Score(allScores[s]._score * averageScore, scoreCounter++));
                }
                if (layoutsIndex.Count >= 0)
                {
                    for (int l = 0; l < layoutsIndex.Count; l++)
                    {
                        List<int> imagesIND = getImagesIndex(i, numOfImagesToFind, imagesOrder[l]);
                        DeC_SlideDesignMatch result = buildResult(images, layouts, imagesIND, layoutsIndex[l]);
                        if (l == 0)
                            bestResults.Add(result);
                        allPossibleLayouts.Add(result);
                    }
                }

            }
            sortByScore<DeC_SlideDesignMatch>(ref allPossibleLayouts, allPossibleLayoutsScores);
            // lets make sure we didn't add less than wanted
            foreach (DeC_SlideDesignMatch match in bestResults)
            {
                // Window winners are taken out of the sorted list so each appears only once, ahead
                // of the rest.
                allPossibleLayouts.Remove(match);
            }
            bestResults.AddRange(allPossibleLayouts);
            foreach (DeC_SlideDesignMatch res in bestResults)
            {
                res._pictureState = PictureState.SIDE_PICTURES;
            }
            {//debug
                // Logs each input image that ended up in no design, with its width, height and
                // their ratio, under a header printed once.
                bool first = false;
                foreach (DeC_ScoredImage image in images) //go over images, check whether they appear in results
                {
                    bool imageApprears = false;
                    foreach (DeC_SlideDesignMatch slideDesign in bestResults)
                    {
                        List<DeC_ScoredImage> imagesInDesign = slideDesign._images;
                        imageApprears = imagesInDesign.Any(imageInDesign => image == imageInDesign);
                        if (imageApprears)
                            break;
                    }
                    //if we get here, it means that image didnt appear in any results, we will print its size
                    if (!imageApprears)
                    {
                        if (!first)
                            Log.WriteLine("GOOD IMAGES WHICH GOT NO DESIGNS - LAYOUT ORPHANS:");
                        first = true;
                        Log.WriteLine("   " + image._imageData._filename + " (" + image._imageData._size._width + ":" + image._imageData._size._height + " = " + image._imageData._size._width / image._imageData._size._height + ")");

                    }

                }
            }

            return bestResults;
        }



        private float averageImageScore(List<DeC_ScoredImage> images, int numOfImagesToFind, int imageIndex)
        {
            float scoreAverage = 0.0f;
            for (int q = 0; q < numOfImagesToFind; q++)
                scoreAverage += images[imageIndex + q]._score;
            // This is the mean of the window's image scores, so numOfImagesToFind must be positive
            // and the window must lie inside the list.
            scoreAverage /= numOfImagesToFind;
            return scoreAverage;
        }

        public List<DeC_SlideDesignMatch> matchBulletImages(List<List<DeC_ScoredImage>> images, List<DeC_LayoutData> layouts, int slideIndex, ImageGroups imGroup)
        {
            List<DeC_SlideDesignMatch> results = new List<DeC_SlideDesignMatch>();
            if ((images == null) || (layouts == null) || (images.Count == 0) || (layouts.Count == 0))
            {
                Log.WriteLine(Log.MsgType.ERROR, "No images or No layout to perform match");
                return (results);
            }
            // Each inner list holds the candidates for one bullet, and a combination takes one
            // image from each, in bullet order.
            List<List<DeC_ScoredImage>> imagesPermutations = getBulletImagesPermutations(images);
            imagesPermutations = filterImageGroupCompliant(imagesPermutations, imGroup);
            List<int> deletePerms = new List<int>();
            int indexPerm = 0;
            foreach (List<DeC_ScoredImage> imagesInPerms in imagesPermutations)
            {
                HashSet<string> imagePathsInPerms = new HashSet<string>();
                foreach (DeC_ScoredImage image in imagesInPerms)
                {
                    // Images with ID 0 are not checked for repeated file names, so several of them
                    // may share one combination.
                    if (image._imageData._imageID == 0)
                        continue;
                    if (imagePathsInPerms.Contains(image._imageData._filename))
                    {
                        deletePerms.Add(indexPerm);
                        break; // we don't need to look at the rest of the images in perms
                    }
                    else
                    {
                        imagePathsInPerms.Add(image._imageData._filename);
                    }
                }
                indexPerm++;
            }
            // Indices were collected in ascending order, so removing from the end keeps the
            // remaining ones pointing at the right combinations.
            for (int j = deletePerms.Count - 1; j >= 0; j--) //delete line from the end
            {
                imagesPermutations.RemoveAt(deletePerms[j]);
            }
            // Grades are computed after filtering and deletion so that permGrade[i] lines up with
            // imagesPermutations[i].
            List<float> permGrade = gradeBulletImages(imagesPermutations, imGroup);
            int scoreCounter = 0;
            List<Score> listOfScores = new List<Score>();
            if (imagesPermutations.Count < 1)
                Log.WriteLine(Log.MsgType.INFO, "No Image permutations");
            for (int i = 0; i < imagesPermutations.Count; i++) //foreach images permutation
            {
                List<DeC_ScoredImage> selectedImages = imagesPermutations[i];

                // The out parameter replaces selectedImages with a new list holding the same
                // images in the same order.
                List<ImageSize> imagesSize = getImagesSize(selectedImages, 0, selectedImages.Count, out selectedImages);
                List<int> layoutsIndex = findLayoutsToBulletImages(layouts, imagesSize);

                if (layoutsIndex.Count >= 0)
                {
                    foreach (int ln in layoutsIndex)
                    {
                        List<int> imagesIND = getImagesIndex(0, selectedImages.Count);
                        results.Add(buildResult(selectedImages, layouts, imagesIND, ln));
                        // Adding 0.1 to both factors stops a zero grade or a zero layout score
                        // from erasing the other, e.g. grade 0 with layout score 5 still ranks at
                        // 0.1 × 5.1 = 0.51. Each Score's index is the position of the result just
                        // added.
                        listOfScores.Add(new Score(
                            ((permGrade[i] + 0.1f) * (results[results.Count - 1]._layout.Score + 0.1f)),
                            scoreCounter++));
                    }
                }


            }
            foreach (DeC_SlideDesignMatch res in results)
            {
                res._pictureState = PictureState.BULLET_PICTURES;
            }
            sortByScore<DeC_SlideDesignMatch> (ref results, listOfScores);
            return results;
        }
        /// <summary>
        /// Default scrambling swaps neighbours within 2.0 of each other with a 25% chance per pass.
        /// </summary>
        public static void sortByScore<T1>(ref List<T1> data1, List<Score> scores)
        {
            sortByScore<T1>(ref data1, scores, 2.0f, 0.25f);
        }
        /// <summary>
        /// Sorts the scores descending, scrambles them, then rebuilds data1 from each Score's
        /// _index. Every index must be a valid position in data1, and items with no Score are
        /// dropped. The caller's list variable is replaced by the new list.
        /// </summary>
        public static void sortByScore<T1>(ref List<T1> data1, List<Score> scores, float scrambleFactor, float probability)
        {
            scores.Sort(delegate(Score s1, Score s2) { return s2._score.CompareTo(s1._score); });
            scrambleScores(scores, scrambleFactor, probability);
            List<T1> data1New = new List<T1>(data1.Capacity);
            foreach (Score score in scores)
                data1New.Add(data1[score._index]);
            data1 = data1New;
        }
        /// <summary>
        /// Applies the same reordering to two parallel lists with the fixed defaults, so both stay
        /// aligned by index.
        /// </summary>
        public void sortByScore<T1, T2>(ref List<T1> data1, ref List<T2> data2, List<Score> scores)
        {
            scores.Sort(delegate(Score s1, Score s2) { return s2._score.CompareTo(s1._score); });
            scrambleScores(scores, 2.0f, 0.25f);
            List<T1> data1New = new List<T1>(data1.Capacity);
            List<T2> data2New = new List<T2>(data2.Capacity);
            foreach (Score score in scores)
            {
                data1New.Add(data1[score._index]);
                data2New.Add(data2[score._index]);
            }
            data1 = data1New;
            data2 = data2New;
        }
        /// <summary>
        /// Runs ten bubble-like passes over adjacent pairs. Exact ties swap with a chance of one
        /// half, since Next(2) returns 0 or 1. Pairs closer than scoreDelta swap when Next(100)/100
        /// is below probability, e.g. for 0.25 that is 25 of the 100 values. Across passes an item
        /// can drift several places, but only through chains of close neighbours.
        /// </summary>
        private static void scrambleScores(List<Score> scores, float scoreDelta, float probability)
        {
            Random rnd = new Random();
            for (int i = 0; i < 10; i ++)
                for (int q = 0; q < scores.Count - 1; q ++)
                {
                    if (scores[q]._score == scores[q + 1]._score && rnd.Next(2) > 0)
                        swapWithNext(scores, q);
                    else if ((Math.Abs(scores[q]._score - scores[q + 1]._score) < scoreDelta) && ((rnd.Next(100) / 100.0f) < probability))
                        swapWithNext(scores, q);
                }
        }
        private static void swapWithNext<T>(List<T> list, int idx)
        {
            T tmp = list[idx];
            list[idx] = list[idx + 1];
            list[idx + 1] = tmp;
        }

        public List<DeC_SlideDesignMatch> matchNoImages(List<DeC_LayoutData> layouts, int slideIndex)
        {
            List<DeC_SlideDesignMatch> results = new List<DeC_SlideDesignMatch>();
            if ((layouts == null) || (layouts.Count == 0))
            {
                Log.WriteLine(Log.MsgType.ERROR, "No layout to perform match");
                return (results);
            }
            // Null image lists mark each result as a no-image design, and results keep layout
            // order apart from the title-slide swap below.
            List<int> layoutsIndex = findLayoutsToNoImages(layouts);
            //select the layouts we want
            results.AddRange(layoutsIndex.Select(t => buildResult(null, layouts, null, t)));

            if (layoutsIndex.Count == 0)
                Log.WriteLine(Log.MsgType.INFO, "Could not find proper layout with NO Images");
            foreach (DeC_SlideDesignMatch res in results)
                res._pictureState = PictureState.NO_PICTURES;
            //this is a hack, so everything will work - if we have a title slide
            // lets move it to be the first
            for (int i = 0; i < results.Count; i++)
            {
                // Only the first title-slide result moves to position 0; the result it displaces
                // takes the title slide's old place.
                if (results[i]._layout.isTitleSlide())
                {
                    DeC_SlideDesignMatch tt = results[0];
                    results[0] = results[i];
                    results[i] = tt;
                    break;
                }
            }
            return results;
        }

        private List<int> findLayoutsToSideImages(List<DeC_LayoutData> layouts, List<ImageSize> imagesSizes, List<DeC_ScoredImage> scoredImages, out List<int[]> imagesOrder, out List<Score> scores, bool originalPictures, bool imagesFromDisk)
        {
            List<int> bestResults = new List<int>();
            float currentScore;
            int scoreCounter = 0;
            scores = new List<Score>();
            imagesOrder = new List<int[]>();

            for (int l = 0; l < layouts.Count; l++)
            {
                //decide which candidate layout to check
                if ((layouts[l].ImageType == PictureState.SIDE_PICTURES) && (!layouts[l]._copySlide))
                {
                    //ok, now we want to check whether the images fit in
                    Permutation.Line bestResult = imagesBestMatch(imagesSizes, scoredImages, layouts[l].getImagesSizeList(), layouts[l], originalPictures, imagesFromDisk);
                    // A null best line means the layout's frame count differs from the window size
                    // or no assignment scored at least 0, and the layout is skipped.
                    if (bestResult != null)
                    {
                        // Fit is weighted by 1000 so it dominates unless layout scores are large,
                        // e.g. layout score 3 and fit 0.8 give 803.
                        currentScore = layouts[l].Score + bestResult.Score * 1000.0f;
                        scores.Add(new Score(currentScore, scoreCounter++));
                        bestResults.Add(l);
                        imagesOrder.Add(bestResult.P);
                    }
                }
            }
            // Sorting both lists together keeps imagesOrder[k] as the frame assignment for
            // bestResults[k]. The caller also relies on scores having been sorted in place.
            sortByScore(ref bestResults, ref imagesOrder, scores);
            return bestResults;
        }
        private List<int> findLayoutsToBulletImages(List<DeC_LayoutData> layouts, List<ImageSize> imagesSize)
        {
            List<int> results = new List<int>();
            /*
             * Compare all images to the smart art picture frames of each layout.
             * this is a numbers game - the aspect ratio required is a mix of the reality and some tolerance.
             */
            for (int l = 0; l < layouts.Count; l++)
            {
                //decide which candidate layout to check
                if ((layouts[l].ImageType == PictureState.BULLET_PICTURES) && (!layouts[l]._copySlide))
                {

                    //now we will check if the layout can fit all images
                    Boolean goodLayout = true;
                    float GFRAMEWidth, GFRAMEHeight;
                    // Frame size depends on how many images share the slide.
                    layouts[l].getSmartArtPicSize(imagesSize.Count, out GFRAMEWidth, out GFRAMEHeight);
                    foreach(ImageSize image in imagesSize)
                    {
                        // Comparing the two scale factors amounts to comparing aspect ratios. With
                        // a 100×100 frame, a 300×100 image gives 3 / 1 = 3 and fails the 2.0
                        // limit, while a 150×100 image gives 1.5 and passes. One failing image
                        // rejects the layout.
                        float multWidth = image._width / GFRAMEWidth;
                        float multHeight = image._height /GFRAMEHeight;
                        float ratio;
                        float tolerance;
                        if(multWidth>multHeight)
                        {
                            ratio = multWidth/multHeight;
                            tolerance = 2.0f;
                        }
                        else
                        {
                            ratio= multHeight/multWidth;
                            tolerance = 2.0f;
                        }
                        if(ratio > tolerance)
                        {
                            goodLayout = false;
                        }
                    }
                    // Accepted layouts keep their order in layouts, and no score is computed here.
                    if (goodLayout)
                        results.Add(l);

                }
            }
            return (results);
        }

        private List<int> findLayoutsToNoImages(List<DeC_LayoutData> layouts)
        {
            List<int> results = new List<int>();
            for (int l = 0; l < layouts.Count; l++)
            {
                //decide which candidate layout to check
                if (layouts[l].ImageType == PictureState.NO_PICTURES)
                    results.Add(l);
            }
            return (results);
        }

        private Permutation.Line imagesBestMatch(List<ImageSize> images, List<DeC_ScoredImage> scoredImages, List<ImageSize> layoutImages, DeC_LayoutData layout, bool originalPictures, bool imagesFromDisk)
        {
            // Frame count must equal image count, so each layout is only tried with windows of its
            // own size.
            if ((images == null) || (layoutImages == null) || (images.Count == 0) || (layoutImages.Count == 0) || (images.Count != layoutImages.Count)) return (null);
            Permutation perm = new Permutation(images.Count);
            foreach (Permutation.Line l in perm.Lines)
            {
                //copy the permutation set
                List<ImageSize> test = new List<ImageSize>();
                // Each line's P holds 1-based frame positions, hence n - 1. test[k] is the frame
                // paired with image k, and the scorer is chosen with disk images first, then
                // original pictures, then new pictures.
                foreach (int n in l.P)
                    test.Add(layoutImages[n - 1]);
            
                if(imagesFromDisk)
                {
                    l.Score = ImageManipulator.scoreDiskImagesSize(images, test);

                }
                else
                {
                    if (originalPictures)
                    {
                        l.Score = ImageManipulator.scoreOrigImagesSize(images, test);
                    }
                    else
                    {
                        l.Score = ImageManipulator.scoreNewImagesSize(images, test);
                    }
                }

            }
            Permutation.Line finalResult = findHighestScoreLine(perm.Lines);
            return (finalResult);
        }

        private Permutation.Line findHighestScoreLine(List<Permutation.Line> lines)
        {
            // Starting at 0 means lines with negative scores are never chosen and null is returned
            // if none reaches 0; the >= test lets a later line win a tie.
            float maxScore = 0.0f;
            Permutation.Line finalResult = null;
            foreach (Permutation.Line l in lines)
            {
                if (l.Score >= maxScore)
                {
                    maxScore = l.Score;
                    finalResult = l;
                }
            }
            return finalResult;
        }

        private DeC_SlideDesignMatch buildResult(List<DeC_ScoredImage> images, List<DeC_LayoutData> layouts, List<int> imagesIndex, int layoutIndex)
        {
            DeC_SlideDesignMatch result = new DeC_SlideDesignMatch();
            result._layout = layouts[layoutIndex];
            //if we don't have images, we want to leave the list of images to be null, so that the slide will be recognized as a no-image slide
            if (images == null)
                result._images = null;
            else
            {
                // Images are appended in imagesIndex order, which fixes the image sequence of the
                // design.
                foreach (int i in imagesIndex)
                {
                    result._images.Add(images[i]);
                }
            }
            return result;
        }

        private List<ImageSize> getImagesSize(List<DeC_ScoredImage> images, int imageIndex, int numOfImagsToFind, out List<DeC_ScoredImage> selectedImages)
        {
            selectedImages = new List<DeC_ScoredImage>();
            List<ImageSize> imageSizes = new List<ImageSize>();
            for (int q = 0; q < numOfImagsToFind; q++)
            {
                ImageSize tmpImageSize = images[imageIndex + q]._imageData._size;
                // A 0×0 size is read from the file at _path + _filename and written back into the
                // shared image data, so later calls reuse it. If the file is missing or fails to
                // load, the size stays 0×0.
                if (tmpImageSize._width == 0 && tmpImageSize._height == 0)
                {
                    String fileName = images[imageIndex + q]._imageData._path + images[imageIndex + q]._imageData._filename;
                    if (System.IO.File.Exists(fileName))
                    {
                        try
                        {
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(fileName))
                            {
                                images[imageIndex + q]._imageData._size._width = img.Width;
                                images[imageIndex + q]._imageData._size._height = img.Height;
                                tmpImageSize = images[imageIndex + q]._imageData._size;
                            }
                        }
                        catch (Exception e) { } // this happens a lot, due to polluted png files.
                    }
                }
                imageSizes.Add(tmpImageSize);
                selectedImages.Add(images[imageIndex + q]);
            }
            return (imageSizes);
        }

        private List<int> getImagesID(List<DeC_ScoredImage> images, int imageIndex, int numOfImagsToFind)
        {
            // Collects the IDs of the window's images, in window order.
            List<int> imagesID = new List<int>();
            for (int q = 0; q < numOfImagsToFind; q++)
                imagesID.Add(images[imageIndex + q]._imageData._imageID);
            return (imagesID);
        }

        /// <summary>
        /// used for bullet images
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="numOfImagsToFind"></param>
        /// <returns></returns>
        private List<int> getImagesIndex(int imageIndex, int numOfImagsToFind)
        {
            List<int> imagesIND = new List<int>();
            for (int q = 0; q < numOfImagsToFind; q++)
                imagesIND.Add(imageIndex + q);
            return (imagesIND);
        }

        /// <summary>
        /// used for side images
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="numOfImagesToFind"></param>
        /// <param name="imagesOrder"></param>
        /// <returns></returns>
        private List<int> getImagesIndex(int imageIndex, int numOfImagesToFind, int[] imagesOrder)
        {
            List<int> imagesIND = new List<int>();
            for (int q = 0; q < numOfImagesToFind; q++)
                imagesIND.Add(imageIndex + (imagesOrder[q] - 1));
            return (imagesIND);
        }

        private List<List<DeC_ScoredImage>> getBulletImagesPermutations_AllPossibilities(List<List<DeC_ScoredImage>> images)
        {
            List<List<DeC_ScoredImage>> res = new List<List<DeC_ScoredImage>>();

            int[] i = new int[images.Count];
            for (int q = 0; q < images.Count; q++)
            {
                i[q] = 0;
            }

            bool exit = false;
            while (!exit)
            {
                List<DeC_ScoredImage> permRes = new List<DeC_ScoredImage>();
                for (int k = 0; k < images.Count; k++)
                {
                    DeC_ScoredImage image = images[k][i[k]];
                    permRes.Add(image);
                }
                res.Add(permRes);


                // Steps through the full product like an odometer, with the first group turning
                // fastest. Groups of 2 and 3 images give (0,0), (1,0), (0,1), (1,1), (0,2), (1,2),
                // and every group needs at least one image.
                exit = true;
                for (int k = 0; k < images.Count; k++)
                {
                    if (i[k] < (images[k].Count - 1))
                    {
                        i[k]++;
                        for (int j = k - 1; j >= 0; j--)
                        {
                            i[j] = 0;
                        }
                        exit = false;
                        break;
                    }
                }
            }
            return (res);
        }
        /// <summary>
        /// Use random selection of images, with a maximum of 40 lists
        /// </summary>
        /// <param name="images"></param>
        /// <returns></returns>
        private List<List<DeC_ScoredImage>> getBulletImagesPermutations(List<List<DeC_ScoredImage>> images)
        {
            const int MAX_LISTS = 40;
            const int MAX_TRIES = 200;
            // The product of group sizes is the number of distinct combinations. An empty group
            // makes it 0 and nothing is returned, and the cap keeps at most 40.
            int numOfPermutations = 1;
            foreach (List<DeC_ScoredImage> imageList in images)
            {
                numOfPermutations *= imageList.Count;
            }
            int finalNumberOfLists = Math.Min(MAX_LISTS, numOfPermutations);
            int[] i = new int[images.Count];
            // start from images of group 1...
            for (int q = 0; q < images.Count; q++)
            {
                // Starting at -1 makes the first try take index 0 from every group.
                i[q] = -1;
            }
            List<List<DeC_ScoredImage>> res = new List<List<DeC_ScoredImage>>();
            Random rnd = new Random();
            while (res.Count < finalNumberOfLists)
            {
                int tries = 0;
                //up to tries images, we will try to find images in a perm
                while (tries++ < MAX_TRIES)
                {
                    //bring me a number i for group 1 which is max = count(imgs1)-1, and for group 2 max count(group2) -1 and for 3... etc
                    for (int q = 0; q < images.Count; q++)
                    {
                        // Each try advances every group by one until it reaches its last image,
                        // after which that group picks at random. Groups of 3 and 1 give (0,0),
                        // (1,0), (2,0) and then stop at the product 3.
                        if (i[q] < (images[q].Count - 1))
                        {
                            i[q]++;
                        }
                        else
                        {
                            i[q] = rnd.Next(images[q].Count);
                        }
                    }
                    //build a list of images and add to list of perms
                    List<DeC_ScoredImage> permRes = new List<DeC_ScoredImage>();
                    for (int k = 0; k < images.Count; k++)
                    {
                        DeC_ScoredImage image = images[k][i[k]];
                        permRes.Add(image);
                    }
                    //check whether permRes already in res, if it is, continue
                    bool imgIsInImageLists = false;
                    // Two combinations match only when every position holds the same image object.
                    foreach (List<DeC_ScoredImage> imgList in res)
                    {
                        //verify if every image in the list is the same, if not - these two lists are different
                        bool sameList = true;
                        for (int j = 0; j < imgList.Count; j++)
                        {
                            if (imgList[j] != permRes[j])
                            {
                                sameList = false;
                                break;
                            }
                        }
                        if (sameList)
                        {
                            imgIsInImageLists = true;
                            break;
                        }
                    }
                    if (!imgIsInImageLists)
                    {
                        res.Add(permRes);
                        break;
                    }


                }
                // If a search uses up its 200 tries, sampling ends with fewer combinations than
                // the target.
                if (tries >= MAX_TRIES)
                    break;
            }
            Log.WriteLine("Selected " + res.Count + " image-list combinations of images (does not mean we have layouts)");
            return (res);
        }
        private List<List<DeC_ScoredImage>> filterImageGroupCompliant(List<List<DeC_ScoredImage>> imagesPermutations, ImageGroups imGroup)
        {
            // Without an ImageGroups instance, every combination passes.
            if (imGroup == null) return imagesPermutations;
            List<List<DeC_ScoredImage>> results = new List<List<DeC_ScoredImage>>();
            foreach (List<DeC_ScoredImage> images in imagesPermutations)
            {
                if (imGroup.isImageGroupCompliant(images))
                {
                    results.Add(images);
                }
            }
            return results;
        }
        private List<float> gradeBulletImages(List<List<DeC_ScoredImage>> imagesPermutations, ImageGroups ImGroup)
        {
            List<float> grades = new List<float>();
            float gradeSum;
            foreach (List<DeC_ScoredImage> permList in imagesPermutations)
            {
                gradeSum = 0;
                foreach (DeC_ScoredImage img in permList)
                {
                    gradeSum+=img._score;
                }
                // The grade is the mean image score of the combination, e.g. 0.9 and 0.5 give 0.7.
                grades.Add(gradeSum / permList.Count);
            }
            return grades;

        }
    }
}
