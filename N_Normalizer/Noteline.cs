/*
 * Moves a short closing line in a smaller font out of the slide's text into a separate
 * Pr_NoteTextBox. Execute branches on the number of text boxes. With one box, NotelineWithOneBox
 * compares the box's last paragraph with the paragraphs returned by getParagraphs(1, 1), and falls
 * back to NotelineWithOneBoxAndObject when fewer than two are returned. With several boxes,
 * NotelineWithFewTextBox tests the lowest box against the common size of the paragraphs that
 * Punchline gathers. In both comparisons the candidate must be more than 20% smaller than the
 * common size.
 */
using System.Linq;
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;

namespace N_Normalizer
{
    public class Noteline : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> textboxs = slide.getObjects(ObjectType.TEXT_BOX);

            if (textboxs == null)
                return false;

            if (textboxs.Count == 1)
                return NotelineWithOneBox(slide, (Pr_TextBox)(textboxs[0]));

            if (textboxs.Count > 1)
                return NotelineWithFewTextBox(slide, textboxs);

            return false;
        }

        private bool NotelineWithOneBox(Pr_Slide slide, Pr_TextBox textbox)
        {
            List<Pr_Paragraph> paragraphs = textbox._text.getParagraphs(1, 1);
            if (paragraphs == null || paragraphs.Count < 2)
                return NotelineWithOneBoxAndObject(slide, textbox);

            // The last entry is dropped so that the common size comes only from the paragraphs
            // before it.
            Pr_Paragraph lastParagraph = paragraphs[paragraphs.Count - 1];
            paragraphs.Remove(lastParagraph);

            float commonSize;
            if (!Punchline.getCommonSize(paragraphs, out commonSize))
                return false;

            List<Pr_Paragraph> allParagraphs = textbox._text.getAllParagraphs();
            // The candidate is the last paragraph of the whole text and must be at bullet level 1.
            // It is removed from the box once it has been moved to the note.
            Pr_Paragraph title = allParagraphs[allParagraphs.Count - 1];

            if (title._bulletLevel != 1)
                return false;

            float titleCommonSize;
            if (!Punchline.getCommonSize(new List<Pr_Paragraph> { title }, out titleCommonSize))
                return false;

            // Rejects the candidate unless it is more than 20% smaller. With commonSize 20 the
            // limit is -4, so a candidate size of 15 (difference -5) passes and 16 (difference -4)
            // is rejected.
            if (titleCommonSize - commonSize >= commonSize * -0.2f)
                return false;

            // The note gets a fresh ID, Top 450 and Left 50 (by the constructor order used in
            // CreateNotelineObject), and zero width and height.
            Pr_NoteTextBox notelineTextBox = new Pr_NoteTextBox(slide.GetObjectNewID(), 450, 50, 0, 0);
            notelineTextBox._text._pParagraphs.Add(title);
            notelineTextBox._text.removeBulletSign();
            slide._pObjects.Add(notelineTextBox);
            textbox._text._pParagraphs.Remove(title);
            return true;
        }

        private bool NotelineWithOneBoxAndObject(Pr_Slide slide, Pr_TextBox textbox)
        {
            List<ObjectType> otherObjectsToExclude = new List<ObjectType> 
            { 
                ObjectType.PICTURE,
                ObjectType.TABLE
            };
            // This path applies only when the slide also holds a picture or a table and the box
            // has one paragraph, with getNumOfParagraphs(1) also one. The text must have no bullet
            // sign and a median font size of at most 20.
            if (!slide.hasObjects(otherObjectsToExclude))
                return false;
            if (textbox._text.getNumOfParagraphs() != 1)
                return false;
            if (textbox._text.getNumOfParagraphs(1) != 1)
                return false;
            if (textbox._text.hasBulletSign())
                return false;
            if (textbox._text.textMedianFontSize() > 20)
                return false;
            // The whole box becomes the note, keeping its ID and bounds.
            slide._pObjects.Add(CreateNotelineObject(textbox));
            slide._pObjects.Remove(textbox);
            return true;
        }

        private bool NotelineWithFewTextBox(Pr_Slide slide, List<Pr_SlideObject> textboxs)
        {
            Pr_TextBox lowerTextbox = Punchline.GetLowerTextBox(textboxs);
            if (lowerTextbox == null)
                return false;
            if (lowerTextbox._text == null || lowerTextbox._text._pParagraphs == null)
                return false;
            // The lower box must hold exactly one paragraph without a bullet sign.
            if (lowerTextbox._text._pParagraphs.Count != 1)
                return false;
            if (lowerTextbox._text.hasBulletSign() == true)
                return false;
            List<Pr_Paragraph> prs = Punchline.GetAllParagraphs(textboxs, lowerTextbox);
            if (prs == null)
                return false;
            float commonSize;
            if (!Punchline.getCommonSize(prs, out commonSize))
                return false;

            float lowerCommonSize;
            if (!Punchline.getCommonSize(new List<Pr_Paragraph> { lowerTextbox._text._pParagraphs[0] }, out lowerCommonSize))
                return false;

            // This uses the same 20% rule as the one-box case, here applied to the lower box's
            // single paragraph.
            if (lowerCommonSize - commonSize >= commonSize * -0.2f)
                return false;

            slide._pObjects.Add(CreateNotelineObject(lowerTextbox));
            slide._pObjects.Remove(lowerTextbox);
            return true;
        }

        /// <summary>
        /// Builds the note box from the source box's ID and bounds and carries over its text,
        /// analysis and design info, colors, SmartArt flag and shape size.
        /// </summary>
        private Pr_NoteTextBox CreateNotelineObject(Pr_TextBox lowerTextbox)
        {
            Pr_NoteTextBox res =
                new Pr_NoteTextBox(lowerTextbox.ID, lowerTextbox.Top, lowerTextbox.Left, lowerTextbox.Width, lowerTextbox.Height);
            res._text = lowerTextbox._text;
            res._analysisInfo = lowerTextbox._analysisInfo;
            res._designInfo = lowerTextbox._designInfo;
            res._backColor = lowerTextbox._backColor;
            res._foreColor = lowerTextbox._foreColor;
            res._smartartCompatible = lowerTextbox._smartartCompatible;
            res._shapeSize = lowerTextbox._shapeSize;
            return res;
        }
    }
}
