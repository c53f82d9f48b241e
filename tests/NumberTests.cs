using ScottGarland;
using Xunit;

public class NumberTests
{
    [Theory]
    [InlineData("999", "999")]
    [InlineData("1234", "123A")]
    [InlineData("123456", "123C")]
    [InlineData("1234567890123", "123J")]
    public void TostringbigKeepsThreeDigitsAndALetterForTheDigitCount(string number, string shown)
    {
        Assert.Equal(shown, BigInt.Tostringbig(new BigInteger(number)));
    }
}
