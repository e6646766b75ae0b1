/*
 * Opens a fixed web page in the system browser whenever CallURL is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UrlCookies : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
    public void CallURL()
    {
        Application.OpenURL("http://www.studio.example/terms/");
    }
}
