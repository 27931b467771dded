using System;

namespace N_Presentation
{
    /// <summary>
    /// The "PpActionType" Enum defines many kinds of actions
    /// but we only care about PpActionNamedSlideShow and PpActionHyperlink, the reset
    /// are not usable to our native export engine. In another word, if we want to keep 
    /// the interactivity of Flash or HTML output, we should not convert the 
    /// buttons or hyperlink(s) to any static images or lost its clickable property
    /// Action class is used by Run class only 
    /// </summary>
    public class Pr_Action
    {
        public Microsoft.Office.Interop.PowerPoint.PpActionType _actionType;
        /// <summary>
        /// Strings start empty; the hyperlink stays null until set.
        /// </summary>
        public string _runProgram = "";
        public string _oleActionVerb = "";
        public string _namedSlideShow = "";
        public Pr_HyperLink _hyperLink;
    }
}
