/*
 * ScriptableObject asset holding the KrakenLinker list that KrakenController loads from Resources
 * and sorts into stages by initialization order.
 */
using UnityEngine;
using System.Collections.Generic;

public class KrakenControllerSettings : ScriptableObject {

    //KrakenController settings class

    static string folder = "Assets/KrakenPlugins/Packeter/Resources";
    static string fileName = "KrakenControllerSettings.asset";
    public static string AssetLocation { get { return folder + "/" + fileName; } }
    [SerializeField]
    public List<KrakenLinker> Links;

}
