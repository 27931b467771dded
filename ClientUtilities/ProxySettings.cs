using System;

namespace ClientUtilities
{
    /// <summary>
    /// Keeps the proxy server and port as the values "ProxyServer" and "ProxyPort" under the
    /// client's registry path in HKCU.
    /// </summary>
    public static class ProxySettings
    {
        private const String SERVER_KEY = "ProxyServer";
        private const String PORT_KEY = "ProxyPort";

        /// <summary>
        /// Never returns null; a value not set reads as null.
        /// </summary>
        public static ProxyInfo ReadProxySettings(String regPath)
        {
            ProxyInfo proxyInfo = new ProxyInfo();
            proxyInfo._server = MyRegistry.ReadStr(MyRegistry.Root.HKCU, regPath, SERVER_KEY);
            proxyInfo._port = MyRegistry.ReadStr(MyRegistry.Root.HKCU, regPath, PORT_KEY);
            return proxyInfo;
        }

        /// <summary>
        /// Returns false when the server or port is empty or not a port number (1-65535), or when
        /// the registry write fails.
        /// </summary>
        public static bool WriteProxySettings(String regPath, ProxyInfo proxyInfo)
        {
            int port;
            if (proxyInfo == null || String.IsNullOrEmpty(proxyInfo._server) ||
                !int.TryParse(proxyInfo._port, out port) || port < 1 || port > 65535)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Proxy settings not written: server or port is not valid");
                return false;
            }
            return MyRegistry.WriteStr(MyRegistry.Root.HKCU, regPath, SERVER_KEY, proxyInfo._server) &&
                   MyRegistry.WriteStr(MyRegistry.Root.HKCU, regPath, PORT_KEY, proxyInfo._port);
        }

        public static void ClearProxySettings(String regPath)
        {
            MyRegistry.DeleteValue(MyRegistry.Root.HKCU, regPath, SERVER_KEY);
            MyRegistry.DeleteValue(MyRegistry.Root.HKCU, regPath, PORT_KEY);
        }
    }
}
