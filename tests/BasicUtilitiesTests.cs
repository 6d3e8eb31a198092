/*
 * Checks two helpers: turning degrees into radians, and stripping RTF markup, which gives plain
 * text back as it was and treats null as not rich text.
 */
using System;
using VELVETRO.CYVAVIO.BasicUtilities;
using Xunit;

namespace CYVAVIO.Tests
{
    public class BasicUtilitiesTests
    {
        [Fact]
        public void ToRadiansTurnsDegreesIntoRadians()
        {
            // The third argument compares to twelve decimal places, so rounding in pi does not
            // fail the test.
            Assert.Equal(Math.PI / 2, UnitConversion.ToRadians(90), 12);
        }

        [Fact]
        public void StripRtfGivesPlainTextAndKeepsPlainInput()
        {
            Assert.Equal("Plate", StringConversion.StripRTF(@"{\rtf1\ansi Plate}").Trim());
            Assert.Equal("plain", StringConversion.StripRTF("plain"));
            Assert.False(StringConversion.IsRichText(null));
        }
    }
}
