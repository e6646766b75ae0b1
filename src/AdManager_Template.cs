using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Base del gestor de anuncios: un banner, los interstitials de la configuración y un rewarded.
/// Las llamadas estáticas actúan sobre el banner, el primer interstitial y el rewarded.
/// </summary>
public abstract class AdManager_Template : MonoBehaviour, IRecieveBannerCallbacks, IRecieveInterstitialCallbacks, IRecieveRewardedCallbacks
{
      public static AdManager_Template i;

      /// <summary>
      /// Nombre y ruta de la configuración dentro de Resources
      /// </summary>
      public static readonly string prefsPathFromResources = "AdSettings";

      protected AdSettings Settings;
      private AdRequest request;

      private AdConfig_Banner bannerConfig;
      private BannerView banner;
      private bool bannerLoading;
      private bool bannerShown;
      private bool bannerShowOnLoad;

      private List<Ad_Video_Interstitial> interstitials = new List<Ad_Video_Interstitial>();
      private Ad_Video_Rewarded rewarded;
      private bool rewardedLoadAnswered; //El rewarded avisa a los callbacks antes de dejar de estar cargando

      #region --- Inicialización ---

      public virtual void Initialize(ScriptableObject mySettings, Action callback)
      {
            i = this;
            Settings = (AdSettings)mySettings;

            //Los anuncios existen desde ya, pero no están inicializados hasta tener la petición
            interstitials = new List<Ad_Video_Interstitial>();
            for (int n = 0; n < Settings.Interstitials.Count; n++)
                  interstitials.Add(new Ad_Video_Interstitial());
            rewarded = new Ad_Video_Rewarded();

            if (EuUserCheck.isEuUser && GDPR_Profile == GDPRAnswerEnum.NoAnswer)
            {
                  //Usuario europeo sin respuesta: se sigue cuando conteste
                  UpdateGDPR_PopUp((bool answer) => _Initialize(callback));
            }
            else
            {
                  _Initialize(callback);
            }
      }

      private void _Initialize(Action callback)
      {
            bool consent = GDPR_Profile != GDPRAnswerEnum.AnswerNo;

            InitializeMediations(consent);
#if UNITY_IOS
            MobileAds.Initialize(Settings.AppID_IOS);
#else
            MobileAds.Initialize(Settings.AppID_Android);
#endif
            request = GetRequest(consent);

            //El banner se carga cuando se pide
            bannerConfig = Settings.Banner;
            SetRealID(bannerConfig);

            for (int n = 0; n < interstitials.Count; n++)
            {
                  SetRealID(Settings.Interstitials[n]);
                  interstitials[n].Initialize(Settings.Interstitials[n], request, GetNoAds, this);
            }

            SetRealID(Settings.Rewarded);
            rewarded.Initialize(Settings.Rewarded, request, GetNoAds, this);
            rewarded.OnReward_UpdateUI_AdIsLoading += delegate
            {
                  if (OnRewarded_UpdateUI_AdIsLoading != null)
                        OnRewarded_UpdateUI_AdIsLoading();
            };
            rewarded.OnReward_UpdateUI_AdIsNotLoading += delegate
            {
                  if (OnRewarded_UpdateUI_AdIsNotLoading != null)
                        OnRewarded_UpdateUI_AdIsNotLoading();
            };
            rewarded.OnLoadEnded += delegate
            {
                  rewardedLoadAnswered = false;
            };

            ShowSplashAd(() =>
            {
                  Initialize_InternalEvents();
                  if (callback != null)
                        callback();
            });
      }

      /// <summary>
      /// El usuario cambió su respuesta después de inicializar: mediaciones y petición con la nueva
      /// </summary>
      protected void UpdateConsent()
      {
            if (request == null)
                  return; //Sin inicializar: _Initialize ya toma la respuesta

            bool consent = GDPR_Profile != GDPRAnswerEnum.AnswerNo;
            InitializeMediations(consent);
            request = GetRequest(consent);
            foreach (Ad_Video_Interstitial interstitial in interstitials)
                  interstitial.request = request;
            rewarded.request = request;
      }

      private static void SetRealID(AdConfig config)
      {
#if UNITY_IOS
            config.Real_AdUnitID = config.AdUnitID_IOS;
#else
            config.Real_AdUnitID = config.AdUnitID_Android;
#endif
      }

      private bool GetNoAds()
      {
            return No_Ads_Profile;
      }

      protected void LaunchAftersplash()
      {
            new GEvent.Ads.GEvent_Ads_AfterSplash().Raise();
      }

      public static Ad_Video_Interstitial GetInterstitial(string alias)
      {
            return i.interstitials.Find(x => x.Alias == alias);
      }

      /// <summary>
      /// true si hay gestor y conexión a internet; sin conexión avisa al usuario
      /// </summary>
      private static bool CanCall()
      {
            if (i == null)
                  return false;

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                  i.SendErrorToUser(AdManager.Ads_Error_Code.NoInternet);
                  return false;
            }

