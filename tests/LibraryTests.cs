using System;
using SeoSuitDLL;
using SeoSuitDLL.Common;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void WrongAccessCodeIsRefused()
        {
            Assert.Equal(0, GooglePR.Value("123456", "www.example.com"));
            Assert.Equal(0, GooglePR.Value("123456", "www.example.com", true));
            Assert.Equal("0", SougouPR.Value("123456", "www.example.com"));
        }

        [Fact]
        public void TextRules()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.MD5("abc"));
            Assert.True(Utils.IsURL("http://www.example.com/"));
            Assert.False(Utils.IsURL("example.com"));
            // With true the <b> tags around the value between "x:" and ";" are absent from the
            // result.
            Assert.Equal("7", HttpCollect.GetMetaString("x:<b>7</b>; y:8;", "x:", ";", true));
        }

        [Fact]
        public void VendorDetailsEndWithThisYear()
        {
            Assert.Contains("1999 - " + DateTime.Now.Year + " ", Elnonix.Copyright);
        }

        [Fact]
        public void MachineCodeComesFromThisMachine()
        {
            string code = Elnonix.MacCode();
            Assert.Matches("^[0-9A-F]{8}$", code);
            // The code must differ from characters 5 to 12 of the uppercased MD5 of "00".
            Assert.NotEqual(Utils.MD5("00").Substring(5, 8).ToUpper(), code);
        }
    }
}
