/*
 * Tests drive the shop and store through click and wait commands, then check which objects are
 * shown, the shop's texts, the clock balance and PlayerPrefs keys. The shop tests cover buying a
 * priced ball, choosing an open ball, a locked task ball, and task balls unlocking once a stat
 * reaches its condition. The store tests check that an unapproved purchase changes nothing, while
 * an approved one adds its clocks or saves the ads flag. Every shop check reads the shared
 * PurchaseController instance.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// A property, not a field, so each use reads Instance again after the scene changes.
    /// </summary>
    static PurchaseController Shop => PurchaseController.Instance;

    [Fact]
    public void Shop_PickOpenAndLockedBalls_BuyWithTooFewAndEnoughClocks()
    {
        Do("click GameController.OnShopButtonClicked", "wait 0.6");
        Do("click PurchaseController.OnPriceBallButtonClicked 3");
        Assert.True(Shown("Purchase") && !Shown("Available"));
        Assert.Equal("Clock", Shop.BallNameText.text);
        Assert.Equal("120", Shop.PriceText.text);
        Assert.True(Shown("priceBallBorders0") && !Shown("priceBallBorders3"));

        // The balance is below the 120 price here, so buying opens the not-enough-money layer and
        // ball 3 keeps its unknown image.
        Do("click PurchaseController.OnBuyButtonClicked");
        Assert.True(Shown("NotEnoughMoneyLayer"));
        Assert.True(Shown("UnknownImages3"));
        Do("click PurchaseController.NotEnoughMoney_OKButtonClicked");

        // With 150 clocks the same buy succeeds: 150 - 120 = 30. The ball becomes the selected
        // one, and its border moves from ball 0 to ball 3.
        Shop.ResetPlayerBalance(150);
        Do("click PurchaseController.OnBuyButtonClicked");
        Assert.Equal(30, Balance);
        Assert.Equal("30", Shop.PlayerBalanceText.text);
        Assert.True(Shown("Available") && !Shown("Purchase") && !Shown("UnknownImages3"));
        Assert.True(Shown("priceBallBorders3") && !Shown("priceBallBorders0"));
        Assert.Equal(3, PlayerPrefs.GetInt("availableBallNumber"));

        // Picking a ball that is already open selects it at once and saves it as
        // availableBallNumber.
        Do("click PurchaseController.OnPriceBallButtonClicked 0");
        Assert.True(Shown("priceBallBorders0") && Shown("Available"));
        Assert.Equal(0, PlayerPrefs.GetInt("availableBallNumber"));

        // Task ball 0 is still locked, so only its condition text shows and the saved choice stays
        // 0.
        Do("click PurchaseController.OnTaskBallsButtonClicked 0");
        Assert.True(Shown("ConditionText") && !Shown("Available") && !Shown("Purchase"));
        Assert.Equal("Complete level 10", Shop.ConditionText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("availableBallNumber"));

        Do("click PurchaseController.OnMoreClocksButtonClicked");
        Assert.True(Shown("NotEnoughMoneyLayer"));
    }

    [Fact]
    public void Shop_TheChosenBallIsWornInTheLevel()
    {
        // The setup saves ball 19 as open and selected, so the shop shows it on entry.
        Start(() =>
        {
            PurchaseController.SetBoolToPlayerPrefs("19", true);
            PlayerPrefs.SetInt("availableBallNumber", 19);
        });

        Assert.Equal("Skeleton", Shop.BallNameText.text);
        // Task ball borders are indexed by ball number minus 15, so ball 19 is index 4.
        Assert.True(Shown("taskBallBorders4"));
        PlayLevel(1);
        Assert.Equal("Skeleton", GameObject.Find("Ball").GetComponent<Image>().sprite.name);
    }

    [Theory]
    [InlineData("deths", 100, 16)]
    [InlineData("wins", 50, 17)]
    [InlineData("PlayerBalance", 100, 18)]
    [InlineData("7", 1, 20)]
    [InlineData("PlayerBalance", 500, 21)]
    [InlineData("PlayerBalance", 1000, 23)]
    public void Shop_TaskBallsOpenAtTheirCondition(string key, int value, int ball)
    {
        // The stat starts one below its threshold, for example 99 deaths, so ball 16 must still be
        // locked.
        Start(() => PlayerPrefs.SetInt(key, value - 1));
        Do("click GameController.OnShopButtonClicked", "wait 0.6");
        Assert.False(PurchaseController.GetBoolFromPlayerPrefs(ball.ToString()));

        PlayerPrefs.SetInt(key, value);
        // Leaving for the menu and opening the shop again lets it read the raised stat.
        Do("click GameController.LoadMenuFromShop", "click GameController.OnShopButtonClicked", "wait 0.6");

        Assert.True(PurchaseController.GetBoolFromPlayerPrefs(ball.ToString()));
        // TaskBalls uses the same offset: ball 21 is TaskBalls[6].
        Assert.True(PurchaseController.TaskBalls[ball - 15].getIsOpen());
        Assert.False(Shown("UnknownImages" + ball));
        Do($"click PurchaseController.OnTaskBallsButtonClicked {ball - 15}");
        Assert.Equal(ball, PlayerPrefs.GetInt("availableBallNumber"));
    }

    [Theory]
    [InlineData("Buy100clocks")]
    [InlineData("Buy500clocks")]
    [InlineData("Buy1000clocks")]
    [InlineData("BuyNoAds")]
    public void Store_AnswersUnpaid(string buy)
    {
        // No purchase is approved first, so the buy fails: no clocks are added and no ads flag is
        // saved.
        Do("click IAPController." + buy);

        Assert.Equal(0, Balance);
        Assert.Equal("", PlayerPrefs.GetString("adsRemoved"));
    }

    [Theory]
    [InlineData("Buy100clocks", 100)]
    [InlineData("Buy500clocks", 500)]
    [InlineData("Buy1000clocks", 1000)]
    public void Store_APaidPurchaseAddsItsClocks(string buy, int clocks)
    {
        // Approving the next purchase makes the buy below succeed.
        UnityPurchasing.ApproveNextPurchase();

        Do("click IAPController." + buy);

        Assert.Equal(clocks, Balance);
        // Only the 100-clock pack also opens ball 22; after 500 or 1000 its flag must stay false.
        Assert.Equal(clocks == 100, PurchaseController.GetBoolFromPlayerPrefs("22"));
    }

    [Fact]
    public void Store_APaidNoAdsPurchaseRemovesTheAds()
    {
        // The no-ads dialog is opened first, so its confirmation, OK button and bought image can
        // be checked afterwards.
        Do("click GameController.OnNoAdsButtonClicked");
        UnityPurchasing.ApproveNextPurchase();

        Do("click IAPController.BuyNoAds", "wait 0.8");

        Assert.Equal("yes they are!", PlayerPrefs.GetString("adsRemoved"));
        Assert.True(Shown("NoAdsBoughtImage") && !Shown("NoAdsOKButton") && !Shown("NoAdsConfirmation"));
    }
}
