/*
 * Checks BigInt.Tostringbig: numbers of up to three digits print as they are, and longer numbers
 * keep their first three digits plus a letter set by the digit count. Four digits give A, thirteen
 * give J and twenty-nine give Z, while thirty digits give an empty string.
 */
using ScottGarland;
using Xunit;

public class NumberTests
{
    [Theory]
    [InlineData("999", "999")]
    [InlineData("1234", "123A")]
    [InlineData("1234567890123", "123J")]
    [InlineData("12345678901234", "123K")]
    [InlineData("12345678901234567890123456789", "123Z")]
    [InlineData("123456789012345678901234567890", "")]
    public void TostringbigKeepsThreeDigitsAndALetterForTheDigitCount(string number, string shown)
    {
        Assert.Equal(shown, BigInt.Tostringbig(new BigInteger(number)));
    }
}
