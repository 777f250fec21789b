/*
 * Pins SCSglobals' file-size formatting, list serialization and input patterns to exact outputs
 * for chosen values.
 */
using System.Collections.Generic;
using TelteTia;
using Xunit;

namespace TelteTia.Tests
{
    public class SCSglobalsTests
    {
        /// <summary>
        /// 1073741823 bytes is 1023.99999904 MB, and the expected 1023.99 shows that the two
        /// decimals are cut off, since rounding would give 1024.
        /// </summary>
        [Theory]
        [InlineData(1023UL, "1023 B")]
        [InlineData(1024UL, "1 KB")]
        [InlineData(1572864UL, "1.5 MB")]
        [InlineData(1073741823UL, "1023.99 MB")]
        [InlineData(1073741824UL, "1 GB")]
        public void HumanizeFilesizeTruncatesAtEachUnit(ulong size, string expected)
        {
            Assert.Equal(expected, SCSglobals.humanize_filesize(size));
        }

        /// <summary>
        /// 1536 bytes gives "1 KB", so the half is dropped. 2199023255552 is 2048 times 1073741824,
        /// so the result stays in GB and never moves up a unit.
        /// </summary>
        [Theory]
        [InlineData(1023UL, "1023 Bytes")]
        [InlineData(1536UL, "1 KB")]
        [InlineData(1048576UL, "1 MB")]
        [InlineData(2199023255552UL, "2048 GB")]
        public void ConvertFileSizeDropsRemaindersAndStopsAtGB(ulong size, string expected)
        {
            Assert.Equal(expected, SCSglobals.convertFileSize(size));
        }

        [Fact]
        public void DeviceListRoundTripsAndBadTextGivesNull()
        {
            // The serialized list must come back equal, item for item and in order.
            var list = new List<string> { "alice|7", "bob|9" };
            Assert.Equal(list, SCSglobals.Deserialize<List<string>>(SCSglobals.Serialize(list)));
            // Text that cannot be parsed, and empty text, give null instead of an exception.
            Assert.Null(SCSglobals.Deserialize<List<string>>("not xml"));
            Assert.Null(SCSglobals.Deserialize<List<string>>(""));
        }

        [Fact]
        public void InputChecksAcceptAndRefuse()
        {
            // Each pattern is given one value to accept and one to refuse: an octet of 256, a host
            // name without a dot, a port with a letter, and an account name with a space.
            Assert.Matches(SCSglobals.IPReg, "127.0.0.1");
            Assert.DoesNotMatch(SCSglobals.IPReg, "256.0.0.1");
            Assert.Matches(SCSglobals.addrReg, "files.example.com");
            Assert.DoesNotMatch(SCSglobals.addrReg, "localhost");
            Assert.Matches(SCSglobals.portReg, "8080");
            Assert.DoesNotMatch(SCSglobals.portReg, "80a");
            Assert.Matches(SCSglobals.accountReg, "user.name@corp");
            Assert.DoesNotMatch(SCSglobals.accountReg, "user name");
        }
    }
}
