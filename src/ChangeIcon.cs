/*
 * Sets the sprite on Icono's Image from the integer stored under the PlayerPrefs key languageID.
 * It runs in Start, and again whenever ChangeIcono is called, so code that changes the stored
 * value must call it to refresh the icon.
 */
using UnityEngine;

public class ChangeIcon : MonoBehaviour
{
    public GameObject Icono;
    public Sprite IconoEsp;
    public Sprite IconoEng;
    public Sprite IconoFr;
    public Sprite Iconopt;
    public Sprite IconoDe;
    public Sprite IconoRus;
    // Start is called before the first frame update
    void Start()
    {
        ChangeIcono();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void ChangeIcono()
    {

        // A missing key reads as 0, so the English sprite shows before any language is stored. Any
        // value outside 0 to 5, such as 10, also falls to the English default.
        switch (PlayerPrefs.GetInt("languageID"))
        {
            case 0:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoEng;
                break;
            case 1:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoEsp;
                break;
            case 2:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoFr;
                break;
            case 3:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoDe;
                break;
            case 4:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = Iconopt;
                break;
            case 5:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoRus;
                break;
            default:
                Icono.GetComponent<UnityEngine.UI.Image>().sprite = IconoEng;
                break;

        }



    }
    





}
