using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a class that manages all Krakens and their sequential execution
/// 
/// </summary>
public class KrakenController : MonoBehaviour {

    /// <summary>
    /// name and path of the kraken controller in the user assets folder
    /// </summary>
    static readonly string prefsPathFromResources = "KrakenControllerSettings";

    public static bool KrakenFinished = true;

    //All the Startable Krakens
    [SerializeField]
    static KrakenControllerSettings _mySettings;
    static KrakenControllerSettings mySettings
    {
        get
        {
            if (_mySettings == null)
                _mySettings = Resources.Load<KrakenControllerSettings>(prefsPathFromResources);

            if (_mySettings == null)
            {
#if UNITY_EDITOR
                Debug.LogWarning("There is no Kraken Settings File.\n You can create one in Tools->Kraken->Edit Kraken Settings");

#endif
            }

            return _mySettings;
        }
    }


    #region Connections

    /// <summary>
    /// Link (or register) the initialization of a single Kraken in the Kraken controller
    /// </summary>
    /// <param name="KrakenName">Name of the kraken to link</param>
    /// <param name="initializer">Initializer instance of that kraken</param>
    public static void AttachInitialization(string KrakenName, KrakenInitializer initializer)
    {
        if (mySettings.Links == null)
            return;
        KrakenLinker myLink = mySettings.Links.Find(x => KrakenName == x.KrakenName);

        if (myLink == null)//this is when a kraken is not in the kraken controller but it's still there.
        {
            myLink = initializer.Link;
            myLink.Initializer = initializer;
            mySettings.Links.Add(myLink);
        }
        else
        {
            //here we catch the instance linked to the prefab
            myLink.Initializer = initializer;
        }
    }

    #endregion



    Dictionary<KrakenInitializeOrder, List<KrakenLinker>> krakenDic;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        krakenDic = new Dictionary<KrakenInitializeOrder, List<KrakenLinker>>();

        foreach (KrakenInitializeOrder order in Enum.GetValues(typeof(KrakenInitializeOrder)))
        {
            krakenDic.Add(order, new List<KrakenLinker>());

            for (int i = 0; i < mySettings.Links.Count; i++)
            {
                if (order == mySettings.Links[i].InitializeOrder)
                    krakenDic[order].Add(mySettings.Links[i]);
            }
        }

    }

    void Start()
    {

        if (krakenDic == null)
            return;

        StartCoroutine(LoadKrakens());
    }

    IEnumerator LoadKrakens()
    {

        KrakenFinished = false;
        foreach (KrakenInitializeOrder order in Enum.GetValues(typeof(KrakenInitializeOrder)))
        {
            if (order == KrakenInitializeOrder.NoInitialization)
            {
                continue;
            }

            if (!krakenDic.ContainsKey(order))
            {
                continue;
            }

            if (krakenDic[order] == null)
            {
                continue;
            }

            int krakensFinished = 0;
            int amountOfKrakensThatHasToFinish = 0;
            bool pass = false;
            Action callback = () =>
            {
                krakensFinished++;

                if (amountOfKrakensThatHasToFinish <= krakensFinished)
                    pass = true;
            };

            for (int i = 0; i < krakenDic[order].Count; i++)
            {
                if (!krakenDic[order][i].Active)
                {

                    continue;
                }

                if (krakenDic[order][i].Initializer != null)
                {
                    
                    if (krakenDic[order][i].Required)
                        amountOfKrakensThatHasToFinish++;

                    krakenDic[order][i].Initializer.Initialize(new KrakenInitParameters(gameObject, (krakenDic[order][i].Required ? callback : null), ScriptableObjectLoader));
                    
                }
                else
                {
#if KRAKEN_DEBUG
                    Debug.Log("Kraken has no initializer " + krakenDic[order][i].KrakenName);
#endif
                }

            }
            //if there is no initializer, or all finished inside their Initialize, don't make it wait
            pass = amountOfKrakensThatHasToFinish <= krakensFinished;
            
            while (pass == false)
                yield return null;
        }

        KrakenFinished = true;

    }


    void ScriptableObjectLoader(string location, Action<ScriptableObject> callback)
    {
        StartCoroutine(_ScriptableObjectLoader(location, callback));
    }

    IEnumerator _ScriptableObjectLoader(string location, Action<ScriptableObject> callback)
    {
        ResourceRequest req = Resources.LoadAsync<ScriptableObject>(location);
        yield return req;
        if (callback != null)
            callback(req.asset as ScriptableObject);
    }


}
