/*
 * Checks a round from loading a level to what follows it: the instructions screen and timer,
 * steering, winning at 60 seconds, dying and the bonus it pays, rewarded ads, the continue and
 * skip offers, and the buttons after a round. Screens are read from objects shown by name,
 * progress and counters from PlayerPrefs keys, and money from PlayerBalance. Tests that need saved
 * progress restart through Start with an action that writes PlayerPrefs first. PlayLevel selects
 * the level button, loads it, waits a second and touches to begin, and Replay does the same
 * through RestartScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void PlayLevel_LoadsItWithInstructions_FirstTouchStartsTheTimer()
    {
        // With 9 levels completed, Level10 is the highest open button by the plus-one rule.
        Start(() => PlayerPrefs.SetInt("LevelComplited", 9));

        // Level 10 loads scene 10 with the boss label and instructions shown; the round is not
        // running (gameIsOver is true) until the first touch.
        Do("select Level10", "click GameController.LoadLevel", "wait 1");
        Assert.Equal(10, SceneManager.loadedScene);
        Assert.Equal("Level 10", Game.LevelText.text);
        Assert.True(Shown("BossText") && Shown("InstructionsLayer") && !Shown("MenuLayer"));
        Assert.True(Game.gameIsOver);

        // After the touch and 2 s, the instructions are gone and the timer reads 2.
        Do("touch", "wait 2");
        Assert.False(Shown("InstructionsLayer"));
        Assert.False(Game.gameIsOver);
        Assert.Equal("2", Game.TimeText.text);
    }

    [Fact]
    public void PlayLevel_OtherThanEveryTenthHasNoBossLabel()
    {
        Start(() => PlayerPrefs.SetInt("LevelComplited", 9));

        // Level 9 gets its title but no BossText, unlike level 10.
        PlayLevel(9);

        Assert.Equal("Level 9", Game.LevelText.text);
        Assert.False(Shown("BossText"));
    }

    [Fact]
    public void Steer_JoystickMovesTheBall_Ball2RisesWhilePressed()
    {
        PlayLevel(1);

        // A drag of 50 units to the right gives direction x 0.5 with the handle at 50. A second at
        // that input moves Ball to x 3, and Ball2's upward velocity is 5 while the stick is held.
        Do("drag 50 0");
        var joystick = GameObject.Find("Joystick").GetComponent<Joystick>();
        Assert.Equal(0.5f, joystick.Direction.x, 3);
        Assert.Equal(50f, joystick.handle.anchoredPosition.x, 3);
        Do("wait 1");
        Assert.Equal(3f, PositionOf("Ball").x, 1);
        Assert.Equal(5f, GameObject.Find("Ball2").GetComponent<Rigidbody2D>().velocity.y);

        // A drag of length 500 (300, 400) is held to length 1 rather than 5.
        Do("drag 300 400");
        Assert.Equal(1f, joystick.Direction.magnitude, 3);

        // After release the direction is zero, and Ball no longer moves over the next second.
        Do("release", "wait 1");
        Assert.Equal(Vector2.zero, joystick.Direction);
        var stopped = PositionOf("Ball");
        Do("wait 1");
        Assert.Equal(stopped, PositionOf("Ball"));
    }

    [Fact]
    public void Win_At60Seconds_PaysOpensTheNextLevelAndAsksForARating()
    {
        PlayLevel(1);
        // At 59 s there is no win yet; the win comes at 60.
        Do("wait 59");
        Assert.False(Shown("WinLayer"));

        Do("wait 1");

        // Winning level 1 pays 10, raises LevelComplited to 1, counts one win and one attempt,
        // opens Level2's button, plays levelUp and asks for a rating.
        Assert.True(Shown("WinLayer") && Shown("RateItLayer"));
        Assert.True(Game.gameIsOver);
        Assert.Equal(10, Balance);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplited"));
        Assert.Equal(1, PlayerPrefs.GetInt("wins"));
        Assert.Equal(1, PlayerPrefs.GetInt("attempts"));
        Assert.True(Game.levelButtons[1].interactable);
        Assert.Contains("levelUp", Sounds);
    }

    [Fact]
    public void Win_AReplayedLevelLeavesTheProgress_ARatedGameIsNotAskedAgain()
    {
        // With 5 levels completed and the game already rated, winning level 2 keeps LevelComplited
        // at 5 and skips the rating prompt.
        Start(() =>
        {
            PlayerPrefs.SetInt("LevelComplited", 5);
            PurchaseController.SetBoolToPlayerPrefs("gameIsRated", true);
        });

        PlayLevel(2);
        Do("wait 60");

        Assert.True(Shown("WinLayer"));
        Assert.False(Shown("RateItLayer"));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelComplited"));
    }

    [Fact]
    public void Win_TheLastLevelShowsTheStatsAndOpensItsBalls()
    {
        // Winning level 30 shows the stats layer instead of WinLayer, with 1 win, 0 deaths and 60
        // s written as 0 h : 1 m : 0 s; the keys 15, 19 and 24 then read true.
        Start(() => PlayerPrefs.SetInt("LevelComplited", 29));

        PlayLevel(30);
        Do("wait 60");

        Assert.True(Shown("LastLevelComplitedLayer"));
        Assert.False(Shown("WinLayer"));
        Assert.Equal("1", Game.Wins.text);
        Assert.Equal("0", Game.Deaths.text);
        Assert.Equal("0 h : 1 m : 0 s", Game.TimeInGame.text);
        Assert.Equal(30, PlayerPrefs.GetInt("LevelComplited"));
        foreach (var ball in new[] { "15", "19", "24" })
            Assert.True(PurchaseController.GetBoolFromPlayerPrefs(ball), ball);
    }

    [Fact]
    public void Die_CountsPaysByTimeAndShowsTheDeathScreen()
    {
        PlayLevel(1);
        Do("wait 12");

        // Dying at 12 s counts a death and an attempt, adds 12 to timeInGame, pays 2 and resets
        // the survival time to 0. Below 30 s and after only one death, neither the continue nor
        // the skip is offered.
        KillBall();

        Assert.True(Shown("DeathLayer"));
        Assert.False(Shown("ContinueForAdLayer") || Shown("CompleteLevel") || Shown("NextLevelButton"));
        Assert.True(Game.gameIsOver);
        Assert.Equal(1, PlayerPrefs.GetInt("deths"));
        Assert.Equal(1, PlayerPrefs.GetInt("attempts"));
        Assert.Equal(12f, PlayerPrefs.GetFloat("timeInGame"), 0);
        Assert.Equal("+2", PurchaseController.Instance.DieBonus.text);
        Assert.Equal(2, Balance);
        Assert.Contains("death", Sounds);
        Assert.Equal(0f, Game.timeOfSurvival);
    }

    /// <summary>
    /// The bonus is one plus a point for each full 10 s: 9.9 s pays 1, 10 s pays 2 and 50 s pays 6.
    /// </summary>
    [Theory]
    [InlineData(9.9f, 1)]
    [InlineData(10f, 2)]
    [InlineData(20f, 3)]
    [InlineData(30f, 4)]
    [InlineData(40f, 5)]
    [InlineData(50f, 6)]
    public void Die_BonusGrowsEveryTenSeconds(float seconds, int bonus)
    {
        PlayLevel(1);

        DieAt(seconds);

        Assert.Equal(bonus, Balance);
    }

    /// <summary>
    /// deathForAdd reads 1 after the first death. After the second, the expected 1 without removed
    /// ads marks the interstitial's turn, while with ads removed the count goes on to 2.
    /// </summary>
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public void Die_TheSecondDeathShowsAnInterstitialUnlessAdsAreRemoved(bool adsRemoved, int deathsCounted)
    {
        Start(() => { if (adsRemoved) PlayerPrefs.SetString("adsRemoved", "yes they are!"); });
        PlayLevel(1);
        KillBall();
        Assert.Equal(1, Game.deathForAdd);

        Replay();
        KillBall();

        Assert.Equal(deathsCounted, Game.deathForAdd);
    }

    /// <summary>
    /// The skip is offered on the fifth death in a row only on the newest open level: with 0
    /// completed, level 1 is that level, and with 3 it is not. The first four deaths never show the
    /// offer.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(3, false)]
    public void Die_FiveDeathsOnTheNewestLevelOfferTheSkip(int levelComplited, bool offered)
    {
        Start(() => PlayerPrefs.SetInt("LevelComplited", levelComplited));
        PlayLevel(1);
        for (int i = 0; i < 4; i++)
        {
            KillBall();
            Assert.False(Shown("CompleteLevel"));
            Replay();
        }

        KillBall();

        Assert.Equal(offered, Shown("CompleteLevel"));
    }

    /// <summary>
    /// The continue offer starts at 30 s of survival, not at 29.9, with its timer at 10.
    /// </summary>
    [Theory]
    [InlineData(29.9f, false)]
    [InlineData(30f, true)]
    public void Die_AContinueIsOfferedFrom30Seconds(float seconds, bool offered)
    {
        PlayLevel(1);

        DieAt(seconds);

        Assert.Equal(offered, Shown("ContinueForAdLayer"));
        if (offered) Assert.Equal("10", Game.ContinueTimerText.text);
    }

    [Fact]
    public void AfterARound_RestartNextLevelMenuAndBackKey()
    {
        PlayLevel(1);
        KillBall();
        // RestartScene reloads scene 1 with the instructions and no death screen.
        Do("click GameController.RestartScene", "wait 0.3");
        Assert.True(Shown("InstructionsLayer") && !Shown("DeathLayer"));
        Assert.Equal(1, SceneManager.loadedScene);

        // Winning level 1 gives NextLevel something to load: scene 2, titled Level 2.
        Do("touch", "wait 60");
        Do("click GameController.NextLevel", "wait 0.3");
        Assert.Equal(2, SceneManager.loadedScene);
        Assert.Equal("Level 2", Game.LevelText.text);
        Assert.True(Shown("InstructionsLayer") && !Shown("WinLayer"));

        Do("touch");
        KillBall();
        // The back key after a death returns to the level menu, with the music pitch at 0.84 and
        // Level2 open.
        Do("back", "wait 0.3");
        Assert.True(Shown("MenuLayer") && !Shown("DeathLayer"));
        Assert.Equal(0.84f, Game.GetComponent<AudioSource>().pitch);
        Assert.True(Game.levelButtons[1].interactable);

        PlayLevel(2);
        KillBall();
        // LoadMenu after a death reaches the same menu.
        Do("click GameController.LoadMenu", "wait 0.3");
        Assert.True(Shown("MenuLayer") && !Shown("DeathLayer"));
    }

    [Fact]
    public void Continue_ForAnAd_ReloadsTheLevelWithTheTimeKept()
    {
        PlayLevel(1);
        // Dying at 35 s and continuing after the ad keeps the 35 s, so 25 more seconds reach the
        // 60 s win.
        DieAt(35f);

        Do("click AdController.ShowRewardBasedVideo continue", "wait 0.5");

        Assert.False(Shown("ContinueForAdLayer") || Shown("DeathLayer"));
        Assert.True(Shown("ContinueLayer"));
        Assert.True(Game.continueButtonWasPressed);
        Assert.Equal(35f, Game.timeOfSurvival);
        Do("touch", "wait 25");
        Assert.True(Shown("WinLayer"));
    }

    [Fact]
    public void Continue_NoThanksClosesTheOffer()
    {
        PlayLevel(1);
        DieAt(35f);

        Do("click AdController.OnNoThanksButtonClicked", "wait 0.6");

        Assert.False(Shown("ContinueForAdLayer"));
        Assert.True(Shown("DeathLayer"));
    }

    [Fact]
    public void Continue_TheCountdownShowsNoThanksThenRunsOut()
    {
        PlayLevel(1);
        DieAt(35f);

        // No thanks appears between 3 and 4 s into the offer, when the timer reads 7; the offer
        // still shows at 10.6 s and is gone by 11.1 s.
        Do("wait 3");
        Assert.False(Shown("NoThanksButton"));
        Do("wait 1");
        Assert.True(Shown("NoThanksButton"));
        Assert.Equal("7", Game.ContinueTimerText.text);
        Do("wait 6.6");
        Assert.True(Shown("ContinueForAdLayer"));
        Do("wait 0.5");
        Assert.False(Shown("ContinueForAdLayer"));
    }

    [Fact]
    public void RewardedAds_FifteenFreeAndDoubleBonus()
    {
        // The free video pays 15. The win then adds 10 and the doubling another 10, giving 35 and
        // a bonus text of +20; the X2 button stays hidden until the menu resets the text to +10.
        Do("click AdController.ShowRewardBasedVideo 15 free", "wait 0.1");
        Assert.Equal(15, Balance);

        PlayLevel(1);
        Do("wait 60", "click AdController.ShowRewardBasedVideo bonus x2", "wait 0.1");

        Assert.Equal(35, Balance);
        Assert.Equal("+20", AdController.Instance.WinBonus.text);
        Assert.False(Shown("X2Button"));
        Do("click GameController.LoadMenu", "wait 0.3");
        Assert.Equal("+10", AdController.Instance.WinBonus.text);
        Assert.True(Shown("X2Button"));
    }

    [Fact]
    public void RewardedAds_NotLoadedAndNoConnectionAreShown()
    {
        // Of two videos in a row, the second finds no ad loaded and pays nothing, so the balance
        // stays 15. Offline, a request shows NoConnection and also pays nothing.
        Do("click AdController.ShowRewardBasedVideo 15 free", "click AdController.ShowRewardBasedVideo 15 free");
        Assert.True(Shown("AdIsNotLoadedLayer"));
        Do("click AdController.AdIsNotLoaded_OKButtonClicked", "wait 0.1");
        Assert.False(Shown("AdIsNotLoadedLayer"));
        Assert.Equal(15, Balance);

        Do("offline", "click AdController.ShowRewardBasedVideo 15 free", "wait 0.1");
        Assert.True(Shown("NoConnection"));
        Assert.Equal(15, Balance);
        Do("click GameController.OnNoConnectionOKButtonClicked", "wait 0.8");
        Assert.False(Shown("NoConnection"));
    }

    [Fact]
    public void Skip_TryAgain_NotEnoughClocks_ThenFor80Clocks()
    {
        PlayLevel(1);
        // Five deaths on the newest level offer the skip; after Try again, five more are needed,
        // as the check on i == 4 shows.
        for (int i = 0; i < 5; i++)
        {
            if (i > 0) Replay();
            KillBall();
        }
        Assert.True(Shown("CompleteLevel"));

        Do("click GameController.OnTryAgainButtonClicked", "wait 0.8");
        Assert.False(Shown("CompleteLevel"));
        for (int i = 0; i < 5; i++)
        {
            Replay();
            KillBall();
            Assert.Equal(i == 4, Shown("CompleteLevel"));
        }

        // Ten deaths under 10 s pay 1 each by the bonus rule, short of the 80 the skip costs, so
        // NotEnoughMoneyLayer shows and nothing is completed.
        Do("click GameController.OnCompleteLevelButtonClicked");
        Assert.True(Shown("NotEnoughMoneyLayer"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelComplited"));

        // At a balance of 80, the skip completes level 1, leaves 10, opens Level2 and shows Next
        // level instead of Restart.
        PurchaseController.Instance.ResetPlayerBalance(80);
        Do("click GameController.OnCompleteLevelButtonClicked", "wait 0.8");
        Assert.Equal(10, Balance);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplited"));
        Assert.True(Game.levelButtons[1].interactable);
        Assert.True(Shown("NextLevelButton") && !Shown("RestartButton") && !Shown("CompleteLevel"));
    }
}
