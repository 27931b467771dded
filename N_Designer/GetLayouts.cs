/*
 * Matches a slide's objects against the stored layouts that share its scheme style, and keeps the
 * ones that can hold every object. For each candidate, picture objects are handled by count only.
 * The remaining objects are paired one-to-one with layout objects by trying every permutation, and
 * isObjectsMatch scores each pair. A layout's score is the best permutation total, averaged over
 * the slide objects, plus 50 for a SmartArt layout. The winning pairing is written back as
 * MatchSlideObjectID on the database's own layout objects, and the qualified clones are sorted and
 * sorted again into picture subsets.
 */
using ClientUtilities;
using N_Database;
using N_Design;
using N_EngineGlobals;
using N_Presentation;
using System;
using System.Collections.Generic;

namespace N_Designer
{
    public class GetLayouts
    {
        /// <summary>
        /// Shared text-fit scorer used by every title, text box and SmartArt check; _database
        /// supplies the candidates, and its layout objects receive the scores and match IDs.
        /// </summary>
        private TextStatistic _textStat;
        private Database _database;

        /// <summary>
        /// Clones of the qualifying layouts, rebuilt on each computeQualifiedLayouts call and
        /// sorted by DeC_LayoutData's own comparison.
        /// </summary>
        public List<DeC_LayoutData> _qualifiedLayouts;
        public List<DeC_LayoutData> _copyLayouts;
        public List<DeC_LayoutData> _titlePictureLayouts;
        /// <summary>
        /// Each picture list is a subset of _qualifiedLayouts, holding the same clone references;
        /// they stay null until the first computeQualifiedLayouts call.
        /// </summary>
        public List<DeC_LayoutData> _dividerPictureLayouts;
        public List<DeC_LayoutData> _thankyouPictureLayouts;
        public List<DeC_LayoutData> _agendaPictureLayouts;
        /// <summary>
        /// -1 means no text box was paired with a bullet-picture SmartArt; otherwise it holds the
        /// ID of a slide object from the last qualifying layout that made such a pairing, in
        /// database order.
        /// </summary>
        public int _bulletImagesTextBoxID;


        public GetLayouts(Database database)
        {
            _qualifiedLayouts = new List<DeC_LayoutData>();
            _textStat = new TextStatistic();
            _database = database;
            _bulletImagesTextBoxID = -1;
        }
       

        /// <summary>
        /// Returns true when at least one layout of schemeStyleID qualifies; copySlide is only
        /// stamped onto each clone. Calls must not overlap, because match IDs are written into
        /// shared database objects.
        /// </summary>
        internal bool computeQualifiedLayouts(List<Pr_SlideObject> slideObjects, int schemeStyleID, HashSet<int> schemeLayoutStyles, string headerFontName, string bodyFontName, bool copySlide)
        {
            // This must run first: isQualifiedLayout only sets MatchSlideObjectID on layouts that
            // qualify, so stale IDs from the previous slide would otherwise remain on layouts that
            // fail this time.
            Clear();

            float qscore;
            DeC_LayoutData layout;

            foreach (DeC_LayoutData item in this._database._layoutsList)
            {
                if (schemeStyleID == item.StyleID)
                {
                    qscore = isQualifiedLayout(slideObjects, item.Objects, headerFontName, bodyFontName);
                    if (qscore > -1)
                    {
                        // The score is written on the database item before cloning, so a rejected
                        // layout keeps the 0 that Clear gave it.
                        item.Score = CalcLayoutScore(qscore, slideObjects.Count, item.isSmartArt);
                        layout = item.cloneIt();
                        layout._copySlide = copySlide;
                        this._qualifiedLayouts.Add(layout);
                    }
                }
            }



            // These lists are recreated even when nothing qualifies, so a caller sees empty lists
            // rather than the previous slide's results.
            this._titlePictureLayouts = new List<DeC_LayoutData>();
            this._dividerPictureLayouts = new List<DeC_LayoutData>();
            this._agendaPictureLayouts = new List<DeC_LayoutData>();
            this._thankyouPictureLayouts = new List<DeC_LayoutData>();
            string strLayouts;
            if (this._qualifiedLayouts.Count > 0)
            {
                // Sorting comes before the split below, so each picture list keeps the same
                // relative order as _qualifiedLayouts.
                this._qualifiedLayouts.Sort();
                strLayouts = "";
                foreach (DeC_LayoutData item in this._qualifiedLayouts)
                {
                    strLayouts += item.LayoutID + ",";
                }
                Log.WriteLine(Log.MsgType.TEST,"Found " + this._qualifiedLayouts.Count + " Qualified Layouts- " + strLayouts);


                // A layout is placed in at most one picture list. The first of its objects that
                // has any of the four picture types decides which list, because each branch breaks
                // out of the object loop.
                foreach (DeC_LayoutData item1 in this._qualifiedLayouts)
                {
                    foreach (DeTa_LayoutObject item2 in item1.Objects)
                    {
                        if(item2._specialType == SpecialType.TITLE_PICTURE)
                        {
                            this._titlePictureLayouts.Add(item1);
                            break;
                        }
                        if(item2._specialType == SpecialType.DIVIDER_PICTURE)
                        {
                            this._dividerPictureLayouts.Add(item1);
                            break;
                        }
                        if(item2._specialType == SpecialType.AGENDA_PICTURE)
                        {
                            this._agendaPictureLayouts.Add(item1);
                            break;
                        }
                        if(item2._specialType == SpecialType.THANKYOU_PICTURE)
                        {
                            this._thankyouPictureLayouts.Add(item1);
                            break;
                        }
                    }
                }
                return true;
            }
            else
            {
                Log.WriteLine(Log.MsgType.TEST, "No Qualified layouts found");
                return false;
            }
        }

