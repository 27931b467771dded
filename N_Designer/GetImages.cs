/*
 * Finds candidate images for presentation bullets and side pictures, then scores, filters and
 * orders them. The constructor builds _imageListDomainPriority once from the database. It
 * lower-cases every keyword's word, translates its POS tag to an enum, and raises weights by 2 for
 * images outside domain 1. GetBullets and GetSide turn keywords into WordPOSDic lookups and pass
 * them to findImages, which keeps images with at least one exact word-and-POS match and a
 * compatible cutout and contrast. Callers then pass those candidates to CalculateBulletScore or
 * CalculateSideScore, which drop images that fail the mood and threshold tests and sort the rest.
 */
using System;
using System.Collections.Generic;

using N_Design;
using N_WordNetHelper;
using N_HunposHelper;
using N_Database;
using N_Analysis;
using N_ImageManipulator;
using N_Presentation;

namespace N_Designer
{
    /// <summary>
    /// Holds one prepared image list for its whole lifetime; the search methods only read it, and
    /// only freeMemory changes it.
    /// </summary>
    public class GetImages
    {
        List<DeC_ImageData> _imageListDomainPriority; // Stores the image list, this duplicate list gives priority to domain images over 'irrelevant' domain images, which easily have stronger match with any query                           

        // Match measurement thresholds - images that have a score below are than this threshold wont be picked
        private const int IMAGE_SCORE_THRESHOLD_NORMAL = 4;
        /// <summary>
        /// The inflated thresholds apply when CalculateScore is called with inflate true and make a
        /// match easier: a summed keyword weight of 3 passes in inflated mode (3 &gt;= 2) but fails
        /// in normal mode (3 &lt; 4).
        /// </summary>
        private const int IMAGE_SCORE_THRESHOLD_INFLATED = 2;
        /// <summary>
        /// Text thresholds are compared with the summed histogram grades of an image's matched
        /// keywords, and they apply only to side images, never to bullets.
        /// </summary>
        private const float TEXT_SCORE_THRESHOLD_NORMAL = 1.10f;
        private const float TEXT_SCORE_THRESHOLD_INFLATED = 0.60f;        


        /// <summary>
        /// Preparation happens only here, so images added to the database list afterwards are not
        /// seen by later searches.
        /// </summary>
        public GetImages(Database database)
        {
            prepareImageListDomainPriority(database);
        }
        #region pre-process assist function
        // pre process image list to porioritize domain images
        private void prepareImageListDomainPriority(Database database)
        {
            // Capacity is only an initial allocation; exactly one entry is added per database
            // image, in the same order.
            _imageListDomainPriority =
                new List<DeC_ImageData>(database._imagesList.Capacity);
            DeC_ImageData imageData;

            foreach (DeC_ImageData imageDataO in database._imagesList)
            {
                // prioritize images not from "IRRELEVANT" domain
                if ((imageDataO._domainID != 1))
                {
                    // copy this image with its own keyword list so its weights can be raised
                    imageData = imageDataO.ShallowCopy();
                    // Fresh Keyword objects are built here, so the raised weights live only on
                    // this entry's list and imageDataO's own keywords keep their weights; for
                    // example a weight of 3 becomes 5.
                    imageData._keywords = new List<Keyword>();
                    // A null source keyword list leaves this entry with an empty list rather than
                    // null.
                    if (imageDataO._keywords != null)
                        foreach (Keyword key in imageDataO._keywords)                    
                            imageData._keywords.Add(
                                new Keyword()
                                {
                                    _pos = key._pos,
                                    _posEnum = HunposHelper.translatePOStag(key._pos),
                                    _word = key._word.ToLower(),
                                    _weight = key._weight + 2  // increase weight since this image is picked by priority 
                                });                    
                }
                else
                {
                    // Domain 1 images are not copied, so the lower-casing and POS translation
                    // below change the database's own Keyword objects in place, and their weights
                    // stay as they were.
                    imageData = imageDataO;     // store this image as is
                    if (imageData._keywords != null)
                    {
                        foreach (Keyword key in imageData._keywords)
                        {
                            key._posEnum = HunposHelper.translatePOStag(key._pos);
                            key._word = key._word.ToLower();
                        }
                    }
                }
                // Both branches add exactly one entry, so the prepared list mirrors the database
                // list one-to-one.
                _imageListDomainPriority.Add(imageData);
            }
        }
        #endregion
        
