/*
 * Registers a BasicToolsInitializer with AttachToKrakenInitialization before the first scene
 * loads, but only while playing. Its Initialize asks the supplied loader helper for the object at
 * VersionCodeSettings.ResourcesLocation, stores it in VersionCode.settings and then calls
 * parameters.Callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Kraken;

public class BasicToolsInitializer : KrakenInitializer {
	public static string Name = "Basic Tools";
	public static KrakenInitializeOrder InitializeOrder = KrakenInitializeOrder.First;
	public static bool isRequiredKraken = false;
	public static string ScriptingSymbol = "KRAKEN";
	public static List<string> Dependencies = new List<string>();

	/// <summary>
	/// Builds a fresh linker from the static fields on every get, so changes to those fields show
	/// up in later reads.
	/// </summary>
	public override KrakenLinker Link { get { return new KrakenLinker(Name, true, isRequiredKraken, InitializeOrder, ScriptingSymbol, Dependencies); } }
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	protected static void AttachToInitialization() {
		if (Application.isPlaying) {
			AttachToKrakenInitialization(Name, new BasicToolsInitializer());
		}
	}

	public override void Initialize(KrakenInitParameters parameters) {

		// The callback fires only from the loader's continuation, so when there is no helper it is
		// never called.
		if (parameters.ScriptableObjectLoaderHelper != null) {
			parameters.ScriptableObjectLoaderHelper(VersionCodeSettings.ResourcesLocation, scrip => {
				VersionCode.settings = (VersionCodeSettings)scrip;
				if (parameters.Callback != null) parameters.Callback();
			});
		}
	}
}