        /// <summary>
        /// Also resets every database layout, not only those of the current style, since the loop
        /// in computeQualifiedLayouts reads scores and match IDs from the whole list.
        /// </summary>
        private void Clear()
        {
            this._qualifiedLayouts = new List<DeC_LayoutData>();
            this._bulletImagesTextBoxID = -1;
            foreach (DeC_LayoutData item in _database._layoutsList)
            {
                item.Score = 0;
                foreach (DeTa_LayoutObject item2 in item.Objects)
                {
                    item2.MatchSlideObjectID = 0;
                }
            }
        }

        /// <summary>
        /// slideObjNum is the unfiltered count, so pictures count toward it. Example: qscore 30
        /// over 3 objects on a SmartArt layout gives 50 + 30/3 = 60.
        /// </summary>
        private float CalcLayoutScore(float qscore, int slideObjNum, bool isSmartArt)
        {
            float code = 0;
            if (isSmartArt)  code += 50;
            
            //larger should be better
            code += (qscore/slideObjNum);

            return code;
        }

        /// <summary>
        /// Returns -1 when the layout cannot hold the slide, otherwise the best total pair score,
        /// which is 0 when only pictures were present. Only a success writes the pairing back.
        /// </summary>
        private float isQualifiedLayout(List<Pr_SlideObject> slideObjects, List<DeTa_LayoutObject> layoutObjects, string headerFontName, string bodyFontName)
        {
            // These are shallow copies. The picture filter can remove items from them without
            // touching the callers' lists, but MatchSlideObjectID below lands on the shared layout
            // objects.
            List<Pr_SlideObject> SlideObjects = CopySlideObjects(slideObjects);
            List<DeTa_LayoutObject> LayoutObjects = CopyLayoutObjects(layoutObjects);
            
            //Filter PictureObjects
            if (!this.filterPictureObjects(SlideObjects, LayoutObjects))
            {
                // The slide has more pictures than the layout has picture slots.
                return -1;
            }

            //Filter SmartArt Objects & Pr_PictureList
            if (SlideObjects.Count != LayoutObjects.Count)
            {
                // After pictures are removed, every remaining slide object needs exactly one
                // layout object, because the pairing below is a full permutation.
                return -1;
            }
            if (SlideObjects.Count == 0 && LayoutObjects.Count == 0)
            {
                return 0;
            }

            // Produces N! orderings (for example 120 for 5 objects), each giving a layout index
            // for every slide object.
            Permutation permutation = new Permutation(SlideObjects.Count);

            float maxScore = -1;
            Permutation.Line maxL=null;
            foreach (Permutation.Line item in permutation.Lines)
            {
                item.Score = 0;
                for (int j = 0; j < SlideObjects.Count; j++)
                {
                    // P holds 1-based layout indexes, hence the -1. Pair scores are summed until
                    // one pair rejects, which marks the whole ordering as -1.
                    float score = isObjectsMatch(LayoutObjects[item.P[j]-1], SlideObjects[j], headerFontName, bodyFontName);
                    if (score > -1)
                    {
                        item.Score += score;
                    }
                    else
                    {
                        item.Score = -1;
                        break;
                    }
                }
                // The strict > keeps the first of several tied orderings. A total of 0 still wins,
                // because maxScore starts at -1.
                if(item.Score > -1 && item.Score > maxScore)
                {
                    maxScore = item.Score;
                    maxL = item;
                }
            }

            if (maxScore > -1)
            {
                for (int j = 0; j < SlideObjects.Count; j++)
                {
                    // Records the winning pairing only. Pair checks run for every permutation, so
                    // recording inside isObjectsMatch would leave IDs from pairings that lost.
                    LayoutObjects[maxL.P[j] - 1].MatchSlideObjectID = SlideObjects[j].ID;
                    DeTa_SmartArt lSmartArt = LayoutObjects[maxL.P[j] - 1] as DeTa_SmartArt;
                    if (lSmartArt != null && SlideObjects[j]._type == ObjectType.TEXTBOX && lSmartArt.PictureType == DeTa_SmartArt.SmartArtPicType.BULLET)
                    {
                        this._bulletImagesTextBoxID = SlideObjects[j].ID;
                    }
                }
                return maxScore;
            }
            else
            {
                return -1;
            }
            

        }
      
        
        /// <summary>
        /// Scores one slide object against one layout object of a compatible type. Any other type
        /// combination falls through to -1, so a score is always either -1 or a non-negative fit
        /// value.
        /// </summary>
        private float isObjectsMatch(DeTa_LayoutObject layoutObject,Pr_SlideObject slideObject,string headerFontName,string bodyFontName)
        {
            // Centre titles and titles use the header font, while subtitles use the body font.
            if (slideObject._type == ObjectType.CENTER_TITLE && layoutObject.Type == ObjectType.CENTER_TITLE)
            {
                Pr_CenterTitle sCenterTitle = slideObject as Pr_CenterTitle;
                DeTa_CenterTitle lCenterTitle = layoutObject as DeTa_CenterTitle;
                
                return this._textStat.CheckTitle(sCenterTitle.getTextLine(),lCenterTitle._width,lCenterTitle._height,lCenterTitle.FontSize,lCenterTitle.FontStyle,headerFontName);
            }
            else if (slideObject._type == ObjectType.SUB_TITLE && layoutObject.Type == ObjectType.SUB_TITLE)
            {
                Pr_Subtitle sSubtitle = slideObject as Pr_Subtitle;
                DeTa_SubTitle lSubtitle = layoutObject as DeTa_SubTitle;
                
                return this._textStat.CheckTitle(sSubtitle.getTextLine(), lSubtitle._width, lSubtitle._height, lSubtitle.FontSize, lSubtitle.FontStyle, bodyFontName);
            }
            else if (slideObject._type == ObjectType.TITLE && layoutObject.Type == ObjectType.TITLE)
            {
                Pr_Title sTitle = slideObject as Pr_Title;
                DeTa_Title lTitle = layoutObject as DeTa_Title;
                return this._textStat.CheckTitle(sTitle.getTextLine(), lTitle._width, lTitle._height, lTitle.FontSize, lTitle.FontStyle, headerFontName);
            }
            else if (slideObject._type == ObjectType.TEXTBOX && layoutObject.Type == ObjectType.TEXTBOX)
            {
                Pr_TextBox sTextBox = slideObject as Pr_TextBox;
                DeTa_TextBox lTextBox = layoutObject as DeTa_TextBox;
                // A bullet text box is any layout text box whose bullet sign type is not NONE.
                bool hasBullet = sTextBox._text.hasBulletSign();
                bool isBullettextBox = lTextBox._bulletSignType == BulletSignType.NONE ? false : true;
                // Bulleted slide text cannot go into a plain layout box, but plain text may go
                // into a bullet box.
                if (!isBullettextBox)
                {
                    if (hasBullet)
                    {   
                        return -1;
                    }
                }
                // CheckFontSize returns a value from 0 to 10, and the fit score from CheckTextBox
                // is added to it.
                float sub1 = CheckFontSize(sTextBox._text, lTextBox._fontSize);
                if (sub1 == -1)
                    return -1;
                float sub2 = this._textStat.CheckTextBox(sTextBox._text.getTextAsStrings(0),isBullettextBox, lTextBox._width, lTextBox._height, lTextBox._fontSize, lTextBox._fontStyle, bodyFontName);
                if (sub2 == -1)
                {
                    return -1;
                }
                return sub2 + sub1;
            }
            else if (slideObject._type == ObjectType.TEXTBOX && layoutObject.Type == ObjectType.SMARTART)
            {
                Pr_TextBox sTextBox = slideObject as Pr_TextBox;
                DeTa_SmartArt lSmartArt = layoutObject as DeTa_SmartArt;
                
                
                // The slide text box is refused when its SmartArt group is not GEN,
                // getNumOfParagraphs(1) is above one, and hasBulletSignAllParagraphs(1) is false.
                if (
                    sTextBox._designInfo.SmartArtGroup != DeTa_SmartArt.SmartArtGroups.GEN  // Smart art slide allow single line img or onlyl texts
                    && sTextBox._text.getNumOfParagraphs(1) > 1     // if there are not pictures the all bullets are L1 no children L2
                     && !sTextBox._text.hasBulletSignAllParagraphs(1)
                   )
                {
                    return -1;
                }
                
                if(!sTextBox._smartartCompatible)
                {
                    return -1;
                }
                

                

                // Same 0 to 10 font-size score as for text boxes, measured here against the
                // SmartArt font size.
                float sub3 = this.CheckFontSize(sTextBox._text, lSmartArt.FontSize);
                if (sub3 == -1)
                {
                    return -1;
                }

                int maxLevel = sTextBox._text.getMaxSubBulletLevel();
                List<TextStatistic.BulletTextforSA> list = GetBulletTextForSA(sTextBox._text._pParagraphs);
                // Paragraphs are grouped into level-1 bullets with their children, so the fit
                // check can count them against MaxBullets and the SmartArt type.
                float sub4 = this._textStat.CheckTextBoxToSmartArt(list, maxLevel, lSmartArt._width, lSmartArt._height, lSmartArt.FontSize, lSmartArt.FontStyle, bodyFontName, lSmartArt.PPTSmartArtType, lSmartArt.MaxBullets);
                if (sub4 == -1)
                {
                    return -1;
                }
                // A +100 bonus goes to a SmartArt whose group equals the one recorded in the
                // slide's design info, so it outranks other fits that only pass.
                if (DeTa_SmartArt.GetSmartArtGroup(lSmartArt.PPTSmartArtType) == sTextBox._designInfo.SmartArtGroup)
                {
                    sub4 += 100;
                }

                // The text box paired with a bullet-picture SmartArt is recorded by isQualifiedLayout
                // from the winning assignment only.
                
                


                return sub4 + sub3;
            }
            else if (slideObject._type == ObjectType.PUNCH_TEXTBOX && layoutObject.Type == ObjectType.PUNCH_TEXTBOX)
            {
                Pr_PunchTextBox sTextBox = slideObject as Pr_PunchTextBox;
                DeTa_PunchTextBox lTextBox = layoutObject as DeTa_PunchTextBox;
                


                // Punch and notes boxes are always measured as non-bullet text, with no font-size
                // component.
                float sub1 = this._textStat.CheckTextBox(sTextBox._text.getTextAsStrings(0), false, lTextBox._width, lTextBox._height, lTextBox._fontSize, lTextBox._fontStyle, bodyFontName);
                return sub1;
            }
            else if (slideObject._type == ObjectType.NOTES_TEXTBOX && layoutObject.Type == ObjectType.NOTES_TEXTBOX)
            {
                Pr_NoteTextBox sTextBox = slideObject as Pr_NoteTextBox;
                DeTa_NoteTextBox lTextBox = layoutObject as DeTa_NoteTextBox;
                
                float sub1 = this._textStat.CheckTextBox(sTextBox._text.getTextAsStrings(0),false, lTextBox._width, lTextBox._height, lTextBox._fontSize, lTextBox._fontStyle, bodyFontName);
                return sub1;
            }
            else if (slideObject._type == ObjectType.GALLERY && layoutObject.Type == ObjectType.GALLERY)
            {
                // The gallery slot must be at least 80% of the slide object's width and height.
                // Example: a slide object 100 wide needs a slot of 80 or more.
                if(layoutObject._width < (slideObject.Width*0.8F) || layoutObject._height < (slideObject.Height*0.8F))
                {
                    return -1;
                }

                // Since gallery is  a layout for image, the more closer the size of gallery layout to the slide gallery object
                // the higher the score should be to prioritize finding a closer matched design
                float diffWidth= (float)Math.Abs(Math.Truncate(layoutObject._width - slideObject.Width));
                // Differences are truncated to whole units, so gaps under 1 count as exact.
                float diffHeight = (float)Math.Abs(Math.Truncate(layoutObject._height - slideObject.Height));
                // Worked example: a 100x80 slot against a 100x78 object gives 0.5 + 0.5/2 = 0.75,
                // times 10 = 7.5. An exact fit gives the maximum of 10.
                float diffWidthScore = (diffWidth == 0) ? 0.5F : 0.5F / diffWidth;
                float diffHeightScore = (diffHeight == 0) ? 0.5F : 0.5F / diffHeight;
                return (diffWidthScore + diffHeightScore) * 10;
            }
            else if (slideObject._type == ObjectType.PICTURE_LIST && layoutObject.Type == ObjectType.SMARTART)
            {
                DeTa_SmartArt lSmartArt = layoutObject as DeTa_SmartArt;
                Pr_PictureList sTextBox = slideObject as Pr_PictureList;

                // Picture lists only go into these five SmartArt types.
                if (lSmartArt.PPTSmartArtType != DeTa_SmartArt.PPTSmartArtTypes.HIERARCHY  // Print lists should be allowed in vertical or horizontal lists SAs
                    && lSmartArt.PPTSmartArtType != DeTa_SmartArt.PPTSmartArtTypes.BACKGROUND_LIST 
                    && lSmartArt.PPTSmartArtType != DeTa_SmartArt.PPTSmartArtTypes.BACKGROUND_HORIZ
                    && lSmartArt.PPTSmartArtType != DeTa_SmartArt.PPTSmartArtTypes.TABLE_VERT
                    && lSmartArt.PPTSmartArtType != DeTa_SmartArt.PPTSmartArtTypes.TABLE_HORIZ)
                {
                    return -1;
                }

                // Each caption needs its own bullet, so more captions than MaxBullets rejects the
                // layout.
                if(sTextBox._pictureList.Count > lSmartArt.MaxBullets)
                {
                    return -1;
                }

                int maxLevel=0;
                List<Pr_Paragraph> list = new List<Pr_Paragraph>();
               
                // Each caption with text contributes one joined paragraph, and the deepest
                // sub-bullet level across them is kept. Captions without text are skipped here but
                // still counted above.
                foreach(Pr_PictureList.Caption caption in sTextBox._pictureList)
                {
                    if(caption._text !=null)
                    {
                        list.Add(caption._text.getJoinedParagraphs());
                        int num=caption._text.getMaxSubBulletLevel();
                        if(num > maxLevel)
                        {
                        	maxLevel = num;
                        }
                    }
                }


                List<TextStatistic.BulletTextforSA> list1 = GetBulletTextForSA(list);

                // Unlike the text-box path, there is no font-size component and no group bonus.
                float sub1 = this._textStat.CheckTextBoxToSmartArt(list1, maxLevel, lSmartArt._width, lSmartArt._height, lSmartArt.FontSize, lSmartArt.FontStyle, bodyFontName, lSmartArt.PPTSmartArtType, lSmartArt.MaxBullets);
                return sub1;
            }

            

            return -1;
        }