        #region External Access functions, exposes the searching for bullets ans side pics


        // need to insert keywords as list of lists, each subject has its keywords inside a list wheich stands for a row in a presentation (not exactly a row but a separete item bullet item)
        public List<List<DeC_ScoredImage>> GetBullets(List<List<string>> keywords, POS pos)
        {
            // Holds one list of candidate images per bullet, in the order of the input keyword
            // lists; an empty keywords argument yields an empty result.
            List<List<DeC_ScoredImage>> bullets = new List<List<DeC_ScoredImage>>();

            List<DeC_ScoredImage> imagesBullet;

            int i = 1;
            foreach (List<string> keywordsBullet in keywords)
            {
                // Every word of the bullet is stored under the single POS passed in, with value 0,
                // so findImages matches only image keywords tagged with that POS; the values are
                // never read.
                WordPOSDic<int> keywordsDic = new WordPOSDic<int>();
                string keywordsPrint = "";
                foreach (string key in keywordsBullet)
                {
                    keywordsPrint += key + ",";
                    keywordsDic.addOrInsert(key, pos, 0);
                }
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Keywords Bullet " + i.ToString() + "- " + keywordsPrint);

                // Bullets accept only images marked Cutout or BOTH, with any contrast.
                DeC_ImageData.EnumCutout imageCutout = DeC_ImageData.EnumCutout.Cutout;
                DeC_ImageData.EnumContrast imageContrast = DeC_ImageData.EnumContrast.BOTH;
                imagesBullet = findImages<int>(keywordsDic, imageCutout, imageContrast );
                // If any one bullet finds no image, the whole call returns null and the results
                // gathered for earlier bullets are dropped.
                if (imagesBullet == null || imagesBullet.Count == 0)
                {
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "No bullet images found ");
                    return null;
                }
                // i advances only here, after a bullet succeeds, so bullets are numbered from 1 in
                // the log.
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Found " + imagesBullet.Count + " Images for bullet no. " + i++);

                bullets.Add(imagesBullet);
            }

            return bullets;
        }


