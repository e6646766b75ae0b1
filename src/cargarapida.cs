using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cargarapida : MonoBehaviour
{

    // Start is called before the first frame update
    SceneLoader scriptLoader;
    void Start()
    {
        scriptLoader = gameObject.GetComponent<SceneLoader>();
        StartCoroutine(SpeedLoad());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpeedLoad()
    {
        yield return new WaitForSeconds(2);
        yield return new WaitUntil(() => KrakenController.KrakenFinished);
        scriptLoader.LoadScene("MainMenu");
    }


}
