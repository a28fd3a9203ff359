/*
 * Checks the menus a fresh start brings up and what each menu button does. Each test drives the
 * game through the base class's typed commands and reads the results from objects shown by name,
 * from PlayerPrefs keys and from the lists the engine records: pending notifications, played
 * sounds and animations, and the opened URL. Tests that need saved progress call Start again with
 * an action that writes PlayerPrefs before the program starts, so that state is in place when the
 * menus are built. The waits after a click give the layer changes game time to finish before the
 * checks.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Open levels are the completed count plus one, capped at 30: 0 completed opens 1 button, 4
    /// opens 5, and 30 stays 30 rather than 31.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(4, 5)]
    [InlineData(30, 30)]
    public void Start_OpensLevelsUpToTheCompletedOnePlusOne(int levelComplited, int open)
    {
        Start(() => PlayerPrefs.SetInt("LevelComplited", levelComplited));

        Assert.Equal(open, Game.levelButtons.Count(b => b.interactable));
        // Index open - 1 is the highest level that should be open, for example index 4 (Level5)
        // when 4 levels are completed.
        Assert.True(Game.levelButtons[open - 1].interactable);
        Assert.True(Shown("Background") && Shown("EntranceLayer") && !Shown("MenuLayer"));
        Assert.True(Shown("NoAdsOKButton") && !Shown("NoAdsBoughtImage"));
        // A start schedules exactly one reminder, and its delay must be a whole number of
        // thousands of seconds from 3000 to 20000; ScheduleReminderRandom(7, ...) further down
        // gives 7000.
        var reminder = Assert.Single(NotificationManager.Pending);
        Assert.InRange(reminder.Delay.TotalSeconds, 3000, 20000);
        Assert.Equal(0, reminder.Delay.TotalSeconds % 1000);
    }

    [Fact]
    public void Start_WithNoAdsBought_ShowsItBought()
    {
        // A saved adsRemoved string before the start must swap the no-ads button for the bought
        // image.
        Start(() => PlayerPrefs.SetString("adsRemoved", "yes they are!"));

        Assert.True(!Shown("NoAdsOKButton") && Shown("NoAdsBoughtImage"));
    }

    [Fact]
    public void Entrance_PlayAndShopOpenTheirLayers_ButtonAndBackKeyReturn()
    {
        // Each change of layer is checked after wait 0.6, so the old layer has had game time to go
        // away; Play also hides Background, which is seen again after LoadEntrance.
        Do("click GameController.OnPlayButtonClicked", "wait 0.6");
        Assert.True(Shown("MenuLayer") && !Shown("EntranceLayer") && !Shown("Background"));

        // The back key from the level menu returns to the entrance.
        Do("back", "wait 0.6");
        Assert.True(Shown("EntranceLayer") && !Shown("MenuLayer"));

        Do("click GameController.OnShopButtonClicked", "wait 0.6");
        Assert.True(Shown("ShopLayer") && !Shown("EntranceLayer"));

        // Leaving the shop leads to the level menu, not back to the entrance.
        Do("click GameController.LoadMenuFromShop", "wait 0.6");
        Assert.True(Shown("MenuLayer") && !Shown("ShopLayer"));

        Do("click GameController.LoadEntrance", "wait 0.6");
        Assert.True(Shown("EntranceLayer") && Shown("Background") && !Shown("MenuLayer"));
    }

    [Fact]
    public void Options_ShowTheirButtons_HelpMusicSoundsAndPrivacyPolicy()
    {
        Do("click GameController.OnOptionsClicked");
        Assert.True(Shown("HelpButton") && Shown("MusicButton") && Shown("soundsButton") && Shown("PrivacyPolicyButton"));
        // Opening the options turns OptionsImage to 30 degrees about z.
        Assert.Equal(30f, Game.OptionsImage.transform.eulerAngles.z);

        Do("click GameController.OnHelpButtonClicked");
        Assert.True(Shown("HelpImage"));
        Do("click GameController.OnHelpButtonClicked");
        Assert.False(Shown("HelpImage"));

        // A scene holding second controllers loads: the kept ones go on playing.
        Do("spawn SoundController", "spawn GameController");
        // Game still refers to the first GameController after the copies are spawned, so the music
        // toggles are checked on its AudioSource.
        var music = Game.GetComponent<AudioSource>();
        Do("click GameController.DisableOrEnable_Music");
        Assert.False(music.isPlaying);
        Assert.Equal("musicDisabled", Game.musicImage.sprite.name);
        Do("click GameController.DisableOrEnable_Music");
        Assert.True(music.isPlaying);

        Do("click SoundController.DisableOrEnable_Sounds");
        // The list is cleared after the sound toggle, so only what the help click plays is
        // counted; with sounds off, even its click must stay silent.
        Sounds.Clear();
        Do("click GameController.OnHelpButtonClicked");
        Assert.Empty(Sounds);
        Assert.Equal("soundDisabled", SoundController.Instance.soundImage.sprite.name);

        // The policy page is checked through the URL recorded in Application.openedURL.
        Do("click GameController.OnPrivacyPolicyButtonClicked");
        Assert.Equal("https://examplestudio.example/privacy_policy.html", Application.openedURL);

        // A second click on the options closes them again.
        Do("click GameController.OnOptionsClicked");
        Assert.False(Shown("HelpButton") || Shown("PrivacyPolicyButton"));
    }

    [Fact]
    public void LevelPages_NextAndPreviousWalkFourPages()
    {
        // played is the live list of animation names, so clearing it later resets what the back
        // clicks are compared with; three Next clicks walk pages 1 to 4, the last clip has no
        // _forward suffix, and Next is disabled there.
        var played = Game.Buttons.played;
        Do("click GameController.OnNextButtonClicked", "click GameController.OnNextButtonClicked", "click GameController.OnNextButtonClicked");
        Assert.Equal(new[] { "Buttons2_forward", "Buttons3_forward", "Buttons4" }, played);
        Assert.False(Game.NextButtonsButton.interactable);
        Assert.True(Game.PreviousButtonsButton.interactable);

        // Walking back mirrors this: the clips end in _back except Buttons1, and Previous is
        // disabled on page 1.
        played.Clear();
        Do("click GameController.OnPreviousButtonClicked", "click GameController.OnPreviousButtonClicked", "click GameController.OnPreviousButtonClicked");
        Assert.Equal(new[] { "Buttons3_back", "Buttons2_back", "Buttons1" }, played);
        Assert.False(Game.PreviousButtonsButton.interactable);
        Assert.True(Game.NextButtonsButton.interactable);
    }

    /// <summary>
    /// Rate and Cancel both mark the game as rated and Later does not; only Rate opens the store
    /// page, so openedURL must stay null for the other two.
    /// </summary>
    [Theory]
    [InlineData("OnRateButtonClicked", true)]
    [InlineData("OnRateLaterButtonClicked", false)]
    [InlineData("OnCancelRateButtonClicked", true)]
    public void Rate_ClosesThePrompt_RateAndCancelStopItForGood(string button, bool rated)
    {
        // The prompt is shown by hand, since no round has been won here.
        Game.RateItLayer.SetActive(true);

        Do("click GameController." + button, "wait 0.8");

        Assert.False(Shown("RateItLayer"));
        Assert.Equal(rated, PurchaseController.GetBoolFromPlayerPrefs("gameIsRated"));
        Assert.Equal(button == "OnRateButtonClicked" ? "https://play.google.com/store/apps/details?id=com.examplestudio.Balls_and_Walls" : null, Application.openedURL);
    }

    [Fact]
    public void NoAdsDialog_OpensAndCancels()
    {
        Do("click GameController.OnNoAdsButtonClicked");
        Assert.True(Shown("NoAdsConfirmation"));

        // Cancel closes the no-ads question without buying, and this is checked 0.8 s later.
        Do("click GameController.OnNoAdsCancelButtonClicked", "wait 0.8");
        Assert.False(Shown("NoAdsConfirmation"));
    }

    [Fact]
    public void QuitDialog_CancelKeepsTheGame_QuitEndsIt()
    {
        Do("click GameController.OnQuitButtonClicked");
        Assert.True(Shown("AreYouSureYouWantToQuitLayer"));
        Do("click GameController.OnCancelButtonClicked");
        Assert.False(Shown("AreYouSureYouWantToQuitLayer"));
        // quitRequested stays false until QuitGame itself is clicked.
        Assert.False(Application.quitRequested);

        Do("click GameController.QuitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void HiddenTaps_FiveOpenAllLevelsAndAddBalance()
    {
        // Four taps on each hidden button change nothing: one level stays open and the balance
        // stays 0. The fifth tap opens every level and sets the balance and its text to 99999.
        for (int i = 0; i < 4; i++) Do("click GameController.OpenAllLevels", "click PurchaseController.AddBalance");
        Assert.Equal(1, Game.levelButtons.Count(b => b.interactable));
        Assert.Equal(0, Balance);

        Do("click GameController.OpenAllLevels", "click PurchaseController.AddBalance");
        Assert.All(Game.levelButtons, b => Assert.True(b.interactable));
        Assert.Equal(99999, Balance);
        Assert.Equal("99999", PurchaseController.Instance.PlayerBalanceText.text);
    }

    [Fact]
    public void Sounds_PlayByName_GameplaySoundsOnlyWhileTheRoundRuns()
    {
        // Before a round only the menu click plays; gameplay sounds and an unknown name play
        // nothing.
        foreach (var name in new[] { "hit", "teleport", "danger", "endOfDanger", "saw", "click", "unknown" })
            SoundController.Instance.PlaySound(name);
        Assert.Equal(new[] { "click" }, Sounds);

        PlayLevel(1);
        Sounds.Clear();
        // Once level 1 runs, every gameplay name is played, including flappyBird, which the first
        // list did not try.
        foreach (var name in new[] { "hit", "teleport", "danger", "endOfDanger", "saw", "flappyBird" })
            SoundController.Instance.PlaySound(name);
        Assert.Equal(new[] { "hit", "teleport", "danger", "endOfDanger", "saw", "flappyBird" }, Sounds);
    }

    [Theory]
    [InlineData(0, NotificationIcon.Bell)]
    [InlineData(1, NotificationIcon.Clock)]
    [InlineData(2, NotificationIcon.Event)]
    [InlineData(3, NotificationIcon.Heart)]
    [InlineData(4, NotificationIcon.Message)]
    [InlineData(5, NotificationIcon.Star)]
    [InlineData(6, null)]
    public void Notifications_RandomReminderTakesItsIconFromTheVariant(int variant, NotificationIcon? icon)
    {
        // CancelAll first empties the reminder the start scheduled, so SingleOrDefault sees only
        // the new one.
        Do("click NotificationExample.CancelAll");
        Assert.Empty(NotificationManager.Pending);

        // Variants 0 to 5 take the icons in enum order, Bell to Star, and 6 schedules nothing; the
        // 7 becomes a 7000 s delay.
        NotificationExample.Instance.ScheduleReminderRandom(7, new Color(0f, 1f, 0f), variant);

        Assert.Equal(icon, NotificationManager.Pending.SingleOrDefault()?.Icon);
        if (icon != null) Assert.Equal(TimeSpan.FromSeconds(7000), NotificationManager.Pending[0].Delay);
    }

    [Fact]
    public void Notifications_GiftAndCustomAreScheduled()
    {
        // The gift waits 12 hours with the bell icon and the custom reminder waits 6 seconds with
        // the clock, in the order they were scheduled.
        Do("click NotificationExample.CancelAll", "click NotificationExample.ScheduleGift", "click NotificationExample.ScheduleReminderCustom");

        Assert.Equal(new[] { (TimeSpan.FromHours(12), NotificationIcon.Bell), (TimeSpan.FromSeconds(6), NotificationIcon.Clock) },
            NotificationManager.Pending.Select(n => (n.Delay, n.Icon)));
    }
}
