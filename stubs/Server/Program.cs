/*
 * Stand-in for the company's server (see README, "Stand-ins"). Serves on 127.0.0.1 only:
 * .NET Remoting over HttpChannel with binary formatters (ComService.rem) on --port, and the
 * plain HTTP file service on --file-port (default port + 1), keeping its state in --data.
 *   mono Server.exe --port 8090 --data DIR
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using LanbeTor;

namespace ServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8090;
            int filePort = 0;
            string dataDir = "server-data";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--file-port") filePort = int.Parse(args[i + 1]);
                else if (args[i] == "--data") dataDir = args[i + 1];
                else { Console.Error.WriteLine("usage: Server.exe --port N [--file-port N] --data DIR"); return 1; }
            }
            if (filePort == 0) filePort = port + 1;
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "users.xml");
            Store store = new Store(dataDir, seed);

            Hashtable props = new Hashtable();
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            props["machineName"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new HttpChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider { Next = new SoapServerFormatterSinkProvider() }), false);

            string baseUri = "http://127.0.0.1:" + port + "/";
            ServersInfo servers = new ServersInfo { ComServerURI = baseUri + "ComService.rem", DBServerURI = baseUri + "DBService.rem",
                FileServerURI = "http://127.0.0.1:" + filePort, ComServerUsername = "", ComServerPassword = "",
                DBServerUsername = "", DBServerPassword = "", FileServerUsername = "", FileServerPassword = "" };
            ComService comService = new ComService(store, servers);
            RemotingServices.Marshal(comService, "ComService.rem");
            RemotingServices.Marshal(new DBService(store, comService), "DBService.rem");
            RemotingServices.Marshal(new SwUpdateService(store, servers.FileServerURI), "SwUpdateService.rem");

            new FileServer(store, filePort).Start();
            store.Log("Server stand-in ready: " + servers.ComServerURI + ", files at " + servers.FileServerURI + ", data in " + store.DataDir);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
