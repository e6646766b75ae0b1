/*
 * On Start, if the scene's GameController reports a draw, switches the translation key of drawText
 * to the draw message.
 */
using UnityEngine;
using UnityEngine.UI;

public class winDrawController : MonoBehaviour
{
    public bool draw;
    public Text drawText;
    private GameObject gameControllerGO;
    private GameController gamecontrollerscript;

    void Start()
    {
        gameControllerGO = GameObject.Find("GameController");
        gamecontrollerscript = gameControllerGO.GetComponent<GameController>();
        if (gamecontrollerscript.draw)
        {
            CanvasTranslator scriptTranslate = drawText.GetComponent<CanvasTranslator>();
            scriptTranslate.nameID = "popUpDraw";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Sets only this component's own flag; Start reads GameController.draw instead.
    /// </summary>
    public void changeDraw()
    {
        draw = true;
    }
}
