/*
 * Keeps one ad manager alive across scenes around the mobile ads SDK's rewarded video and
 * interstitial ads. Awake initializes the SDK, builds one shared request, subscribes to the events
 * and preloads an interstitial. Rewarded videos load on demand by index and reload with that index
 * when closed, with rewards and closes forwarded to RewardsController; a closed interstitial is
 * reloaded and Time.timeScale set to 1.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

    public class ManagerAds : MonoBehaviour
    {
        public static ManagerAds managerAds;

        public RewardBasedVideoAd rewardBasedVideo;
        public InterstitialAd interstitial;
        private AdRequest request;
        private string appID;
        private string[] adsID;
        private string adIDInterstitial;
        [HideInInspector]  public bool isReward;

        /// <summary>
        /// Sizes adsID and timeLocal in Awake; since Awake fills adsID[0] and adsID[1], it must
        /// stay at least 2.
        /// </summary>
        [HideInInspector] public int countADS = 2;
        private int numAD;
        [HideInInspector] public DateTime[] timeLocal;

        void Awake()
        {
            // The first instance becomes the singleton; later copies arriving with scene loads
            // destroy themselves.
            if (managerAds == null)
            {
                managerAds = this;

                DontDestroyOnLoad(gameObject);

                timeLocal = new DateTime[countADS];

                adsID = new string[countADS];

                appID = "YOUR_ADMOB_APP_ID";
                adsID[0] = "YOUR_REWARDED_AD_UNIT_ID_0";
                adsID[1] = "YOUR_REWARDED_AD_UNIT_ID_1";
                adIDInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";

                MobileAds.Initialize(appID);
                managerAds.request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1")
                    .AddTestDevice("TEST_DEVICE_ID_2").AddTestDevice("TEST_DEVICE_ID_3")
                    .AddTestDevice("TEST_DEVICE_ID_4").AddTestDevice("TEST_DEVICE_ID_5")
                    .AddTestDevice("TEST_DEVICE_ID_6").Build();

                managerAds.rewardBasedVideo = RewardBasedVideoAd.Instance;
                interstitial = new InterstitialAd(adIDInterstitial);


                managerAds.rewardBasedVideo.OnAdRewarded += OnAdRewarded;
                managerAds.rewardBasedVideo.OnAdClosed += OnAdClosed;
                managerAds.interstitial.OnAdClosed += OnAdClosedIntertitial;
                RequestInterstitial();

            }

            else
                Destroy(gameObject);
        }

        public void RequestRewardBasedVideo(int _numAd)
        {
            // Stored so OnAdClosed reloads the same unit; _numAd must index adsID, 0 or 1 with the
            // default count.
            managerAds.numAD = _numAd;
            managerAds.rewardBasedVideo.LoadAd(request, adsID[_numAd]);
        }

        private void RequestInterstitial()
        {
            interstitial.LoadAd(request);
        }

        public void ShowAD()
        {
            // Shows nothing until RequestRewardBasedVideo has loaded a video.
            if (managerAds.rewardBasedVideo.IsLoaded())
            {
                managerAds.rewardBasedVideo.Show();
            }

        }

        void OnAdRewarded(object sender, Reward args)
        {
            RewardsController.rewardsController.OnAdRewarded();

            isReward = true;
        }

        // Cuando la publi se cierra se vuelve a pedir.
        public void OnAdClosed(object sender, EventArgs args)
        {

            // Reloading here keeps a video of the same unit ready for the next ShowAD.
            RequestRewardBasedVideo(numAD);

            RewardsController.rewardsController.OnAdClosed();

        }

        public void ShowAdIntertitial()
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }

        public void OnAdClosedIntertitial(object sender, EventArgs args)
        {
            RequestInterstitial();
            Time.timeScale = 1;
        }
    }
