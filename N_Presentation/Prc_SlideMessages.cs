using System.Collections.Generic;

namespace N_Presentation
{
    /// <summary>
    /// MESSAGE class is used by slide only
    /// Note: this class has no props
    /// </summary>
    public class Prc_SlideMessages
    {
        public readonly List<SlideMessage> _messages = new List<SlideMessage>();

        public void addMessage(MESSAGE_TYPE type, string message, string link)
        {
            // Messages keep the order they were added in.
            this._messages.Add(new SlideMessage()
            {
                _type = type,
                _link = link,
                _message = message
            });
        }

        public void freeMemory()
        {
            if (this._messages != null)
            {
                this._messages.Clear();
            }
        }
    }


    /// <summary>
    /// "SlideMessage" class is used by slide only and is a subcomponent
    /// of the "Prc_SlideMessages" class
    /// </summary>
    public class SlideMessage
    {
        public string _message;
        public string _link;
        public MESSAGE_TYPE _type;
    }

}
