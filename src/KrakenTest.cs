/*
 * Sample initializer for a required First-stage kraken that signals completion as soon as the
 * controller calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class KrakenTest : KrakenInitializer
{

  public static string Name = "Kraken Test";

  public static KrakenInitializeOrder InitializeOrder =
      KrakenInitializeOrder.First;

  public static bool isRequiredKraken = true;

  public static string ScriptingSymbol = "K_TEST";
  public static List<string> Dependencies = new List<string> {
    "Localization", "PopUps",
  };

  public override KrakenLinker Link
  {
    get
    {
      // Builds a fresh active linker on every read, with Localization and PopUps as its
      // dependencies.
      return new KrakenLinker(Name, true, isRequiredKraken, InitializeOrder, ScriptingSymbol, Dependencies);
    }
  }
  [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
  protected static void AttachToInitialization()
  {
    if (!Application.isPlaying)
      return;
  }

  public override void Initialize(KrakenInitParameters parameters)
  {
    // The null check is needed because the controller passes no callback to non-required krakens.
    if (parameters.Callback != null)
      parameters.Callback.Invoke();
  }
}
