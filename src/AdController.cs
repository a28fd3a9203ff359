/*
 * Shows full-screen and rewarded-video ads through the Google Mobile Ads API and turns a granted
 * reward into game effects. Awake sets up a shared instance and starts loading both ad kinds, and
 * each show attempt then requests the next ad. The string passed to ShowRewardBasedVideo is stored
 * in typeOfAd, so the reward callback subscribed in Start can later pick the matching effect. The
 * effects call other singletons for sound, balance, animation and game state, and two overlay
 * layers give the player feedback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

public class AdController : MonoBehaviour
{
    #region AdUnitId
    private string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
    private string interstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private string rewardId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    #endregion

    #region Objects

    public GameObject AdIsNotLoadedLayer;
    public GameObject ContinueForAdLayer;
    public Text WinBonus;
    public Button X2Button;

    public static AdController Instance;

    private AdRequest interstitialRequest;
    private AdRequest rewardRequest;

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private string typeOfAd;

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// The first instance becomes the shared Instance and is kept across scene loads together with
    /// its two overlay layers; a later copy destroys its own game object.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(AdIsNotLoadedLayer);
            DontDestroyOnLoad(ContinueForAdLayer);
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }
        // Loading both ads at startup lets the first show call find one ready.
        MobileAds.Initialize(appId);
        interstitial = new InterstitialAd(interstitialId);
        interstitialRequest = new AdRequest.Builder().Build();
        interstitial.LoadAd(interstitialRequest);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardRequest = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(rewardRequest, rewardId); 
    }

    void Start()
    {
        // Subscribing in Start runs after Awake has fetched the shared rewarded-video object.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    #endregion

    #region ShowAdMethods

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // deathForAdd is set only when an ad was actually shown.
            GameController.Instance.deathForAdd = 1;
        }
        else
        {
            Debug.Log("Interstitial is not loaded");
        }

        // The reload runs whether or not the show succeeded, so a failed load is retried on the
        // next call.
        interstitialRequest = new AdRequest.Builder().Build();
        interstitial.LoadAd(interstitialRequest);
    }

    public void ShowRewardBasedVideo(string type)
    {
        if (GameController.Instance.internetAccessAvailable())
        {
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                // typeOfAd changes only when a video really shows, so a failed attempt keeps the
                // previous value.
                typeOfAd = type;
            }
            else
            {
                SoundController.Instance.PlaySound("click");
                AdIsNotLoadedLayer.SetActive(true);
                Debug.Log("RewardBasedVideo is not loaded");
            }

            rewardRequest = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(rewardRequest, rewardId);
        }
        else
            GameController.Instance.NoConnection.SetActive(true);
    }

    #region RewardBasedVideo

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        // The reward's own type and amount are not consulted; the stored typeOfAd decides, and an
        // unmatched string grants nothing.
        if (typeOfAd == "15 free")
            Get15ClocksReward();
        else if (typeOfAd == "bonus x2")
            GetDoubleBonusReward();
        else if (typeOfAd == "continue")
            GetContinueReward();
    }

    public void Get15ClocksReward()
    {
        SoundController.Instance.PlaySound("levelBonus");
        PurchaseController.Instance.ResetPlayerBalance(15);
    }

    public void GetDoubleBonusReward()
    {
        SoundController.Instance.PlaySound("levelBonus");
        X2Button.gameObject.SetActive(false);
        WinBonus.text = "+20";
        AnimationController.Instance.WinBonus.Play("WinBonus");
        PurchaseController.Instance.ResetPlayerBalance(10);
    }

    private void GetContinueReward()
    {
        SoundController.Instance.PlaySound("levelUp");
        ContinueForAdLayer.SetActive(false);
        GameController.Instance.RenewSceneAfterDeath();
    }

    public void AdIsNotLoaded_OKButtonClicked()
    {
        AdIsNotLoadedLayer.SetActive(false);
    }


    public void OnNoThanksButtonClicked()
    {
        StartCoroutine(NoThanksButtonClicked());
    }

    public IEnumerator NoThanksButtonClicked()
    {
        AnimationController.Instance.ContinueForAdButton_disappear.Play("TurnAlongXAxisButton");
        AnimationController.Instance.ContinueForAdTimer_disappear.Play("TurnAlongYAxisTimer");
        // The half-second wait lets both disappear animations play before the layer is hidden.
        yield return new WaitForSeconds(0.5f);
        ContinueForAdLayer.SetActive(false);
    }
#endregion

#endregion
}