        /// <summary>
        /// Groups a flat paragraph list into level-1 entries, each with its following lower-level
        /// paragraphs. Example: L1 "A", L2 "a1", L2 "a2", L1 "B" gives {A: a1, a2} and {B: none}.
        /// </summary>
        private List<TextStatistic.BulletTextforSA> GetBulletTextForSA(List<Pr_Paragraph> paragraphs)
        {
            List<TextStatistic.BulletTextforSA> list = new List<TextStatistic.BulletTextforSA>();
            TextStatistic.BulletTextforSA item = null;
            bool isL1Found = false;
            foreach(Pr_Paragraph paragraph in paragraphs)
            {

                // A new level-1 paragraph closes the pending entry and adds it before starting the
                // next one.
                if(paragraph._bulletLevel==1)
                {
                    if(isL1Found)
                        list.Add(item);
                    item = new TextStatistic.BulletTextforSA();
                    item.BulletL1 = paragraph.getText();
                    isL1Found = true;
                }
                else if(item!=null)
                {
                    // Paragraphs that come before the first level-1 paragraph are dropped, because
                    // item is still null.
                    item.BulletsL2.Add(paragraph.getText());
                }
                


            }
            // Adds the last pending entry. With no level-1 paragraph at all, the result is empty.
            if(isL1Found)
                list.Add(item);
                
            return list;
        }

