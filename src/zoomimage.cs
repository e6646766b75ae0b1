using UnityEngine;
using UnityEngine.UI;

// script para hacer zoom en la imagen principal , se controla con OnMouseDown
public class zoomimage : MonoBehaviour
{
    // objeto del zoom de la imagen para podersacar por pantalla en diferente capa
    public GameObject Imagenzoom;
    // imagen actual por la que se encuentra
    public Sprite Imagen1;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /*
     * coger la imagen y sacarla por la nueva pantalla
     */
    public void OnMouseDown()
    {
        Imagenzoom.SetActive(true);
        Imagen1 = this.gameObject.GetComponent<Image>().sprite;
        Image imagenzoom = Imagenzoom.GetComponent<Image>();
        imagenzoom.sprite = Imagen1;
    }
}
