using PELRADOR.Common.DAL;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class ExStringTests
    {
        // The stored password form: ToMD5 pads to 32 characters with random digits, FromMD5 gives the text back,
        // and gives "" for a value it cannot read.
        [Fact]
        public void PasswordRoundTrip()
        {
            string enc = ExString.ToMD5("pw中1");
            Assert.Equal(32, enc.Length);
            Assert.NotEqual(enc, ExString.ToMD5("pw中1"));
            Assert.Equal("pw中1", ExString.FromMD5(enc));
            Assert.Equal("", ExString.FromMD5("not a stored password!"));
        }
    }
}
