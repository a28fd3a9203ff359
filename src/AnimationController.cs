/*
 * Holds the Animation components of menu, level-selection, shop and end-of-level UI elements so
 * that other scripts can play them through the static Instance. For example, AdController plays
 * the WinBonus clip and the two continue-for-ad clips from here. The object is kept across scene
 * loads, and any later copy removes itself. Instance is assigned in Start rather than Awake, so a
 * script that reads it in its own Awake, or before this Start runs, gets null.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    #region Objects
    public static AnimationController Instance;

    public Animation logoAnimation;
    public Animation PlayButton;
    public Animation ShopButton;
    public Animation OptionsButton;
    public Animation QuitButton;
    public Animation GiftButton;
    public Animation NoAdsButton;

    public Animation MenuButtonLevels;
    public Animation LevelText;
    public Animation PreviousButton;
    public Animation NextButton;
    public Animation Levels;

    public Animation MenuButtonShop;
    public Animation PriceRate;
    public Animation NameText;
    public Animation PriceBalls;
    public Animation TaskBalls;
    public Animation PlayerBalance;
    public Animation MoreClocksButton;

    public Animation MenuButton_disappear;
    public Animation RestartButton_disappear;
    public Animation NextLevelButton_disappear;

    public Animation MenuButton2_disappear;
    public Animation RestartButton2_disappear;
    public Animation WinBonus;

    public Animation RateIt_disappear;
    public Animation RateButton_disappear;

    public Animation CompleteLevel_disappear;
    public Animation CompleteLevelButton_disappear;

    public Animation NoAds_disappear;
    public Animation NoAdsOKButton_disappear;
    public Animation NoAdsCancelButton_disappear;

    public Animation NoConnection_disappear;
    public Animation NoConnectionOKButton_disappear;

    public Animation ContinueForAdButton_disappear;
    public Animation ContinueForAdTimer_disappear;
    #endregion

    #region MonoBehaviour

    private void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
    }

    #endregion
}
