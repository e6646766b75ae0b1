using UnityEngine;
using UnityEngine.SceneManagement;

/*
 * This Script AL TERMINAR UN "LOOP" DE LA ANIMACION
 * REALIZA DIFERENTES FUNCIONES
 *
 */


public class AnimControl : MonoBehaviour
{
    private int nLoops;              //nº --> "LOOPS" QUE HA RELIZADO LA ANIMACION
    private int maxLoops;            //nº --> MÁXIMOS "LOOPS" ANTES DE PARAR LA ANIMACION
    public GameObject popUP;        //GAMEOBJECT QUE MUESTRA UNA VENTANA
    public GameObject gameSpace;    //GAMEOBJECT QUE CONTIENE TODOS LOS OBJETOS

    
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
    
    /*
     * METODO QUE CUENTA EL Nº DE REPETICIONES DE UNA ANIMACION
     */
    public void xLoops(int maxLoops )
    {
        nLoops++;
        if (nLoops >= maxLoops)
        {
            Debug.Log("estoy en la animacion");
            Animator anim = GetComponent<Animator>();
            anim.enabled = false;
            if (popUP != null)
            {
                activatePopUp(popUP);
            }
        }      
    }
    public void activatePopUp(GameObject popUP)
    {
        popUP.SetActive(true);
    }
    public void Loops(int maxLoops)
    {
        if (nLoops >= maxLoops)
        {
            Debug.Log("estoy entrando");
            Animator anim = GetComponent<Animator>();
            anim.enabled = false;
        }

    }
}
