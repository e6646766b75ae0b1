/*
 * Wraps the shared RewardBasedVideoAd singleton as one configured rewarded ad. Every instance
 * subscribes to the same singleton events, so LoadTheAd records the loading instance in
 * LastRewardedInstance, and each event handler forwards only when it is that instance. The loading
 * flag is static as well, so all instances share it. Initialize wires the optional behaviour,
 * request and unit ID. Check lets the behaviour choose show, preload or nothing, and Show either
 * plays a loaded ad, queues a play for the load in progress, or starts a new load with true.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class Ad_Video_Rewarded : Ad_Video
{
      /// <summary>
      /// Static, so a load started by any rewarded instance counts as loading for all of them,
      /// matching the single shared singleton.
      /// </summary>
      private static bool _loading = false;
      private Action Loaded_Action;
      private Action NoLoaded_Action;
      private IRecieveRewardedCallbacks CallbackRewards;
      [HideInInspector]
      public Ad_Video_Behaviour myBehaviour;

      /// <summary>
      /// Set by LoadTheAd; every Rewarded* handler compares against it to drop singleton events
      /// meant for another instance.
      /// </summary>
      public static Ad_Video_Rewarded LastRewardedInstance;

      protected override bool loading
      {
            get { return _loading; }
            set
            {
                  _loading = value;
            }
      }

      public void Initialize(AdConfig confg, AdRequest _request, GetNoAds_Handler getNoAds, IRecieveRewardedCallbacks callbackInstance = null)
      {
            GetNoAds_Action = getNoAds;
            NoAdsDependant = confg.NoAdsDependant;

            myBehaviour = confg.Behaviour;

            // The behaviour's loading-UI signals are relayed through this instance's own
            // OnReward_UpdateUI events, which are checked for subscribers on each call.
            if (myBehaviour != null)
            {
                  myBehaviour.Initialize(this, GetNoAds);

                  myBehaviour.Behaviour_UpdateUI_Loading += delegate
                  {
                        if (OnReward_UpdateUI_AdIsLoading != null)
                              OnReward_UpdateUI_AdIsLoading();
                  };
                  myBehaviour.Behaviour_UpdateUI_NotLoading += delegate
                  {
                        if (OnReward_UpdateUI_AdIsNotLoading != null)
                              OnReward_UpdateUI_AdIsNotLoading();
                  };
            }

            request = _request;
            ID = confg.Real_AdUnitID;

            // When GetNoAds() is true, the method returns after storing request and ID, so neither
            // the callback instance nor this instance's handlers are subscribed.
            if (GetNoAds())
                  return;

            CallbackRewards = callbackInstance;
            // The callback instance is subscribed straight to the singleton, so it receives every
            // rewarded event, not only those of LastRewardedInstance.
            if (callbackInstance != null)
            {
                  RewardBasedVideoAd.Instance.OnAdClosed += callbackInstance.RewardedClosed;
                  RewardBasedVideoAd.Instance.OnAdFailedToLoad += callbackInstance.RewardedFailedToLoad;
                  RewardBasedVideoAd.Instance.OnAdLeavingApplication += callbackInstance.RewardedLeavingApp;
                  RewardBasedVideoAd.Instance.OnAdLoaded += callbackInstance.RewardedLoaded;
                  RewardBasedVideoAd.Instance.OnAdOpening += callbackInstance.RewardedOpening;
                  RewardBasedVideoAd.Instance.OnAdRewarded += callbackInstance.RewardedCompleted;
                  RewardBasedVideoAd.Instance.OnAdStarted += callbackInstance.RewardedStarted;
            }

            RewardBasedVideoAd.Instance.OnAdClosed += RewardedClosed;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += RewardedFailedToLoad;
            RewardBasedVideoAd.Instance.OnAdLeavingApplication += RewardedLeavingApp;
            RewardBasedVideoAd.Instance.OnAdLoaded += RewardedLoaded;
            RewardBasedVideoAd.Instance.OnAdOpening += RewardedOpening;
            RewardBasedVideoAd.Instance.OnAdRewarded += RewardedCompleted;
            RewardBasedVideoAd.Instance.OnAdStarted += RewardedStarted;
      }

      /// <summary>
      /// Realiza las comprobaciones necesarias si el comportamiento del anuncio exige de alguna que actuar sobre el anuncio en lugar de invocar este mismo anuncio
      /// </summary>
      public override AdVideoBehaviourResponse Check(bool DontShow)
      {
            // Before initialization, nothing is loaded or shown.
            if (!Initialized)
                  return AdVideoBehaviourResponse.None;

            // With no behaviour, LoadAd is called with true (the same call Show uses when it must
            // load before playing), and None is returned.
            if (myBehaviour == null)
            {
                  LoadAd(true);
                  return AdVideoBehaviourResponse.None;
            }

            bool disprare;
            var response = myBehaviour.Check(DontShow, out disprare);

            // When disprare comes back true, the response is returned without this instance
            // loading or showing anything; otherwise Show and Preload are acted on here.
            if (disprare)
            {
                  return response;
            }
            else
            {
                  switch (response)
                  {
                        case AdVideoBehaviourResponse.None:
                              return AdVideoBehaviourResponse.None;
                        case AdVideoBehaviourResponse.Show:

                              // Show plays at once when the ad is loaded and otherwise loads with
                              // true; Show is reported either way.
                              if (Is_Loaded)
                                    Show();
                              else
                                    LoadAd(true);

                              return AdVideoBehaviourResponse.Show;

                        case AdVideoBehaviourResponse.Preload:

                              LoadAd(false);
                              return AdVideoBehaviourResponse.Preload;

                  }

                  return AdVideoBehaviourResponse.None;
            }
      }

      /// <summary>
      /// Realizar la instanciacion del anuncio 
      /// </summary>
      protected override void LoadTheAd(bool playAfter, Action Loaded, Action FailedToLoad)
      {
            // Recording this instance before loading makes it the only one whose Rewarded*
            // handlers forward the singleton's events from here on.
            LastRewardedInstance = this;
            Loaded_Action = Loaded;
            NoLoaded_Action = FailedToLoad;

            // Both one-time handlers remove themselves and each other on whichever of loaded or
            // failed fires first, so each LoadTheAd reacts to one outcome only.
            RewardBasedVideoAd.Instance.OnAdLoaded += _Loaded_Onetime;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += _FailedLoaded_Onetime;

            RewardBasedVideoAd.Instance.LoadAd(request, ID);
            Trace.Log("ADS: Cargando Rewarded...");
      }

      private void _Loaded_Onetime(object o, EventArgs a)
      {
            RewardBasedVideoAd.Instance.OnAdLoaded -= _Loaded_Onetime;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad -= _FailedLoaded_Onetime;

            // Clearing the action after it runs keeps it from being called again with a stale
            // callback.
            if (Loaded_Action != null)
            {
                  Loaded_Action();
                  Loaded_Action = null;
            }
      }
      private void _FailedLoaded_Onetime(object o, AdFailedToLoadEventArgs a)
      {
            RewardBasedVideoAd.Instance.OnAdLoaded -= _Loaded_Onetime;
            RewardBasedVideoAd.Instance.OnAdFailedToLoad -= _FailedLoaded_Onetime;
            RewardBasedVideoAd.Instance.OnAdLoaded -= IntShowAd; //el Show pedido durante esta carga ya no vale

            if (NoLoaded_Action != null)
            {
                  NoLoaded_Action();
                  NoLoaded_Action = null;
            }
      }


      protected override Ad_Type GetAdType()
      {
            return Ad_Type.Rewarded;
      }

      protected override void NewInstance()
      {
      }

      /// <summary>
      /// Loaded state is read straight from the singleton, so it reflects any instance's load, not
      /// just this one's.
      /// </summary>
      protected override bool GetLoaded()
      {
            return RewardBasedVideoAd.Instance.IsLoaded();
      }



      /// <summary>
      /// Muestra el anuncio si lo encuentra cargado.
      /// Si no lo encuentra es por que está cargándose, se debe agregar entonces un evento que cuando cargue el anuncio , se muestre el anuncio
      /// </summary>
      public override void Show()
      {
            // A loaded ad is played right away and the shared loading flag is cleared.
            if (Is_Loaded)
            {
                  //Ya está cargado para reproducirse
                  loading = false;
                  Trace.Log("ADS: Visualizando Rewarded...");
                  RewardBasedVideoAd.Instance.Show();
            }
            else
            {
                  if (loading)
                  { //Se está cargando el anuncio
                        // When a load is running without play-after, IntShowAd is hooked to the
                        // loaded event. Removing it first keeps repeated Show calls from queuing
                        // several plays.
                        if (!playOnLoad)
                        {
                              Trace.Log("ADS: el Rewarded no está cargado. Mostrará tras la carga");
                              //Suscribo evento para cuando carge reproducirlo (una sola vez)
                              RewardBasedVideoAd.Instance.OnAdLoaded -= IntShowAd;
                              RewardBasedVideoAd.Instance.OnAdLoaded += IntShowAd;
                        }
                        else
                        {
                              //El anuncio ya está suscrito a reproducirse cuando termine de cargar
                        }
                  }
                  else
                  { //No se está cargando el anuncio, probablemente leugo de haber sido cerrado
                        // Nothing is loading, so a fresh load with true is started.
                        LoadAd(true);
                  }
            }
      }

      private void IntShowAd(object sender, EventArgs ea)
      {
            // Runs once per queued Show: it plays the ad and unsubscribes itself. A failed load
            // removes it instead.
            loading = false;
            Trace.Log("ADS: Visualizando Rewarded*");
            RewardBasedVideoAd.Instance.Show();
            RewardBasedVideoAd.Instance.OnAdLoaded -= IntShowAd;
      }

      #region --- Eventos ---


      /// <summary>
      /// Each Rewarded* handler below follows the same pattern: it returns unless this is
      /// LastRewardedInstance, then raises its matching public event if anyone listens.
      /// </summary>
      public event GenericHandler OnRewardedLoaded;
      public void RewardedLoaded(object o, EventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedLoaded != null)
                  OnRewardedLoaded();
      }

      public event GenericHandler OnRewardedFailedToLoad;
      public void RewardedFailedToLoad(object o, AdFailedToLoadEventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            // Only this handler logs, including the failure message from the event args.
            Trace.Log("Rewarded Failed To Load: " + e.Message);
            if (OnRewardedFailedToLoad != null)
                  OnRewardedFailedToLoad();
      }

      public event GenericHandler OnRewardedOpening;
      public void RewardedOpening(object o, EventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedOpening != null)
                  OnRewardedOpening();
      }

      public event GenericHandler OnRewardedStarted;
      public void RewardedStarted(object o, EventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedStarted != null)
                  OnRewardedStarted();
      }

      public event GenericHandler OnRewardedClosed;
      public void RewardedClosed(object o, EventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedClosed != null)
                  OnRewardedClosed();
      }

      public event GenericHandler OnRewardedCompleted;
      public void RewardedCompleted(object o, Reward r)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedCompleted != null)
                  OnRewardedCompleted();
      }

      public event GenericHandler OnRewardedLeavingApp;
      public void RewardedLeavingApp(object o, EventArgs e)
      {
            if (LastRewardedInstance != this)
                  return;

            if (OnRewardedLeavingApp != null)
                  OnRewardedLeavingApp();
      }

      /// <summary>
      /// Raised when the behaviour reports its loading or not-loading UI state, relayed from
      /// Initialize.
      /// </summary>
      public event GenericHandler OnReward_UpdateUI_AdIsLoading;
      public event GenericHandler OnReward_UpdateUI_AdIsNotLoading;

      #endregion --- Fin Eventos ---
}