        /// <summary>
        /// Pictures are not paired individually. The layout passes when it has at least as many
        /// picture objects as the slide, and then every picture is stripped from both lists, which
        /// this method changes in place.
        /// </summary>
        private bool filterPictureObjects(List<Pr_SlideObject> slideObjs, List<DeTa_LayoutObject> layoutObjs)
        {
            ///filter Picture
            List<Pr_SlideObject> pictureSlideObjs = slideObjs.FindAll(delegate (Pr_SlideObject obj)
                {
                    if (obj._type == ObjectType.PICTURE)
                    {
                        return true;
                    }
                    return false;
                });

            List<DeTa_LayoutObject> pictureLayoutObjs = layoutObjs.FindAll(delegate (DeTa_LayoutObject obj)
                {
                    if (obj.Type == ObjectType.PICTURE)
                    {
                        return true;
                    }
                    return false;
                });

            // Example: 2 slide pictures against 3 layout pictures passes, but 3 against 2 fails.
            if (pictureSlideObjs.Count <= pictureLayoutObjs.Count)
            {
                slideObjs.RemoveAll(delegate (Pr_SlideObject obj)
                    {
                        if (obj._type == ObjectType.PICTURE)                     
                        {
                            return true;
                        }
                        return false;
                    });

                layoutObjs.RemoveAll(delegate (DeTa_LayoutObject obj)
                    {
                        if (obj.Type == ObjectType.PICTURE)
                        {
                            return true;
                        }
                        return false;
                    });

                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for PICTURE slide objects, the same test the anonymous delegates in
        /// filterPictureObjects apply.
        /// </summary>
        private bool PredicateSlidePicture(Pr_SlideObject obj)
        	{
            	if (obj._type == ObjectType.PICTURE)
                	{
                    		return true;
                	}
            	return false;
            }
		/// <summary>
		/// True only for PICTURE layout objects.
		/// </summary>
		private bool PredicateLayoutPicture(DeTa_LayoutObject obj)
			{
            	if (obj.Type == ObjectType.PICTURE)
               {
                    return true;
                }
            return false;
            }
        
        
        /// <summary>
        /// Builds a new list holding the same object references.
        /// </summary>
        private List<DeTa_LayoutObject> CopyLayoutObjects(List<DeTa_LayoutObject> layoutObjects)
        {
            List<DeTa_LayoutObject> newLayoutObj = new List<DeTa_LayoutObject>();
            foreach (DeTa_LayoutObject item in layoutObjects)
            {
                newLayoutObj.Add(item);
            }
            return newLayoutObj;
        }

        private List<Pr_SlideObject> CopySlideObjects(List<Pr_SlideObject> slideObjects)
        {
            List<Pr_SlideObject> newSlideObj = new List<Pr_SlideObject>();
            foreach (Pr_SlideObject item in slideObjects)
            {
                newSlideObj.Add(item);
            }
            return newSlideObj;
        }

        /// <summary>
        /// Compares the text's median font size with the layout size and returns a score from 0 to
        /// 10 that peaks when they are equal. Example: 18 against 24 gives 0.75, scoring 7.5; 30
        /// against 20 gives 1.5, scoring 6.67.
        /// </summary>
        private float CheckFontSize(Pr_Text text, int layoutFontSize)
        {
            float subScore;
            float fontSize = text.textMedianFontSize();
            float rate = fontSize / layoutFontSize;
            if (rate == 0) return 0;
            // Sizes at half or less, or at double or more, score 0 instead of rejecting.
            if (rate <= 0.5 || rate >= 2)
            {
                return 0;
            }
            if (rate > 1)
            {
                subScore = (1 / rate) * 10;
            }
            else
            {
                subScore = rate * 10;
            }

            return subScore;
        }
    }

    /// <summary>
    /// Lists every ordering of 1..N as Line entries.
    /// </summary>
    class Permutation
    {
        /// <summary>
        /// Recursion depth counter that visit shares across calls. It is reset before each run, and
        /// it equals the number being placed at the current position.
        /// </summary>
        private int level = -1;
        public List<Line> Lines;
        public Permutation(int N)
        {
            this.Lines = new List<Line>();
            this.Create(N);
        }

        private void Create(int N)
        {
            switch (N)
            {
                // N=0 only logs an error and leaves Lines empty. isQualifiedLayout returns before
                // reaching this case.
                case 0:
                    Log.WriteLine(Log.MsgType.ERROR, "ERROR N=0");
                    break;
                case 1:
                    Line line1 = new Line(N);
                    line1.P[0] = 1;
                    this.Lines.Add(line1);
                    break;
                case 2:
                    this.CreateTwo();
                    break;
                default:
                    int[] value = new int[N];
                    for (int i = 0; i < N; i++)
                        value[i] = 0;
                    // Starting at -1 makes the first visit a level-0 call that places no number.
                    // The loop inside it then fills the positions with 1, 2 and onward.
                    this.level = -1;
                    this.visit(value, N, 0);
                    break;
            }

        }

        /// <summary>
        /// P[j] is the 1-based layout index given to slide object j, and Score is filled in by the
        /// caller.
        /// </summary>
        public class Line
        {
            public int[] P;
            public float Score;

            public Line(int N)
            {
                this.P = new int[N];
            }
        }

        /// <summary>
        /// Places the number level at position k, then recurses into every position still 0.
        /// Position k is cleared again on return, so each complete fill yields one permutation. For
        /// N=3 the first lines are [1,2,3] and [1,3,2].
        /// </summary>
        private void visit(int[] value, int N, int k)
        {
            level++;
             value[k] = level;
             // Once level reaches N, every position holds a distinct number from 1 to N, and a
             // copy is stored because value is reused.
             if (level == N)
             {
                Line line = new Line(N);
                for(int i=0;i<N;i++)
                {
                    line.P[i] = value[i];
                }
                 this.Lines.Add(line);
             }
             else
             {
                 for (int i = 0; i < N; i++)
                 {
                     if (value[i] == 0)
                     {
                         visit(value, N, i);
                    }
                }
            }
            // Backtracking frees this position and number for the sibling branches.
            level--;
            value[k] = 0;

        }

        /// <summary>
        /// Both orderings of two objects, written out directly.
        /// </summary>
        private void CreateTwo()
        {
            Line line = new Line(2);
            line.P[0] = 1;
            line.P[1] = 2;
            this.Lines.Add(line);

            line = new Line(2);
            line.P[0] = 2;
            line.P[1] = 1;
            this.Lines.Add(line);
        }
       
    }
}
