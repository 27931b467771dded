using System.Collections.Generic;

namespace N_Presentation
{
    public class Pr_Slide : Pr_Object
    {
        #region Properties
        public List<Pr_SlideObject> _pObjects;
        public N_Design.De_Slide _designInfo;           // design info filled by module DesignProducer
        public N_Analysis.An_Slide _analysisInfo;       // analysis info filled by module ContentAnalyzer
        public Prc_SlideMessages _slideMessages;        // messages that ContentCleaner sends to NativeAgent and subsequently to HTML

        public int _slideIndex;
        public Pr_Notes _slideNotes;
        /// <summary>
        /// Starts as an empty set, so freeMemory and callers never meet null here.
        /// </summary>
        public HashSet<int> _cleanerRemoveObjIds = new HashSet<int>();
        public Pr_Tags _slideTags = new Pr_Tags();
        #endregion

        #region Constructors

        public Pr_Slide()
            : base(N_EngineGlobals.ObjectType.SLIDE)
        {
            this._pObjects = new List<Pr_SlideObject>();
            this._slideMessages = new Prc_SlideMessages();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns on the first match; false for a slide with no objects.
        /// </summary>
        public bool hasObject(N_EngineGlobals.ObjectType type)
        {
            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == type)
                    return true;
            }

            return false;
        }

        public bool hasObjects(List<N_EngineGlobals.ObjectType> types)
        {
            foreach (Pr_SlideObject obj in _pObjects)
            {
                // Any one object whose type is in the list is enough; an empty list always gives
                // false.
                if (types.Contains(obj._type))
                    return true;
            }

            return false;
        }

        public bool hasOtherObjects(List<N_EngineGlobals.ObjectType> types)
        {
            foreach (Pr_SlideObject obj in _pObjects)
            {
                // True as soon as one object's type is outside the list, so an empty list gives
                // true for any non-empty slide.
                if (!types.Contains(obj._type))
                    return true;
            }

            return false;
        }

