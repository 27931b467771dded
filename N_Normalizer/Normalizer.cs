/*
 * Runs normalization passes over each slide of a presentation in a fixed order. Every modifying
 * pass gets the slide in turn. Then the structure passes are tried until the first one that
 * accepts it. Slides past index 1 then go through a divider check, and finally each text box's
 * bullet levels are adjusted. Successful passes are logged at trace level. The pass lists are
 * built once in the constructor and reused for every slide, so their order decides which change or
 * structure wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientUtilities;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class Normalizer
    {
        /// <summary>
        /// List of normalization to execute
        /// </summary>
        private List<INormalizer> NClassesStop;
        /// <summary>
        /// Passes that all run on each slide. Later ones see earlier changes; for example, pictures
        /// are removed before the title pass checks for overlap with pictures.
        /// </summary>
        private List<INormalizer> NClassesContinue;
        /// <summary>
        /// One instance, reused for every slide after index 1.
        /// </summary>
        private DividerSlide CheckDividerSlide;

        /// <summary>
        /// Normalizer constructor
        /// </summary>
        /// <param name="keepImages">
        /// indicate whether images should be preserved or not after normalization
        /// </param>
        public Normalizer( bool keepImages )
        {
            AddStopClasses();
            AddContinueClass();
            CheckDividerSlide = new DividerSlide();
        }

        /// <summary>
        /// Classes of slide structure type
        /// </summary>
        private void AddStopClasses()
        {
            // List order is priority: Normalize stops at the first of these whose Execute returns
            // true, so PictureList is tried before HorizontalList.
            NClassesStop = new List<INormalizer>();
            NClassesStop.Add(new PictureList());
            NClassesStop.Add(new Title_CTitle());
            NClassesStop.Add(new Title_Title());
            NClassesStop.Add(new Title_TextBox());
            NClassesStop.Add(new Title_SubTitle());
            NClassesStop.Add(new VerticalList());
            NClassesStop.Add(new HorizontalList());
            NClassesStop.Add(new HorizontalComparison());
            NClassesStop.Add(new BlockList());
        }

        /// <summary>
        /// Classes that modify the slide
        /// </summary>
        private void AddContinueClass()
        {
            NClassesContinue = new List<INormalizer>();
            NClassesContinue.Add(new Norm_RemovePictures());
            NClassesContinue.Add(new TextboxToTitle());
            NClassesContinue.Add(new Punchline());
            NClassesContinue.Add(new Noteline());
            NClassesContinue.Add(new Norm_SmartArt());
        }

        /// <summary>
        /// Normalizes the presentation
        /// </summary>
        /// <param name="presentation">Presentation to normalize</param>
        public void Normalize(Pr_Presentation presentation)
        {
            foreach (Pr_Slide slide in presentation._pSlides)
            {
                foreach (INormalizer nClass in NClassesContinue)
                {
                    if (nClass.Execute(slide))
                        Log.WriteLine(Log.MsgType.Trace, "Normalize slide no. " + slide._slideIndex + " to " + nClass.ToString());
                }

                // At most one structure pass is applied per slide because of the break below.
                foreach (INormalizer nClass in NClassesStop)
                {
                    if (nClass.Execute(slide))
                    {
                        Log.WriteLine(Log.MsgType.Trace, "Normalize slide no. " + slide._slideIndex + " to " + nClass.ToString());
                        break;
                    }
                }

                // The slide with index 1 never gets the divider check.
                if (slide._slideIndex > 1)
                {
                    if (CheckDividerSlide.Execute(slide))
                        Log.WriteLine(Log.MsgType.Trace, "Change slide no. " + slide._slideIndex + " to divider slide");
                }
                adjustBulletLevel(slide);
            }
        }

        private void adjustBulletLevel(Pr_Slide slide)
        {
            foreach (Pr_SlideObject obj in slide._pObjects)
            {
                if (obj._type == ObjectType.TEXT_BOX)
                    adjustBulletLevel((Pr_TextBox)obj);
            }
        }

        /// <summary>
        /// Works only when the box has at least one unsigned paragraph and at least one signed
        /// bullet at level 1. Paragraphs are cut into groups: each group starts at one paragraph
        /// and takes following paragraphs while they are signed or unsigned at a level above 1. A
        /// new group therefore begins at each later unsigned paragraph at level 1 or below.
        /// </summary>
        private void adjustBulletLevel(Pr_TextBox textBox)
        {
            if (textBox == null || textBox._text == null || textBox._text._pParagraphs == null ||
                !hasBulletsWithoutSign(textBox._text._pParagraphs) ||
                !hasSignedBullets(textBox._text._pParagraphs, 1)) // this is just to improve performance
                return;

            List<Pr_Paragraph> paragraphs = textBox._text._pParagraphs;
            int index = 0;
            while (index < paragraphs.Count)
            {
                List<Pr_Paragraph> sublist = new List<Pr_Paragraph>() { paragraphs[index++] };

                while (index < paragraphs.Count &&
                        (paragraphs[index]._bulletType != BulletSignType.NONE ||
                        (paragraphs[index]._bulletType == BulletSignType.NONE &&
                        paragraphs[index]._bulletLevel > 1)))
                {
                    sublist.Add(paragraphs[index++]);
                }

                // Within a group that has a signed level-1 bullet, each unsigned paragraph pushes
                // every following paragraph at its level or deeper down one level, stopping at the
                // first shallower one. Levels change as the loop runs, so later checks see the
                // raised values. Example: unsigned 1, signed 1, signed 2 becomes 1, 2, 3.
                if (hasSignedBullets(sublist, 1))
                {
                    for (int i = 0; i < sublist.Count; i++)
                    {
                        Pr_Paragraph paragraph = sublist[i];
                        if (paragraph._bulletType == BulletSignType.NONE)
                        {
                            for (int j = i + 1; j < sublist.Count && sublist[j]._bulletLevel >= paragraph._bulletLevel; j++)
                            {
                                sublist[j]._bulletLevel++;
                            }
                        }
                    }
                }
            }
        }

        private bool hasSignedBullets(List<Pr_Paragraph> paragraphs, int level)
        {
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (paragraph._bulletType != BulletSignType.NONE && paragraph._bulletLevel == level)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// True as soon as one paragraph has no bullet sign; an empty list gives false.
        /// </summary>
        private bool hasBulletsWithoutSign(List<Pr_Paragraph> paragraphs)
        {
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (paragraph._bulletType == BulletSignType.NONE)
                    return true;
            }
            return false;
        }
    }
}
