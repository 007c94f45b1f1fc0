/*
 * Tests that HumanReadable.Size divides by 1024 per unit and prints one decimal, except zero,
 * which prints as plain 0 B.
 */
using System.Globalization;
using VelveRia;
using Xunit;

namespace FarmWorldHub.Tests
{
    public class HumanReadableTests
    {
        [Theory]
        [InlineData(0, "0 B")]
        [InlineData(512, "512.0 B")]
        [InlineData(1100, "1.1 KB")]
        [InlineData(1536, "1.5 KB")]
        [InlineData(5452595, "5.2 MB")]
        [InlineData(-2097152, "-2.0 MB")]
        public void SizeUsesOneDecimalInPowersOf1024(double bytes, string expected)
        {
            // Invariant culture makes the decimal separator a point, as the expected strings need.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(expected, HumanReadable.Size(bytes));
        }
    }
}
