/*
 * Two ad event types: after-splash, and scene change carrying sceneName.
 */
using UnityEngine;

namespace GEvent.Ads
{
      public class GEvent_Ads_AfterSplash : GEvent<GEvent_Ads_AfterSplash>
      {
      }

      public class GEvent_Ads_SceneChanged : GEvent<GEvent_Ads_SceneChanged>
      {
            public string sceneName;
      }
}
