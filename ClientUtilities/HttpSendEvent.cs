using System;
using System.Globalization;

namespace ClientUtilities
{
    /// <summary>
    /// Usage events for the company's statistics: each event is written to the log as one line.
    /// </summary>
    public class HttpSendEvent
    {
        public void SendEvent(String eventType, int clientSN, int userId, String username, String trackId,
                              String label, float value, String machineName)
        {
            Log.WriteLine(Log.MsgType.INFO, "Event=" + eventType + " CSN=" + clientSN + " UserId=" + userId +
                " Username=" + username + " TrackId=" + trackId + " Label=" + label +
                " Value=" + value.ToString(CultureInfo.InvariantCulture) + " Machine=" + machineName);
        }
    }
}
