/*
 * Checks Database against the Server.exe that ServerFixture runs. A first read of an empty local
 * folder must fill every list from the library the server ships. A second read with unchanged
 * checksums must download nothing. A server-side error must leave the status Error with the
 * server's message. Each test reads into fresh folders from NewDir, so local copies never carry
 * over between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ClientComServices;
using LanbeTor;
using N_Database;
using N_EngineGlobals;
using Xunit;

namespace DraviMex.Tests
{
    // Database (033) against the server stand-in and the library it ships.
    public class DatabaseTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public DatabaseTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Logs in through the fixture and fails the test at once unless the server accepted the
        /// user.
        /// </summary>
        private ClientComService Login(string user, string password)
        {
            bool ok;
            ClientComService com = _server.Login(user, password, out ok);
            Assert.True(ok);
            return com;
        }

        private string NewDir(string name)
        {
            // A new client folder per call keeps each test's files apart; the trailing slash
            // matters because callers append file names directly, as in localDB + "Layouts.xml".
            string dir = Path.Combine(_server.DataDir, "client_" + Guid.NewGuid().ToString("N"), name) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh read of a local DB folder: runs in the background and ends with the done event (subscribed after, as the forms do).</summary>
        private static Database Read(ClientComService com, string localDB, string temp)
        {
            Database db = new Database(com, localDB, temp);
            // ReadDatabase returning true means a background read started, whose end is signalled
            // by the done event.
            Assert.True(db.ReadDatabase());
            ManualResetEvent done = new ManualResetEvent(false);
            db._dbDoneReadingEvent += () => done.Set();
            Assert.True(done.WaitOne(30000));
            Assert.Equal(Database.DBStatus.OK, db.GetStatus());
            return db;
        }

        [Fact]
        public void ReadDatabaseFillsTheListsFromTheShippedLibrary()
        {
            Database db = Read(Login("demo@example.com", "demo"), NewDir("LocalDB"), NewDir("Temp"));
            Assert.Equal("Plain", db._schemesList.Single()._title);
            // _schemesLayoutStyle maps a scheme id to its set of layout style ids; scheme 1 must
            // include style 1.
            Assert.Contains(1, db._schemesLayoutStyle[1]);
            Assert.Equal(5, db._layoutsList.Count);
            Assert.True(db._layoutsList.Find(l => l.LayoutID == 1).isTitleSlide());
            Assert.Equal(PictureState.IMAGES, db._layoutsList.Find(l => l.LayoutID == 3).ImageType);
            Assert.Equal(BulletSignType.UNNUMBERED, ((N_Design.DeTa_TextBox)db._layoutsList.Find(l => l.LayoutID == 2).Objects[1])._bulletSignType);
            Assert.Equal(12, db._imagesList.Count);
            Assert.Equal(2, db._imagesList.Count(i => i._imageType == N_Design.DeC_ImageData.EnumImageType.Icon));
            Assert.Contains("lightbulb", db._uniqueKeywords);
            Assert.Equal(new[] { 1 }, db._imageGroups[10]);
            Assert.False(db._imageGroupsEx[1]);
            Assert.Equal("agenda", db._slidesGalleryList.Single()._keywords.Single()._word);
            Assert.Equal(@"\library\images\idea.png", db.getImagePathByID(3));
            Assert.Equal(0, db.getLogoImageID());
        }

        [Fact]
        public void SecondReadWithUnchangedChecksumsDownloadsNothing()
        {
            // The login result is discarded here; the read below fails the test if the session
            // cannot be used.
            ClientComService com = _server.Login("demo@example.com", "demo", out _);
            string localDB = NewDir("LocalDB"), temp = NewDir("Temp");
            Read(com, localDB, temp);
            // The write time of Layouts.xml after the first read is kept to prove the second read
            // does not rewrite it.
            DateTime written = File.GetLastWriteTimeUtc(localDB + "Layouts.xml");
            Database again = new Database(com, localDB, temp);
            // False with status OK means the checksums matched and no read was started, yet the
            // lists are still filled from the local files.
            Assert.False(again.ReadDatabase());
            Assert.Equal(Database.DBStatus.OK, again.GetStatus());
            Assert.Equal(5, again._layoutsList.Count);
            Assert.Equal(written, File.GetLastWriteTimeUtc(localDB + "Layouts.xml"));
            // An empty temp folder shows nothing was downloaded.
            Assert.Empty(Directory.GetFiles(temp));
        }

        [Fact]
        public void ServerErrorLeavesTheStatusNotOkWithItsMessage()
        {
            ClientComService com = Login("demo@example.com", "demo");
            // After this Update with null arguments, the read is expected to fail at once:
            // ReadDatabase returns false and the status is already Error.
            com._dbService.Update(null, null, null, null);
            Database db = new Database(com, NewDir("LocalDB"), NewDir("Temp"));
            Assert.False(db.ReadDatabase());
            Assert.Equal(Database.DBStatus.Error, db.GetStatus());
            Assert.Contains("No domains or users given.", db.GetErrMessage());
        }
    }
}
