using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the current stage's coin reward and the saved total. The reward is fixed from the try
/// count and the help flag, and updateTotalCoins adds it to the total stored under coinsTotal.
/// </summary>
public class MoneyManager : MonoBehaviour
{
    // Start is called before the first frame update
    public Text coinsTotalText;
    public Text coinsStageText;

    private int coinsTotal;
    private int coinsStage;

    public int stageTrys;
    private int maxStageValue;
    private int minStageValue;

    public bool help;
    void Start()
    {
        maxStageValue = 20;
        minStageValue = 10;
        coinsTotal = PlayerPrefs.GetInt("coinsTotal");
        
        coinsTotalText.text = coinsTotal.ToString();
        updateStageCoins();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateTotalCoins()
    {
        coinsTotal += coinsStage;
        PlayerPrefs.SetInt("coinsTotal", coinsTotal);
        coinsTotalText.text = coinsTotal.ToString();
    }

    public void updateStageCoins()
    {
       
        // The first try without help pays 20, the first try after help pays 10, and any later try
        // pays 0. Help sets help and calls this method again to lower the shown reward.
        if (stageTrys == 0 && !help)
        {
            coinsStage = maxStageValue;
            coinsStageText.text = coinsStage.ToString();
            
        }

       
        if (stageTrys == 0 && help)
        {
            coinsStage = minStageValue;
            coinsStageText.text = coinsStage.ToString();
        }
        if (stageTrys >= 1)
        {
            coinsStage = 0;
            coinsStageText.text = coinsStage.ToString();
        }
    }
}
