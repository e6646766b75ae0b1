using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Clase configuradora
/// </summary>
[Serializable]
public class AdConfig
{
      public string Alias;
      public string AdUnitID_Android;
      public string AdUnitID_IOS;
      [NonSerialized]
      public string Real_AdUnitID; //el real unit id a usar dependiendo de la plataforma
      public Ad_Type AdType;
      public Ad_Video_Behaviour Behaviour; //Behaviour predeterminado
      public bool NoAdsDependant = true; //Si es dependiente de la configuración del boolean que activa-desactiva los anuncios

      public AdConfig()
      {
            AdType = Ad_Type.Undefined;
            Alias = "New Alias";
            AdUnitID_Android = "Add your UnirtID here";
      }
}

[Serializable]
public class AdConfig_Banner : AdConfig
{
      public BannerAdSize BannerSize;
      public AdPosition BannerPosition;
      public IntVector CustomSize;
      public bool FixOnStrech;

      public AdConfig_Banner()
      {
            BannerSize = BannerAdSize.Banner;
            BannerPosition = AdPosition.Bottom;
            CustomSize = new IntVector(-1, 50);
            FixOnStrech = true;
      }
}
