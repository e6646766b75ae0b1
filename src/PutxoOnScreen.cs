using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PutxoOnScreen : MonoBehaviour
{
    public GameObject gameController;
    private GameObject gameControllerGO;
    private GameController scriptGameController;

    public LogicController logicScript;
    // Posicion aplicada a gridcontent
    public int position;
    // Posicion aplicada a lo que juagdor cree que puede ganar
    public int UIposition;

    public bool Ocupado;

    void Start()
    {
        gameController = GameObject.Find("LogicController");
        logicScript = gameController.GetComponent<LogicController>();
        logicScript.playerCanPlay = true;
        gameControllerGO = GameObject.Find("GameController");
        scriptGameController = gameControllerGO.GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /*
     * Si el jugador puede jugar y esa posición esta libre asignamos la puntuación y movimientos 
     * en la variables correspondientes lógicas y les asigamos la posición en la que se ha pulsado en 
     * el grid visual, calculando después la posición en la que jugará el adversario.
     */
    void OnMouseDown()
    {
        if (logicScript.playerCanPlay && Ocupado == false)
        {
            Ocupado = true;
            logicScript.playerCanPlay = false;

            SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            int posiciongrid = position;
            if (logicScript.activePlayer == 1)
            {
                spriteRenderer.sprite = logicScript.XO[0];
                GameObject audioListGO = GameObject.Find("AudioClick1");
                AudioSource audioList = audioListGO.GetComponent<AudioSource>();
                audioList.Play();

                logicScript.ActualiceGrindContent(posiciongrid);
                logicScript.activePlayer = 2; //y el del adversario
                logicScript.moves++;
                int win = logicScript.isFinished(posiciongrid);

                //we have a winner!
                if (win == 1)
                {
                    //control de cuadro de victoria de jugador
                    scriptGameController.PlayerWin();

                    //control de animaciones de victoria 
                    GameObject Victoria = GameObject.Find("VictoriaX");
                    GameObject VictoriaXO = GameObject.Find("VictoriaXO");
                    scriptGameController.ActiveAnim(Victoria);
                    scriptGameController.ActiveAnim(VictoriaXO);

                    logicScript.moves = 9;
                }
                // si no eres ganador es un empate?
                if (win == 0)
                {
                    scriptGameController.PlayerDraw();

                    GameObject Victoria = GameObject.Find("VictoriaX");
                    GameObject VictoriaXO = GameObject.Find("VictoriaXO");
                    scriptGameController.ActiveAnim(Victoria);
                    scriptGameController.ActiveAnim(VictoriaXO);
                }
                // si aun puedes jugar coje el script del personaje donde ha de colocar y calcula donde va a jugar
                if (logicScript.moves < 9)
                {
                    UIposition = logicScript.doMoveArtificialIdiot();
                }
            }
            // Cuando el Contrincante puede jugar
            if (logicScript.activePlayer == 2 && logicScript.moves < 9)
            {
                StartCoroutine(Wait());
            }
        }
        else
        {
            Debug.Log("se supone que no puedo jugar");
        }
    }

    public void pausa()
    {
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        logicScript.playerCanPlay = true;

        GameObject UISprite = GameObject.FindGameObjectWithTag(UIposition.ToString());
        SpriteRenderer spriteRenderer = UISprite.GetComponent<SpriteRenderer>();
        PutxoOnScreen ocupControl = UISprite.GetComponent<PutxoOnScreen>();
        ocupControl.Ocupado = true;
        GameObject audioListGO = GameObject.Find("AudioClick2");
        AudioSource audioList = audioListGO.GetComponent<AudioSource>();
        spriteRenderer.sprite = logicScript.XO[1];
        audioList.Play();

        logicScript.ActualiceGrindContent(UIposition);
        logicScript.activePlayer = 1;                      // cuando acaba el contador de puntuaciones pasas a ser jugador 1 a true
        logicScript.moves++;
        int win = logicScript.isFinished(UIposition);

        if (win == 2)
        {
            logicScript.playerCanPlay = false;
            Debug.Log("se supone que no puedo jugar" + logicScript.playerCanPlay);
            scriptGameController.PlayerLose();

            GameObject Victoria = GameObject.Find("Victoria01");
            scriptGameController.ActiveAnim(Victoria);
        }
    }
}
