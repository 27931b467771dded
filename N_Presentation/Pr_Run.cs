/*
 * Holds one run of text together with its language, size, style flags, colour, symbol font and
 * click action. A run is filled either from an Office Font2, where each optional property is read
 * inside its own try block so that a failed read is logged and leaves that field at its default,
 * or from a PowerPoint Font, which fills fewer fields. Pr_Paragraph combines each run's length()
 * and _size into a length-weighted font size. getFormatChanges and addChanges build runs that
 * carry only flags: the first marks which formats differ from another run, and the second ORs this
 * run's set formats into a given run.
 */
using System;
using N_EngineGlobals;
using ClientUtilities;
using Microsoft.Office.Core;

namespace N_Presentation
{
    /// <summary>
    /// Run is a work level of type in PowerPoint. A run is just like a chunk in
    /// Natrual Language Processing (NLP). Each Run object has a set of text all or part
    /// of them should receive the same styles.
    /// </summary>
    public class Pr_Run : Pr_Object
    {
        #region Properties
        public MsoLanguageID _languageID;
        public string _text;

        // font properties
        public float _size;
        /// <summary>
        /// Packed RGB value read from Fill.ForeColor.RGB by the Font2 constructor; the PowerPoint
        /// Font constructor leaves it at 0.
        /// </summary>
        public int _foreColor;
        public bool _bold;
        public bool _italic;
        /// <summary>
        /// The PowerPoint Font constructor only produces single-line or no underline, because that
        /// Font exposes underline as a tri-state.
        /// </summary>
        public Microsoft.Office.Core.MsoTextUnderlineType _underlineStyle;

        public bool _shadow;
        public bool _superscript;
        public bool _subscript;
        public Microsoft.Office.Core.MsoTextCaps _caps;
        public bool _doubleStrikeThrough;
        public bool _strikeThrough;

        /// <summary>
        /// None of the constructors here set this, so it stays null unless a caller assigns it.
        /// </summary>
        public Pr_SymbolFont _symbolFont;

        // interactions
        public Pr_Action _mouseClickAction;
        #endregion

        #region Constructors
        /// <summary>
        /// clear() resets the text to "" and the flags to false, but _symbolFont and
        /// _mouseClickAction stay null.
        /// </summary>
        public Pr_Run()
            : base(ObjectType.RUN)
        {
            this.clear();
        }

        public Pr_Run(string text)
            : base(ObjectType.RUN)
        {
            this.clear();
            this._text = text;
        }

        /// <summary>
        /// MemberwiseClone copies the value fields, but the copy shares the same _symbolFont and
        /// _mouseClickAction objects, so changes made to those through the copy also show up on the
        /// original.
        /// </summary>
        public Pr_Run shallowCopy()
        {
            return (Pr_Run)this.MemberwiseClone();
        }

        /// <summary>
        /// Enum fields are reset through the literal 0, not through a named member.
        /// </summary>
        private void clear()
        {
            this._languageID = 0;
            this._text = "";
            this._size = 0;
            this._foreColor = 0;
            this._bold = false;
            this._italic = false;
            this._underlineStyle = 0;
            this._shadow = false;
            this._subscript = false;
            this._superscript = false;
            this._strikeThrough = false;
            this._doubleStrikeThrough = false;
            this._caps = 0;
        }

        /// <summary>
        /// This constructor does not call clear(), so any field it does not set stays at the C#
        /// default (0, false or null). Size, Bold and Italic are read without a guard, so an
        /// exception from any of them leaves the constructor.
        /// </summary>
        public Pr_Run(string text, MsoLanguageID language, Microsoft.Office.Core.MsoTextDirection textDirection,
                     Microsoft.Office.Core.Font2 font2, Pr_Action actionSetting)
            : base(ObjectType.RUN)
        {
            this._text = text;
            this._languageID = language;

            // font
            this._size = font2.Size;
            // Only msoTrue counts; a mixed or msoCTrue state leaves _bold false, and the same rule
            // holds for every tri-state flag below.
            this._bold = font2.Bold == Microsoft.Office.Core.MsoTriState.msoTrue;
            this._italic = font2.Italic == Microsoft.Office.Core.MsoTriState.msoTrue;

            // Each property has its own try block, so a failure in one read does not stop the
            // reads after it.
            try
            {
                this._underlineStyle = font2.UnderlineStyle;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.UnderlineStyle produces:" + ex.ToString());
            }

            try
            {
                // Shadow is a nested object, so the read can fail either on Shadow itself or on
                // Visible.
                this._shadow = font2.Shadow.Visible == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.Shadow produces:" + ex.ToString());
            }

            try
            {
                this._superscript = font2.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.superscript produces:" + ex.ToString());
            }

            try
            {
                this._subscript = font2.Subscript == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.Subscript produces:" + ex.ToString());
            }

            try
            {
                this._caps = font2.Caps;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.Caps produces:" + ex.ToString());
            }

            try
            {
                this._doubleStrikeThrough = font2.DoubleStrikeThrough == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.DoubleStrikeThrough produces:" + ex.ToString());
            }

            try
            {
                this._strikeThrough = font2.StrikeThrough == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.StrikeThrough produces:" + ex.ToString());
            }

            try
            {
                // The colour has to pass through Fill and ForeColor, so any of those steps can
                // throw; the field then stays 0.
                this._foreColor = font2.Fill.ForeColor.RGB;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font2.Fill.ForeColor.RGB produces:" + ex.ToString());
            }

            // action
            this._mouseClickAction = actionSetting;
        }

