/*
 * Runs the whole game flow from one controller that survives scene loads: it switches between the
 * entrance, level menu, shop, instruction, death and win layers, loads each level as a scene, and
 * times every round. A round starts on the first press after a level loads and is won at 60
 * seconds of survival. Die and LevelComplited write attempts, deaths, wins, play time and the
 * highest completed level to PlayerPrefs, and these values drive which level buttons are unlocked.
 * Most screen changes start a coroutine that plays hide animations through AnimationController,
 * waits, and then toggles layers, so the new state lands a fraction of a second after the click.
 * Sound, ads and purchases are reached through the SoundController, AdController and
 * PurchaseController singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GameAnalyticsSDK;
using System;
using Assets.SimpleAndroidNotifications;

/// <summary>
/// Reaches its helper controllers through their static Instance fields with no null check, so those
/// objects must exist whenever these handlers run.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, so handlers and coroutines can reach the live controller after a
    /// scene change.
    /// </summary>
    public static GameController Instance;

    public GameObject Background;
    public GameObject EntranceLayer;
    public GameObject MenuLayer;
    public GameObject DeathLayer;
    public GameObject WinLayer;
    public GameObject ShopLayer;
    public GameObject LastLevelComplitedLayer;
    public GameObject InstructionsLayer;
    public GameObject ContinueLayer;
    public GameObject NotEnoughMoneyLayer;
    public GameObject HelpImage;
    public GameObject AreYouSureYouWantToQuitLayer;
    public GameObject RateItLayer;
    public GameObject CompleteLevel;
    public GameObject NoAdsConfirmation;
    public GameObject NoConnection;

    public Animation Buttons;

    public Text TimeText;
    public Text LevelText;
    public Text Attempts;
    public Text Deaths;
    public Text Wins;
    public Text TimeInGame;
    public Text BossText;
    public Text ContinueTimerText;

    public Image OptionsImage;
    public Image musicImage;
    public Image NoAdsBoughtImage;

    private Sprite musicDisabledSprite;
    private Sprite musicEnabledSprite;

    private static AudioSource audioSource;

    /// <summary>
    /// The page of level buttons now on screen, from 1 to 4. The Previous and Next handlers step it
    /// and pick the page animation, and LoadLevel and LoadEntranceAnimation set it back to 1.
    /// </summary>
    private int showedButtonsGroupNumber = 1;

    public Button Play;
    public Button Shop;
    public Button Options;
    public Button HelpButton;
    public Button MusicButton;
    public Button PrivacyPolicyButton;
    public Button Quit;
    public Button MenuButtonLevels;
    public Button MenuButtonShop;
    public Button NextLevelButton;
    public Button RestartButton;
    public Button PreviousButtonsButton;
    public Button NextButtonsButton;
    public Button NoAdsOKButton;
    public Button NoThanksButton;

    /// <summary>
    /// A button's index is its level minus one: levelButtons[0] is level 1, so levelButtons[level]
    /// is the button for the level after the current one.
    /// </summary>
    public Button[] levelButtons;

    /// <summary>
    /// Seconds survived in the current round. Reaching 60 wins the level, and both Die and
    /// LevelComplited set it back to 0.
    /// </summary>
    public float timeOfSurvival;
    /// <summary>
    /// TimeForRenew copies this back into timeOfSurvival when a round is resumed. This class only
    /// sets it to zero, in Awake.
    /// </summary>
    public float previousTimeOfSurvival;
    /// <summary>
    /// The current level number. It is parsed from the pressed button's label and is also used as
    /// the build index of the scene to load.
    /// </summary>
    public int level;
    
    /// <summary>
    /// Counts calls to OpenAllLevels; the fifth call unlocks every level button.
    /// </summary>
    private int secretCounter;
    /// <summary>
    /// The highest level. Unlock loops stop at this index, and completing this level shows the
    /// final summary instead of the win layer.
    /// </summary>
    private static int lastLevel = 30;
    private static string appPlayStoreLink = "https://play.google.com/store/apps/details?id=com.examplestudio.Balls_and_Walls";
    private static string privacyPolicyLink = "https://examplestudio.example/privacy_policy.html";

    /// <summary>
    /// True whenever no round is running. The survival timer only advances while it is false.
    /// </summary>
    public bool gameIsOver;
    private bool musicEnabled;
    private bool helpIsVisible;
    private bool optionsIsClicked;
    /// <summary>
    /// Set once a level scene is loaded and the instruction or continue layer is showing. The next
    /// mouse press seen in Update hides that layer and starts the round.
    /// </summary>
    private bool gameIsReady;
    /// <summary>
    /// Set to true by TimeForRenew when a resumed round is loaded.
    /// </summary>
    public bool continueButtonWasPressed;
    /// <summary>
    /// Deaths on a level above the highest completed one, counted since the last win, skip or
    /// decline. At 5 the paid skip offer appears.
    /// </summary>
    private int deathsInARow;
    /// <summary>
    /// Deaths counted by Die. When it is 2 or more, Die shows an interstitial ad unless the
    /// ads-removed marker is stored.
    /// </summary>
    public int deathForAdd;

    private void Awake()
    {
        // Only the first controller survives scene loads, together with every UI layer it drives.
        // A later copy destroys itself and stops there.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            DontDestroyOnLoad(Background);
            DontDestroyOnLoad(EntranceLayer);
            DontDestroyOnLoad(MenuLayer);
            DontDestroyOnLoad(DeathLayer);
            DontDestroyOnLoad(WinLayer);
            DontDestroyOnLoad(ShopLayer);
            DontDestroyOnLoad(LastLevelComplitedLayer);
            DontDestroyOnLoad(InstructionsLayer);
            DontDestroyOnLoad(ContinueLayer);
            DontDestroyOnLoad(NotEnoughMoneyLayer);
            DontDestroyOnLoad(AreYouSureYouWantToQuitLayer);
            DontDestroyOnLoad(RateItLayer);
            DontDestroyOnLoad(CompleteLevel);
            DontDestroyOnLoad(NoAdsConfirmation);
            DontDestroyOnLoad(NoConnection);
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        // Only the surviving instance gets this far, so analytics, sprite loading and unlock setup
        // run once.
        GameAnalytics.Initialize();
        timeOfSurvival = 0.0f;
        previousTimeOfSurvival = 0.0f;
        // No round runs at startup. The timer waits until TimeForInstructions sets gameIsReady and
        // the player presses.
        gameIsOver = true;
        audioSource = GetComponent<AudioSource>();
        musicDisabledSprite = Resources.Load<Sprite>("musicDisabled");
        musicEnabledSprite = Resources.Load<Sprite>("musicEnabled");
        musicEnabled = true;
        // The level list opens on page 1, which has no previous page.
        PreviousButtonsButton.interactable = false;
        // Ads count as removed only when the stored string equals this exact marker. In that case
        // the purchase button is hidden and the bought image is shown.
        if (PlayerPrefs.GetString("adsRemoved") == "yes they are!")
        {
            NoAdsOKButton.gameObject.SetActive(false);
            NoAdsBoughtImage.gameObject.SetActive(true);
        }
        else
        {
            NoAdsOKButton.gameObject.SetActive(true);
            NoAdsBoughtImage.gameObject.SetActive(false);
        }
        // Locks every level button, then unlocks level 1 and each level up to one past the highest
        // completed level.
        foreach (Button button in levelButtons)
        {
            button.interactable = false;
        }
        levelButtons[0].interactable = true;
        // The loop runs from 0 up to and including the stored completed level. With LevelComplited
        // = 3, buttons 0 to 3 (levels 1 to 4) open. The break stops it at index 30 once the last
        // level is stored as completed.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelComplited"); i++)
        {
            if (i == lastLevel)
                break;
            levelButtons[i].interactable = true;
        }
        // Schedules a reminder through the notification helper with random arguments. Integer
        // Random.Range excludes its upper bound, so the first argument is 3 to 20 and the last is
        // 0 to 5; the colour is a random opaque one.
        NotificationExample.Instance.ScheduleReminderRandom(UnityEngine.Random.Range(3,21), new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)), UnityEngine.Random.Range(0,6));
    }

    void Update()
    {
        // GetMouseButton is true while the button is held, so the press after the instruction
        // screen starts the round at once.
        if (gameIsReady && Input.GetMouseButton(0))
        {
            InstructionsLayer.SetActive(false);
            ContinueLayer.SetActive(false);
            gameIsOver = false;
            gameIsReady = false;
        }

        // While the round runs, survival time grows and the whole seconds are shown.
        if (!gameIsOver)
        {
            timeOfSurvival += Time.deltaTime;
            TimeText.text = ((int)timeOfSurvival).ToString();
        }

        // LevelComplited sets timeOfSurvival back to 0, so this block fires once per round. For
        // example, at 60.02 s the round ends and the next level's button unlocks.
        if (timeOfSurvival >= 60.0f)
        {
            gameIsOver = true;
            LevelComplited();
            // Level 30 has no next button, so unlocking is skipped for it.
            if (level != lastLevel)
                levelButtons[level].interactable = true;
        }

        // The back key leads from the menu or shop to the entrance, and from a death or win screen
        // to the level menu. On other screens it is ignored.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MenuLayer.activeSelf || ShopLayer.activeSelf)
            {
                GameController.Instance.LoadEntrance();
            }
            else if (DeathLayer.activeSelf || WinLayer.activeSelf)
            {
                GameController.Instance.LoadMenu();
            }
        }
    }
    
    /// <summary>
    /// Disables the level and shop back buttons so they cannot fire again during the transition,
    /// and enables the entrance's Play and Shop buttons again.
    /// </summary>
    public void LoadEntrance()
    {
        MenuButtonLevels.interactable = false;
        MenuButtonShop.interactable = false;
        Play.interactable = true;
        Shop.interactable = true;
        NotEnoughMoneyLayer.SetActive(false);
        StartCoroutine(LoadEntranceAnimation());
    }
    
    /// <summary>
    /// Play stays disabled until LoadEntrance enables it. An open options panel is folded, and its
    /// icon turns.
    /// </summary>
    public void OnPlayButtonClicked()
    {
        Play.interactable = false;
        MenuButtonLevels.interactable = true;
        MenuButtonShop.interactable = true;
        StartCoroutine(PlayButtonClicked());
        // Folding the panel here turns the icon by the same 30 degrees that a toggle in
        // OnOptionsClicked does.
        if (optionsIsClicked)
        {
            HelpButton.gameObject.SetActive(false);
            MusicButton.gameObject.SetActive(false);
            SoundController.Instance.soundsButton.gameObject.SetActive(false);
            PrivacyPolicyButton.gameObject.SetActive(false);
            optionsIsClicked = false;
            OptionsImage.transform.Rotate(0.0f, 0.0f, 30.0f);
        }
    }
    
    /// <summary>
    /// Also hides the continue-for-ad offer, which Die may have opened, so it does not stay on top
    /// of the menu.
    /// </summary>
    public void LoadMenu()
    {
        StartCoroutine(LoadMenuAnimation());
        AdController.Instance.ContinueForAdLayer.SetActive(false);
    }

    /// <summary>
    /// The same return path as LoadMenu, but starting from the shop, so only the shop widgets are
    /// hidden.
    /// </summary>
    public void LoadMenuFromShop()
    {
        StartCoroutine(LoadMenuFromShopAnimation());
    }

    /// <summary>
    /// Works like OnPlayButtonClicked, but opens the shop instead of the level menu.
    /// </summary>
    public void OnShopButtonClicked()
    {
        Shop.interactable = false;
        MenuButtonLevels.interactable = true;
        MenuButtonShop.interactable = true;
        StartCoroutine(ShopButtonClicked());
        if (optionsIsClicked)
        {
            HelpButton.gameObject.SetActive(false);
            MusicButton.gameObject.SetActive(false);
            SoundController.Instance.soundsButton.gameObject.SetActive(false);
            PrivacyPolicyButton.gameObject.SetActive(false);
            optionsIsClicked = false;
            OptionsImage.transform.Rotate(0.0f, 0.0f, 30.0f);
        }
    }

    /// <summary>
    /// Toggles the help, music, sound and privacy buttons. In both cases the help image is hidden
    /// and the options icon turns 30 degrees.
    /// </summary>
    public void OnOptionsClicked()
    {
        SoundController.Instance.PlaySound("click");
        if (!optionsIsClicked)
        {
            HelpButton.gameObject.SetActive(true);
            MusicButton.gameObject.SetActive(true);
            SoundController.Instance.soundsButton.gameObject.SetActive(true);
            PrivacyPolicyButton.gameObject.SetActive(true);
            optionsIsClicked = true;
        }
        else if (optionsIsClicked)
        {
            HelpButton.gameObject.SetActive(false);
            MusicButton.gameObject.SetActive(false);
            SoundController.Instance.soundsButton.gameObject.SetActive(false);
            PrivacyPolicyButton.gameObject.SetActive(false);
            optionsIsClicked = false;
        }
        HelpImage.SetActive(false);
        helpIsVisible = false;
        OptionsImage.transform.Rotate(0.0f, 0.0f, 30.0f);
    }

    /// <summary>
    /// Toggles the help image, with a different click sound for hiding and for showing.
    /// </summary>
    public void OnHelpButtonClicked()
    {
        if (helpIsVisible)
        {
            SoundController.Instance.PlaySound("click2");
            HelpImage.SetActive(false);
            helpIsVisible = false;
        }
        else if (!helpIsVisible)
        {
            SoundController.Instance.PlaySound("click");
            HelpImage.SetActive(true);
            helpIsVisible = true;
        }
    }

    /// <summary>
    /// Pages back through the level buttons. Going from page 2 to 1 plays the first-page animation
    /// and disables Previous; from page 3 or 4 it plays the matching back animation. Next is
    /// enabled again each time and the page number drops by one.
    /// </summary>
    public void OnPreviousButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        if (showedButtonsGroupNumber == 2)
        {
            Buttons.Play("Buttons1");
            PreviousButtonsButton.interactable = false;
        }
        if (showedButtonsGroupNumber == 3)
        {
            Buttons.Play("Buttons2_back");
        }
        if (showedButtonsGroupNumber == 4)
        {
            Buttons.Play("Buttons3_back");
        }
        NextButtonsButton.interactable = true;
        showedButtonsGroupNumber--;
    }

    /// <summary>
    /// Pages forward. Pages 1 to 2 and 2 to 3 play forward animations, and 3 to 4 shows the last
    /// page and disables Next. Previous is enabled again each time.
    /// </summary>
    public void OnNextButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        if (showedButtonsGroupNumber == 1)
        {
            Buttons.Play("Buttons2_forward");
        }
        if (showedButtonsGroupNumber == 2)
        {
            Buttons.Play("Buttons3_forward");
        }
        if (showedButtonsGroupNumber == 3)
        {
            Buttons.Play("Buttons4");
            NextButtonsButton.interactable = false;
        }
        PreviousButtonsButton.interactable = true;
        showedButtonsGroupNumber++;
    }

    /// <summary>
    /// Shared handler for all level buttons.
    /// </summary>
    public void LoadLevel()
    {
        SoundController.Instance.PlaySound("click");
        // The level number is the text of the clicked button's child Text, found again through the
        // selected object's name. A label of "12" gives level 12 and scene index 12.
        string buttonName = EventSystem.current.currentSelectedGameObject.name;
        level = Int32.Parse(GameObject.Find(buttonName).GetComponentInChildren<Text>().text);
        // The 0.7 s delay lets the hide animations play before the scene loads.
        StartCoroutine(LoadLevelAnimation(0.7f));
        // Unlocked buttons are made non-interactable while the level loads. Their disabled colour
        // is set to the normal colour so they do not visibly grey out. LoadMenuAnimation enables
        // them again.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelComplited"); i++)
        {
            if (i == lastLevel)
                break;
            var colors = levelButtons[i].colors;
            colors.disabledColor = levelButtons[i].colors.normalColor;
            levelButtons[i].colors = colors;
            levelButtons[i].interactable = false;
        }
        // Resets paging to page 1, which is the page the menu shows when it returns.
        PreviousButtonsButton.interactable = false;
        NextButtonsButton.interactable = true;
        showedButtonsGroupNumber = 1;
    }

    public void NextLevel()
    {
        // The coroutine raises level by one before loading, so the next level's scene is loaded.
        StartCoroutine(NextLevelAnimation());
    }

    public void RestartScene()
    {
        // Also hides the continue-for-ad offer before the level is restarted.
        StartCoroutine(RestartSceneAnimation());
        AdController.Instance.ContinueForAdLayer.SetActive(false);
    }

    public void RenewSceneAfterDeath()
    {
        // Used to resume a round; the scene is loaded again with the survival time restored.
        StartCoroutine(RenewSceneAfterDeathAnimation());
    }
    
    /// <summary>
    /// Records a death in the stored statistics, shows the death layer, and decides which offers
    /// appear.
    /// </summary>
    public void Die()
    {
        PlayerPrefs.SetInt("attempts", PlayerPrefs.GetInt("attempts") + 1);
        // The key "deths" is read back with the same spelling in LevelComplited, so both places
        // must change together.
        PlayerPrefs.SetInt("deths", PlayerPrefs.GetInt("deths") + 1);
        PlayerPrefs.SetFloat("timeInGame", PlayerPrefs.GetFloat("timeInGame") + timeOfSurvival);
        deathForAdd++;
        DeathLayer.SetActive(true);
        // The skip offer and the next-level button are hidden first; the checks below may show the
        // skip offer again.
        CompleteLevel.SetActive(false);
        NextLevelButton.gameObject.SetActive(false);
        if (deathForAdd >= 2)
        {
            if (PlayerPrefs.GetString("adsRemoved") != "yes they are!")
            {
                AdController.Instance.ShowInterstitial();
            }
            Debug.Log("ads removed = (" + PlayerPrefs.GetString("adsRemoved") + ")");
        }
        // Only deaths on a level not yet completed count toward the skip offer, and never deaths
        // on the last level. The fifth such death shows the offer.
        if (level > PlayerPrefs.GetInt("LevelComplited") && level != lastLevel)
        {
            deathsInARow += 1;
            if (deathsInARow >= 5)
                CompleteLevel.SetActive(true);
        }
        // A death after 30 s or more offers continuing for an ad, with a 10 s countdown. This
        // check must come before timeOfSurvival is cleared below.
        if (timeOfSurvival >= 30f)
        {
            StartCoroutine(StartContinueForAdTimer(10));
            AdController.Instance.ContinueForAdLayer.SetActive(true);
        }
        PurchaseController.Instance.SetDieBonus();
        timeOfSurvival = 0f;
        PurchaseController.Instance.CheckForOpeningTaskBalls();
    }

    /// <summary>
    /// Records a win: attempts and wins rise and 60 s is added to the stored play time, whatever
    /// the exact survival time was.
    /// </summary>
    public void LevelComplited()
    {
        PlayerPrefs.SetInt("attempts", PlayerPrefs.GetInt("attempts") + 1);
        PlayerPrefs.SetInt("wins", PlayerPrefs.GetInt("wins") + 1);
        PlayerPrefs.SetFloat("timeInGame", PlayerPrefs.GetFloat("timeInGame") + 60f);
        PurchaseController.Instance.SetWinBonus();
        // Each threshold sets its own flag, so level 25 sets both flags.
        if (level >= 10)
        {
            PurchaseController.Instance.level10Complited = true;
        }
        if (level >= 20)
        {
            PurchaseController.Instance.level20Complited = true;
        }
        // For levels before the last, shows the win layer and, until the game has been rated or
        // the prompt dismissed, the rate prompt.
        if (level != lastLevel)
        {
            WinLayer.SetActive(true);
            SoundController.Instance.PlaySound("levelUp");
            if (!PurchaseController.GetBoolFromPlayerPrefs("gameIsRated"))
            {
                RateItLayer.SetActive(true);
            }
        }
        else
        {
            LastLevelComplitedLayer.SetActive(true);
            SoundController.Instance.PlaySound("greeting");
            Attempts.text = PlayerPrefs.GetInt("attempts").ToString();
            Deaths.text = PlayerPrefs.GetInt("deths").ToString();
            Wins.text = PlayerPrefs.GetInt("wins").ToString();
            // Total play time is rounded to whole seconds and split into hours, minutes and
            // seconds. For example, 3725 s shows as "1 h : 2 m : 5 s".
            int seconds = (int)Math.Round(PlayerPrefs.GetFloat("timeInGame"));
            TimeInGame.text = ((seconds / 3600) + " h : " + ((seconds % 3600) / 60) + " m : " + ((seconds % 3600) % 60) + " s").ToString();
            PurchaseController.Instance.allLevelsComplited = true;
        }
        
        // Clearing the time here stops Update from calling this method again on the next frame.
        timeOfSurvival = 0f;
        deathsInARow = 0;
        
        // Stored progress only ever rises here, so replaying an earlier level leaves it unchanged.
        if (level > PlayerPrefs.GetInt("LevelComplited"))
        {
            PlayerPrefs.SetInt("LevelComplited", level);
        }
        PurchaseController.Instance.CheckForOpeningTaskBalls();
    }

    /// <summary>
    /// Buys a skip of the current level for 80 from the stored balance. It passes -80 to
    /// ResetPlayerBalance, opens the next level's button, stores this level as completed, and swaps
    /// Restart for Next level. With less than 80, only the not-enough-money layer shows.
    /// </summary>
    public void OnCompleteLevelButtonClicked()
    {
        if (PlayerPrefs.GetInt("PlayerBalance") >= 80)
        {
            SoundController.Instance.PlaySound("purchase");
            PurchaseController.Instance.ResetPlayerBalance(-80);
            levelButtons[level].interactable = true;
            PlayerPrefs.SetInt("LevelComplited", level);
            StartCoroutine(CompleteLevelButtonClicked());
            RestartButton.gameObject.SetActive(false);
            NextLevelButton.gameObject.SetActive(true);
            deathsInARow = 0;
        }
        else
        {
            SoundController.Instance.PlaySound("click");
            NotEnoughMoneyLayer.SetActive(true);
        }
    }

    /// <summary>
    /// Declines the skip offer and starts the five-death count again.
    /// </summary>
    public void OnTryAgainButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        StartCoroutine(CompleteLevelButtonClicked());
        deathsInARow = 0;
    }

    /// <summary>
    /// Toggles background music by pausing or resuming the shared audio source and swapping the
    /// button sprite.
    /// </summary>
    public void DisableOrEnable_Music()
    {
        if (musicEnabled == true)
        {
            SoundController.Instance.PlaySound("click2");
            Instance.musicImage.sprite = musicDisabledSprite;
            musicEnabled = false;
            audioSource.Pause();
        }
        else if (musicEnabled == false)
        {
            SoundController.Instance.PlaySound("click");
            Instance.musicImage.sprite = musicEnabledSprite;
            musicEnabled = true;
            audioSource.Play();
        }
    }

    public void OnQuitButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        AreYouSureYouWantToQuitLayer.SetActive(true);
    }

    public void OnCancelButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        AreYouSureYouWantToQuitLayer.SetActive(false);
    }
    
    /// <summary>
    /// Opens the store page and marks the game as rated, so LevelComplited stops showing the
    /// prompt.
    /// </summary>
    public void OnRateButtonClicked()
    {
        Application.OpenURL(appPlayStoreLink);
        PurchaseController.SetBoolToPlayerPrefs("gameIsRated", true);
        StartCoroutine(RateButtonClicked());
    }

    /// <summary>
    /// Closes the prompt without storing anything, so it appears again on the next win.
    /// </summary>
    public void OnRateLaterButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        StartCoroutine(RateButtonClicked());
    }

    /// <summary>
    /// Dismissing stores the same flag as rating, so the prompt does not come back.
    /// </summary>
    public void OnCancelRateButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        PurchaseController.SetBoolToPlayerPrefs("gameIsRated", true);
        StartCoroutine(RateButtonClicked());
    }

    public void OnNoAdsButtonClicked()
    {
        SoundController.Instance.PlaySound("click2");
        NoAdsConfirmation.SetActive(true);
    }

    public void OnNoAdsCancelButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        // Closes the ad-removal confirmation with its hide animation.
        StartCoroutine(NoAdsButtonClicked());
    }

    public void OnNoConnectionOKButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        // Closes the no-connection notice with its hide animation.
        StartCoroutine(NoConnectionOKButtonClicked());
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the scene whose build index equals the level number, sets the title and shows the
    /// instructions. The round starts on the next press through gameIsReady. Every tenth level (10,
    /// 20, 30) shows the boss label.
    /// </summary>
    public void TimeForInstructions()
    {
        SceneManager.LoadScene(level);
        LevelText.text = "Level " + level;
        if (level % 10 == 0)
        {
            BossText.gameObject.SetActive(true);
        }
        else
        {
            BossText.gameObject.SetActive(false);
        }

        InstructionsLayer.SetActive(true);
        MenuLayer.SetActive(false);
        DeathLayer.SetActive(false);
        WinLayer.SetActive(false);
        gameIsReady = true;
    }

    /// <summary>
    /// Reloads the level for a resumed round. The continue layer replaces the instructions, and the
    /// survival time is restored from previousTimeOfSurvival so the run carries on.
    /// </summary>
    public void TimeForRenew()
    {
        continueButtonWasPressed = true;
        SceneManager.LoadScene(level);
        ContinueLayer.SetActive(true);
        MenuLayer.SetActive(false);
        DeathLayer.SetActive(false);
        gameIsReady = true;
        timeOfSurvival = previousTimeOfSurvival;
    }

    public void OnPrivacyPolicyButtonClicked()
    {
        Application.OpenURL(privacyPolicyLink);
    }

    /// <summary>
    /// Plays the chosen button's animation (index level - 1) and hides the level menu. After the
    /// delay it loads the level and raises the music pitch to 1.2, restarting music only if it is
    /// enabled.
    /// </summary>
    public IEnumerator LoadLevelAnimation(float seconds)
    {
        levelButtons[level - 1].GetComponent<Animation>().Play();
        AnimationController.Instance.MenuButtonLevels.Play("MenuButtonLevels_disappear");
        AnimationController.Instance.LevelText.Play("LevelText_disappear");
        AnimationController.Instance.PreviousButton.Play("PreviousButton_disappear");
        AnimationController.Instance.NextButton.Play("NextButton_disappear");
        AnimationController.Instance.Levels.Play("Buttons_disappear");
        yield return new WaitForSeconds(seconds);
        Instance.TimeForInstructions();
        audioSource.pitch = 1.2f;
        if (musicEnabled == true)
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Hides the entrance widgets, then after 0.5 s shows the level menu in place of the entrance.
    /// </summary>
    public IEnumerator PlayButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.logoAnimation.Play("logoAnimation_disappear");
        AnimationController.Instance.PlayButton.Play("PlayButton_disappear");
        AnimationController.Instance.ShopButton.Play("ShopButton_disappear");
        AnimationController.Instance.OptionsButton.Play("OptionsButton_disappear");
        AnimationController.Instance.QuitButton.Play("QuitButton_disappear");
        AnimationController.Instance.GiftButton.Play("GiftButton_disappear");
        AnimationController.Instance.NoAdsButton.Play("NoAdsButton_disappear");
        yield return new WaitForSeconds(0.5f);
        MenuLayer.SetActive(true);
        Background.SetActive(false);
        EntranceLayer.SetActive(false);
    }

    /// <summary>
    /// Works like PlayButtonClicked but opens the shop, and runs the task-ball check once the shop
    /// is visible.
    /// </summary>
    public IEnumerator ShopButtonClicked()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.logoAnimation.Play("logoAnimation_disappear");
        AnimationController.Instance.PlayButton.Play("PlayButton_disappear");
        AnimationController.Instance.ShopButton.Play("ShopButton_disappear");
        AnimationController.Instance.OptionsButton.Play("OptionsButton_disappear");
        AnimationController.Instance.QuitButton.Play("QuitButton_disappear");
        AnimationController.Instance.GiftButton.Play("GiftButton_disappear");
        AnimationController.Instance.NoAdsButton.Play("NoAdsButton_disappear");
        yield return new WaitForSeconds(0.5f);
        ShopLayer.SetActive(true);
        Background.SetActive(false);
        EntranceLayer.SetActive(false);
        PurchaseController.Instance.CheckForOpeningTaskBalls();
    }

    /// <summary>
    /// Hides both the level menu and the shop widgets, since either may be on screen. Then it shows
    /// the entrance and resets paging to page 1.
    /// </summary>
    public IEnumerator LoadEntranceAnimation()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.MenuButtonLevels.Play("MenuButtonLevels_disappear");
        AnimationController.Instance.LevelText.Play("LevelText_disappear");
        AnimationController.Instance.PreviousButton.Play("PreviousButton_disappear");
        AnimationController.Instance.NextButton.Play("NextButton_disappear");
        AnimationController.Instance.Levels.Play("Buttons_disappear");

        AnimationController.Instance.MenuButtonShop.Play("MenuButtonLevels_disappear");
        AnimationController.Instance.PriceRate.Play("PriceRate_disappear");
        AnimationController.Instance.NameText.Play("NameText_disappear");
        AnimationController.Instance.PriceBalls.Play("PriceBalls_disappear");
        AnimationController.Instance.TaskBalls.Play("TaskBalls_disappear");
        AnimationController.Instance.PlayerBalance.Play("PlayerBalance_disappear");
        AnimationController.Instance.MoreClocksButton.Play("MoreClicksButton_disappear");

        yield return new WaitForSeconds(0.5f);
        Background.SetActive(true);
        EntranceLayer.SetActive(true);
        MenuLayer.SetActive(false);
        LastLevelComplitedLayer.SetActive(false);
        ShopLayer.SetActive(false);
        PreviousButtonsButton.interactable = false;
        NextButtonsButton.interactable = true;
        showedButtonsGroupNumber = 1;
    }

    /// <summary>
    /// Hides the shop widgets, then after 0.5 s shows the level menu in their place.
    /// </summary>
    public IEnumerator LoadMenuFromShopAnimation()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.MenuButtonShop.Play("MenuButtonLevels_disappear");
        AnimationController.Instance.PriceRate.Play("PriceRate_disappear");
        AnimationController.Instance.NameText.Play("NameText_disappear");
        AnimationController.Instance.PriceBalls.Play("PriceBalls_disappear");
        AnimationController.Instance.TaskBalls.Play("TaskBalls_disappear");
        AnimationController.Instance.PlayerBalance.Play("PlayerBalance_disappear");
        AnimationController.Instance.MoreClocksButton.Play("MoreClicksButton_disappear");

        yield return new WaitForSeconds(0.5f);
        MenuLayer.SetActive(true);
        ShopLayer.SetActive(false);
    }

    /// <summary>
    /// Hides the death and win buttons, then shows the menu and lowers the music pitch to 0.84. It
    /// restores the win-bonus button and "+10" text, and re-enables the level buttons that
    /// LoadLevel disabled.
    /// </summary>
    public IEnumerator LoadMenuAnimation()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.MenuButton_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton_disappear.Play("RestartButton_disappear");
        AnimationController.Instance.MenuButton2_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton2_disappear.Play("RestartButton_disappear");
        NotEnoughMoneyLayer.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        MenuLayer.SetActive(true);
        Background.SetActive(false);
        EntranceLayer.SetActive(false);
        DeathLayer.SetActive(false);
        WinLayer.SetActive(false);
        LastLevelComplitedLayer.SetActive(false);
        audioSource.pitch = 0.84f;
        if (musicEnabled == true)
        {
            audioSource.Play();
        }
        AdController.Instance.X2Button.gameObject.SetActive(true);
        AdController.Instance.WinBonus.text = ("+10");
        // Uses the same bounds as in Awake: buttons 0 up to the stored completed level, stopping
        // at index 30.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelComplited"); i++)
        {
            if (i == lastLevel)
                break;
            levelButtons[i].interactable = true;
        }
    }

    /// <summary>
    /// After 0.2 s it replays the same level through TimeForInstructions and resets the
    /// doubled-bonus button and the "+10" text.
    /// </summary>
    public IEnumerator RestartSceneAnimation()
    {
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.MenuButton_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton_disappear.Play("RestartButton_disappear");
        AnimationController.Instance.MenuButton2_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton2_disappear.Play("RestartButton_disappear");
        yield return new WaitForSeconds(0.2f);
        Instance.TimeForInstructions();
        AdController.Instance.X2Button.gameObject.SetActive(true);
        AdController.Instance.WinBonus.text = ("+10");
    }

    /// <summary>
    /// Loads the level scene and then calls TimeForRenew, which loads the scene again and restores
    /// the survival time.
    /// </summary>
    public IEnumerator RenewSceneAfterDeathAnimation()
    {
        AnimationController.Instance.MenuButton_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton_disappear.Play("RestartButton_disappear");
        AnimationController.Instance.MenuButton2_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton2_disappear.Play("RestartButton_disappear");
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene(level);
        Instance.TimeForRenew();
    }

    /// <summary>
    /// level is raised before the delay so that TimeForInstructions loads the next scene. The
    /// Restart button, which OnCompleteLevelButtonClicked hides, is shown again.
    /// </summary>
    public IEnumerator NextLevelAnimation()
    {
        level++;
        SoundController.Instance.PlaySound("click");
        AnimationController.Instance.MenuButton2_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.RestartButton2_disappear.Play("RestartButton_disappear");
        AnimationController.Instance.MenuButton_disappear.Play("MenuButton_disappear");
        AnimationController.Instance.NextLevelButton_disappear.Play("RestartButton_disappear");
        yield return new WaitForSeconds(0.2f);
        WinLayer.SetActive(false);
        DeathLayer.SetActive(false);
        AdController.Instance.X2Button.gameObject.SetActive(true);
        AdController.Instance.WinBonus.text = ("+10");
        RestartButton.gameObject.SetActive(true);
        Instance.TimeForInstructions();
    }

    /// <summary>
    /// Plays the prompt's hide animations, then after 0.7 s turns off the rate layer.
    /// </summary>
    public IEnumerator RateButtonClicked()
    {
        AnimationController.Instance.RateIt_disappear.Play("RateIt_disappear");
        AnimationController.Instance.RateButton_disappear.Play("RateButton_disappear");
        yield return new WaitForSeconds(0.7f);
        RateItLayer.SetActive(false);
    }

    /// <summary>
    /// Reuses the rate prompt's animation clips to hide the ad-removal confirmation.
    /// </summary>
    public IEnumerator NoAdsButtonClicked()
    {
        AnimationController.Instance.NoAds_disappear.Play("RateIt_disappear");
        AnimationController.Instance.NoAdsOKButton_disappear.Play("RateButton_disappear");
        AnimationController.Instance.NoAdsCancelButton_disappear.Play("RateButton_disappear");
        yield return new WaitForSeconds(0.7f);
        NoAdsConfirmation.SetActive(false);
    }

    /// <summary>
    /// Reuses the rate prompt's animation clips to hide the no-connection notice.
    /// </summary>
    public IEnumerator NoConnectionOKButtonClicked()
    {
        AnimationController.Instance.NoConnection_disappear.Play("RateIt_disappear");
        AnimationController.Instance.NoConnectionOKButton_disappear.Play("RateButton_disappear");
        yield return new WaitForSeconds(0.7f);
        NoConnection.SetActive(false);
    }

    /// <summary>
    /// Shared by the skip purchase and the try-again choice. It hides the skip offer after its
    /// animation.
    /// </summary>
    public IEnumerator CompleteLevelButtonClicked()
    {
        AnimationController.Instance.CompleteLevel_disappear.Play("CompleteLevel_disappear");
        AnimationController.Instance.CompleteLevelButton_disappear.Play("CompleteLevelButton_disappear");
        yield return new WaitForSeconds(0.7f);
        CompleteLevel.SetActive(false);
    }

    /// <summary>
    /// Shows the start value, waits 0.5 s, then counts down once per second. With 10, the No thanks
    /// button appears once 8 has been on screen for a second. The loop ends early if the continue
    /// layer is hidden; either way, AdController.NoThanksButtonClicked runs afterward.
    /// </summary>
    public IEnumerator StartContinueForAdTimer(int seconds)
    {
        NoThanksButton.gameObject.SetActive(false);
        ContinueTimerText.text = seconds.ToString();
        yield return new WaitForSeconds(0.5f);
        int NoThanksButtonShowPoint = seconds - 2;
        for (int counter = seconds; counter >= 1; counter--)
        {
            ContinueTimerText.text = counter.ToString();
            yield return new WaitForSeconds(1.0f);
            if (AdController.Instance.ContinueForAdLayer.activeSelf == false)
            {
                break;
            }
            if (counter == NoThanksButtonShowPoint)
            {
                NoThanksButton.gameObject.SetActive(true);
            }
        }
        StartCoroutine(AdController.Instance.NoThanksButtonClicked());
    }

    /// <summary>
    /// Only NotReachable counts as offline. Carrier or local-network reachability returns true
    /// without testing an actual connection.
    /// </summary>
    public bool internetAccessAvailable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    
    }

    /// <summary>
    /// Counts each call. The fifth call unlocks every level button without writing any progress to
    /// PlayerPrefs, and the count starts over.
    /// </summary>
    public void OpenAllLevels()
    {
        secretCounter += 1;
        if (secretCounter >= 5)
        {
            foreach (Button button in levelButtons)
            {
                button.interactable = true;
            }
            secretCounter = 0;
        }
    }
}
