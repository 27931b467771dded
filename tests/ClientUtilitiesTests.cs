using System;
using System.IO;
using System.IO.Compression;
using ClientUtilities;
using Xunit;

namespace DraviMex.Tests
{
    public class ClientUtilitiesTests
    {
        [Fact]
        public void ZipExtractKeepsEntryTimes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zip_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zipPath = Path.Combine(dir, "domain.zip");
            DateTime time = new DateTime(2010, 5, 18, 10, 30, 0);
            using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                ZipArchiveEntry entry = archive.CreateEntry("sub/words.txt");
                entry.LastWriteTime = time;
                using (StreamWriter writer = new StreamWriter(entry.Open())) { writer.Write("text"); }
            }
            string outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(Path.Combine(outDir, "sub"));
            File.WriteAllText(Path.Combine(outDir, "sub", "words.txt"), "old");

            // Callers join folders with '\\' (MONO_IOMAP maps them).
            Assert.True(new Zip().ZipExtract(zipPath, dir + "\\out\\"));
            string file = Path.Combine(outDir, "sub", "words.txt");
            Assert.Equal("text", File.ReadAllText(file));
            Assert.Equal(time, File.GetLastWriteTime(file));
            Assert.False(new Zip().ZipExtract(Path.Combine(dir, "missing.zip"), outDir));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DataProtectionRoundTripsAndRefusesPlainText()
        {
            string stored = DataProtection.Protect("pa55word");
            Assert.NotNull(stored);
            Assert.NotEqual("pa55word", stored);
            Assert.Equal("pa55word", DataProtection.Unprotect(stored));
            Assert.Null(DataProtection.Unprotect("pa55word"));
        }

        [Fact]
        public void VoucherAcceptsFourGroupsOfFour()
        {
            Assert.True(Voucher.Valid("AB12-CD34-EF56-GH78"));
            Assert.False(Voucher.Valid("AB12-CD34-EF56"));
            Assert.False(Voucher.Valid("ab12-cd34-ef56-gh78"));
            Assert.False(Voucher.Valid("AB12CD34EF56GH78"));
        }

        [Fact]
        public void ProxySettingsWriteReadClearInTheRegistry()
        {
            string path = @"Software\VelleTecTest" + Guid.NewGuid().ToString("N");
            Assert.True(ProxySettings.WriteProxySettings(path, new ProxyInfo { _server = "proxy.local", _port = "8080" }));
            ProxyInfo read = ProxySettings.ReadProxySettings(path);
            Assert.Equal("proxy.local", read._server);
            Assert.Equal("8080", read._port);

            Assert.False(ProxySettings.WriteProxySettings(path, new ProxyInfo { _server = "other", _port = "http" }));
            Assert.Equal("proxy.local", ProxySettings.ReadProxySettings(path)._server);

            ProxySettings.ClearProxySettings(path);
            read = ProxySettings.ReadProxySettings(path);
            Assert.Null(read._server);
            Assert.Null(read._port);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(path);
        }
    }
}
