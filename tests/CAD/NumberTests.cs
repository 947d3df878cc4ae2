using PELRADOR.Common.CAD.Other;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class NumberTests
    {
        // A Roman numeral reads back as the number it was written from, subtractive pairs (CM, XC, IV) included.
        [Fact]
        public void RomanNumeralReadBack()
        {
            Assert.Equal("MCMXCIV", TranNum.GetLoumaNumber(1994));
            Assert.Equal(1994, new TranNum().ConvertData("mcmxciv"));
        }
    }
}
