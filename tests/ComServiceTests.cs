/*
 * Runs the client communication classes against a real Server.exe started under mono. Every test
 * in ComServiceTests shares one ServerFixture through IClassFixture. The fixture seeds a temp data
 * folder with domain 1 and a user list, starts the server on two free ports and blocks until it
 * prints "ready". On Dispose it kills the server and deletes the folder. Its Login drives
 * ClientComService.Start and waits for the asynchronous login result. The tests cover a refused
 * login, domain file download and the later up-to-date check, and HTTPFileService after an aborted
 * transfer; that last test uses a hand-written HTTP responder on a local listener instead of the
 * server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientComServices;
using LanbeTor;
using N_Domain;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>Starts the server stand-in (the built Server.exe under mono) on free ports with a temp data folder.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "server_" + Guid.NewGuid().ToString("N"));
        public readonly string ComUri;
        public readonly string FileUri;
        private readonly Process _server;

        public ServerFixture()
        {
            // Domain 1 gets two small files; the download test later expects scheme1.xml back with
            // exactly this content.
            Directory.CreateDirectory(Path.Combine(DataDir, "domains", "1"));
            File.WriteAllText(Path.Combine(DataDir, "domains", "1", "scheme1.xml"), "<scheme/>");
            File.WriteAllText(Path.Combine(DataDir, "domains", "1", "layouts.xml"), "<layouts/>");
            // The server reads its users once at start: the seed plus a paying user with a private library, written before it starts.
            File.WriteAllText(Path.Combine(DataDir, "users.xml"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "users.xml")).Replace("</ArrayOfServerUser>",
                "<ServerUser><UserId>4</UserId><Username>paid@example.com</Username><Password>paid</Password><DomainID>1</DomainID><DomainName>public</DomainName>"
                + "<PaymentProfile>" + UserPaymentProfiles.RecurringPREMIUM + "</PaymentProfile><SecurityFlags>" + UserSecurityFlags.PREMIUM + "</SecurityFlags></ServerUser></ArrayOfServerUser>"));
            // Both ports are chosen before the server starts and are only passed to it on the
            // command line.
            int port = FreePort(), filePort = FreePort();
            ComUri = "http://127.0.0.1:" + port + "/ComService.rem";
            FileUri = "http://127.0.0.1:" + filePort;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.exe");
            // The paths are quoted so a temp folder with spaces stays one argument; standard
            // output is redirected so readiness can be read from it.
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port + " --file-port " + filePort + " --data \"" + DataDir + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            string line;
            // Reading stops at the first line containing "ready", or at end of output if the
            // server exits first, which leaves line null and fails the assertion.
            while ((line = _server.StandardOutput.ReadLine()) != null && !line.Contains("ready")) { }
            Assert.NotNull(line);
            // The rest of the output is drained on a background thread so the server never stalls
            // on a full pipe, and the thread does not keep the test process alive.
            new Thread(() => _server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the OS pick an unused loopback port, which is read back from
            // LocalEndpoint before the listener is released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts a session (a new one, or com signing in again) and waits for its login result, subscribing after Start as the forms do.</summary>
        public ClientComService Login(string username, string password, out bool result, ClientComService com = null)
        {
            // Passing an existing session signs it in again; otherwise a new ClientComService is
            // made.
            com = com ?? new ClientComService();
            // Start must accept the request at once; the login outcome only arrives later through
            // _loginDoneEvent.
            Assert.True(com.Start(ComUri, username, password, 7, "", 2, 1, 0, 0, "14", null, null));
            bool? answer = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // answer is nullable so that "handler never ran" is distinguishable from a false
            // result; the wait below must succeed before it is read.
            com._loginDoneEvent += ok => { answer = ok; done.Set(); };
            Assert.True(done.WaitOne(30000));
            result = answer.Value;
            return com;
        }

        public void Dispose()
        {
            // Waiting for exit after Kill ensures the server has let go of the data folder before
            // it is deleted.
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(DataDir, true);
        }
    }

    public class ComServiceTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public ComServiceTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void WrongPasswordRaisesFalseWithTheServersMessage()
        {
            bool ok;
            ClientComService com = _server.Login("demo@example.com", "wrong", out ok);
            Assert.False(ok);
            Assert.Equal("Login Failed! Incorrect Username or Password", com.GetErrMessage());
            Assert.Equal(ClientComService.Status.Disconnected, com.GetConnectionStatus());
        }

        [Fact]
        public void DomainFilesDownloadOnceThenNothingIsNew()
        {
            bool ok;
            ClientComService com = _server.Login("demo@example.com", "demo", out ok);
            // The client-side Domain and Temp folders live inside the fixture's folder, so Dispose
            // removes them as well.
            string local = Path.Combine(_server.DataDir, "client"), domainDir = Path.Combine(local, "Domain"), tempDir = Path.Combine(local, "Temp");
            Directory.CreateDirectory(domainDir);
            Directory.CreateDirectory(tempDir);
            DomainFiles domain = new DomainFiles(com, domainDir, tempDir);
            ManualResetEvent done = new ManualResetEvent(false);
            domain._domainDoneEvent += () => done.Set();
            // A fresh, empty domain folder must report that a download is needed.
            Assert.True(domain.isNeedDownloadDomainFiles());
            // LoadDomainFiles runs in the background; _domainDoneEvent, subscribed just before,
            // marks its end.
            domain.LoadDomainFiles();
            Assert.True(done.WaitOne(30000));
            Assert.Equal(DomainFiles.DomainStatus.OK, domain.GetStatus());
            Assert.Equal("<scheme/>", File.ReadAllText(Path.Combine(domainDir, "scheme1.xml")));
            // A second DomainFiles over the same folders must find the local files current and
            // report OK without downloading.
            DomainFiles again = new DomainFiles(com, domainDir, tempDir);
            Assert.False(again.isNeedDownloadDomainFiles());
            Assert.Equal(DomainFiles.DomainStatus.OK, again.GetStatus());
        }

        [Fact]
        public void DownloadAfterAnAbortedOneWaitsForItsOwnFile()
        {
            // A bare listener plays the HTTP server, so the test decides when each request gets
            // its response.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            HTTPFileService service = new HTTPFileService("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            string local = Path.Combine(_server.DataDir, "http_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(local);
            // Reads the request, sends a complete response with the given body and closes the
            // socket; Content-Length equals text.Length because the body is ASCII.
            Action<Socket, string> answer = (socket, text) =>
            {
                try { socket.Receive(new byte[8192]); socket.Send(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + text.Length + "\r\nConnection: close\r\n\r\n" + text)); }
                catch (SocketException) { } // the aborted request's connection may be gone
                socket.Close();
            };
            bool result = true;
            // This download blocks once its connection is accepted, since nothing answers it yet.
            Thread download = new Thread(() => result = service.Downloadfile("first.zip", Path.Combine(local, "first.zip")));
            download.Start();
            Socket first = listener.AcceptSocket();
            // After AbortDownload the first download must return false within the wait, while its
            // socket is still open on the listener side.
            service.AbortDownload();
            Assert.True(download.Join(30000));
            Assert.False(result);
            download = new Thread(() => result = service.Downloadfile("second.zip", Path.Combine(local, "second.zip")));
            download.Start();
            Socket second = listener.AcceptSocket();
            // The old response arrives only after the second request is under way; the second
            // download must not take it, so its thread is still running three seconds later.
            answer(first, "old"); // the aborted transfer ends while the new one runs
            Assert.False(download.Join(3000));
            answer(second, "new");
            Assert.True(download.Join(30000));
            Assert.True(result);
            // The saved file holds "new", so the aborted transfer's body never reached the second
            // download's file.
            Assert.Equal("new", File.ReadAllText(Path.Combine(local, "second.zip")));
            listener.Stop();
        }

    }
}
