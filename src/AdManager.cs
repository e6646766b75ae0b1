/*
 * Concrete ad manager on top of AdManager_Template. It adds the consent popup, stores the GDPR
 * answer in PlayerPrefs, shows the splash interstitial, passes consent to the mediation networks
 * and builds the cached AdRequest. Initialize creates the consent canvas before handing over to
 * the base class. A popup answer is written through GDPR_Profile before UpdateConsent is called,
 * and GetRequest rebuilds the request only when the consent value it is asked for changes.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;


public class AdManager : AdManager_Template
{
      public enum Ads_Error_Code
      {
            NoInternet,
      }


      private gdprConfig GdprConfig;
      private AdRequest _request;
      private bool _requestConsent;

      public override void Initialize(UnityEngine.ScriptableObject mySettings, System.Action callback)
      {
            // The consent canvas is created as a child of this manager, and its gdprConfig is kept
            // before base.Initialize runs, so the popup is reachable from then on.
            GameObject go = Instantiate(((AdSettings)mySettings).Consent_Canvas, this.gameObject.transform);
            GdprConfig = go.GetComponent<gdprConfig>();

            base.Initialize(mySettings, callback);
      }
      protected override void ShowSplashAd(Action callback)
      {
            StartCoroutine(_callSplashAd(callback));
      }

      IEnumerator _callSplashAd(Action callback)
      {
            Debug.Log("Test ADD");
            Ad_Video_Interstitial splashAd_object = AdManager.GetInterstitial("SplashInt");
            Debug.Log("Estoy cargando AD");
            splashAd_object.LoadAd(false);
            // The splash interstitial is shown after a fixed three-second wait. The callback then
            // runs right after Show is called, whether or not the ad finished loading in that
            // time.
            yield return new WaitForSeconds(3);
            Debug.Log("Estoy esperando");
            splashAd_object.Show();

            if (callback != null)
            {
                  callback();
                  Debug.Log("Estoy Mostrando AD");
            }
      }

      public override void UpdateGDPR_PopUp(Action<bool> GDPRResponse = null)
      {
            GdprConfig.OpenGDPR((bool b) =>
            {
                  // The answer is persisted first, then UpdateConsent is called, and the caller's
                  // GDPRResponse is invoked last with the raw choice.
                  GDPR_Profile = b ? GDPRAnswerEnum.AnswerYes : GDPRAnswerEnum.AnswerNo;
                  UpdateConsent();

                  if (GDPRResponse != null)
                        GDPRResponse(b);
            });
      }

      protected override void InfoToTheUser(string info)
      {
      }

      protected override void SendErrorToUser(Ads_Error_Code code)
      {
            switch (code)
            {
                  case Ads_Error_Code.NoInternet:
                        {
                              string message = "No Internet Connection!";
                              InfoToTheUser(message);
                              break;
                        }
            }
      }


      protected override bool No_Ads_Profile
      {
            get { return false; }
      }

      protected override GDPRAnswerEnum GDPR_Profile
      {
            get
            {
                  // Stored as an int under gdprconfig: 0 is no answer, 1 is no and 2 is yes. A
                  // missing key reads as 0, and any other value falls back to NoAnswer.
                  switch (PlayerPrefs.GetInt("gdprconfig"))
                  {
                        case 0:
                              return GDPRAnswerEnum.NoAnswer;
                        case 1:
                              return GDPRAnswerEnum.AnswerNo;
                        case 2:
                              return GDPRAnswerEnum.AnswerYes;
                  }

                  return GDPRAnswerEnum.NoAnswer;
            }
            set
            {
                  switch (value)
                  {
                        case GDPRAnswerEnum.NoAnswer:
                              PlayerPrefs.SetInt("gdprconfig", 0);
                              break;
                        case GDPRAnswerEnum.AnswerYes:
                              PlayerPrefs.SetInt("gdprconfig", 2);
                              break;
                        case GDPRAnswerEnum.AnswerNo:
                              PlayerPrefs.SetInt("gdprconfig", 1);
                              break;
                  }
            }
      }

      protected override void Initialize_InternalEvents()
      {
            LaunchAftersplash();
      }

      protected override void InitializeMediations(bool consent)
      {
            GoogleMobileAds.Api.Mediation.AppLovin.AppLovin.SetHasUserConsent(consent);
            GoogleMobileAds.Api.Mediation.AppLovin.AppLovin.Initialize();
            GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance.SetGDPRConsentMetaData(consent);
      }


      protected override AdRequest GetRequest(bool consent)
      {
            // The request is cached and rebuilt only on the first call or when consent differs
            // from the cached value. For example, calls with true, true, false build, reuse, then
            // rebuild.
            if (_request == null || consent != _requestConsent)
            {
                  _requestConsent = consent;
                  if (consent)
                  {
                        GoogleMobileAds.Api.Mediation.IronSource.IronSource.SetConsent(true);
                        _request = new AdRequest.Builder().Build();
                  }
                  else
                  {
                        _request = new AdRequest.Builder()
                              .AddExtra("npa", "1")
                              .Build();
                  }
            }

            return _request;
      }


}
