/*
 * Checks money and number texts: thousands separators, a minus ahead of the currency sign, an
 * x-count suffix only above one, and the 万 and 亿 short forms.
 */
using Xunit;

[Collection("engine")]
public class LgManagerTests
{
    [Fact]
    public void MoneyAndNumberTexts()
    {
        Assert.Equal("¥500,000", LgManager.GetMoneyStr(500000));
        Assert.Equal("-¥500", LgManager.GetMoneyStr(-500));
        Assert.Equal("¥100,000", LgManager.GetMoneyStr(100000, 1));
        Assert.Equal("¥100,000 x2", LgManager.GetMoneyStr(100000, 2));
        Assert.Equal("1,234,567", LgManager.GetNumStr(1234567));
        Assert.Equal("¥5,000", LgManager.GetMoneySt3(5000));
        // 99999 / 10000 is 9.9999 yet shows as 9.99万, so the short form cuts digits rather than
        // rounding up to 10万.
        Assert.Equal("¥9.99万", LgManager.GetMoneySt3(99999));
        Assert.Equal("¥1.23亿", LgManager.GetMoneySt3(123456789));
        Assert.Equal("资金：¥1,234,567", LgManager.GetTotalMoneyStr(1234567));
        Assert.Equal("3/16", LgManager.GetCurAndMax2(3, 16));
    }
}
