/*
 * Checks that DataProtection.Protect returns a non-null string unlike its input, that Unprotect
 * turns it back, and that Unprotect gives null for never-protected text.
 */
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
        public void DataProtectionRoundTripsAndRefusesPlainText()
        {
            string stored = DataProtection.Protect("pa55word");
            Assert.NotNull(stored);
            Assert.NotEqual("pa55word", stored);
            Assert.Equal("pa55word", DataProtection.Unprotect(stored));
            Assert.Null(DataProtection.Unprotect("pa55word"));
        }

    }
}
