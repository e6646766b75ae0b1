/*
 * Tracks a two-step quest in PlayerPrefs: ContQuest1 counts progress, and q1 stays 1 until the
 * reward is claimed. Update enables the claim button only while the count is at the maximum and
 * the reward unclaimed, and shows the button only while the reward is unclaimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest : MonoBehaviour
{
   

    public Text Q1Contadorcincoseguidos, Q1TxtcoinsQuest1;
    public Button Q1boton1;
    public GameObject QuestPanel;

    private int Q1contador1;
    private int Q1contador1Max = 2;

    private bool q1complete;

   void Start()
    {

        Q1TxtcoinsQuest1.text = Constants.coinsWinQuest1.ToString();
        Q1boton1.interactable = false;

        Q1Contadorcincoseguidos.text = PlayerPrefs.GetInt("ContQuest1", 0)+"/"+ Q1contador1Max.ToString();


    }

    // Update is called once per frame
    void Update()
    {

      if (PlayerPrefs.GetInt("ContQuest1", 0) >=Q1contador1Max && PlayerPrefs.GetInt("q1",1)==1)
        {
            Q1boton1.interactable = true;
        }
        else Q1boton1.interactable = false;

        if (PlayerPrefs.GetInt("q1", 1) == 0)
        {
            Q1boton1.gameObject.SetActive(false);
        }
        else Q1boton1.gameObject.SetActive(true);


    }

    public void WinLevel4Quest()
    {
        // Caps the counter at Q1contador1Max: once the count is 2, further wins change nothing.
        if (PlayerPrefs.GetInt("ContQuest1", 0) < Q1contador1Max)
        {
            PlayerPrefs.SetInt("ContQuest1", PlayerPrefs.GetInt("ContQuest1", 0) + 1);
            Q1Contadorcincoseguidos.text = PlayerPrefs.GetInt("ContQuest1", 0) + "/" + Q1contador1Max.ToString();
        }
    }

    public void AccionBoton1()
    {
        // Adds Constants.coinsWinQuest1 to the stored coins, reading 0 if none were saved, then
        // calls Refreshcoins on the fourPicsGame found on the GameObject named GameController.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + Constants.coinsWinQuest1);
        GameObject gameControllerGO = GameObject.Find("GameController");
        fourPicsGame fourPicsScript = gameControllerGO.GetComponent<fourPicsGame>();
        fourPicsScript.Refreshcoins();

        // Clearing q1 makes the next Update hide the button.
        PlayerPrefs.SetInt("q1", 0);
    }
    public void CloseQuest()
    {
        QuestPanel.gameObject.SetActive(false);
    }
    public void OpenQuest()
    {
        QuestPanel.gameObject.SetActive(true);
    }
    public void ReiniciarQuestSeguidos()
    {
        // Returns the quest to zero progress and an unclaimed reward.
        PlayerPrefs.SetInt("ContQuest1", 0);
        PlayerPrefs.SetInt("q1", 1);
    }
}
