/*
 * Keeps the player's win, draw and loss totals in PlayerPrefs and derives a single score from
 * them. Start loads the three totals. Each of PlayerWin, PlayerDraw and PlayerLose adds one to its
 * count, writes it back and recomputes the score. Start therefore has to run before any of them;
 * otherwise the stored totals would be rebuilt from zero.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class GameController : MonoBehaviour
{
    public GameObject poPUp;
    private Animator nAnim;
    public bool draw;
    private int totalWin;
    private int totalDraw;
    private int totalLose;
    private int IQPlayer;
    // Use this for initialization
    void Start()
    {
        // Missing keys read as 0, so a first run starts every total at zero.
        totalWin = PlayerPrefs.GetInt("totalWin");
        totalDraw = PlayerPrefs.GetInt("totalDraw");
        totalLose = PlayerPrefs.GetInt("totalLose");

    }

    // Update is called once per frame
    void Update()
    {

    }

    // ReSharper disable once InconsistentNaming
    public void UpdateCoins(int k)
    {

    }



    // ReSharper disable once InconsistentNaming
    public void UpdateCoinsText()
    {

    }
    // ReSharper disable once InconsistentNaming
    public void UpdateInternalScore()
    {
        // Writes all three totals back at once. This is only needed if the fields were changed
        // without one of the Player* methods, since those persist as they go.
        PlayerPrefs.SetInt("totalWin", totalWin);
        PlayerPrefs.SetInt("totalDraw", totalDraw);
        PlayerPrefs.SetInt("totalLose", totalLose);
    }

    /// <summary>
    /// The score is three points per win plus one per draw, minus one per loss. For example, 2
    /// wins, 1 draw and 3 losses give 6 + 1 - 3 = 4, and losses can push it below zero.
    /// </summary>
    public void CalculateIQPlayer()
    {
        //la suma de victorias*3 + empates - derrotas
        IQPlayer = (totalWin * 3) + totalDraw - totalLose;
        PlayerPrefs.SetInt("IQPlayer", IQPlayer);
        Debug.Log("la inteligencia es" + IQPlayer);
    }


    public void PlayerWin()
    {
        totalWin++;
        PlayerPrefs.SetInt("totalWin", totalWin);
        CalculateIQPlayer();
    }

    public void PlayerDraw()
    {
        totalDraw++;
        // Nothing in this class clears the flag, so it stays true after the first draw.
        draw = true;
        PlayerPrefs.SetInt("totalDraw", totalDraw);
        CalculateIQPlayer();
    }

    public void PlayerLose()
    {
        totalLose++;
        PlayerPrefs.SetInt("totalLose", totalLose);
        CalculateIQPlayer();
    }



    public void ActivatePopUp(GameObject popUp)
    {
        popUp.SetActive(true);
    }

    public void ActiveAnim(GameObject animation)
    {

        // Keeps the Animator found on the given object in nAnim and switches it on.
        nAnim = animation.GetComponent<Animator>();
        nAnim.enabled = true;
    }
}
