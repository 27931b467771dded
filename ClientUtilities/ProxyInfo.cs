using System;

namespace ClientUtilities
{
    /// <summary>
    /// A proxy server and port as the account panel takes them from the user; both null when no
    /// proxy is set.
    /// </summary>
    public class ProxyInfo
    {
        public String _server = null;
        public String _port = null;
    }
}
