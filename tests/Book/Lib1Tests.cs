/*
 * Feeds known valid and invalid numbers to Lib1's ID checks and addresses to its postcode check.
 * Only the result strings and booleans are compared.
 */
using Book.Lib;
using Xunit;

namespace Tests.Book
{
    public class Lib1Tests
    {
        [Fact]
        public void IdChecks_TellValidFromInvalidNumbers()
        {
            Assert.True(Lib1.isIdentificationId("A123456789"));
            // Changing only the last digit of a valid ID makes the check fail.
            Assert.False(Lib1.isIdentificationId("A123456788"));
            // A nine-character ID is rejected whatever its digits.
            Assert.False(Lib1.isIdentificationId("A12345678"));
            Assert.True(Lib1.isValidStayId("A800000014"));
            Assert.False(Lib1.isValidStayId("A800000015"));
            Assert.True(Lib1.COIDCHECK("22099131"));
            Assert.False(Lib1.COIDCHECK("22099132"));
            // Seventh digit 7: passes only through the second sum.
            Assert.True(Lib1.COIDCHECK("10458570"));
            // A ten-character value starting with a letter is also accepted by COIDCHECK.
            Assert.True(Lib1.COIDCHECK("C999999999"));
        }

        [Fact]
        public void ZipCodeCheck_MatchesAddressAgainstPostcodeList()
        {
            Assert.Equal("OK", Lib1.ValidTwAddressZipCode("100", "臺北市中正區重慶南路一段122號"));
            // A wrong postcode gives a message that names the expected one.
            Assert.Equal("[臺北市中正區重慶南路一段122號]的郵遞區號應為[100]。\n", Lib1.ValidTwAddressZipCode("200", "臺北市中正區重慶南路一段122號"));
            // A variant first character of the city name is reported before anything else.
            Assert.StartsWith("[台北市]請改為[臺北市]。", Lib1.ValidTwAddressZipCode("100", "台北市中正區重慶南路一段122號"));
        }
    }
}