        public List<DeC_ScoredImage> GetSide(AnC_KeywordHistogram keywords, string schemeBackground)
        {
            string kws = "";
            // The alphabetical sort only makes the log line stable; the search below uses the
            // histogram itself.
            List<WordPosVal<int>> allKeywords = keywords.getKeywords();
            allKeywords.Sort(delegate(WordPosVal<int> a, WordPosVal<int> b)
                { return String.Compare(a._word , b._word); });
            foreach (WordPosVal<int> kw in allKeywords)  // set keywods for logging
            {
                // Looks up each keyword's grade by word and POS only for the log text, in the form
                // word:POS(grade).
                float score = keywords[kw._word, kw._pos].grade;
                kws += kw._word + ":" + kw._pos + "(" + score + "), ";
            }
            ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Keywords: " + kws);
            // Side pictures accept any cutout, but their contrast follows the scheme background
            // through getImageBackground.
            DeC_ImageData.EnumCutout imageCutout = DeC_ImageData.EnumCutout.BOTH;
            DeC_ImageData.EnumContrast imageContrast = getImageBackground(schemeBackground);
            List<DeC_ScoredImage> imagesSide = findImages<WordStat>(keywords._histogram, imageCutout, imageContrast);
            // An empty candidate list is reported as null, as in GetBullets, so callers need to
            // test only for null.
            if (imagesSide == null || imagesSide.Count == 0) 
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "No side images found ");
                return null;
            }
            return imagesSide;
        }

        // we have a chance to return original (or external) images, if the user asked to deal with it
        public static List<DeC_ScoredImage> getOriginalSideImages(List<Pr_SlideObject> pictures)
        {
            // Unlike the search methods, this returns an empty list rather than null when there is
            // nothing to return.
            List<DeC_ScoredImage> list = new List<DeC_ScoredImage>();
            if (pictures == null || pictures.Count == 0)
                return list;
            foreach(Pr_SlideObject pict in pictures)
            {
                // Only Pr_Picture objects are wrapped and other slide objects are skipped; each
                // wrapper keeps the default score, an empty path, and the picture's own file name
                // and size.
                Pr_Picture picture = pict as Pr_Picture;
                if (picture != null)
                {
                    DeC_ImageData imData = new DeC_ImageData();
                    imData._filename = picture._filename;
                    imData._path = "";
                    imData._size._width = picture.Width;
                    imData._size._height = picture.Height;
                    list.Add(new DeC_ScoredImage() 
                    {
                        _imageData = imData
                    });
                }
            }
            return list;
        }
       
        #endregion

        #region Score Calculation

        public List<List<DeC_ScoredImage>> CalculateBulletScore(List<List<DeC_ScoredImage>> bulletsImages, AnC_KeywordHistogram keywords, int mood, bool inflate)
        {
            List<List<DeC_ScoredImage>> returnBulletsImages = new List<List<DeC_ScoredImage>>();

            foreach (List<DeC_ScoredImage> bulletImages in bulletsImages)
            {
                // Each bullet is scored with bulletImage true, so only the mood filter and the
                // summed-weight threshold apply, not the text-grade threshold.
                List<DeC_ScoredImage> temp = CalculateScore(bulletImages, keywords, mood, true, inflate);
                // A single bullet left with no acceptable image makes the whole result null.
                if (temp == null)
                    return null;
                returnBulletsImages.Add(temp);
            }
            return returnBulletsImages;
             
        }

        public List<DeC_ScoredImage> CalculateSideScore(List<DeC_ScoredImage> sideImages, AnC_KeywordHistogram keywords, int mood, bool inflate)
        {
            // Side images are scored with bulletImage false, so they must also reach the
            // text-grade threshold.
            return CalculateScore(sideImages, keywords, mood, false, inflate);
        }


        /// <summary>
        /// Per image, a mood mismatch rejects it; otherwise each keyword found in the histogram
        /// adds grade*weight to the total, its weight to scoreImage and its grade to scoreText.
        /// Example in normal mode: matched weights 3 and 2 with grades 0.5 and 0.7 give scoreImage
        /// 5 (&gt;= 4, kept), scoreText 1.2 (&gt;= 1.10, kept as a side image) and _score 1.5 + 1.4
        /// = 2.9.
        /// </summary>
        private List<DeC_ScoredImage> CalculateScore(List<DeC_ScoredImage> imagesListOrig, AnC_KeywordHistogram keywords, int mood, bool bulletImage, bool inflate)
        {            
            // A null list passes straight through as null.
            if (imagesListOrig == null)
                return null;
            // randomize input images so when it comes to sorting their order will not be as an input, since input may be sorted as a result of the above assembly
            Random r = new Random();
            // The swaps reorder the caller's own list in place before it is copied, so the caller
            // sees its list shuffled.
            for (int z = 0; z < imagesListOrig.Count; z++)
            {
                int ind = r.Next(imagesListOrig.Count);
                DeC_ScoredImage temp = imagesListOrig[z];
                imagesListOrig[z] = imagesListOrig[ind];
                imagesListOrig[ind] = temp;
            }


            List<DeC_ScoredImage> imagesList = new List<DeC_ScoredImage>();
            imagesList.AddRange(imagesListOrig); // copy of the list

            // Rejected images are collected here and removed from imagesList only after the
            // foreach, since removing during the enumeration would throw.
            List<DeC_ScoredImage> tempImagesListHolder = new List<DeC_ScoredImage>();

            // These two buffers run in parallel: entry n of weightsBuffer is the weight of the
            // keyword at entry n of printCandidatesOnly, and both only feed the debug string.
            List<WordPosVal<int>> printCandidatesOnly = new List<WordPosVal<int>>();
            List<float> weightsBuffer = new List<float>();

            // choose threshold according to inflation mode in that case use half the thretholds 
            int imageThreshold = IMAGE_SCORE_THRESHOLD_NORMAL;
            float textThreshold = TEXT_SCORE_THRESHOLD_NORMAL;

            if (inflate)
            {
                imageThreshold = IMAGE_SCORE_THRESHOLD_INFLATED;
                textThreshold = TEXT_SCORE_THRESHOLD_INFLATED;
            }

            foreach (DeC_ScoredImage imData in imagesList)
            {
                int scoreImage = 0;
                float scoreText = 0;
                // scoreTotal becomes the image's _score and drives the final sort; scoreImage and
                // scoreText only decide whether the image is kept.
                float scoreTotal = 0;

                printCandidatesOnly.Clear(); // for print out only
                weightsBuffer.Clear();
                // discover image mood
                if (!isImageMood(mood, imData._imageData._mood))
                {
                    // An image whose mood is neither 0 nor the requested mood is rejected without
                    // scoring, and its _score keeps its earlier value.
                    tempImagesListHolder.Add(imData);
                }
                else
                {
                    // Each image reaching this point needs a non-null keyword list, since it is
                    // enumerated directly.
                    foreach (Keyword keyword in imData._imageData._keywords)
                    {
                        // A keyword counts as matched only when the histogram holds this exact
                        // word and POS and grade*weight is positive.
                        float imageCurrScore = CalcImageScoreForKeyword(keywords, keyword);
                        if (imageCurrScore > 0) // for the print out only)
                        {
                            // Reached only with a non-null histogram, since
                            // CalcImageScoreForKeyword returns 0 when keywords is null; with a
                            // null histogram every image fails the weight threshold and the method
                            // returns null.
                            scoreText += keywords[keyword._word, keyword._posEnum].grade;
                            printCandidatesOnly.Add(
                                new WordPosVal<int> () { _pos = keyword._posEnum, _value = 1, _word = keyword._word }
                                );
                            scoreImage += keyword._weight;
                            weightsBuffer.Add(keyword._weight); // for the log
                        }
                        
                        // discover how much this image fits the keywords*weights   ( keywords .5 , weight 1)  (need to multiply by grade?)
                        scoreTotal += imageCurrScore;
                    }
                    // Written before the threshold tests, so images rejected below also carry
                    // their total.
                    imData._score = scoreTotal;

                    // The tests run in order: an image failing the weight test never reaches the
                    // text test, and bullets skip the text test entirely.
                    if (scoreImage < imageThreshold)
                    {
                        tempImagesListHolder.Add(imData);
                    }
                    else if (keywords != null && !bulletImage && scoreText < textThreshold)
                    {
                        // remove from list and do not return it 
                        tempImagesListHolder.Add(imData);
                    }
                    else if (printCandidatesOnly.Count > 0)
                    {
                        // debug only
                        string printStr = "    IMAGE " + imData._imageData._imageID + ", SCORE " + imData._score + ", Chosen Keywords: ";
                        // Builds one description per matched keyword from its weight and its
                        // histogram grade.
                        for (int ind = 0; ind < printCandidatesOnly.Count ; ind ++ )
                        {
                            WordPosVal<int> kw = printCandidatesOnly[ind];
                            float keywordScore = weightsBuffer[ind];

                            float grade = -1f;
                            POS pos = kw._pos;
                            if (keywords._histogram.containsKey(kw._word, kw._pos ))
                                grade = keywords._histogram.getValue(kw._word, kw._pos).grade ;
                            else
                            {
                                // When the exact POS is absent from the histogram, VERB, NOUN and
                                // ADJECTIVE are tried in that order and a later hit overwrites an
                                // earlier one, so ADJECTIVE wins when several exist; grade stays
                                // -1 when none is found.
                                if (keywords._histogram.containsKey(kw._word, POS.VERB))
                                {
                                    grade = keywords._histogram.getValue(kw._word, POS.VERB).grade;
                                    pos = POS.VERB;
                                }
                                if (keywords._histogram.containsKey(kw._word, POS.NOUN))
                                {
                                    grade = keywords._histogram.getValue(kw._word, POS.NOUN).grade;
                                    pos = POS.NOUN;
                                }
                                if (keywords._histogram.containsKey(kw._word, POS.ADJECTIVE))
                                {
                                    grade = keywords._histogram.getValue(kw._word, POS.ADJECTIVE).grade;
                                    pos = POS.ADJECTIVE;
                                }
                            }                                
                            printStr += kw._word + "[" + pos + "](score:" + keywordScore + ",grade:" + grade + ")";
                            if (ind < printCandidatesOnly.Count - 1)
                                printStr += ", ";
                        }
                    }
                }

            }

            // remove unlikely matches from main loop
            foreach (DeC_ScoredImage imData in tempImagesListHolder)
                imagesList.Remove(imData);

            // Null rather than an empty list signals that no image survived.
            if (imagesList.Count == 0)
                return null; // none good for match

            List<Score> imagesScoreList = new List<Score>();
            int count = 0;
            foreach (DeC_ScoredImage imData in imagesList)
            {
                // Each Score pairs an image's total with its current position in imagesList, and
                // sortByScore receives both lists together.
                imagesScoreList.Add(new Score(imData._score, count++));                
            }
            // imagesList goes by ref, so whatever sortByScore leaves in it is what this method
            // returns.
            Match.sortByScore(ref imagesList, imagesScoreList, (float)IMAGE_SCORE_THRESHOLD_NORMAL, 0.33f);

            return imagesList;  // return descending score order            
        }
        


        private bool isImageMood(int userMood, int imageMood)
        {
            // Mood 0 on an image means it suits any mood; with userMood 3, image moods 0 and 3
            // pass and 2 fails.
            if (imageMood == 0 || imageMood == userMood)
                        return true;        
            return false;
        }

        private float CalcImageScoreForKeyword(AnC_KeywordHistogram keywords, Keyword keyword)
        {
            WordStat selectedStat;
            float score = 0f;
            // Returns grade*weight for an exact word-and-POS hit, else 0; grade 0.5 with weight 4
            // gives 2.0, and domain images carry their +2 weight boost into this product.
            if (keywords != null && keywords.TryGetValue(keyword._word, keyword._posEnum, out selectedStat))
            {
                // check - may be prejudiced on nouns unless adj / adv words have similar grades tot he nouns are heavier         
                score = selectedStat.grade * keyword._weight;
            }
            return score;
        }

        // get requested colors (in the future maybe requested coneditions)
        private DeC_ImageData.EnumContrast getImageBackground(string schemeBackground)
        {
            // Picks the contrast opposite to the background, ignoring case: dark asks for Light
            // images and light for Dark ones, and any other text allows both. schemeBackground
            // must not be null, since ToLower is called on it.
            if (schemeBackground.ToLower() == "dark")
                return DeC_ImageData.EnumContrast.Light;
            else if (schemeBackground.ToLower() == "light")
                return DeC_ImageData.EnumContrast.Dark;

            return DeC_ImageData.EnumContrast.BOTH;

        }
        #endregion


        /// <summary>
        /// F is the histogram's value type and is never read; only key presence by word and POS
        /// matters, so the int dictionary from GetBullets and the WordStat histogram from GetSide
        /// share this search.
        /// </summary>
        private List<DeC_ScoredImage> findImages<F>(WordPOSDic<F> keywordHistogram, DeC_ImageData.EnumCutout cutout,  DeC_ImageData.EnumContrast contrast)
        {
            List<DeC_ScoredImage> imageList = new List<DeC_ScoredImage>();

            foreach (DeC_ImageData imageData in _imageListDomainPriority)
            {
          // Images with a null keyword list can never become candidates.
          if (imageData._keywords != null)
                    foreach (Keyword keyword in imageData._keywords)
                    {
                        if (keywordHistogram.containsKey(keyword._word, keyword._posEnum))
                            {
                                bool isCorrectCutout = false;
                                bool isCorrectContrast = false;

                                // Cutout and contrast each match when either side is BOTH or the
                                // two values are equal; a request for Cutout accepts images marked
                                // Cutout or BOTH.
                                if ((cutout == DeC_ImageData.EnumCutout.BOTH) || (imageData._cutout == DeC_ImageData.EnumCutout.BOTH))
                                {
                                    isCorrectCutout = true;
                                }
                                else if (imageData._cutout == cutout)
                                    isCorrectCutout = true;

                                if ((contrast == DeC_ImageData.EnumContrast.BOTH) || (imageData._contrast == DeC_ImageData.EnumContrast.BOTH))
                                {
                                    isCorrectContrast = true;
                                }
                                else if (imageData._contrast == contrast)
                                    isCorrectContrast = true;

                                if (isCorrectCutout)
                                {
                                    if (isCorrectContrast)
                                    {
                                        DeC_ScoredImage scoredImageData = new DeC_ScoredImage();
                                        scoredImageData._imageData = imageData;
                                        scoredImageData._score = 0.00f;
                                        imageList.Add(scoredImageData);
                                        // The break stops at the first qualifying keyword, so each
                                        // image appears at most once and starts with score 0; when
                                        // an image fails cutout or contrast, its later keywords
                                        // fail those same image-level tests.
                                        break;
                                    }
                                }
                            }
                    }
            }

            return imageList;
        }

        public void freeMemory()
        {
            // Clears only the prepared list, not the database; afterwards GetSide always returns
            // null, and GetBullets returns null for any non-empty keyword input.
            _imageListDomainPriority.Clear();
        }
    }
}