        public List<Pr_SlideObject> getObjects(N_EngineGlobals.ObjectType type)
        {
            List<Pr_SlideObject> matchList = new System.Collections.Generic.List<Pr_SlideObject>();

            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == type)
                    matchList.Add(obj);
            }

            // Returns null rather than an empty list when nothing matches, so callers must check
            // for null.
            if (matchList.Count > 0)
                return matchList;

            return null;
        }

        /// <summary>
        /// This function combines all textboxes on a slide into one 
        /// This function is useful when textboxes have different heights
        /// but compose one SmartArt group. For example
        ///               Title
        ///           text  text  text  
        /// is composed by 6 textboxes
        /// Based on the group type of the slide, 
        /// this function combines all textboxes into one
        /// </summary>
        public void CombineAllTextBoxes(N_Design.DeTa_SmartArt.SmartArtGroups saType)
        {
            List<CTextBox> TextBoxes = new List<CTextBox>();

            // collect all the textboxes
            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
                {
                    Pr_TextBox textbox = obj as Pr_TextBox;
                    CTextBox saTextBox = new CTextBox();
                    // Vertical tables order boxes left to right; every other group orders them top
                    // to bottom.
                    if (saType == N_Design.DeTa_SmartArt.SmartArtGroups.VERTICAL_TABLE)
                    {
                        saTextBox.Cordination = textbox.Left;
                    }
                    else
                    {
                        saTextBox.Cordination = textbox.Top;
                    }

                    saTextBox.TextBox = textbox;

                    TextBoxes.Add(saTextBox);
                }
            }

            // utilize the IComparable<CTextBox> that sorts by cordination
            TextBoxes.Sort();

            // this is the case there are multiple textboxes in one line
            if (saType == N_Design.DeTa_SmartArt.SmartArtGroups.BASIC_MATRIX)
            {
                // Bubble pass: boxes whose tops differ by under 20 points count as one row and are
                // reordered left to right. Tops 100 and 112 with lefts 300 and 50 swap.
                for (int i = 0; i < TextBoxes.Count; i++)
                {
                    for (int j = 0; j < TextBoxes.Count - 1; j++)
                    {
                        CTextBox box1 = TextBoxes[j];
                        CTextBox box2 = TextBoxes[j + 1];
                        if (System.Math.Abs(box1.TextBox.Top - box2.TextBox.Top) < 20f && box1.TextBox.Left > box2.TextBox.Left)
                        {
                            TextBoxes[j] = box2;
                            TextBoxes[j + 1] = box1;
                        }
                    }
                }
            }
            // re-organize the textbox order
            // collect all the runs
            Pr_TextBox combinedBox = new Pr_TextBox(GetObjectNewID(), 100f,
                                                    36f,
                                                    648f,
                                                    360f);
            
            combinedBox._designInfo.SmartArtGroup = saType;
            foreach (CTextBox tbox in TextBoxes)
            {
                // Paragraph objects are shared with the original boxes, not copied.
                combinedBox._text._pParagraphs.AddRange(tbox.TextBox._text._pParagraphs);
            }

            // clean out all the textboxes
            _pObjects.RemoveAll(PredicateTextBox);

            // add our combined new textbox
            _pObjects.Add(combinedBox);
        }

        /// <summary>
        /// Its only purpose is to help RemoveAll eliminate all the textboxes
        /// </summary>
        /// <param name="obj"> any Pr_SlideObject, not necessarily textboxes</param>
        /// <returns>true if it is a textbox</returns>
        private bool PredicateTextBox(Pr_SlideObject obj)
        {
            if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
            {
                return true;
            }
            
            return false;
        }


        /// <summary>
        /// gets all the rectangle textboxes' x values
        /// </summary>
        /// <returns>list of x values, or null if no textbox</returns>
        public List<float> GetTextBoxesX()
        {
            List<float> _X = new List<float>();

            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
                {
                    Pr_TextBox box = obj as Pr_TextBox;
                    // Centred text reports the shape's left edge instead of the box's left.
                    if (box._text.getAlignment() != Pr_Paragraph.TextAlignment.Center)
                    {
                        _X.Add(box.Left);
                    }
                    else
                    {
                        _X.Add(box._shapeSize._left);
                    }
                }
            }

            if (_X.Count > 0)
                return _X;

            return null;
        }


        /// <summary>
        /// gets all the rectangle textboxes' y value
        /// </summary>
        /// <returns>list of y values, or null if no textbox</returns>
        public List<float> GetTextBoxesY()
        {
            List<float> _Y = new List<float>();

            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
                {
                    _Y.Add(obj.Top);
                }
            }

            if (_Y.Count > 0)
                return _Y;

            return null;
        }

        /// <summary>
        /// gets all the rectangle textboxes' width value
        /// </summary>
        /// <returns>list of width values, or null if no textbox</returns>
        public List<float> GetTextBoxesWidth()
        {
            List<float> _width = new List<float>();

            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
                {
                    _width.Add(obj.Width);
                }
            }

            if (_width.Count > 0)
                return _width;

            return null;
        }

        /// <summary>
        /// gets all the rectangle textboxes' height value
        /// </summary>
        /// <returns>list of height values, or null if no textbox</returns>
        public List<float> GetTextBoxesHeight()
        {
            List<float> _height = new List<float>();

            foreach (Pr_SlideObject obj in this._pObjects)
            {
                if (obj._type == N_EngineGlobals.ObjectType.TEXT_BOX)
                {
                    _height.Add(obj.Height);
                }
            }

            if (_height.Count > 0)
                return _height;

            return null;
        }

        public Pr_SlideObject GetObjectByID(int id)
        {
            foreach (Pr_SlideObject obj in _pObjects)
            {
                if (obj.ID == id)
                {
                    return obj;
                }
            }

            return null;
        }

        public int GetObjectNewID()
        {
            // Search starts at 1000 and steps up until no object uses the ID. With 1000 and 1001
            // taken it returns 1002.
            int newID = 1000;
            bool goodID = true;
            while (goodID)
            {
                // Each increment forces another full scan, so an ID taken earlier in the list is
                // still caught.
                goodID = false;
                foreach (Pr_SlideObject obj in this._pObjects)
                {
                    if (obj.ID == newID)
                    {
                        goodID = true;
                        newID++;
                    }
                }
            }

            return newID;
        }

        /// <summary>
        /// Objects are dropped but not freed one by one; only the attached info objects get
        /// freeMemory.
        /// </summary>
        public void freeMemory()
        {
            if (this._pObjects != null)
            {
                this._pObjects.Clear();
            }

            if (this._designInfo != null)
            {
                this._designInfo.freeMemory();
            }

            if (this._analysisInfo != null)
            {
                this._analysisInfo.freeMemory();
            }

            if (this._slideMessages != null)
            {
                this._slideMessages.freeMemory();
            }

            if (_cleanerRemoveObjIds != null)
            {
                _cleanerRemoveObjIds.Clear();
            }

            if (_slideNotes != null)
            {
                _slideNotes.freeMemory();
            }

            if (_slideTags != null)
            {
                _slideTags.freeMemory();
            }
        }
        #endregion
    }
    /// <summary>
    /// This class is necessary in order to make a textbox on a slide sortable 
    /// by one of their cordination: top or left. 
    /// </summary>
    class CTextBox : System.IComparable<CTextBox>
    {
        public Pr_TextBox TextBox;
        public float Cordination;

        /// <summary>
        /// Orders by the chosen coordinate only; the text box itself plays no part.
        /// </summary>
        public int CompareTo(CTextBox other)
        {
            return this.Cordination.CompareTo(other.Cordination);
        }
    }
}
