/*
 * Shared load logic for the full-screen ads. LoadAd checks initialization, then the no-ads flag,
 * then whether the ad is loaded, then whether it is loading, and only then starts a load. The
 * subclass supplies the platform object through NewInstance, LoadTheAd, GetLoaded and Show. LoadAd
 * passes its private _Loaded and _FailedToLoad to LoadTheAd, and loading stays true until one of
 * them runs.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Base de los anuncios a pantalla completa (Interstitial y Rewarded)
/// </summary>
public abstract class Ad_Video
{
      public AdRequest request;
      public string ID;
      protected GetNoAds_Handler GetNoAds_Action;
      protected bool NoAdsDependant;
      /// <summary>
      /// Set by LoadAd(true) during a load and cleared whenever a load ends. A later LoadAd(false)
      /// during the same load leaves an earlier true in place.
      /// </summary>
      protected bool playOnLoad; //Mostrar el anuncio cuando termine de cargar

      protected abstract bool loading { get; set; }

      /// <summary>
      /// Se lanza cuando termina una carga, haya cargado o no
      /// </summary>
      public event GenericHandler OnLoadEnded;

      public bool GetNoAds()
      {
            // When the ad does not depend on no-ads, this is false without calling the delegate.
            return NoAdsDependant && GetNoAds_Action();
      }

      public bool Initialized
      {
            get { return request != null; }
      }

      public bool Is_Loaded
      {
            get { return GetLoaded(); }
      }

      public bool Is_Loading
      {
            get { return loading; }
      }

      public LoadAdResponse LoadAd(bool playAfter)
      {
            if (!Initialized)
                  return LoadAdResponse.NotInialziedError;

            if (GetNoAds())
                  return LoadAdResponse.NoAds;

            if (Is_Loaded)
            {
                  if (playAfter)
                        Show();
                  return LoadAdResponse.Loaded;
            }

            // A call during a load never starts a second one. It can only add a show request to
            // the load already running.
            if (loading)
            {
                  if (playAfter)
                        playOnLoad = true;
                  return LoadAdResponse.Loading;
            }

            playOnLoad = playAfter;
            loading = true;
            NewInstance();
            LoadTheAd(playAfter, _Loaded, _FailedToLoad);
            return LoadAdResponse.Started;
      }

      private void _Loaded()
      {
            loading = false;
            // The flag is copied and cleared before listeners run, so the show decision belongs to
            // this load only. Loading is already false, so listeners see Is_Loading false.
            bool play = playOnLoad;
            playOnLoad = false;

            if (OnLoadEnded != null)
                  OnLoadEnded();

            if (play)
                  Show();
      }

      private void _FailedToLoad()
      {
            loading = false;
            playOnLoad = false;

            if (OnLoadEnded != null)
                  OnLoadEnded();
      }

      /// <summary>
      /// Pregunta al comportamiento del anuncio qué hacer y actúa en consecuencia
      /// </summary>
      public abstract AdVideoBehaviourResponse Check(bool DontShow);
      protected abstract void LoadTheAd(bool playAfter, Action Loaded, Action FailedToLoad);
      protected abstract void NewInstance();
      protected abstract bool GetLoaded();
      protected abstract Ad_Type GetAdType();
      public abstract void Show();
}
