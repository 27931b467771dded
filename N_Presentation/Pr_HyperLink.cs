/*
 * Holds a hyperlink's type, target, sub-address, email subject, screen tip and display text as
 * public fields, with each string starting empty instead of null.
 */
using Office=Microsoft.Office.Core;

namespace N_Presentation
{
    public class Pr_HyperLink
    {
        public bool _showAndReturn;
        public Office.MsoHyperlinkType _type;
        public string _address = "";
        public string _subAddress = "";
        public string _emailSubject = "";
        public string _screenTip = "";
        public string _textToDisplay = "";

        public Pr_HyperLink() { }
    }
}
