using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Configuración de los anuncios (Resources/AdSettings)
/// </summary>
public class AdSettings : ScriptableObject
{
      public GameObject Consent_Canvas; //Popup del consentimiento GDPR

      public string AppID_Android;
      public string AppID_IOS;

      public AdConfig_Banner Banner;
      public List<AdConfig> Interstitials = new List<AdConfig>();
      public AdConfig Rewarded;
}