            return true;
      }

      #endregion

      #region --- Lo que define cada juego ---

      protected abstract void ShowSplashAd(Action callback);
      public abstract void UpdateGDPR_PopUp(Action<bool> GDPRResponse = null);
      protected abstract void InfoToTheUser(string info);
      protected abstract void SendErrorToUser(AdManager.Ads_Error_Code code);
      protected abstract bool No_Ads_Profile { get; }
      protected abstract GDPRAnswerEnum GDPR_Profile { get; set; }
      protected abstract void Initialize_InternalEvents();
      protected abstract void InitializeMediations(bool consent);
      protected abstract AdRequest GetRequest(bool consent);

      #endregion

      #region --- Banner ---

      public static bool Banner_Exists
      {
            get { return i != null && i.banner != null; }
      }

      public static bool Banner_Shown
      {
            get { return i != null && i.bannerShown; }
      }

      public static bool Banner_isLoading
      {
            get { return i != null && i.bannerLoading; }
      }

      public static LoadAdResponse Banner_LoadAd()
      {
            if (!CanCall())
                  return LoadAdResponse.Error;

            return i.LoadBanner();
      }

      /// <summary>
      /// Muestra el banner; si no hay, lo carga y lo muestra al cargar
      /// </summary>
      public static void Banner_Show()
      {
            if (!CanCall())
                  return;

            if (i.banner == null)
            {
                  if (i.LoadBanner() == LoadAdResponse.Started)
                        i.bannerShowOnLoad = true;
                  return;
            }

            if (i.bannerLoading)
            {
                  i.bannerShowOnLoad = true;
                  return;
            }

            i.banner.Show();
            i.bannerShown = true;
      }

      public static void Banner_Hide()
      {
            if (i == null || i.banner == null)
                  return;

            i.bannerShowOnLoad = false;
            i.banner.Hide();
            i.bannerShown = false;
      }

      private LoadAdResponse LoadBanner()
      {
            if (banner != null)
                  return LoadAdResponse.Banner_AlreadyExists;

            if (request == null)
                  return LoadAdResponse.NotInialziedError;

            if (bannerConfig.NoAdsDependant && No_Ads_Profile)
                  return LoadAdResponse.NoAds;

            AdSize size;
            switch (bannerConfig.BannerSize)
            {
                  case BannerAdSize.IABBanner:
                        size = AdSize.IABBanner;
                        break;
                  case BannerAdSize.Leaderboard:
                        size = AdSize.Leaderboard;
                        break;
                  case BannerAdSize.MediumRectangle:
                        size = AdSize.MediumRectangle;
                        break;
                  case BannerAdSize.SmartBanner:
                        size = AdSize.SmartBanner;
                        break;
                  case BannerAdSize.CustomBanner:
                        size = new AdSize(bannerConfig.CustomSize.x, bannerConfig.CustomSize.y);
                        break;
                  default:
                        size = AdSize.Banner;
                        break;
            }

            banner = new BannerView(bannerConfig.Real_AdUnitID, size, bannerConfig.BannerPosition);
            banner.OnAdLoaded += BannerLoaded;
            banner.OnAdFailedToLoad += BannerFailedToLoad;
            banner.OnAdOpening += BannerOpening;
            banner.OnAdClosed += BannerClosed;
            banner.OnAdLeavingApplication += BannerLeavingApp;

            //Oculto hasta que se pida mostrarlo
            banner.Hide();
            bannerShown = false;
            bannerLoading = true;

            banner.LoadAd(request);
            Trace.Log("ADS: Cargando Banner...");
            return LoadAdResponse.Started;
      }

      #endregion

      #region --- Interstitial ---

      public static bool Interstitial_isLoaded
      {
            get { return i != null && i.interstitials[0].Is_Loaded; }
      }

      public static bool Interstitial_isLoading
      {
            get { return i != null && i.interstitials[0].Is_Loading; }
      }

      public static LoadAdResponse Interstitial_LoadAd(bool playAfter = false)
      {
            if (!CanCall())
                  return LoadAdResponse.Error;

            return i.interstitials[0].LoadAd(playAfter);
      }

      public static AdVideoBehaviourResponse Interstitial_Check(bool DontShow = false)
      {
            if (!CanCall())
                  return AdVideoBehaviourResponse.None;

            return i.interstitials[0].Check(DontShow);
      }

      public static void Interstitial_Show()
      {
            if (!CanCall())
                  return;

            i.interstitials[0].Show();
      }

      #endregion

      #region --- Rewarded ---

      public static bool Rewarded_isLoaded
      {
            get { return i != null && i.rewarded.Is_Loaded; }
      }

      public static bool Rewarded_isLoading
      {
            get { return i != null && i.rewarded.Is_Loading && !i.rewardedLoadAnswered; }
      }

      public static LoadAdResponse Rewarded_LoadAd(bool playAfter = false)
      {
            if (!CanCall())
                  return LoadAdResponse.Error;

            return i.rewarded.LoadAd(playAfter);
      }

      public static AdVideoBehaviourResponse Rewarded_Check(bool DontShow = false)
      {
            if (!CanCall())
                  return AdVideoBehaviourResponse.None;

            return i.rewarded.Check(DontShow);
      }

      public static void Rewarded_Show()
      {
            if (!CanCall())
                  return;

            i.rewarded.Show();
      }

      #endregion

      #region --- Eventos ---

      public static event GenericHandler OnBannerLoaded;
      public static event GenericHandler OnBannerFailedToLoad;
      public static event GenericHandler OnBannerOpening;
      public static event GenericHandler OnBannerClosed;
      public static event GenericHandler OnBannerLeavingApp;

      public static event GenericHandler OnInterstitialLoaded;
      public static event GenericHandler OnInterstitialFailedToLoad;
      public static event GenericHandler OnInterstitialOpening;
      public static event GenericHandler OnInterstitialClosed;
      public static event GenericHandler OnInterstitialLeavingApp;

      public static event GenericHandler OnRewardedLoaded;
      public static event GenericHandler OnRewardedFailedToLoad;
      public static event GenericHandler OnRewardedOpening;
      public static event GenericHandler OnRewardedStarted;
      public static event GenericHandler OnRewardedCompleted;
      public static event GenericHandler OnRewardedClosed;
      public static event GenericHandler OnRewardedLeavingApp;
      public static event GenericHandler OnRewarded_UpdateUI_AdIsLoading;
      public static event GenericHandler OnRewarded_UpdateUI_AdIsNotLoading;

      public void BannerLoaded(object o, EventArgs a)
      {
            bannerLoading = false;

            if (bannerShowOnLoad)
            {
                  bannerShowOnLoad = false;
                  banner.Show();
                  bannerShown = true;
            }

            if (OnBannerLoaded != null)
                  OnBannerLoaded();
      }

      public void BannerFailedToLoad(object o, EventArgs a)
      {
            bannerLoading = false;
            bannerShowOnLoad = false;

            //Un banner que no cargó no sirve: se descarta para poder pedir otro
            banner.Destroy();
            banner = null;

            if (OnBannerFailedToLoad != null)
                  OnBannerFailedToLoad();
      }

      public void BannerOpening(object o, EventArgs a)
      {
            if (OnBannerOpening != null)
                  OnBannerOpening();
      }

      public void BannerClosed(object o, EventArgs a)
      {
            if (OnBannerClosed != null)
                  OnBannerClosed();
      }

      public void BannerLeavingApp(object o, EventArgs a)
      {
            if (OnBannerLeavingApp != null)
                  OnBannerLeavingApp();
      }

      public void InterstitialLoaded(object o, EventArgs a)
      {
            if (OnInterstitialLoaded != null)
                  OnInterstitialLoaded();
      }

      public void InterstitialFailedToLoad(object o, EventArgs a)
      {
            if (OnInterstitialFailedToLoad != null)
                  OnInterstitialFailedToLoad();
      }

      public void InterstitialOpening(object o, EventArgs a)
      {
            if (OnInterstitialOpening != null)
                  OnInterstitialOpening();
      }

      public void InterstitialClosed(object o, EventArgs a)
      {
            if (OnInterstitialClosed != null)
                  OnInterstitialClosed();
      }

      public void InterstitialLeavingApp(object o, EventArgs a)
      {
            if (OnInterstitialLeavingApp != null)
                  OnInterstitialLeavingApp();
      }

      public void RewardedLoaded(object o, EventArgs a)
      {
            rewardedLoadAnswered = true;

            if (OnRewardedLoaded != null)
                  OnRewardedLoaded();
      }

      public void RewardedFailedToLoad(object o, AdFailedToLoadEventArgs a)
      {
            rewardedLoadAnswered = true;

            if (OnRewardedFailedToLoad != null)
                  OnRewardedFailedToLoad();
      }

      public void RewardedOpening(object o, EventArgs a)
      {
            if (OnRewardedOpening != null)
                  OnRewardedOpening();
      }

      public void RewardedStarted(object o, EventArgs a)
      {
            if (OnRewardedStarted != null)
                  OnRewardedStarted();
      }

      public void RewardedCompleted(object o, Reward r)
      {
            if (OnRewardedCompleted != null)
                  OnRewardedCompleted();
      }

      public void RewardedClosed(object o, EventArgs a)
      {
            if (OnRewardedClosed != null)
                  OnRewardedClosed();
      }

      public void RewardedLeavingApp(object o, EventArgs a)
      {
            if (OnRewardedLeavingApp != null)
                  OnRewardedLeavingApp();
      }

      #endregion
}
