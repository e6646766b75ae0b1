/*
 * Plugs the ad system into the Kraken startup sequence. After a scene loads in play mode, it
 * registers an AdInitializer whose Link describes a required, third-order step with no
 * dependencies. Its Initialize then adds an AdManager to the given object and hands it the
 * settings asset loaded through the caller's helper.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdInitializer : KrakenInitializer
{
      public static string Name = "Ads";

      public static KrakenInitializeOrder InitializeOrder = KrakenInitializeOrder.Third;

      public static bool isRequiredKraken = true;

      public static string ScriptingSymbol = "K_ADS";

      // Add to this list any other Kraken dependencies
      public static List<string> Dependencies = new List<string>();

      public override KrakenLinker Link
      {
            get
            {
                  return new KrakenLinker(Name, true, isRequiredKraken, InitializeOrder, ScriptingSymbol, Dependencies);
            }
      }

      [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
      static protected void AttachToInitialization()
      {
            // Registration is skipped outside play mode, so the ads step is only attached while
            // the game is running.
            if (Application.isPlaying)
            {
                  KrakenInitializer.AttachToKrakenInitialization(Name, new AdInitializer());
            }
      }

      public override void Initialize(KrakenInitParameters parameters)
      {
            AdManager ads = parameters.gameObject.AddComponent<AdManager>();
            // Without a loader helper, the AdManager stays attached but is never initialized, and
            // parameters.Callback is not called from here.
            if (parameters.ScriptableObjectLoaderHelper != null)
            {
                  parameters.ScriptableObjectLoaderHelper(AdManager_Template.prefsPathFromResources,
                        (ScriptableObject scriptableObject) =>
                        {
                              ads.Initialize(scriptableObject, parameters.Callback);
                        });
            }
      }
}