        /// <summary>
        /// The PowerPoint Font path never sets shadow, caps, the strike-through flags or the
        /// colour, so they keep their C# defaults.
        /// </summary>
        public Pr_Run(string text, MsoLanguageID language, Microsoft.Office.Interop.PowerPoint.PpDirection textDirection,
                     Microsoft.Office.Interop.PowerPoint.Font font, Pr_Action actionSetting)
            : base(ObjectType.RUN)
        {
            this._text = text;
            this._languageID = language;

            // font
            this._size = font.Size;
            this._bold = font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue;
            this._italic = font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue;
            // Example: Underline msoTrue gives msoUnderlineSingleLine, while msoFalse or a mixed
            // value gives msoNoUnderline.
            this._underlineStyle = font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue ? MsoTextUnderlineType.msoUnderlineSingleLine :
                                                                                               MsoTextUnderlineType.msoNoUnderline;
            try
            {
                this._superscript = font.Superscript == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font.Superscript produces:" + ex.ToString());
            }

            try
            {
                this._subscript = font.Subscript == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
                // unusual Run
                Log.WriteLine(Log.MsgType.DEBUG, "Font.Subscript produces:" + ex.ToString());
            }

            // action
            this._mouseClickAction = actionSetting;
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Only style flags count here; size, colour, language and text have no effect on the
        /// result.
        /// </summary>
        public bool isFormatted()
        {
            return this._bold ||
                    this._italic ||
                    this._underlineStyle != MsoTextUnderlineType.msoNoUnderline ||
                    this._shadow ||
                    this._superscript ||
                    this._subscript ||
                    this._caps != MsoTextCaps.msoNoCaps ||
                    this._doubleStrikeThrough ||
                    this._strikeThrough;
        }

        /// <summary>
        /// Returns a fresh run with empty text in which each set flag means that format differs
        /// between this run and runner, not what the format is. Example: this is bold and italic
        /// and runner is only bold, so only change._italic becomes true.
        /// </summary>
        public Pr_Run getFormatChanges(Pr_Run runner)
        {
            Pr_Run change = new Pr_Run();

            if (this._bold != runner._bold)
            {
                change._bold = true;
            }

            if (this._italic != runner._italic)
            {
                change._italic = true;
            }

            // A difference between any two underline styles is recorded as msoUnderlineSingleLine,
            // which serves as a "changed" marker.
            if (this._underlineStyle != runner._underlineStyle)
            {
                change._underlineStyle = MsoTextUnderlineType.msoUnderlineSingleLine;
            }

            if (this._shadow != runner._shadow)
            {
                change._shadow = true;
            }

            if (this._superscript != runner._superscript)
            {
                change._superscript = true;
            }

            if (this._subscript != runner._subscript)
            {
                change._subscript = true;
            }

            // In the same way, any caps difference is marked as msoAllCaps.
            if (this._caps != runner._caps)
            {
                change._caps = MsoTextCaps.msoAllCaps;
            }

            if (this._doubleStrikeThrough != runner._doubleStrikeThrough)
            {
                change._doubleStrikeThrough = true;
            }

            if (this._strikeThrough != runner._strikeThrough)
            {
                change._strikeThrough = true;
            }

            return change;
        }

        /// <summary>
        /// To find out if a run has "private pua" characters of OpenBulllet
        /// </summary>
        /// <returns>true if it does</returns>
        public bool hasPrivateChars()
        {
            // _text must not be null, because foreach over a null string throws. The method
            // returns at the first private-use character it finds.
            foreach (char c in _text)
            {
                if (Char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.PrivateUse)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the UTF-16 code-unit count, so a surrogate pair counts as 2. A null _text throws
        /// here too.
        /// </summary>
        public int length()
        {
            return _text.Length;
        }



        /// <summary>
        /// Works as a one-way OR into changed: flags that are set here are turned on there, and
        /// flags already set on changed are never cleared. Example: an italic run with a double
        /// underline turns on _italic in changed and sets its underline to msoUnderlineSingleLine.
        /// </summary>
        public void addChanges(Pr_Run changed)
        {
            if (this._bold)
            {
                changed._bold = true;
            }

            if (this._italic)
            {
                changed._italic = true;
            }

            if (this._underlineStyle != MsoTextUnderlineType.msoNoUnderline)
            {
                changed._underlineStyle = MsoTextUnderlineType.msoUnderlineSingleLine;
            }

            if (this._shadow)
            {
                changed._shadow = true;
            }

            if (this._superscript)
            {
                changed._superscript = true;
            }

            if (this._subscript)
            {
                changed._subscript = true;
            }

            if (this._caps != MsoTextCaps.msoNoCaps)
            {
                changed._caps = MsoTextCaps.msoAllCaps;
            }

            if (this._doubleStrikeThrough)
            {
                changed._doubleStrikeThrough = true;
            }

            if (this._strikeThrough)
            {
                changed._strikeThrough = true;
            }
        }
        #endregion
    }
}
