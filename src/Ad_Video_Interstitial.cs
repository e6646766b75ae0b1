/*
 * Interstitial built on Ad_Video. Initialize copies the alias, ad unit ID, no-ads dependency,
 * behaviour and request from the config. Check lets the behaviour choose between nothing, preload
 * and show. Each load creates a fresh InterstitialAd whose events reach this class's one-time
 * handlers before the optional receiver. LoadingScreenManager.WaitInterstitial is set true when
 * Show runs during the first loading screen, and false when the ad opens or fails to load.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class Ad_Video_Interstitial : Ad_Video
{
      private bool _loading = false;
      private InterstitialAd interstitial;
      private Action Loaded_Action;
      private Action NoLoaded_Action;
      private IRecieveInterstitialCallbacks CallbackInterstitial;
      public string Alias;
      [HideInInspector]
      public Ad_Video_Behaviour myBehaviour;

      protected override bool loading
      {
            get { return _loading; }
            set
            {
                  _loading = value;
            }
      }

      /// <summary>
      /// The no-ads test returns before callbackInstance is stored, so instances created later get
      /// no receiver handlers. Request and ID are stored first, so Initialized is still true.
      /// </summary>
      public void Initialize(AdConfig confg, AdRequest _request, GetNoAds_Handler getNoAds, IRecieveInterstitialCallbacks callbackInstance = null)
      {
            GetNoAds_Action = getNoAds;
            NoAdsDependant = confg.NoAdsDependant;
            Alias = confg.Alias;

            myBehaviour = confg.Behaviour;

            // The behaviour gets GetNoAds, which already combines NoAdsDependant with the profile
            // flag.
            if (myBehaviour != null)
                  myBehaviour.Initialize(this, GetNoAds);

            request = _request;
            ID = confg.Real_AdUnitID;

            if (GetNoAds())
                  return;

            CallbackInterstitial = callbackInstance;
      }

      /// <summary>
      /// Realiza las comprobaciones necesarias si el comportamiento del anuncio exige de alguna que actuar sobre el anuncio en lugar de invocar este mismo anuncio
      /// </summary>
      public override AdVideoBehaviourResponse Check(bool DontShow)
      {
            if (!Initialized)
                  return AdVideoBehaviourResponse.None;

            // Without a behaviour, every Check loads with playAfter true. If the ad is already
            // loaded, LoadAd shows it at once; otherwise it shows when the load ends.
            if (myBehaviour == null)
            {
                  LoadAd(true);
                  return AdVideoBehaviourResponse.None;
            }

            bool disprare;
            var response = myBehaviour.Check(DontShow, out disprare);

            // True when the behaviour has already called LoadAd(true) itself; returning here
            // avoids a second load request.
            if (disprare)
                  return response;

            switch (response)
            {
                  case AdVideoBehaviourResponse.Show:

                        // Example with ChecksPerAd 3 and the ad loaded: the third check gets Show
                        // with disprare false, so the ad is shown here.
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

      /// <summary>
      /// Un InterstitialAd sirve para una sola carga: se crea uno nuevo cada vez
      /// </summary>
      protected override void NewInstance()
      {
            // The previous instance is destroyed before it is replaced, so its handlers stop
            // firing.
            if (interstitial != null)
                  interstitial.Destroy();

            interstitial = new InterstitialAd(ID);

            //Primero los propios, para que el estado de carga esté al día cuando avisen los callbacks
            interstitial.OnAdLoaded += _Loaded_Onetime;
            interstitial.OnAdFailedToLoad += _FailedLoaded_Onetime;
            interstitial.OnAdOpening += _Opening;

            if (CallbackInterstitial != null)
            {
                  interstitial.OnAdLoaded += CallbackInterstitial.InterstitialLoaded;
                  interstitial.OnAdFailedToLoad += CallbackInterstitial.InterstitialFailedToLoad;
                  interstitial.OnAdOpening += CallbackInterstitial.InterstitialOpening;
                  interstitial.OnAdClosed += CallbackInterstitial.InterstitialClosed;
                  interstitial.OnAdLeavingApplication += CallbackInterstitial.InterstitialLeavingApp;
            }
      }

      /// <summary>
      /// Realizar la carga del anuncio
      /// </summary>
      protected override void LoadTheAd(bool playAfter, Action Loaded, Action FailedToLoad)
      {
            // Stored so the one-time handlers can run the matching Ad_Video callback for this
            // load.
            Loaded_Action = Loaded;
            NoLoaded_Action = FailedToLoad;

            interstitial.LoadAd(request);
            Trace.Log("ADS: Cargando Interstitial...");
      }

      private void _Loaded_Onetime(object o, EventArgs a)
      {
            if (Loaded_Action != null)
            {
                  // Both actions are cleared before invoking, so a repeated event or the other
                  // outcome's event does nothing until the next LoadTheAd.
                  Action act = Loaded_Action;
                  Loaded_Action = null;
                  NoLoaded_Action = null;
                  act();
            }
      }

      private void _FailedLoaded_Onetime(object o, AdFailedToLoadEventArgs a)
      {
            Trace.Log("Interstitial Failed To Load: " + a.Message);
            // A failed load also releases the loading screen that waits for the ad to open.
            LoadingScreenManager.WaitInterstitial = false;

            if (NoLoaded_Action != null)
            {
                  Action act = NoLoaded_Action;
                  Loaded_Action = null;
                  NoLoaded_Action = null;
                  act();
            }
      }

      private void _Opening(object o, EventArgs a)
      {
            LoadingScreenManager.WaitInterstitial = false;
      }

      protected override Ad_Type GetAdType()
      {
            return Ad_Type.Interstitial;
      }

      protected override bool GetLoaded()
      {
            // False before the first load, because no instance exists yet.
            return interstitial != null && interstitial.IsLoaded();
      }

      /// <summary>
      /// Muestra el anuncio si está cargado; si no, lo carga y lo muestra al terminar la carga
      /// </summary>
      public override void Show()
      {
            //La pantalla de carga inicial espera a que se abra el anuncio
            if (LoadingScreenManager.AtAStart)
                  LoadingScreenManager.WaitInterstitial = true;

            if (Is_Loaded)
            {
                  Trace.Log("ADS: Visualizando Interstitial...");
                  interstitial.Show();
            }
            else
            {
                  // If a load is running, this only adds a show request. If no-ads applies or the
                  // ad is not initialized, nothing is shown.
                  LoadAd(true);
            }
      }
}
