using UnityEngine;
using UnityEngine.UI;

// control de adaptación de pantallas y Relieve de palabras mediante OnMouseDwon
public class WordProperties : MonoBehaviour
{
    // controlador de juego
    public fourPicsGame fourpicsScript;
    // variable para controlar la posición
    public Vector3 LastPosition;
    // variable de control para hacer drag&drop
    public bool placed;
    // palabra mostrado por pantalla
    public bool locked;
    // posición en la que se encuentra
    public int positionPlaced;
    // palabra de la instancia de la palabra.
    public string myLetra;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /*
     * Al hacer click mandar a la lógica de juego donde situa la letra.
     */
    public void OnMouseDown()
    {
        Debug.Log("estoy entrando");
        Text me;
        me = GetComponentInChildren<Text>();
        myLetra = me.text;
        if (fourpicsScript == null)
        {
            GameObject objectpicture = GameObject.Find("GameController");
            fourpicsScript = objectpicture.GetComponent<fourPicsGame>();
        }
        fourpicsScript.WordInteract(this.gameObject, placed);
    }

    /*
     * Metodo para obtener la posición de las letras al crearse o si se reinicia la pantalla
     * porque ha habido algún cambio "giro de pantalla"
     */
    private void Reposition()
    {
        if (placed == true)
        {
            if (fourpicsScript == null)
            {
                GameObject objectpicture = GameObject.Find("GameController");
                fourpicsScript = objectpicture.GetComponent<fourPicsGame>();
            }
            gameObject.transform.position = fourpicsScript.GiveMeMyPosition(positionPlaced);
        }
    }
    /*
     * cuando los objeto se activan realizan la acción correspondiente.
     */
    void OnEnable()
    {
        ScreenTracker.i.OnScreenResized += Reposition;
    }
    void OnDisable()
    {
        ScreenTracker.i.OnScreenResized -= Reposition;
    }
}
