using UnityEngine;

/// <summary>
/// Comportamiento de un anuncio: decide en cada comprobación si no se hace nada, se precarga o se muestra.
/// Se muestra un anuncio cada ChecksPerAd comprobaciones; la anterior a esa lo precarga.
/// </summary>
public class Ad_Video_Behaviour : ScriptableObject
{
      public int ChecksPerAd = 3; //Cada cuántas comprobaciones se muestra el anuncio (1 = en todas)

      private Ad_Video myAd;
      private GetNoAds_Handler GetNoAds_Action;
      private int checks;

      public event GenericHandler Behaviour_UpdateUI_Loading;
      public event GenericHandler Behaviour_UpdateUI_NotLoading;

      public void Initialize(Ad_Video ad, GetNoAds_Handler getNoAds)
      {
            myAd = ad;
            GetNoAds_Action = getNoAds;
            checks = 0;
      }

      /// <summary>
      /// disprare: true cuando el propio comportamiento ya se ha encargado del anuncio
      /// </summary>
      public AdVideoBehaviourResponse Check(bool DontShow, out bool disprare)
      {
            disprare = false;

            if (GetNoAds_Action())
                  return AdVideoBehaviourResponse.None;

            if (DontShow)
                  return AdVideoBehaviourResponse.Preload;

            checks++;

            if (checks >= ChecksPerAd)
            {
                  checks = 0;

                  if (!myAd.Is_Loaded)
                  {
                        //No está cargado: se carga y se muestra al terminar, avisando a la UI mientras tanto
                        disprare = true;

                        if (Behaviour_UpdateUI_Loading != null)
                              Behaviour_UpdateUI_Loading();

                        myAd.OnLoadEnded += _LoadEnded;
                        myAd.LoadAd(true);
                  }

                  return AdVideoBehaviourResponse.Show;
            }

            if (checks == ChecksPerAd - 1)
                  return AdVideoBehaviourResponse.Preload;

            return AdVideoBehaviourResponse.None;
      }

      private void _LoadEnded()
      {
            myAd.OnLoadEnded -= _LoadEnded;

            if (Behaviour_UpdateUI_NotLoading != null)
                  Behaviour_UpdateUI_NotLoading();
      }
}
