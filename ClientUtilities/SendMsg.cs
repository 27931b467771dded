using System;

namespace ClientUtilities
{
    /// <summary>
    /// Messages for the company: each is written to the log.
    /// </summary>
    public class SendMsg
    {
        public void SendMsgToServer(String msg)
        {
            Log.WriteLine(Log.MsgType.INFO, "Message to server: " + msg);
        }
    }
}
