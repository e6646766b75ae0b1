/*
 * Bundle the controller hands to each Initialize call: its own GameObject, which is kept across
 * scene loads, a completion callback that is null for non-required krakens, and an asynchronous
 * Resources loader.
 */
using UnityEngine;
using System;

/// <summary>
/// Class to be sent into the Initialize Method of the initializer class for each Kraken.
/// </summary>
public class KrakenInitParameters
{

    /// <summary>
    /// The Kraken's controller GameObject.
    /// </summary>
    public GameObject gameObject;

    /// <summary>
    /// The method we need to invoke when the initialize is done.
    /// </summary>
    public Action Callback;


    /// <summary>
    /// Runs Resources.LoadAsync on the controller's coroutine, then passes the result cast with as,
    /// so the callback gets null when nothing loads at that path or the asset is not a
    /// ScriptableObject.
    /// </summary>
    public Action<string, Action<ScriptableObject>> ScriptableObjectLoaderHelper;

    /// <summary>
    /// Constructor of the class.
    /// </summary>
    /// <param name="go">Kraken's controller GameObject</param>
    /// <param name="callback">The method we need to invoke when the initialize is done</param>
    /// <param name="scriptableObjecthelper">Helper that loads a ScriptableObject from Resources asynchronously</param>
    public KrakenInitParameters(GameObject go, Action callback, Action<string, Action<ScriptableObject>> scriptableObjecthelper)
    {
        gameObject = go;
        Callback = callback;
        ScriptableObjectLoaderHelper = scriptableObjecthelper;
    }
}
